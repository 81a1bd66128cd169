/*
 * Plays an iTween punch-scale on its own GameObject and on an optional linked object, either at
 * Start or when called, optionally after a delay.
 */
using UnityEngine;

public class UICommon_TweenPunchScale2 : MonoBehaviour 
{
	public Vector3					m_punchAmount = Vector3.zero;
	public float					m_punchTime = 0;
	public bool						m_start = false;
	public float					m_delay = 0;
	public GameObject				m_linkTarget = null;
	
	void Awake() 
	{
		// Any positive delay makes the punch play at Start.
		if( m_delay > 0 )
		{
			m_start = true;
		}
	}

	void Start()
	{
		if( m_start )
		{
			DoTweenPunchScale();
		}
	}
	
	public void DoTweenPunchScale()
	{
		if( m_delay > 0 )
		{
			// Invoke finds the method by name, so PunchScale must keep that name.
			Invoke("PunchScale", m_delay);
			return;
		}
		
		PunchScale();
	}
	
	private void PunchScale()
	{
		float time = m_punchTime * Time.timeScale;
		
		iTween.PunchScale( this.gameObject, m_punchAmount, time );
		
		if( m_linkTarget )
		{
			iTween.PunchScale( m_linkTarget, m_punchAmount, time );
		}
	}
}
