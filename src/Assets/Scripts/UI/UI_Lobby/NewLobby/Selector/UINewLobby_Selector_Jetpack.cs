/*
 * Holds the jetpack selector's panel and grid and shows or hides it by panel alpha. Open and Close
 * set alpha at once when the stage-ready select panel is already active, and fade over that
 * panel's fadeTime otherwise.
 */
using UnityEngine;
using Shared;

public class UINewLobby_Selector_Jetpack : MonoBehaviour {

	public UIPanel m_uiPanelJetpack;
	public UINewLobby_Jetpack_Grid m_jetGrid;
	[System.NonSerialized]
	public string m_selectSlotTid;

	void Awake()
	{
		if (GameConfig.Instance.m_onNetwork == true)
		{
			CUserData Userdata = NetManager.Instance.UserData;
			if (Userdata == null)
				return;

			// A null or empty main equip falls back to a fixed default tid. Offline mode or
			// missing user data leaves the field null.
			if (Userdata.MainEquipID == null || Userdata.MainEquipID == string.Empty)
				m_selectSlotTid = "gear_rocket00";
			else
				m_selectSlotTid = Userdata.MainEquipID;
		}
	}
	
	public void Open() 
	{
        DerivedPanel _panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageReadySelect);
        if (_panel.gameObject.activeSelf)
        {
            m_uiPanelJetpack.alpha = 1.0f;
        }
        else
        {
            TweenAlpha.Begin(m_uiPanelJetpack.gameObject, _panel.fadeTime, 1.0f);
        }
	}
	
	public void Close() 
	{
        // Already hidden, so no alpha change or fade is started.
        if (m_uiPanelJetpack.alpha == 0.0f)
            return;

        DerivedPanel _panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageReadySelect);
        if (_panel.gameObject.activeSelf)
        {
            m_uiPanelJetpack.alpha = 0.0f;
        }
        else
        {
            TweenAlpha.Begin(m_uiPanelJetpack.gameObject, _panel.fadeTime, 0.0f);
        }
	}
}
