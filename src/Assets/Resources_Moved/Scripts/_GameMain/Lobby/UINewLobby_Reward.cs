/*
 * Fades the reward panel in (alpha 1) or out (alpha 0) over 0.1 seconds with TweenAlpha.
 */
using UnityEngine;

[System.Serializable]
public class UINewLobby_Reward
{
	public UIPanel m_panelReward;
	public UINewlobby_Reward_Helper m_rewardHelper;
	
	public void Init()
	{
		
	}
	
	public void OpenPanels()
	{
		TweenAlpha.Begin(m_panelReward.gameObject, 0.1f, 1f);
	}
	
	public void ClosePanels()
	{
		TweenAlpha.Begin(m_panelReward.gameObject, 0.1f, 0f);
	}
}
