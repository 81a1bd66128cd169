using UnityEngine;

/// <summary>
/// 스테이지 준비 선택창의 보조로봇 탭
/// </summary>
public class UINewLobby_Selector_Bot : MonoBehaviour
{
	public UIPanel m_uiPanelBot;
	public UINewLobby_Bot_Grid m_botGrid;						// 보조로봇 목록
	public UINewLobby_Selector_Bot_Helper m_botHelper;			// 장착 슬롯 (1, 2)

	public void Open()
	{
		DerivedPanel panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageReadySelect);
		if (panel.gameObject.activeSelf)
		{
			m_uiPanelBot.alpha = 1.0f;
		}
		else
		{
			TweenAlpha.Begin(m_uiPanelBot.gameObject, panel.fadeTime, 1.0f);
		}
	}

	public void Close()
	{
		if (m_uiPanelBot.alpha == 0.0f)
		{
			return;
		}

		DerivedPanel panel = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageReadySelect);
		if (panel.gameObject.activeSelf)
		{
			m_uiPanelBot.alpha = 0.0f;
		}
		else
		{
			TweenAlpha.Begin(m_uiPanelBot.gameObject, panel.fadeTime, 0.0f);
		}
	}
}
