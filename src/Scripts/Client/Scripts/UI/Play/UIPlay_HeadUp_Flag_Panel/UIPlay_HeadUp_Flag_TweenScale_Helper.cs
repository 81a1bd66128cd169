/*
 * Replays a uniform scale tween each time the object is enabled, restoring the from, to, delay and
 * duration captured on the first enable so earlier runs cannot change them. The first enable that
 * finds a UIPanel also fades that panel in.
 */
using UnityEngine;

public class UIPlay_HeadUp_Flag_TweenScale_Helper : MonoBehaviour
{
	private TweenScale m_ts;

	private float m_fromOriginVal;
	private float m_toOriginVal;

	private float m_delayOriginVal;
	private float m_durationOriginVal;

	//를 적용 시키는 Panel 체크.
	private UIPanel m_panel;

	void OnDestroy()
	{
		m_ts = null;
		m_panel = null;
	}

	void OnEnable()
	{
		if (m_ts == null)
		{
			m_ts = GetComponent<TweenScale>();

			m_fromOriginVal = m_ts.from.x;
			m_toOriginVal = m_ts.to.x;

			m_delayOriginVal = m_ts.delay;
			m_durationOriginVal = m_ts.duration;
		}

		m_ts.enabled    = true;
		m_ts.from.Set( m_fromOriginVal, m_fromOriginVal, 0f );
		m_ts.to.Set( m_toOriginVal, m_toOriginVal, 0f );
		
		m_ts.delay      = m_delayOriginVal;
		m_ts.duration   = m_durationOriginVal;
		
		m_ts.Reset();
		
		if ( m_panel == null )
		{
			m_panel = GetComponent<UIPanel>();
			
			if ( m_panel )
			{
				m_panel.alpha = 0f;
				TweenAlpha.Begin( m_panel.gameObject, 0.1f, 1f );
			}
		}
	}
}
