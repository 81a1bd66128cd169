/*
 * Fills the stage-ready screen. Init loads the selected character, jetpack and two bots into the
 * selector. OpenPanels prepares lobby items and stage info before activating the StageReady panel,
 * and ClosePanels deactivates it.
 */
using UnityEngine;

public class UINewLobby_Ready_Helper : MonoBehaviour
{
	public UINewLobby_LobbyItemControl m_LobbyItemControl;
    public UINewLobby_Ready_Selector m_Selector;
    public UILobby_Ready_ButtonStart m_ButtonStart;

    void OnEnable()
    {
        // 버튼 갯수만큼 넣어준다
        m_ButtonStart.SetCount();
    }

	public void Init()
	{
		// With networking on, the loadout comes from the user's main IDs, and null IDs are passed
		// as empty strings. Offline, a fixed default character and empty slots are used.
		if (GameConfig.Instance.m_onNetwork == true)
		{
			// Network on
            var userData = NetManager.Instance.UserData;
            // Missing user data returns before ResetMsgPanel, so the selector and its message
            // panel keep their previous state.
            if (null == userData) return;

            m_Selector.SetCharacter(userData.MainCharID);


            if (null == userData.MainEquipID)
            {
                m_Selector.SetJetpakc(string.Empty);
            } else {
                m_Selector.SetJetpakc(userData.MainEquipID);
            }

            if ( null == userData.MainPetID1 )
            {
                m_Selector.SetFstBot(string.Empty);
            } else {
                m_Selector.SetFstBot(userData.MainPetID1);
            }

            if (null == userData.MainPetID2)
            {
                m_Selector.SetSndBot(string.Empty);
            } else {
                m_Selector.SetSndBot(userData.MainPetID2);
            }
		}
		else
		{
			// Network off
			m_Selector.SetCharacter("char_tommy");
			m_Selector.SetJetpakc(string.Empty);
			m_Selector.SetFstBot(string.Empty);
			m_Selector.SetSndBot(string.Empty);
		}
        m_Selector.ResetMsgPanel();
    }

	public void OpenPanels()
	{
        m_LobbyItemControl.InitLobbyItems();
		m_Selector.SetStageInfo();
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReady, true);
    }

    public void ClosePanels()
    {
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReady, false);
    }
}
