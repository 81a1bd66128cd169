/*
 * Runs the rank-change popup that pairs the player's slot with another slot. Start fades both
 * panels in, hides the arrows, restores the push checkbox and schedules the arrows and the player
 * effect with Invoke. The close button works only after the skip delay and only once. Closing can
 * send a push message to the other slot's user, then fades the panels out and deactivates the
 * popup; both the push option and the send are limited to non-NPC rows.
 */
using UnityEngine;

public class UIPlay_Result_Rank_RankUp : MonoBehaviour
{
    public UIPanel m_panelMy            = null;
    public UIPanel m_panelOther         = null;

    public GameObject m_goArrowUp       = null;
    public GameObject m_goArrowDown     = null;

    public GameObject m_goMySlot        = null;
    public GameObject m_goMySlotEffect  = null;
    public GameObject m_goOtherSlot     = null;

    public GameObject m_goCloseButton   = null;
    /// <summary>
    /// Set when the popup starts hiding, so later clicks are ignored.
    /// </summary>
    private bool m_isDoneSkip        = false;

    public GameObject m_goFacebookPush              = null;
    public UICheckbox m_uiCheckboxPushMessage       = null;

    public UIPlay_Result_Rank_Slot m_uiMyRankSlot       = null;
    public UIPlay_Result_Rank_Slot m_uiOtherRankSlot    = null;

    public float m_showArrowTime    = 0.5f;
    public float m_showMyEffect     = 0.6f;
    /// <summary>
    /// Read as a delay, then turned into an absolute Time.time value in Start.
    /// </summary>
    public float m_allowSkipTime    = 1.0f;
    void OnDestroy()
    {
        CancelInvoke();
    }

    // Use this for initialization
    void Start()
    {
	    // 패널 트윈 처리
        float time = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Play_RankEffect).fadeTime;
        TweenAlpha.Begin(m_panelMy.gameObject, time, 1.0f);
        TweenAlpha.Begin(m_panelOther.gameObject, time, 1.0f);

        // 화살표 초기에 숨기기
        m_goArrowUp.SetActive(false);
        m_goArrowDown.SetActive(false);

        // 메세지 체크 초기셋팅
        m_uiCheckboxPushMessage.isChecked = PlayerPrefs.GetInt("Key_RankUpPushMessage") == 1;

        // 랭크변동 팝업 스킵 가능시간 셋팅
        m_allowSkipTime += Time.time;

        // 이벤트 연결
        UIEventListener.Get(m_goCloseButton).onClick += OnClick;
        // Both Invokes call methods by name; HideRankUp cancels only ShowArrow, so the player
        // effect can still appear while the popup fades.
        Invoke("ShowArrow", m_showArrowTime);
        Invoke("ShowMySlotEffect", m_showMyEffect);
    }

    public void CheckPush()
    {
        if(m_uiOtherRankSlot.m_isNpc)
        {
            m_goFacebookPush.SetActive(false);            
        }
        else
        {
            m_goFacebookPush.SetActive(true);
        }
    }

    public void HideRankUp()
    {
        // 화살표 이펙트 나타나기 취소
        CancelInvoke("ShowArrow");

        // 스킵 완료
        m_isDoneSkip = true;

        // 랭크팝업 점점 어둡게
        float time = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Play_RankEffect).fadeTime;
        TweenAlpha.Begin(m_panelMy.gameObject, time, 0.0f);
        TweenAlpha.Begin(m_panelOther.gameObject, time, 0.0f);

        // 패널 비활성화
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_RankEffect, false);
    }

    void ShowArrow()
    {
        m_goArrowUp.SetActive(true);
        m_goArrowDown.SetActive(true);
    }

    void ShowMySlotEffect()
    {
        m_goMySlotEffect.SetActive(true);
    }

    void OnClick(GameObject go)
    {
        if( m_goCloseButton == go)
        {
            CloseMessage();
        }
    }

    /// <summary>
    /// Both guards have to pass before anything is sent or hidden, which keeps a double click from
    /// sending two messages.
    /// </summary>
    void CloseMessage()
    {
        // 스킵시간이 지난 후 가능
        if(Time.time < m_allowSkipTime)
        {
            return;
        }

        // 이미 끝낸 상태이면 리턴한다
        if(m_isDoneSkip)
        {
            return;
        }

        if(m_uiCheckboxPushMessage.isChecked)
        {
            SendPushMessageToFriend();
        }
        HideRankUp();
    }

    /// <summary>
    /// Stores the checkbox state as 1 or 0 under the same key name that Start reads.
    /// </summary>
    void OnActivate()
    {
        if (m_uiCheckboxPushMessage.isChecked)
        {
            CommonUtility.SaveCache<int>("Key_RankUpPushMessage", 1);
        }
        else
        {
            CommonUtility.SaveCache<int>("Key_RankUpPushMessage", 0);
        }
    }

    void SendPushMessageToFriend()
    {
        // Npc에게는 보내지 않는다
        if(m_uiOtherRankSlot.m_isNpc)
        {
            return;
        }

        // An empty key on either slot cancels the message.
        if(string.IsNullOrEmpty(m_uiMyRankSlot.m_userKey) ||
            string.IsNullOrEmpty(m_uiOtherRankSlot.m_userKey))
        {
            return;
        }

        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB == null)
        {
            return;
        }

        // TID 셋팅
        int messageTid = Random.Range(24401, 24406 + 1);
        string message = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText(messageTid), AccountManager.Instance.User.nickname);       // 닉네임 변환
        // The nickname is put into the text first and the stage name second.
        message = Asset_Common.GetReplaceTextStage(message, fieldStageDB.m_fieldStage.m_currStageData.m_stageName);     // 스테이지명 변환

        PluginManager.Instance.SendPushNotification(message, m_uiOtherRankSlot.m_userKey);
    }
}
