/*
 * Drives a run-distance bar. StartDistance reads the stage goal, places DZ marks along the bar
 * and, after a short wait, lets Update map the character's x position onto the slider. Each frame
 * the marker and distance label follow the slider, and the run distance is written back to the
 * stage data. The bar is shown only when the stage has no mission time. The goal and bar width
 * must be set before any mark or slider math, since that math divides by the goal and scales by
 * the width.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using PlayInfo;

public class UIPlay_Indicator_Distance_Control : MonoBehaviour
{
	public UIPanel	m_panel;
	
	public UISlider m_distanceBar;
	public Transform m_markIndicator;
	public Transform m_markDestinationFlag;
	public UILabel m_labelDistance;
	public UILabel m_labelTotalDistance;
	
	public Transform m_markDZpoint;
	public GameObject m_markDZprefab;
	/// <summary>
	/// DZ mark objects created by CreateMarkDZ; null until the first stage that has marks.
	/// </summary>
	BetterList<GameObject> m_markDZlist = null;
	
	[NonSerialized]
	public bool m_distanceUpdate = false;
	
	public float m_waitTimeStartDistance = 0.3f;
	
	private PlayerDataBase_FieldChar m_fieldCharDB;
	private PlayerDataBase_FieldStage m_fieldStageDB;
	
	private int m_totalDistanceGoal = 0;
	
	/// <summary>
	/// World x where the run starts; it is subtracted from the goal and from each DZ distance so
	/// the bar begins at zero.
	/// </summary>
	private int m_startPointX = 3;
	
	Transform m_transformForeground;
	float m_totalWidthBar;
	
	void OnDestroy()
	{
		m_fieldCharDB = null;
		m_fieldStageDB = null;

		DestroyMarkDZ();		
	}
	
	void Awake()
	{
		if ( m_distanceBar )
		{
			m_transformForeground = m_distanceBar.foreground;
			m_totalWidthBar = m_transformForeground.localScale.x;	// sprite type 이 sliced, tiled 일 경우 사이즈 다름.
			
			m_distanceBar.sliderValue = 0f;
		}
		
		if ( m_panel )
			m_panel.alpha = 0f;
		
		// 스토리 모드 일때는 맥스 런 디스턴스 개념이 없으므로 마크되는 런 디스턴스가 필요없음.
		if ( GameState.IsGameMode_Story() == true )
		{
			m_labelDistance.gameObject.SetActive( false );
		}

	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( m_fieldCharDB == null )
			return;
		
		if ( m_totalDistanceGoal == 0 )
			return;
		
		if ( m_distanceBar == null )
			return;

		if ( m_distanceUpdate == false )
			return;

		if ( m_distanceBar.sliderValue.Equals( m_totalDistanceGoal ) )
			return;

		Transform CharTransform = m_fieldCharDB.m_fieldChar.m_dpInstTransform;

		if ( CharTransform == null )
			return;

		// Positions the marker from the slider value set on the previous frame, before this
		// frame's value is computed.
		UpdatePosX_IndicatorMark();

		float distancePassed = CharTransform.position.x;
		
		// Example: a character at x 250 with a goal of 1000 gives 0.25; past the goal the slider
		// is held at 1.
		float indicatorValue = distancePassed / m_totalDistanceGoal;

		if ( indicatorValue > 1f )
		{
			m_distanceBar.sliderValue = 1f;
			return;
		}
		
		m_distanceBar.sliderValue = indicatorValue;
	}

	public void UpdatePosX_IndicatorMark()
	{
		// The marker's x is the slider fraction times the bar width, e.g. 0.5 on a 400-wide bar
		// puts it at 200.
		float indicatorValue = (float)m_distanceBar.sliderValue * m_totalWidthBar;
		Vector3 xPos = Vector3.zero;
		xPos.Set( indicatorValue, m_markIndicator.localPosition.y, m_markIndicator.localPosition.z );
		
		m_markIndicator.localPosition = xPos;
		
		// 거리
		if ( m_labelDistance )
		{
			// Converts back to metres, truncating: 0.5 of 1000 is 500, shown as "500m". The value
			// is written to the stage data even in story mode, where the label stays hidden.
			int distancePassed = (int)( m_distanceBar.sliderValue * m_totalDistanceGoal );

			// StageData 에 갱신.
			m_fieldStageDB.RunDistance = distancePassed;

			if ( GameState.IsGameMode_Story() == false )
			{
				m_labelDistance.text = string.Format( "{0:n0}m", distancePassed );
			}
		}
	}
	
	public void StartDistance()
	{
		m_fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		
		if ( m_fieldStageDB != null )
		{
			StageMapData stageMapData = m_fieldStageDB.m_fieldStage.m_currStageMapData;
			
			// A stage with mission time keeps this bar hidden; otherwise the bar fades in over 0.2
			// seconds.
			if ( stageMapData.m_missionTime != 0 )
			{
				if ( m_panel )
					m_panel.alpha = 0f;
			}
			else
			{
				if ( m_panel )
					TweenAlpha.Begin( m_panel.gameObject, 0.2f, 1f ).method = UITweener.Method.EaseOut;
			}
			
			// 총량 정보.
			StageData stageData = m_fieldStageDB.m_fieldStage.m_currStageData;
			
			// Set before CreateMarkDZ, which divides by this goal; e.g. a stage goal of 1003 gives
			// 1000.
			m_totalDistanceGoal = stageData.m_stageDistanceGoal - m_startPointX;

			CreateMarkDZ( stageData, 
			              m_startPointX );

			if ( m_labelTotalDistance )
			{
				m_labelDistance.text = "0m";
				m_labelTotalDistance.text = string.Format("{0:n0}m", m_totalDistanceGoal );
			}
			
			m_fieldStageDB.RunDistance = 0;
			
			DB_PlayScene.Instance.PlayLog( 28, m_totalDistanceGoal );
		}
		
		m_fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		// Updates start only after the coroutine's wait, so the bar stays still during that time.
		StartCoroutine( yStartDistance() );
	}

	// 대기 시간 후에 거리 측정 시작.
	IEnumerator yStartDistance()
	{
		yield return new WaitForSeconds( m_waitTimeStartDistance );
		
		m_distanceUpdate = true;
	}

	private void CreateMarkDZ( StageData stageData, int startPointX )
	{
		if ( stageData.m_stageDistanceDZ == null )
			return;
		
		int DZSize = stageData.m_stageDistanceDZ.size;
		
		if ( DZSize == 0 )
			return;
		
		if ( m_markDZlist == null )
			m_markDZlist = new BetterList<GameObject>();
		else
		{
			m_markDZlist.Clear();
		}

		for( int i = 0, imax = DZSize ; i < imax ; ++i )
		{
			GameObject markDZ = GameObject.Instantiate( m_markDZprefab ) as GameObject;
			
			if ( markDZ == null )
				continue;
			
			UIPanel panel = markDZ.GetComponent<UIPanel>();
			if ( panel )
				DestroyObject( panel );
			
			Transform markDZTransform = markDZ.transform;
			markDZTransform.parent = m_markDZpoint;
			markDZTransform.localPosition = Vector3.zero;
			markDZTransform.localRotation = Quaternion.identity;
			markDZTransform.localScale = Vector3.one;
			
			// A DZ at 503 with a goal of 1000 on a 400-wide bar lands at (500 / 1000) * 400 = 200.
			int runDistance = stageData.m_stageDistanceDZ[ i ] - m_startPointX;
			
			Vector3 xPos = Vector3.zero;
			float indicatorValue = 0f;
			float distanceValue = (float)runDistance / (float)m_totalDistanceGoal;
			indicatorValue = distanceValue * m_totalWidthBar;
			xPos.Set( indicatorValue, markDZTransform.localPosition.y, markDZTransform.localPosition.z );

			markDZTransform.localPosition = xPos;
			
			m_markDZlist.Add( markDZ );
		}
	}
	
	/// <summary>
	/// Empties and drops the list of marks without destroying the mark objects.
	/// </summary>
	private void DestroyMarkDZ()
	{
		if ( m_markDZlist == null )
			return;
		
		m_markDZlist.Clear();
		m_markDZlist = null;
	}
}
