/*
 * Shows or hides the gold tab object, doing nothing when none is assigned. Init starts it hidden.
 */
using UnityEngine;

[System.Serializable]
public class UILobby_Gold
{
	public GameObject m_ObjGold;

	public float m_tweenDuration = 0.1f;



	private void DoTweens( GameObject go, float duration, float alpha, Vector3 scale )
	{
		TweenAlpha.Begin( go, duration, alpha );
		TweenScale.Begin( go, duration, scale );
	}


	public void Init()
	{
		CloseTab();
	}

	public void OpenTab()
	{
		if( m_ObjGold == null )		return;
		m_ObjGold.SetActive( true );
	}
	public void CloseTab()
	{
		if( m_ObjGold == null )		return;
		m_ObjGold.SetActive( false );
	}
}
