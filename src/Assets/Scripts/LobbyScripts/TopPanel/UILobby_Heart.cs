/*
 * Shows or hides the heart tab, doing nothing when no object is assigned. Init starts it hidden.
 */
using UnityEngine;

[System.Serializable]
public class UILobby_Heart
{
	public GameObject m_ObjHeart;
	public GameObject m_ObjSlotAskHeart;
	public GameObject m_ObjSlotNotHeart;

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
		if( m_ObjHeart == null )		return;
		UpdateSlot();
		m_ObjHeart.SetActive( true );
	}
	public void CloseTab()
	{
		if( m_ObjHeart == null )		return;
		m_ObjHeart.SetActive( false );
	}
	/// <summary>
	/// GameConfig's send-heart flag decides which one of the two slots is shown. If either slot is
	/// missing, nothing changes. OpenTab calls this first, so the tab opens in the current state.
	/// </summary>
	public void UpdateSlot()
	{
		if( m_ObjSlotAskHeart == null || m_ObjSlotNotHeart == null ) 	return;
		if( GameConfig.Instance.m_isSendHeartOn ) {
			m_ObjSlotAskHeart.SetActive( true );
			m_ObjSlotNotHeart.SetActive( false );
		} else {
			m_ObjSlotAskHeart.SetActive( false );
			m_ObjSlotNotHeart.SetActive( true );		
		}
	}
}
