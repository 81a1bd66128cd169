/*
 * Plays the mission section's entrance in timed steps. Awake hides every position and scale
 * object. Start notes whether the mission failed by eDeath or eOut, then EnableTween activates the
 * position objects one per m_positionIntervalTime and, m_betweenPosAndScaleIntervalTime later,
 * runs the scale sequence alongside. After the scale sequence and a further
 * m_resultMarkIntervalTime, the mission and character marks on m_resultStep01Control are switched
 * on.
 */
using UnityEngine;
using System.Collections;

// 미션 클리어 표시 위한 스크립트
public class UIPlay_Result_Mission_TweenController : MonoBehaviour 
{
	// ------------------------------ //
	public float m_positionIntervalTime;
	public float m_scaleIntervalTime;
	// ------------------------------ //
	public GameObject[] m_goTweenPositions;
	public GameObject[] m_goTweenScales;
	public UIPlay_Result_Step01_Control		m_resultStep01Control;
	public float m_betweenPosAndScaleIntervalTime = 0.2f;
	public float m_resultMarkIntervalTime = 0.2f;
	// 실패시 출력하지 않을 것들
	private bool	m_noDisplayMissionResultLabel;
	// ------------------------------ //
	
	private void OnDestroy()
	{
		m_resultStep01Control = null;
		
		int 	posSize = m_goTweenPositions.Length;	
		for( int i = 0; i < posSize; i++ )
		{
			m_goTweenPositions[i] = null;
		}
		
		int 	scaleSize = m_goTweenScales.Length;	
		for( int j = 0; j < scaleSize; j++ )
		{
			m_goTweenScales[j] = null;
		}
	}
	
	// Use this for initialization
	private void Awake() 
	{
		DisableAll();
	}
	
	// Use this for initialization
	private void Start() 
	{
		PlayerDataBase_FieldMission fieldMission = PlayerDataBase.Instance.m_fieldMissionDB;
		if( fieldMission != null )
		{
			if( fieldMission.CauseMissionFail == Shared.CGameDefine.MissionFailCause.eDeath ||
				fieldMission.CauseMissionFail == Shared.CGameDefine.MissionFailCause.eOut )
			{
				m_noDisplayMissionResultLabel = true;
			}
		}
		
		StartCoroutine( EnableTween() );
	}

	// ------------------------------ //
	private void DisableAll()
	{
		int 	posSize = m_goTweenPositions.Length;
		
		for( int i = 0; i < posSize; i++ )
		{
			m_goTweenPositions[i].SetActive( false );
		}
		
		int 	scaleSize = m_goTweenScales.Length;
		
		for( int i = 0; i < scaleSize; i++ )
		{
			m_goTweenScales[i].SetActive( false );
		}
	}
	
	private IEnumerator EnableTween()
	{
		StartCoroutine( EnableTweenPosition() );
		
		// The position coroutine is not awaited, so the two sequences overlap. With 3 position
		// objects at 0.1 and a 0.2 gap, positions appear at 0, 0.1 and 0.2, and the scale sequence
		// starts at 0.2. The timeScale factor keeps every wait in real seconds.
		yield return new WaitForSeconds( m_betweenPosAndScaleIntervalTime * Time.timeScale );
		
		StartCoroutine( EnableTweenScale() );
	}
	
	private IEnumerator EnableTweenPosition()
	{
		int 	size = m_goTweenPositions.Length;
		int 	cnt = 0;
		
		while( cnt < size )
		{
			m_goTweenPositions[cnt].SetActive( true );
			cnt++;
			yield return new WaitForSeconds( m_positionIntervalTime * Time.timeScale );
		}
	}
	
	private IEnumerator EnableTweenScale()
	{
		int 	size = m_goTweenScales.Length;
		int 	cnt = 0;
	
		while( cnt < size )
		{
			// After a death or out failure, the scale objects stay hidden, but the loop still
			// waits per entry, so the marks appear at the same moment either way.
			if( m_noDisplayMissionResultLabel == false )
				m_goTweenScales[cnt].SetActive( true );
			cnt++;
			yield return new WaitForSeconds( m_scaleIntervalTime * Time.timeScale );
		}
		
		// MissionResult Check!
		yield return new WaitForSeconds( m_resultMarkIntervalTime * Time.timeScale );
		m_resultStep01Control.Active_MissionMark();
		m_resultStep01Control.Active_CharacterMark();
	}
}
