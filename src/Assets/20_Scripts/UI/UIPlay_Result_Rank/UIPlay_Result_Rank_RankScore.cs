/*
 * Shows the new-record popup for the player's own slot when the total score beats the best score,
 * then turns on an effect after a delay. ShowRankScore fills the slot with the team name, the
 * total score and the account photo, then activates the new-record panel. HideRankScore sets the
 * slot panel's alpha to zero and deactivates that panel.
 */
using UnityEngine;

public class UIPlay_Result_Rank_RankScore : MonoBehaviour
{
    public UIPanel m_SlotPanel              = null;
    public GameObject m_goEffect            = null;
    public GameObject m_goMySlot            = null;
    public GameObject m_goFacebook          = null;
    public UICheckbox m_CheckBox            = null;
    public float m_playEffectTime           = 0.5f;

    void Awake()
    {
        // The Facebook object is shown only for Facebook accounts.
        m_goFacebook.SetActive( AccountManager.Instance.IsFacebookId);   
    }

    public void ShowRankScore()
    {
        UIPlay_Result_Rank_Slot rankSlot = m_goMySlot.GetComponent<UIPlay_Result_Rank_Slot>();
        if (rankSlot == null)
        {
            return;
        }

        GameData_Result resultGameData = GameDataBase.Instance.m_resultGameData;
        if (resultGameData == null)
        {
            return;
        }

        // The total has to be strictly higher; a total equal to the best shows nothing.
        if (resultGameData.m_myTotalScore <= resultGameData.m_myBestScore)
        {
            return;
        }

        // 팀이름 기입해준다 (점수 팝업이 뜨는 유일 모드가 스토리뿐이므로 팀이름을 넣어준다)
        rankSlot.m_labelUserName.text = NetManager.Instance.UserData.TeamName;
        rankSlot.m_labelUserName.MakeEllipse();
        rankSlot.m_labelScore.text = string.Format("{0:n0}", resultGameData.m_myTotalScore);
        rankSlot.m_SNSTexture.SetTexture(AccountManager.Instance.User.userKey, AccountManager.Instance.User.profileImageUrl);
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Result_NewRecord, true);

        // PlayEffect runs m_playEffectTime seconds later by name, once the panel is active.
        Invoke("PlayEffect", m_playEffectTime);
    }
    public void HideRankScore()
    {
        m_SlotPanel.alpha = 0.0f;
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Result_NewRecord, false);
    }

    public void PlayEffect()
    {
        m_goEffect.SetActive(true);
    }
}
