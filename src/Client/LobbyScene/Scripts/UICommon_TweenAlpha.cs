/*
 * Sets a TweenAlpha's enabled state on Awake and, on request, restarts it as a fade from 0 to 1 or
 * from 1 to 0.
 */
using UnityEngine;

public class UICommon_TweenAlpha : MonoBehaviour 
{
	public TweenAlpha				m_tweenAlpha = null;
	public bool						m_awakeEnabled = false;
	
	void Awake()
	{
		if( m_tweenAlpha )
		{
			m_tweenAlpha.enabled = m_awakeEnabled;
		}
	}
	
	public void ActiveTweenAlpha( bool active )
	{
		if( m_tweenAlpha == null )
		{
			return;
		}
		
		m_tweenAlpha.enabled = true;
		
		if( active )
		{
			m_tweenAlpha.from = 0.0f;
			m_tweenAlpha.to = 1.0f;
			m_tweenAlpha.Reset();
		}
		else
		{
			m_tweenAlpha.from = 1.0f;
			m_tweenAlpha.to = 0.0f;
			m_tweenAlpha.Reset();
		}
	}
}
