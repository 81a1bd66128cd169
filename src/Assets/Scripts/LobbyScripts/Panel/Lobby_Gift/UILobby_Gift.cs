/*
 * Groups the inspector-set panels and tweens of the gift gacha screens and plays their open and
 * close animations. The gacha and select screens reuse their own TweenAlpha and TweenScale,
 * rewriting from and to and restarting them. The result screen instead starts tweens on its panel
 * object through DoTweens.
 */
using UnityEngine;

[System.Serializable]
public class UILobby_Gift
{
	public UIPanel m_panelGiftGacha;
	public TweenAlpha m_taGiftGacha;
	public TweenScale m_tsGiftGacha;

	public UIPanel m_panelGiftGachaSelect;
	public TweenAlpha m_taGiftGachaSelect;
	public TweenScale m_tsGiftGachaSelect;

	public UIPanel m_panelGiftGachaResult;

	public UILobby_Common_Message m_uiCommonMessage;

	public float m_tweenDuration = 0.1f;



	/// <summary>
	/// Fades and scales one object together over the same duration. Here it is used only for the
	/// result panel.
	/// </summary>
	private void DoTweens( GameObject go, float duration, float alpha, Vector3 scale )
	{
		TweenAlpha.Begin( go, duration, alpha );
		TweenScale.Begin( go, duration, scale );
	}

	public void Init()
	{
	}

	public void OpenPanel_GiftGacha()
	{
		m_taGiftGacha.enabled = true;
		m_taGiftGacha.from = 0;
		m_taGiftGacha.to = 1;
		// Calling Reset after setting from and to restarts the tween with the new ends. The close
		// methods mirror this with the ends swapped.
		m_taGiftGacha.Reset();

		m_tsGiftGacha.enabled = true;
		m_tsGiftGacha.from = Vector3.zero;
		m_tsGiftGacha.to = Vector3.one;
		m_tsGiftGacha.Reset();
	}
	public void ClosePanel_GiftGacha()
	{
		m_taGiftGacha.enabled = true;
		m_taGiftGacha.from = 1;
		m_taGiftGacha.to = 0;
		m_taGiftGacha.Reset();
		
		m_tsGiftGacha.enabled = true;
		m_tsGiftGacha.from = Vector3.one;
		m_tsGiftGacha.to = Vector3.zero;
		m_tsGiftGacha.Reset();
	}

	public void OpenPanel_GiftGachaSelect()
	{
		m_taGiftGachaSelect.enabled = true;
		m_taGiftGachaSelect.from = 0;
		m_taGiftGachaSelect.to = 1;
		m_taGiftGachaSelect.Reset();
		
		m_tsGiftGachaSelect.enabled = true;
		m_tsGiftGachaSelect.from = Vector3.zero;
		m_tsGiftGachaSelect.to = Vector3.one;
		m_tsGiftGachaSelect.Reset();
	}
	public void ClosePanel_GiftGachaSelect()
	{
		m_taGiftGachaSelect.enabled = true;
		m_taGiftGachaSelect.from = 1;
		m_taGiftGachaSelect.to = 0;
		m_taGiftGachaSelect.Reset();
		
		m_tsGiftGachaSelect.enabled = true;
		m_tsGiftGachaSelect.from = Vector3.one;
		m_tsGiftGachaSelect.to = Vector3.zero;
		m_tsGiftGachaSelect.Reset();
	}

	public void OpenPanel_GiftGachaResult()
	{
		DoTweens( m_panelGiftGachaResult.gameObject, m_tweenDuration, 1f, Vector3.one );
	}
	public void ClosePanel_GiftGachaResult()
	{
		DoTweens( m_panelGiftGachaResult.gameObject, m_tweenDuration, 0f, Vector3.zero );
	}
}
