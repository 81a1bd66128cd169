/*
 * Shows up to four lobby side buttons, each only while EventManager reports an active period for
 * it, and stacks the visible ones downward with a countdown label on each. Start fills
 * FunOpenCheckTime with one check per eLeftButton slot, then calls OpenCheckLeftButton, which
 * hides each button and runs its check. A passing check stores the end time in its DateTime field
 * and restarts that button's countdown coroutine, which rewrites the label about once a second. On
 * expiry the Event countdown repeats the check and layout, while the other countdowns call
 * EventManager.BeginEvent.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// 로비 왼쪽 메인 버튼
/// </summary>
public class UINewLobby_Main_Button_TL : MonoBehaviour 
{

	/// <summary>
	/// Values index m_LeftButton and FunOpenCheckTime, and Max (4) bounds the loops, so
	/// m_LeftButton needs at least four entries in this order.
	/// </summary>
	public enum eLeftButton
	{
		Event = 0,
		Sale,
		Daily,
        Daily_New,
		Max,
	};

	// 왼쪽 오픈 버튼
	public float	m_fHeightGap;
	public Vector3	m_vStartPos;
	public GameObject[] m_LeftButton;
	public Transform[] m_Icon;

	// 활성화 여부 체크
	private DateTime		m_EventTimeEnd;
	private DateTime		m_SaleTimeEnd;
	private DateTime		m_DailyTimeEnd;
    private DateTime        m_NewDailyTimeEnd;

	public UILabel		m_textTimeEvent;
	public UILabel		m_textTimeSale;
	public UILabel		m_textTimeDaily;
    public UILabel      m_textTimeDailyNew;

	private delegate bool delegateOpenCheck();
	/// <summary>
	/// Sized to match eLeftButton.Max; entries stay null until SetFunOpenCheck runs.
	/// </summary>
	private delegateOpenCheck[] FunOpenCheckTime = new delegateOpenCheck[4];


	// Use this for initialization
	void Start () 
	{
		// The delegates must exist before the layout pass invokes them, or it throws.
		SetFunOpenCheck();
		OpenCheckLeftButton();
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// Counts non-null buttons whose own active flag is set, so the result reflects the last
	/// OpenCheckLeftButton pass.
	/// </summary>
	public int GetOpenButtonCount()
	{
		int count = 0;
		int nMaxCount = (int)eLeftButton.Max;

		for ( int i = 0 ; i < nMaxCount ; ++i )
		{
			if (m_LeftButton[i] == null)
			{ continue; }

			if (m_LeftButton[i].gameObject.activeSelf == false)
			{ continue; }

			count += 1;
		}

		return count;
	}

	/// <summary>
	/// Can run again at any time; hiding every button first lets buttons whose period ended drop
	/// out while the rest are repositioned.
	/// </summary>
	public void OpenCheckLeftButton()
	{
		Vector3 vGap = (Vector3.up * m_fHeightGap);

		int nActiveFeatures = 0;
		int nMaxCount = (int)eLeftButton.Max;
		int nLastButtonIndex = 0;
		for ( int i = 0 ; i < nMaxCount ; ++i )
		{
			if (m_LeftButton[i] == null)
			{ continue; }

			// Hidden before the check so a failing check leaves it hidden; null slots skip their
			// check entirely, so their countdown never starts.
			m_LeftButton[i].SetActive(false);

			// 피쳐 활성화 여부 체크
			if (FunOpenCheckTime[i]() == false)
			{ continue; }

			m_LeftButton[i].SetActive(true);

			// nLastButtonIndex tracks the previous visible button, not the previous slot, so
			// hidden slots leave no holes.
			if (nActiveFeatures == 0)
			{
				m_LeftButton[i].transform.localPosition = m_vStartPos;

				nLastButtonIndex = i;
			}
			else
			{
				UISprite beforeAnchor  = m_LeftButton[nLastButtonIndex].GetComponentInChildren<UISprite>();
				UISprite afterAnchor = m_LeftButton[i].GetComponentInChildren<UISprite>();

				if (beforeAnchor != null && afterAnchor != null)
				{
					// Steps down by half the previous sprite's Y scale, the gap times the buttons
					// already placed, and half this sprite's Y scale. Example: start y 0, gap 10,
					// both scales 80: second visible button at 0-40-10-40 = -90, third at
					// -90-40-20-40 = -190. Without a UISprite on either, the position stays
					// unchanged but this button still becomes the reference.
					m_LeftButton[i].transform.localPosition = m_LeftButton[nLastButtonIndex].transform.localPosition 
						- Vector3.up * beforeAnchor.transform.localScale.y * 0.5f - vGap * (float)nActiveFeatures - Vector3.up * afterAnchor.transform.localScale.y * 0.5f;
				}

				nLastButtonIndex = i;
			}

			nActiveFeatures++;
		}
	}

	public void BtnEvent() 
	{
		PluginManager.Instance.ShowEventPromotionView(true);
	}

	public void BtnSale()
	{
		// Opens the shop tab for the last sale's item type; any other type does nothing.
		Shared.CGameDefine.ITEMTYPE curSaleType = EventManager.GetInstance().GetLastSaleEventType();

		switch (curSaleType)
		{		
		case Shared.CGameDefine.ITEMTYPE.money:
			UILobbyManager.Instance.m_MainShopHelper.Open(Asset_Common.LobbyItemType.eGold);
			break;

		case Shared.CGameDefine.ITEMTYPE.cash:
			UILobbyManager.Instance.m_MainShopHelper.Open(Asset_Common.LobbyItemType.eCash);
			break;

        case Shared.CGameDefine.ITEMTYPE.heart:
            UILobbyManager.Instance.m_MainShopHelper.Open(Asset_Common.LobbyItemType.eHeart);
            break;
		}
	}

	public void BtnDaily()
	{
		UILobbyManager.Instance.OpenDailyEvent(false);
	}

    public void BtnNewDaily()
    {
        UILobbyManager.Instance.OpenNewDailyEvent(false);
    }

	private void SetFunOpenCheck()
	{
		FunOpenCheckTime[(int)eLeftButton.Event] = OpenCheckEvnetTime;
		FunOpenCheckTime[(int)eLeftButton.Sale] = OpenCheckSaleTime;
		FunOpenCheckTime[(int)eLeftButton.Daily] = OpenCheckDailyTime;
        FunOpenCheckTime[(int)eLeftButton.Daily_New] = OpenCheckNewDailyTime;
	}

	/// <summary>
	/// Stopping the name-started countdown first keeps repeated layout passes from running two
	/// loops on one label. With no active event the button stays hidden and no countdown runs.
	/// </summary>
	private bool OpenCheckEvnetTime()
	{
		// 실행중인 코루틴 정지
		StopCoroutine("UpdateTimeEvent");

		DateTime endTime = DateTime.UtcNow;
		if (EventManager.GetInstance().IsEventGetTime(out endTime) == false)
		{ return false; }

		m_EventTimeEnd = endTime;
		StartCoroutine("UpdateTimeEvent");

		return true;
	}

	private bool OpenCheckSaleTime()
	{
		// 실행중인 코루틴 정지
		StopCoroutine("UpdateTimeSale");

		DateTime goData = DateTime.UtcNow;
		if (EventManager.GetInstance().IsShopEventData(out goData) == false)
		{ return false; }

		m_SaleTimeEnd = goData;
		StartCoroutine("UpdateTimeSale");

		return true;
	}

	private bool OpenCheckDailyTime()
	{
		// 실행중인 코루틴 정지
		StopCoroutine("UpdateTimeDaily");

		DateTime goData = DateTime.UtcNow;
		if (EventManager.GetInstance().IsDailyEventData(out goData) == false)
		{ return false; }

		m_DailyTimeEnd = goData;
		StartCoroutine("UpdateTimeDaily");

		return true;
	}

    /// <summary>
    /// Same sequence as the other checks; this countdown also ends once IsSuccessNewDailyEvent
    /// reports true.
    /// </summary>
    private bool OpenCheckNewDailyTime()
    {
        // 실행중인 코루틴 정지
        StopCoroutine("UpdateTimeDailyNew");

        DateTime goData = DateTime.UtcNow;
        if (EventManager.GetInstance().IsNewDailyEventData(out goData) == false)
        {
            return false;
        }

        m_NewDailyTimeEnd = goData;
        StartCoroutine("UpdateTimeDailyNew");

        return true;
    }

	/// <summary>
	/// Without a label it exits at once, skipping expiry handling. Under a day left shows HH:MM:SS,
	/// otherwise D - n: 2 h 5 min 9 s shows 02:05:09, 1 day 3 h shows D - 1.
	/// </summary>
	IEnumerator UpdateTimeEvent()
	{
		if (m_textTimeEvent == null)
		{
			yield break;
		}

		while(true)
		{
			// Once past the end time it re-runs OpenCheckLeftButton, which hides this button and
			// restarts the countdowns of buttons still active.
			if (DateTime.UtcNow <= m_EventTimeEnd)
			{
				TimeSpan elapsed = (m_EventTimeEnd - DateTime.UtcNow);

				if( elapsed.Days == 0 )
				{
					m_textTimeEvent.text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
				}
				else
				{
					// 일
					m_textTimeEvent.text = string.Format("D - {0:0}", elapsed.Days);
				}

				yield return new WaitForSeconds(1.0f);
			}
			else
			{
				// 만료되었음으로 로비 열기 체크를 다시 한다.
				OpenCheckLeftButton();

				break;
			}
		}

		yield break;
	}

	/// <summary>
	/// Same loop as UpdateTimeEvent, but expiry calls EventManager.BeginEvent instead of re-running
	/// the layout here.
	/// </summary>
	IEnumerator UpdateTimeSale()
	{
		if (m_textTimeSale == null)
		{
			yield break;
		}

		while(true)
		{
			if (DateTime.UtcNow <= m_SaleTimeEnd)
			{			
				TimeSpan elapsed = (m_SaleTimeEnd - DateTime.UtcNow);

				if( elapsed.Days == 0 )
				{
					m_textTimeSale.text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
				}
				else
				{
					// 일
					m_textTimeSale.text = string.Format("D - {0:0}", elapsed.Days);
				}

				yield return new WaitForSeconds(1.0f);
			}
			else
			{
				// 만료되었음으로 로비 열기 체크를 다시 한다.
				EventManager.GetInstance().BeginEvent();

				break;
			}
		}

		yield break;
	}

	IEnumerator UpdateTimeDaily()
	{
		if (m_textTimeDaily == null)
		{
			yield break;
		}

		while(true)
		{
			if (DateTime.UtcNow <= m_DailyTimeEnd)
			{
				TimeSpan elapsed = (m_DailyTimeEnd - DateTime.UtcNow);

				if (elapsed.Days == 0)
				{
					m_textTimeDaily.text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
				}
				else
				{
					// 일
					m_textTimeDaily.text = string.Format("D - {0:0}", elapsed.Days);
				}

				yield return new WaitForSeconds(1.0f);
			}
			else
			{
				// 만료되었음으로 로비 열기 체크를 다시 한다.
				EventManager.GetInstance().BeginEvent();

				break;
			}
		}

		yield break;
	}

    IEnumerator UpdateTimeDailyNew()
    {
        if (m_textTimeDailyNew == null)
        {
            yield break;
        }

        while (true)
        {
            if ( (DateTime.UtcNow <= m_NewDailyTimeEnd) && !(EventManager.GetInstance().IsSuccessNewDailyEvent()))
            {
                TimeSpan elapsed = (m_NewDailyTimeEnd - DateTime.UtcNow);

                if (elapsed.Days == 0)
                {
                    m_textTimeDailyNew.text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
                }
                else
                {
                    // 일
                    m_textTimeDailyNew.text = string.Format("D - {0:0}", elapsed.Days);
                }

                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                // 만료되었음으로 로비 열기 체크를 다시 한다.
                EventManager.GetInstance().BeginEvent();

                break;
            }
        }

        yield break;
    }

    /// <summary>
    /// Checks m_textTimeEvent rather than labelTime, and formats only Hours, Minutes and Seconds,
    /// so whole days never appear.
    /// </summary>
    IEnumerator UpdateTime( DateTime endTime, UILabel labelTime)
	{
		if (m_textTimeEvent == null)
		{
			yield break;
		}

        DateTime EndTime = endTime;

        while (true)
		{
            if (DateTime.UtcNow <= EndTime)
			{
                TimeSpan elapsed = (EndTime - DateTime.UtcNow);

				labelTime.text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);

				yield return new WaitForSeconds(1.0f);
			}
			else
			{
				// 만료되었음으로 로비 열기 체크를 다시 한다.
				EventManager.GetInstance().BeginEvent();

				break;
			}
		}

		yield break;
	}

}
