/*
 * Controls the lobby character selector panel. Awake records the user's main character ID as the
 * selection when online, and Open and Close set the panel's alpha at once while the stage-ready
 * select panel is active, otherwise tweening it over that panel's fade time.
 */
using UnityEngine;

public class UINewLobby_Selector_Char : MonoBehaviour
{
	public UIPanel m_uiPanelChar;

	public UINewLobby_Char_Grid m_charGrid;
	
	// 선택된 캐릭터
	[System.NonSerialized]
	public string m_selectSlotTid = null;

    /// <summary>
    /// 초기 초기화
    /// </summary>
	void Awake () 
    {
        if (GameConfig.Instance.m_onNetwork)
        {
            Shared.CUserData data = NetManager.Instance.UserData;
            if (null == data)
                return;

            m_selectSlotTid = data.MainCharID;
        }
    }

    public void Open()
    {
        DerivedPanel panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageReadySelect);
        if (panel.gameObject.activeSelf == true)
        {
            m_uiPanelChar.alpha = 1f;
        }
        else
        {
            TweenAlpha.Begin(m_uiPanelChar.gameObject, panel.fadeTime, 1f);
        }
        
    }

    public void Close()
    {
        // A panel that is already hidden is left alone, so no fade restarts.
        if (m_uiPanelChar.alpha == 0f)
        {
            return;
        }

        DerivedPanel panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageReadySelect);
        if (panel.gameObject.activeSelf == true)
        {
            m_uiPanelChar.alpha = 0f;
        }
        else
        {
            TweenAlpha.Begin(m_uiPanelChar.gameObject, panel.fadeTime, 0f);
        }
    }
}
