/*
 * Shows a ranking change between the player and a friend. Each side is an stRankingUI holding the
 * panel, rank label, photo and effect objects; SetUserData fills m_stRankingUp and SetFriendData
 * fills m_stRankingDown. SetUserData schedules the tweens and the player's effect with Invoke.
 * BtnClose checks the Facebook toggle and, when it is on, pushes a message to the friend key
 * stored by SetFriendData.
 */
using UnityEngine;
using Shared;

[System.Serializable]
public struct stRankingUI
{
    public UIPanel m_panel;
    public UILabel m_textRanking;
    public UISprite m_imgPhoto;
    public UILabel m_textName;

    public GameObject m_ObjTween;
    public GameObject m_ObjArrow;
    public GameObject m_ObjEffect;

    public SNSTexture m_snsTexture;

    public void OpenPanel()
    {
        // Fades the panel alpha to 1 over 0.1 seconds; ClosePanel fades it back to 0.
        TweenAlpha.Begin(m_panel.gameObject, 0.1f, 1);
    }

    public void ClosePanel()
    {
        TweenAlpha.Begin(m_panel.gameObject, 0.1f, 0);
    }

    /// <summary>
    /// The shown number is iRanking minus the count of leading gateway entries below it. The loop
    /// stops at the first entry that is not below, so it expects an ascending list. With gateways
    /// 10 and 20, stage 25 shows 23, stage 15 shows 14 and stage 10 shows 10.
    /// </summary>
    public void SetRanking(int iRanking)
    {
        StageMapXml stageXml = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if( null == stageXml )
            return;

        int iChageRanking = iRanking;

        var keyList = stageXml.m_GateWayList;
        for ( int index = 0, size = keyList.Count; index < size; ++index )
        {
            if ( keyList[index] < iRanking ) --iChageRanking;
            else break;
        }

        if (null != m_textRanking)
            m_textRanking.text = iChageRanking.ToString();
    }

    public void SetPhoto(string strUserKey, string strUrl)
    {
        if (null == m_snsTexture || null == m_imgPhoto)
            return;

        // The sprite photo stays visible when the account is not Facebook-linked or the key or URL
        // is empty, and is hidden otherwise. SetTexture is called in both cases.
        if( false == AccountManager.Instance.IsFacebookId || string.IsNullOrEmpty(strUserKey) || string.IsNullOrEmpty(strUrl) )
        {
			m_imgPhoto.gameObject.SetActive(true);
        }
        else
        {
			m_imgPhoto.gameObject.SetActive(false);
        }

		m_snsTexture.SetTexture( strUserKey, strUrl );
    }

    public void SetName(string strName)
    {
        if (null == m_textName)
            return;

        // The current localized font is applied on each call, before the name text is set.
        m_textName.font = LocalizeManager.Instance.GetFont();
        m_textName.text = strName;
        m_textName.MakeEllipse();
    }

    public void PlayTween()
    {
        if (null == m_ObjTween)
            return;

        // Every UITweener on the tween object is played forward.
        UITweener[] arrayTween = m_ObjTween.GetComponents<UITweener>();
        if (null != arrayTween)
        {
            for (int index = 0, size = arrayTween.Length; index < size; ++index)
            {
                arrayTween[index].Play(true);
            }
        }
    }

    public void PlayArraw()
    {
        if (null == m_ObjArrow)
            return;

        m_ObjArrow.SetActive(true);
    }

    public void PlayEffect()
    {
        if (null == m_ObjEffect)
            return;

        m_ObjEffect.SetActive(true);
    }
}


public class UINewLobby_RankingChange_Helper : MonoBehaviour
{
    public GameObject m_ImgCheck;
    public stRankingUI m_stRankingUp;
    public stRankingUI m_stRankingDown;

    /// <summary>
    /// Friend user key saved by SetFriendData; BtnClose sends the push notification to this key.
    /// </summary>
    string m_FriendKey;

    public void Open()
	{
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Ranking, true);
        m_stRankingUp.OpenPanel();
        m_stRankingDown.OpenPanel();
    }

    public void Close()
	{
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Ranking, false);
        m_stRankingUp.ClosePanel();
        m_stRankingDown.ClosePanel();
    }

	public void SetFriendData(FriendInfo friendData)
	{
		m_FriendKey = friendData.UserKey;

        var accountMgr = AccountManager.Instance;
        m_stRankingDown.SetName(accountMgr.BuddyList[m_FriendKey].Nickname);
        m_stRankingDown.SetRanking(friendData.CurrentStage);
        m_stRankingDown.SetPhoto(m_FriendKey, accountMgr.BuddyList[m_FriendKey].ProfileImageUrl);
    }

    public void SetUserData()
    {
        CUserData userData = NetManager.Instance.UserData;
        if (null == userData) return;

        var user = AccountManager.Instance.User;

        m_stRankingUp.SetName(user.nickname);

        int iStage = 0;
        // The stage data is looked up with StageList.Count. When its MissionState is 2, the next
        // stage number is shown, so stage 7 in state 2 becomes 8.
        CStageData stageData = userData.GetStageData(userData.StageList.Count);
        if( null != stageData )
        {
            if( 2 == stageData.MissionState )
                iStage = ( stageData.Stage + 1 );
            else
                iStage = stageData.Stage;
        }

        m_stRankingUp.SetRanking(iStage);
        // The player's own profile URL is used when the user data belongs to the logged-in
        // account; otherwise the buddy list entry for that ID supplies it.
        string stageUrl = ( userData.UserID == user.userKey ) ? user.profileImageUrl : AccountManager.Instance.BuddyList[userData.UserID].ProfileImageUrl;
        m_stRankingUp.SetPhoto(userData.UserID, stageUrl);

        // The tweens start 0.3 seconds later, and the effect, on the player's side only, starts
        // 0.9 seconds later.
        Invoke("PlayTween", 0.3f);
        Invoke("PlayEffect", 0.9f);
    }

    public void PlayTween()
    {
        m_stRankingUp.PlayTween();
        m_stRankingDown.PlayTween();
    }

    public void PlayArrow()
    {
        m_stRankingUp.PlayArraw();
        m_stRankingDown.PlayArraw();
    }

    public void PlayEffect()
    {
        m_stRankingUp.PlayEffect();
    }

    public void BtnFacebook()
    {
        if (null == m_ImgCheck)
            return;

        m_ImgCheck.SetActive(!m_ImgCheck.activeSelf);
    }

    public void BtnClose()
    {
        Close();

		UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eStage);

        if (m_ImgCheck.activeSelf)
        {
            string strNickName = AccountManager.Instance.User.nickname;
            // The integer form of Random.Range excludes the upper bound, so one of the six text
            // IDs 24201 to 24206 is picked and the player's nickname is substituted into it.
            string strMessage = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText(UnityEngine.Random.Range(24201, 24207), false), strNickName);

            PluginManager.Instance.SendPushNotification(strMessage, this.m_FriendKey);
        }
    }
}
