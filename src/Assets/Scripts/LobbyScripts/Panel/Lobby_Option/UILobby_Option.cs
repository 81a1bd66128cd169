/*
 * Fades and scales the option panel and its drag panel together, up to full for opening and down
 * to zero for closing, over m_tweenDuration seconds. Init does nothing.
 */
using UnityEngine;


[System.Serializable]
public class UILobby_Option
{
	public UIPanel m_panelOption;
	public UIPanel m_panelOptionDrag;

	public float m_tweenDuration = 0.1f;

	private void DoTweens( GameObject go, float duration, float alpha, Vector3 scale )
	{
		TweenAlpha.Begin( go, duration, alpha );
		TweenScale.Begin( go, duration, scale );
	}

	public void Init()
	{

	}

	public void OpenPanels()
	{
		DoTweens( m_panelOption.gameObject, m_tweenDuration, 1f, Vector3.one );
		DoTweens( m_panelOptionDrag.gameObject, m_tweenDuration, 1f, Vector3.one );
	}
	public void ClosePanels()
	{
		DoTweens( m_panelOption.gameObject, m_tweenDuration, 0f, Vector3.zero );
		DoTweens( m_panelOptionDrag.gameObject, m_tweenDuration, 0f, Vector3.zero );
	}
}
