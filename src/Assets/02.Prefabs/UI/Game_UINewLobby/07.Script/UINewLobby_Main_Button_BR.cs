/*
 * Drives a lobby main button that slides a group of child buttons in and out, and shows "new"
 * badges for a notice. Start caches the slide's alpha tweens and sets the initial icon, badge and
 * button state. BtnMain flips the shared m_bSlide flag and restarts every position and alpha tween
 * from wherever it currently is, then refreshes the badges. MoveEnd snaps the items to the end
 * state for the current flag. The notice badges read m_isNoticeNew, which NoticeNewOnOff computes
 * from a stored open time and the configured notice date.
 */
using UnityEngine;
using System;

/// <summary>
/// 로비 메인 버튼 슬라이드
/// </summary>
public class UINewLobby_Main_Button_BR : MonoBehaviour 
{
	// 슬라이드 오브젝트
	public GameObject		m_ObjSlide;

	// 슬라이드 메인 버튼
	public GameObject		m_goMainIconOn;
	public GameObject		m_goMainIconOff;

	// 슬라이드 위치
	public TweenPosition[]	m_tweenPosSlide;
	/// <summary>
	/// Filled in InitSlide from the TweenAlpha components under m_ObjSlide, not set in the
	/// inspector.
	/// </summary>
	private TweenAlpha[]	m_tweenAlphaSlide;
	public Vector3			m_SlideStartPosition = Vector3.zero;
	public Vector3[]		m_SlidePosition;
	public float			m_SlideTime;

	private bool			m_bSlide = false;

    //Notice              New 아이콘 관련
    public GameObject       m_NewNotice;
    public GameObject       m_ObjMainNew;
    private bool            m_isNoticeNew = false;

	// 초대 버튼
	public GameObject m_ButtonInvite;
	// 하트 선물 버튼
	public GameObject m_ButtonHeart;

	// Use this for initialization
	void Start () {
		InitSlide();
        NoticeNewOnOff();
        UpdateMainNew();
		// Both buttons are hidden first, then shown only for a Facebook account, and the heart
		// button also needs the config's send-heart switch.
		DisableActiveButton();
		ActiveButtonInvite(AccountManager.Instance.IsFacebookId);
		ActiveButtonHeart(AccountManager.Instance.IsFacebookId && GameConfig.Instance.m_isSendHeartOn);
	}

	public void InitSlide()
	{	
		if (m_ObjSlide == null)
		{
			return;
		}

		m_tweenAlphaSlide = m_ObjSlide.GetComponentsInChildren<TweenAlpha>();


		// 메인버튼
		SlideOnOf(true);
	}

	public void SlideOnOf(bool on)
	{
		if (m_goMainIconOn == null || m_goMainIconOff == null)
		{
			return;
		}

		m_goMainIconOn.SetActive(on);
		m_goMainIconOff.SetActive(!on);
	}

	public void BtnMain()
	{
		// The flag flips before the branch, so true here means the group is now opening.
		this.m_bSlide = !this.m_bSlide;

		if(this.m_bSlide)
		{
			SlideOnOf(false);

			// 이동
			Vector3 vecStartPos = Vector3.zero;
			float	fDis = 0f;
			float	fTime = 0f;
			for (int i = 0; i < m_tweenPosSlide.Length; ++i)
			{
				// Inactive items are skipped, but index i is shared with m_SlidePosition, so the
				// two arrays must line up entry for entry.
				if (!m_tweenPosSlide[i].gameObject.activeSelf)
					continue;

				vecStartPos = m_tweenPosSlide[i].gameObject.transform.localPosition;

				fDis = Mathf.Abs(m_SlidePosition[i].x - m_SlideStartPosition.x);
				// Duration is the fraction of the path still left, which holds when the target x
				// lies left of the start x; e.g. start 0, target -200, current -50 gives fDis 200
				// and (-50+200)/200 = 0.75 of m_SlideTime.
				fTime = m_SlideTime * ((vecStartPos.x - m_SlidePosition[i].x) / (fDis));

				// The tween is disabled while from, to and duration change, then reset and
				// re-enabled, so a press mid-animation restarts from the current position.
				m_tweenPosSlide[i].enabled = false;
				m_tweenPosSlide[i].from = vecStartPos;
				m_tweenPosSlide[i].to = m_SlidePosition[i];
				m_tweenPosSlide[i].duration = fTime;
				m_tweenPosSlide[i].Reset();
				m_tweenPosSlide[i].enabled = true;

				// Colliders stay off during the move; MoveEnd turns them back on only when the
				// group ends open.
				Asset_Common.SetActivityBoxColl(m_tweenPosSlide[i].gameObject, false);
			}

			// 투명도
			float fAlpha = 0.0f;
			for (int i = 0; i < m_tweenAlphaSlide.Length; ++i)
			{
				fAlpha = m_tweenAlphaSlide[i].alpha;
				// Fade time scales with the alpha still to gain; alpha 0.4 takes 0.6 of
				// m_SlideTime to reach 1.
				fTime = m_SlideTime * ((1f - fAlpha) / (1f));

				m_tweenAlphaSlide[i].enabled = false;
				m_tweenAlphaSlide[i].from = fAlpha;
				m_tweenAlphaSlide[i].to = 1f;
				m_tweenAlphaSlide[i].duration = fTime;
				m_tweenAlphaSlide[i].Reset();
				m_tweenAlphaSlide[i].enabled = true;
			}            

		}
		else if (!this.m_bSlide)
		{
			SlideOnOf(true);

			// 이동
			Vector3 vecStartPos = Vector3.zero;
			float	fDis = 0;
			float	fTime = 0;
			for (int i = 0; i < m_tweenPosSlide.Length; ++i)
			{
				if (!m_tweenPosSlide[i].gameObject.activeSelf)
					continue;

				vecStartPos = m_tweenPosSlide[i].gameObject.transform.localPosition;

				fDis = Mathf.Abs(m_SlidePosition[i].x - m_SlideStartPosition.x);
				// Closing uses the distance back to the start; current -50 with start 0 and fDis
				// 200 gives 0.25 of m_SlideTime.
				fTime = m_SlideTime * ((m_SlideStartPosition.x - vecStartPos.x) / (fDis));

				m_tweenPosSlide[i].enabled = false;
				m_tweenPosSlide[i].from = vecStartPos;
				m_tweenPosSlide[i].to = m_SlideStartPosition;
				m_tweenPosSlide[i].duration = fTime;
				m_tweenPosSlide[i].Reset();
				m_tweenPosSlide[i].enabled = true;

				Asset_Common.SetActivityBoxColl(m_tweenPosSlide[i].gameObject, false);
			}

			// 투명도
			float fAlpha = 0.0f;
			for (int i = 0; i < m_tweenAlphaSlide.Length; ++i)
			{
				fAlpha = m_tweenAlphaSlide[i].alpha;
				// Fading out takes time proportional to the current alpha, so alpha 0.4 takes 0.4
				// of m_SlideTime.
				fTime = m_SlideTime * ((fAlpha) / (1f));

				m_tweenAlphaSlide[i].enabled = false;
				m_tweenAlphaSlide[i].from = fAlpha;
				m_tweenAlphaSlide[i].to = 0f;
				m_tweenAlphaSlide[i].duration = fTime;
				m_tweenAlphaSlide[i].Reset();
				m_tweenAlphaSlide[i].enabled = true;
			}            
		}

        // NoticeNewOnOff must run first because UpdateMainNew reads the m_isNoticeNew it sets.
        NoticeNewOnOff();
        UpdateMainNew();
	}

	public void MoveEnd()
	{
		for (int i = 0; i < m_tweenPosSlide.Length; ++i)
		{
			if (!m_tweenPosSlide[i].gameObject.activeSelf)
				continue;

			m_tweenPosSlide[i].enabled = false;
			// Sets the exact end position for the current flag and stops the tween.
			m_tweenPosSlide[i].transform.localPosition = m_bSlide ? m_SlidePosition[i] : m_SlideStartPosition;

			Asset_Common.SetActivityBoxColl(m_tweenPosSlide[i].gameObject, m_bSlide);
		}
		for (int i = 0; i < m_tweenAlphaSlide.Length; ++i)
		{
			m_tweenAlphaSlide[i].enabled = false;
			m_tweenAlphaSlide[i].alpha = m_bSlide ? 1f : 0f;
		}
	}

    public void UpdateMainNew()
    {
        if (m_ObjMainNew == null || m_NewNotice == null)
        {
            return;
        }

        // The main-button badge shows only while the group is closed; the inner notice badge shows
        // only while it is open.
        if(m_bSlide == false)
        {
            m_ObjMainNew.SetActive(m_isNoticeNew);
        }
        else
        {
            m_ObjMainNew.SetActive(false);
        }
        
    }

    public void NoticeNewOnOff()
    {
        if(m_NewNotice == null)
        {
            return;
        }


        GameConfig gameConfig = GameConfig.Instance;
        DateTime newNoticeTime = DateTime.MinValue;
        DateTime lastNoticeTime = DateTime.MinValue;

        if (gameConfig.m_isNoticeOn)
        {

            // An empty stored time or notice date leaves that side at DateTime.MinValue.
            string lastString = PlayerPrefs.GetString("LastNoticeOpenTime");

            if (lastString.Length > 0)
            {
                lastNoticeTime = DateTime.Parse(lastString);
            }

            if (gameConfig.m_newNoticeDate.Length > 0)
            {
                newNoticeTime = DateTime.Parse(gameConfig.m_newNoticeDate);
            }
         
            // The notice counts as new unless the last open time is strictly later, so equal
            // times, or both missing, still mark it new.
            m_isNoticeNew = (lastNoticeTime > newNoticeTime) ? false : true;

            if(m_bSlide)
            {
                m_NewNotice.SetActive(m_isNoticeNew);
            }
            else
            {
                m_NewNotice.SetActive(false);
            }
        }
        else
        {
            m_isNoticeNew = false;
            m_NewNotice.SetActive(false);
        }
    }

    //메인 버튼 메시지
    public void BtnNotice()
    {
        //  공지사항
        PluginManager.Instance.ShowInGameNoticeView();
    }

	private void ButtonCommunity()
	{
		PluginManager.Instance.ShowGlobalCafe();
	}

	/// <summary>
	/// Hides both optional buttons; a missing reference is skipped.
	/// </summary>
	public void DisableActiveButton()
	{
		if (m_ButtonInvite != null)
		{
			m_ButtonInvite.SetActive(false);
		}
		if (m_ButtonHeart != null)
		{
			m_ButtonHeart.SetActive(false);
		}
	}

	public void ActiveButtonInvite(bool bActive)
	{
		if (m_ButtonInvite == null)
		{
			return;
		}

		m_ButtonInvite.SetActive(bActive);
	}

	public void ActiveButtonHeart(bool bActive)
	{
		if (m_ButtonHeart == null)
		{
			return;
		}
		m_ButtonHeart.SetActive(bActive);
	}

}
