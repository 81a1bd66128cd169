/*
 * Runs a countdown bar for stages with a mission time. StartTimeAttack reads the limit and, after
 * a short wait, Update advances the elapsed time and the slider fraction. Slider changes move the
 * marker and refresh the remaining-time label. Once the fraction reaches 1 they end the run:
 * time-up is flagged, game time slows to 0.1 and the character's layer is switched. A clear or
 * time-over label then shows and the result screen opens. The result text depends on whether all
 * missions are complete.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using PlayInfo;

public class UIPlay_Indicator_TimeAttack_Control : MonoBehaviour
{
	public UIPanel	m_panel;
	
	public UISlider m_timeBar;
	public Transform m_markIndicator;
	public Transform m_markTimesUp;
	
	public UILabel m_labelTimeCount;
	public UILabel m_labelTimeTotalCount;
	
	public GameObject m_goResultTimeAttack;
	public UILabel m_labelResultTimeAttack;

	[NonSerialized]
	public bool m_timesUp = false;
	
	public float m_waitTimeStartTimeAttack = 0.3f;
	
	private PlayerDataBase_FieldMission m_fieldMissionDB;
	
	/// <summary>
	/// The limit in seconds; while it is zero there is no countdown, and both Update and
	/// OnSliderChange stop early.
	/// </summary>
	private float m_barTotalTime = 0f;
	private float m_barDeltaTime = 0f;

	private bool m_timeUpdate = false;

	/// <summary>
	/// Whole seconds left, last recorded while under ten seconds; reset at the start and at
	/// time-up.
	/// </summary>
	private int alertCountTime = 0;
	
	Transform m_transformForeground;
	float m_totalWidthBar;
	
	void OnDestroy()
	{
		m_fieldMissionDB = null;
	}
	
	void Awake()
	{
		if ( m_timeBar )
		{
			m_transformForeground = m_timeBar.foreground;
			m_totalWidthBar = m_transformForeground.localScale.x;
			
			m_timeBar.sliderValue = 0f;
		}
		
		if ( m_panel )
			m_panel.alpha = 0f;
		
		// result
		if ( m_goResultTimeAttack )
			m_goResultTimeAttack.SetActive( false );
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( m_barTotalTime == 0f )
			return;
				
		if ( m_timeUpdate == false )
			return;
		
		if ( m_timeBar == null )
			return;
		
		if ( m_timeBar.sliderValue.Equals( m_barTotalTime ) == true )
		{
			return;
		}
		
		m_barDeltaTime += Time.deltaTime;
		
		// Clamps at the limit: with 60 seconds and 60.02 elapsed, elapsed becomes 60 and the
		// slider 1.
		if ( m_barTotalTime < m_barDeltaTime )
		{
			m_barDeltaTime = m_barTotalTime;
			m_timeBar.sliderValue = 1f;
			return;
		}
		
		m_timeBar.sliderValue = m_barDeltaTime / m_barTotalTime;
	}
	
	/// <summary>
	/// Slider change handler; refreshes the marker and labels only once a limit is set.
	/// </summary>
	private void OnSliderChange()
	{
		if ( m_barTotalTime == 0f )
			return;
		
		UpdatePosX_IndicatorMark();
	}
	
	private void InitPosX_MarkAll()
	{
	}
	
	private void UpdatePosX_IndicatorMark()
	{
		float indicatorValue = (float)m_timeBar.sliderValue * m_totalWidthBar;
		
		Vector3 xPos = Vector3.zero;
		xPos.Set( indicatorValue, m_markIndicator.localPosition.y, m_markIndicator.localPosition.z );
		
		m_markIndicator.localPosition = xPos;
		
		// 남은 시간
		if ( m_labelTimeCount )
		{
			float timePassed = m_barTotalTime - m_barDeltaTime;
			
			TimeSpan timePassedMS = TimeSpan.FromSeconds( timePassed );
			
			// Milliseconds divided by 10 gives hundredths, so 9.37 seconds left shows as 00:09:37.
			m_labelTimeCount.text = string.Format( "{0:00}:{1:00}:{2:00}", timePassedMS.Minutes, timePassedMS.Seconds, (timePassedMS.Milliseconds)/10 );
		}
		
		if ( m_timeBar.sliderValue >= 1f )
		{
			TimesUp();
			
			alertCountTime = 0;
		}
		else
		{
			float timePassed = m_barTotalTime - m_barDeltaTime;
			
			if ( timePassed < 10f )
			{
				// Rounds up, so 9.37 seconds left records 10.
				int intTimePassed = Mathf.CeilToInt( timePassed );

				if ( intTimePassed != alertCountTime )
				{
					alertCountTime = intTimePassed;
				}
			}
		}
	}

	public bool IsTimeAttackStage()
	{
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if ( fieldStageDB == null )
			return false;
		
		StageMapData stageMapData = fieldStageDB.m_fieldStage.m_currStageMapData;

		return ( stageMapData.m_missionTime > 0 ) ? true : false;
	}

	public void StartTimeAttack()
	{
		alertCountTime = 0;
		
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		
		if ( fieldStageDB != null )
		{
			StageMapData stageMapData = fieldStageDB.m_fieldStage.m_currStageMapData;
			
			// Stages without mission time hide the panel and return before the countdown coroutine
			// starts.
			if ( stageMapData.m_missionTime == 0)
			{
				if ( m_panel )
					m_panel.alpha = 0f;
				
				return;
			}
			else
			{
				// The panel fades in only in story mode; otherwise its alpha is left as it is.
				if ( m_panel  && GameState.IsGameMode_Story() )
					TweenAlpha.Begin( m_panel.gameObject, 0.2f, 1f ).method = UITweener.Method.EaseOut;
			}
			
			// 타임어택 총량 세팅.
			m_barTotalTime = stageMapData.m_missionTime;
			
			if ( m_labelTimeTotalCount )
			{
				TimeSpan ts = TimeSpan.FromSeconds( m_barTotalTime );
				// The total shows minutes and seconds only, e.g. 90 seconds as 01:30.
				m_labelTimeTotalCount.text = string.Format( "{0:00}:{1:00}", ts.Minutes, ts.Seconds );
			}
		}
		
		m_fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;

		StartCoroutine( yStartTimeAttack() );
	}
	
	// 대기 시간 후에 제한 시간 시작.
	IEnumerator yStartTimeAttack()
	{
		// At a time scale of 1 this waits 0.3 seconds before Update begins advancing time.
		yield return new WaitForSeconds( m_waitTimeStartTimeAttack * Time.timeScale );
		
		m_timeUpdate = true;
	}
	
	private void TimesUp()
	{		
		m_timesUp = true;
		m_timeUpdate = false;
		
		yTimesUp();
	}

	private void yTimesUp()
	{		
		// Slows all scaled time to a tenth; the result screen delay below is scaled by this same
		// value.
		Time.timeScale = 0.1f;

		CheckCharacter();
		
		CheckResultLabel();

		CalculateResult();
	}
	
	private void CheckCharacter()
	{
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if ( fieldCharDB == null )
			return;
		
		FieldCharInstance fieldCharInst = fieldCharDB.m_fieldChar.m_components;
		
		if ( fieldCharInst.m_myBasicControl == null )
			return;
		
		fieldCharInst.m_myBasicControl.ChangeLayer( false );
	}

	private void CheckResultLabel()
	{
		if ( m_goResultTimeAttack == null )
			return;
		
		m_goResultTimeAttack.SetActive( true );
		
		if ( m_fieldMissionDB.IsTotalMissionComplete == true )
		{
			if ( m_labelResultTimeAttack )
				m_labelResultTimeAttack.text = "Mission Clear";
		}
		else
		{
			if ( m_labelResultTimeAttack )
				m_labelResultTimeAttack.text = "Time Over";
		}
	}
	
	private void HideResultLabel()
	{
		TweenPosition.Begin( m_goResultTimeAttack, 0.2f, new Vector3(-1000f, 0f, 0f ) );
	}
	
	/// <summary>
	/// Opens the result screen with a delay of 1 times the current time scale, which is 0.1 after
	/// time-up.
	/// </summary>
	private void CalculateResult()
	{
		// 정산!!
		UIPlayManager.Instance.m_ResultControl.Show( 1f * Time.timeScale );
	}
	
	private void Update_CheckMission()
	{
		if ( m_fieldMissionDB == null )
			return;
		
		if ( m_fieldMissionDB.GetTotalMissionComplete() == false )
			return;
		
		TimesUp();
	}
}
