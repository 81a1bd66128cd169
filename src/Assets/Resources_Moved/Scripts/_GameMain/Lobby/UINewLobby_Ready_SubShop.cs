/*
 * Fades three lobby sub-shop panels in and out. Each Open method tweens its panel's alpha to 1 and
 * each Close method tweens it to 0, all over the shared m_tweenDuration. currentSubShop only
 * stores a selection here, and nothing in this class reads it.
 */
using UnityEngine;
using Shared;


[System.Serializable]
public class UINewLobby_Ready_SubShop
{
	/////////////////////////////////////////
	// 서브샵1 <- 보조로봇 에이전트 
	// 서브샵2 <- 보호막
	// 서브샵3 <- 생명
	public Asset_Common.SubShopType currentSubShop { get; set; }

	public UIPanel m_panelSecondBot;
	public UIPanel m_panelShield;
	public UIPanel m_paenlAddHeart;
	/// <summary>
	/// Seconds for every open or close fade; the default 0.1 makes the switch nearly instant.
	/// </summary>
	public float m_tweenDuration = 0.1f;

	public void Init()
	{

	}

	public UINewLobby_Ready_SubShop()
	{}


	private void DoTweens(GameObject go, float duration, float alpha, Vector3 scale)
	{
		TweenAlpha.Begin(go, duration, alpha);
	}


	public void OpenSndBotPanels()
	{
		DoTweens(m_panelSecondBot.gameObject, m_tweenDuration, 1f, Vector3.one);
	}
	public void CloseSndBotPanels()
	{
		DoTweens(m_panelSecondBot.gameObject, m_tweenDuration, 0f, Vector3.zero);
	}

	public void OpenShieldPanels()
	{
		DoTweens(m_panelShield.gameObject, m_tweenDuration, 1f, Vector3.one);
	}
	public void CloseShieldPanels()
	{
		DoTweens(m_panelShield.gameObject, m_tweenDuration, 0f, Vector3.zero);
	}

	public void OpenHeartPanels()
	{
		DoTweens(m_paenlAddHeart.gameObject, m_tweenDuration, 1f, Vector3.one);
	}
	public void CloseHeartPanels()
	{
		DoTweens(m_paenlAddHeart.gameObject, m_tweenDuration, 0f, Vector3.zero);
	}

}
