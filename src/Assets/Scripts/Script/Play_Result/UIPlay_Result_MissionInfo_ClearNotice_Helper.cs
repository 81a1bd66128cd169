/*
 * Shows the total-score object and, m_intervalTime1 later, the bonus object. Awake hides both
 * first, and either may be unassigned.
 */
using UnityEngine;
using System.Collections;

// 미션 클리어 표시 위한 스크립트
public class UIPlay_Result_MissionInfo_ClearNotice_Helper : MonoBehaviour 
{
	////////////////////////////////////////
	public GameObject m_goTotalScore;
	public GameObject m_goBonus;
	////////////////////////////////////////
	public float m_intervalTime1	= 0.02f;
	////////////////////////////////////////
	
	// Use this for initialization
	private void Awake() 
	{
		if( m_goTotalScore ) { m_goTotalScore.SetActive( false ); }
		if( m_goBonus ) { m_goBonus.SetActive( false ); }
	}

	// Use this for initialization
	private void Start() 
	{
		StartCoroutine( yActiveAll() );
	}

	// ------------------------------ //
	private IEnumerator yActiveAll()
	{
		if( m_goTotalScore != null )
		{
			m_goTotalScore.SetActive( true );
		}
		
		// Multiplying by Time.timeScale cancels the scaling of WaitForSeconds, so the real gap
		// stays near m_intervalTime1. For example, at timeScale 0.5 it waits 0.01 scaled seconds,
		// which is 0.02 real seconds.
		yield return new WaitForSeconds( m_intervalTime1 * Time.timeScale );

		if( m_goBonus != null )
		{
			m_goBonus.SetActive( true );
		}
	}
}
