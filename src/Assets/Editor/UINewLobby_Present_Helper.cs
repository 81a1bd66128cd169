/*
 * Shows one friend's heart-gift row: a message label, a send-heart button that is either active or
 * a grayed countdown, and an ask-heart button. SetFriendID stores the friend and runs
 * CheckFriendState. That method reads the friend list and the user's send and ask lists to choose
 * one layout for the message and buttons. While a send cooldown is running, a coroutine started by
 * name refreshes the countdown once a second and calls CheckFriendState again when the cooldown
 * ends. The row fades in and out with alpha tweens and deactivates itself when the fade-out
 * finishes.
 */
using System.Collections;
using UnityEngine;
using Common;

public class UINewLobby_Present_Helper : MonoBehaviour
{
    public UILabel      m_labelMsg;
    public GameObject   m_buttonSendHeart;
    public UISprite     m_sendHeartBackground;
    public UISprite     m_sendHeartIcon;
    public UILabel      m_labelSendHeart;
    public GameObject   m_buttonAskHeart;
    public Vector3      m_vSendScaleOn;

    protected string    m_friendID;
    protected string    m_friendNick;

    public Vector3    m_vScaleDefault;
    public Vector3      m_vScaleTime;
    public Vector3      m_vPosSendHeartDefault;
    public Vector3      m_vPosSendHeartTime;

    /// <summary>
    /// Stops any running countdown coroutine when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
		StopAllCoroutines();
    }

	/// <summary>
	/// The nickname is stored before CheckFriendState runs, because the send and ask layouts insert
	/// m_friendNick into their messages.
	/// </summary>
	public void SetFriendID( string friendID, string friendNick )
	{
        m_friendID = friendID;
        m_friendNick = friendNick;

		// 버튼 변화
		CheckFriendState(m_friendID);

		// SNS 이미지 변경
        SNSManager.Instance.AttachTexture(gameObject, friendID, AccountManager.Instance.BuddyList[friendID].ProfileImageUrl);
	}

    /// <summary>
    /// Each pass looks up this friend's send entry. If its date is still in the future, the label
    /// shows the remaining time as hours:minutes:seconds; for example, 1 h 5 min 9 s left shows
    /// 01:05:09, and days are not shown. Once the date has passed, the state is rechecked and the
    /// loop ends. With no entry, it keeps polling every second.
    /// </summary>
    IEnumerator UpdateLabelSendHeart()
    {
        while (true)
        {
            Shared.CSendHeartData sendHeartData 
            = NetManager.Instance.UserData.SendHeartList.Find(e => e.FriendID == m_friendID);

            if (null != sendHeartData)
            {
                if (System.DateTime.UtcNow <= sendHeartData.SendDate)
                {
                    System.TimeSpan elapsed = sendHeartData.SendDate - System.DateTime.UtcNow;
                    m_labelSendHeart.text = string.Format("{0:00}:{1:00}:{2:00}", elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
                }
                else
                {
                    CheckFriendState(m_friendID);
                    break;
                }
            }

            yield return new WaitForSeconds(1f);
        }
    }

    public void StopUpdateLabelSendHeart()
    {
        // Stopping by string affects only a coroutine started with the string overload, so
        // StartUpdateLabelSendHeart also starts it by name.
        StopCoroutine("UpdateLabelSendHeart");
    }

    public void StartUpdateLabelSendHeart()
    {
        StartCoroutine("UpdateLabelSendHeart");
    }

    /// <summary>
    /// With bIsOnColor true, the button gets a white background, text 3075 and the default label
    /// scale and icon position. With false, it is grayed and switched to the countdown scale and
    /// position, leaving the text for the countdown to fill.
    /// </summary>
    void SetSendHeartButtonState(bool bIsAcitve, bool bIsOnColor)
    {
        m_buttonSendHeart.SetActive(bIsAcitve);

        LocalizeManager localizeManager = LocalizeManager.Instance;
        if (bIsOnColor)
        {   
            // 버튼 변화
            Asset_Common.SetActivityChildUI(m_buttonSendHeart, true);
            m_sendHeartBackground.color = Color.white;
            m_labelSendHeart.text = localizeManager.GetText(3075);
            m_labelSendHeart.font = localizeManager.GetFont();
            m_labelSendHeart.transform.localScale = m_vScaleDefault; 
            m_sendHeartIcon.transform.localPosition = m_vPosSendHeartDefault;
        }
        else
        {
            // 버튼 변화
            Asset_Common.SetActivityChildUI(m_buttonSendHeart, false);
            m_sendHeartBackground.color = Color.gray;
            m_labelSendHeart.transform.localScale = m_vScaleTime;
            m_sendHeartIcon.transform.localPosition = m_vPosSendHeartTime;
        }
    }

    /// <summary>
    /// Layout for friends who have messages turned off. The send button stays visible but grayed,
    /// with its child UI deactivated. The ask button is hidden and the icon switches to the off
    /// sprite.
    /// </summary>
    void SetDisableSendHeartButton()
    {
        if (m_buttonSendHeart != null)
        {
            m_buttonSendHeart.SetActive(true);
        }

        if (m_buttonAskHeart != null)
        {
            m_buttonAskHeart.SetActive(false);
        }

        if (m_sendHeartIcon != null)
        {
            m_sendHeartIcon.spriteName = "UI_icon_heart_sendOff";
			m_sendHeartIcon.MakePixelPerfect();
        }

        // 버튼 변화
        Asset_Common.SetActivityChildUI(m_buttonSendHeart, false);
        m_sendHeartBackground.color = Color.gray;
        LocalizeManager localizeManager = LocalizeManager.Instance;
        m_labelSendHeart.text = localizeManager.GetText(3075);
        m_labelSendHeart.font = localizeManager.GetFont();
        m_labelSendHeart.transform.localScale = m_vScaleDefault;
        m_sendHeartIcon.transform.localPosition = m_vPosSendHeartDefault;
    }

    /// <summary>
    /// Sets only the message label; the caller handles the buttons and the countdown.
    /// </summary>
    void CheckSendHeartTime()
    {
        // eSendHeartTime
        LocalizeManager.Instance.SetLabel(m_labelMsg, 5081);
    }

    public void SetMsgSendHeart(string friendNick)
    {
        LocalizeManager localizeManager = LocalizeManager.Instance;
        m_labelMsg.font = localizeManager.GetFont();
        m_labelMsg.text = string.Format("{0}", Asset_Common.GetReplaceTextName(localizeManager.GetText(5079), friendNick));

        SetSendHeartButtonState(true, true);

        m_buttonAskHeart.SetActive(false);
    }

    public void SetMsgAskHeart(string friendNick)
    {
        LocalizeManager localizeManager = LocalizeManager.Instance;
        m_labelMsg.font = localizeManager.GetFont();
        m_labelMsg.text = string.Format("{0}", Asset_Common.GetReplaceTextName(localizeManager.GetText(5080), friendNick));

        SetSendHeartButtonState(false, true);

        m_buttonAskHeart.SetActive(true);
    }

    /// <summary>
    /// Offline mode or missing user data leaves the row untouched. For a friend with MessageOff,
    /// the disabled layout is shown and nothing further is checked.
    /// </summary>
    void CheckFriendState(string friendID)
    {
        if (false == GameConfig.Instance.m_onNetwork)
            return;

        Shared.CUserData userData = NetManager.Instance.UserData;
        if (null == userData)
            return;

        // 친구 차단 상태 체크
        FriendInfo friendInfo;
        if (Singleton<FriendManager>.GetInstance().GetFriendList().TryGetValue(friendID, out friendInfo))
        {
            if (friendInfo.MessageOff)
            {
                LocalizeManager.Instance.SetLabel(m_labelMsg, 5060);
            
                SetDisableSendHeartButton();
                return;
            }
            // A listed friend who accepts messages gets the ask sprite at the m_vSendScaleOn scale
            // before the layout is chosen.
            if (m_sendHeartIcon != null)
            {
                m_sendHeartIcon.spriteName = "UI_icon_heart_ask";
				m_sendHeartIcon.transform.localScale = m_vSendScaleOn;
            }
        }
        

        // 하트를 보낸적이 있는지?, 하트를 요청 한적이 있는지?
        Shared.CAskHeartData askHeartData = userData.AskHeartList.Find(e => e.FriendID == friendID);

        // Choice of layout: a future send date together with a future ask date gives the grayed
        // countdown. A future send date without a current ask gives the ask-heart layout. No
        // future send entry gives the send-heart layout. The loop returns at the first matching
        // send entry.
        System.DateTime now = System.DateTime.UtcNow;
        Shared.CSendHeartData sendHeartData = null;
        for (int i = 0; i < userData.SendHeartList.Count; i++)
        {
            sendHeartData = userData.SendHeartList[i];
            if (sendHeartData.FriendID == friendID && now <= sendHeartData.SendDate)
            {
                if (null != askHeartData && now <= askHeartData.SendDate)
                {
                    SetSendHeartButtonState(true, false);
                    m_buttonAskHeart.SetActive(false);
                    CheckSendHeartTime();
                    SetSendHeartButtonState(true, false);
                    // Stopping before starting keeps at most one countdown coroutine running for
                    // this row.
                    StopUpdateLabelSendHeart();
                    StartUpdateLabelSendHeart();
                }
                else 
                {
                    SetMsgAskHeart(m_friendNick);
                }

                return;
            }
        }

        SetMsgSendHeart(m_friendNick);
    }

	public void RefreshFriendListState( string friendID )
	{
		CheckFriendState(friendID);

	}

    void OnSendHeartButton()
    {
		// Sends the mail type's enum name as a string, together with the stored friend id.
		NetManager.Instance.C2P_RequestSendMail( string.Format("{0}", Asset_Common.eMailType.SendHeart), m_friendID );
    }

    void OnAskHeartButton()
    {
		NetManager.Instance.C2P_RequestSendMail( string.Format("{0}", Asset_Common.eMailType.AskHeart), m_friendID );
    }

    void OnSendGiftButton()
    {

    }

    public void OpenAlpha()
    {
        gameObject.SetActive(true);
		TweenAlpha.Begin(gameObject, 0.1f, 1f);
    }

    public void CloseAlpha()
    {
        // The countdown stops before the fade. "Close" is called by name when the 0.1-second fade
        // to zero alpha ends.
        StopUpdateLabelSendHeart();
		TweenAlpha twe = TweenAlpha.Begin(gameObject, 0.1f, 0f);	
		twe.eventReceiver = gameObject;
		twe.callWhenFinished = "Close";
    }

    void Close()
    {
        gameObject.SetActive(false);
    }

    public bool ActiveSendPresnetUI()
    {
        // activeSelf reports only this object's own flag, not whether its parents are active.
        return gameObject.activeSelf;
    }

    void OnBackButton()
    {
        CloseAlpha();
    }
}
