/*
 * Plays the result-screen bonus sequence: a coroutine started from Start walks the combo, life,
 * perfect and level bonuses in that order, and skips any whose percent on the score control is
 * zero. For each bonus it shows that bonus object, adds the bonus to the stored total at once,
 * counts the score label and star gauge up to the new total over a set time, then hides the object
 * again. After the bonuses, week ranking mode may show a new-record mark, then shows the star
 * mark, opens each Result one at a time and shows the home button. Story mode only shows the star
 * mark.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_Result_MissionInfo_ClearNotice_Bonus_Helper : MonoBehaviour 
{
	////////////////////////////////////////
	public GameObject 	m_goBonusCombo;
	public GameObject 	m_goBonusLife;
	public GameObject 	m_goBonusPerfect;
	public GameObject 	m_goBonusLevel;

	[HideInInspector]
	public float		m_accumulateScoreValue;		// 보너스에 의해서 증가되는 점수 값
	[HideInInspector]
	public float		m_accumulateBonusLessPercent;	// 보너스에 의해서 남아있는 백분율("80%의 bonus" -> "60%의 bonus" ...)
	////////////////////////////////////////
	public GameObject						m_starClearMarkControl;
	public	UIPlay_ScoreStepGauge_Control	m_scoreStepGaugeControlForRankMode;
	public	GameObject						m_buttonHomeForRankMode;
	public	GameObject						m_goNewRecord;
	////////////////////////////////////////
	public enum BonusActiveOrder
	{
		eCombo = 0,
		eLife,
		ePerfect,
		eLevel
	}
	////////////////////////////////////////
	private UICommon_Sound3		m_soundControl;
	/// <summary>
	/// Set once, before any bonus is added, so each percent bonus uses the pre-bonus score: combo
	/// 10% and life 20% on 1000 give 100 and 200, not 100 and 220.
	/// </summary>
	private int					m_originTotalScore;
	////////////////////////////////////////
	public Result[]				m_ResultList;
	////////////////////////////////////////
	public float m_addScoreDeltaTime		= 0.6f;
	public float m_addScoreIntervalTime		= 0.01f;
	public float m_addScoreDeltaTimeR		= 1.2f;
	public float m_addScoreIntervalTimeR	= 0.04f;
	////////////////////////////////////////
	
	private void OnDestroy()
	{
		if( (bool)m_goBonusCombo  ) { 	m_goBonusCombo = null; }
		if( (bool)m_goBonusLife  ) { 	m_goBonusLife = null; }
		if( (bool)m_goBonusPerfect  ) { m_goBonusPerfect = null; }
		if( (bool)m_goBonusLevel  ) { 	m_goBonusLevel = null; }	
		if( (bool)m_starClearMarkControl  ) { m_starClearMarkControl = null; }
		if( (bool)m_scoreStepGaugeControlForRankMode  ) { 	m_scoreStepGaugeControlForRankMode = null; }	
		if( (bool)m_buttonHomeForRankMode  ) { 	m_buttonHomeForRankMode = null; }	
		if( (bool)m_goNewRecord  ) { 	m_goNewRecord = null; }
		
		if( (bool)m_soundControl  ) { m_soundControl = null; }
		
		// Stops a count-up still running, since it would otherwise keep writing to the label after
		// the references above are cleared.
		StopAllCoroutines();
	}
	
	/// <summary>
	/// Hides every bonus and mark object so each appears only when the sequence turns it on. It
	/// also caches the sound component, which yAddBonusScore plays without a null check.
	/// </summary>
	private void Awake()
	{
		if( m_goBonusCombo ) { m_goBonusCombo.SetActive( false ); }
		if( m_goBonusLife ) { m_goBonusLife.SetActive( false ); }
		if( m_goBonusPerfect ) { m_goBonusPerfect.SetActive( false ); }
		if( m_goBonusLevel ) { m_goBonusLevel.SetActive( false ); }

		if( m_starClearMarkControl  ) { m_starClearMarkControl.SetActive( false ); }
		if( m_buttonHomeForRankMode  ) { m_buttonHomeForRankMode.SetActive( false ); }
		if( m_goNewRecord ) { m_goNewRecord.SetActive( false ); }

		m_soundControl = gameObject.GetComponent< UICommon_Sound3 >();
	}
	
	// Use this for initialization
	void Start() 
	{
		Start_ActiveBonusGameObject();
	}
	
	// ---------------------------------------- //
	public void		Start_ActiveBonusGameObject()
	{
		StartCoroutine( yStart_ActiveBonusGameObject() );
	}
	// ---------------------------------------- //
	
	
	private void ActiveBonusGameObject( BonusActiveOrder activeOrder, bool enable )
	{
		switch( activeOrder )
		{
		case BonusActiveOrder.eCombo:
			{
				if( m_goBonusCombo  ) { m_goBonusCombo.SetActive( enable ); }
				break;
			}
		case BonusActiveOrder.eLife:
			{
				if( m_goBonusLife  ) { m_goBonusLife.SetActive( enable ); }
				break;
			}
		case BonusActiveOrder.ePerfect:
			{
				if( m_goBonusPerfect  ) { m_goBonusPerfect.SetActive( enable ); }
				break;
			}
		case BonusActiveOrder.eLevel:
			{
				if( m_goBonusLevel  ) { m_goBonusLevel.SetActive( enable ); }
				break;
			}		
		}
	}

	// Use BonusScore
	private IEnumerator yStart_ActiveBonusGameObject()
	{
		// In week ranking, a missing field mission DB ends the sequence with nothing shown. An
		// eOut failure shows only the home button and skips all bonuses.
		if( GameState.IsGameMode_WeekRanking() == true )
		{
			PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
			if( fieldMissionDB == null )
				yield break;
			
			if( fieldMissionDB.CauseMissionFail == Shared.CGameDefine.MissionFailCause.eOut )
			{
				Active_ButtonHome();
				yield break;
			}
		}
		
		GameData_Result resultData = GameDataBase.Instance.m_resultGameData;
		m_originTotalScore = resultData.m_myTotalScore;
		
		UIPlay_Result_Score_Control	uiScoreControl = UIPlay_Result_Control.Instance.GetScoreControl();
		if( uiScoreControl == null  )
			yield break;
	
		float bonusWaitTime = m_addScoreDeltaTime + 0.05f;
		
		int bounsPercent = uiScoreControl.m_bounsComboPercent;	
		if( bounsPercent != 0 )
		{
			ActiveBonusGameObject( BonusActiveOrder.eCombo, true );
			// Waiting on the nested coroutine makes the bonuses play one after another, so each
			// adds to the total left by the one before.
			yield return StartCoroutine( yAddBonusScore( BonusActiveOrder.eCombo ) );
			ActiveBonusGameObject( BonusActiveOrder.eCombo, false );
		}
		
		bounsPercent = uiScoreControl.m_bonusLifePercent;	
		if( bounsPercent != 0 )
		{
			ActiveBonusGameObject( BonusActiveOrder.eLife, true );
			yield return StartCoroutine( yAddBonusScore( BonusActiveOrder.eLife ) );
			ActiveBonusGameObject( BonusActiveOrder.eLife, false );
		}
		
		bounsPercent = uiScoreControl.m_bonusPerfectPercent;	
		if( bounsPercent != 0 )
		{
			ActiveBonusGameObject( BonusActiveOrder.ePerfect, true );
			yield return StartCoroutine( yAddBonusScore( BonusActiveOrder.ePerfect ) );
			ActiveBonusGameObject( BonusActiveOrder.ePerfect, false );
		}
		
		bounsPercent = uiScoreControl.m_bonusLevelPercent;	
		if( bounsPercent != 0 )
		{
			ActiveBonusGameObject( BonusActiveOrder.eLevel, true );
			yield return StartCoroutine( yAddBonusScore( BonusActiveOrder.eLevel ) );
			ActiveBonusGameObject( BonusActiveOrder.eLevel, false );
		}


		if( GameState.IsGameMode_WeekRanking() == true )
		{
			// 신기록 활성화
			PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
			// Compares against m_myTotalScore, which by now includes every bonus added above.
			if( fieldStageDB != null && fieldStageDB.StageBestScore < resultData.m_myTotalScore ) 
			{
				yield return new WaitForSeconds( 0.1f );
				Active_NewRecord();
			}
			
			yield return new WaitForSeconds( 0.5f );
			Active_AchieveStarMark();
			
			yield return new WaitForSeconds( 0.8f );
			
			// Each Result is opened, then polled once per frame until it closes, so they appear
			// strictly one after another.
			for( int index = 0; index < m_ResultList.Length; index++ )
			{
				m_ResultList[index].Open();
				
				while( m_ResultList[index].IsClosed() == false )
				{
					yield return null;
				}
			}

			// When reward gold was earned, the home button appears one second later than
			// otherwise.
			int addGoldCount = ScoreManager.Instance.m_getScoreRewardGoldCount;
			if( addGoldCount > 0 )
			{
				yield return new WaitForSeconds( 1.0f );
				Active_ButtonHome();
			}
			else
			{
				Active_ButtonHome();
			}
		}
		else if( GameState.IsGameMode_Story() == true )
		{
			Active_AchieveStarMark();
		}
	}

	/// <summary>
	/// Computes one bonus, adds it to the result total, then animates the label and gauge from the
	/// old total up to the new one while the count-up sound plays.
	/// </summary>
	private IEnumerator	yAddBonusScore( BonusActiveOrder activeOrder )
	{
		float						addScoreDeltaTime;
		float						addScoreIntervalTime;
		if( GameState.IsGameMode_Story() == true )
		{
			addScoreDeltaTime = m_addScoreDeltaTime;
			addScoreIntervalTime = m_addScoreIntervalTime;
		}
		else
		{
			addScoreDeltaTime = m_addScoreDeltaTimeR;
			addScoreIntervalTime = m_addScoreIntervalTimeR;
		}
			
		UIPlay_Result_Score_Control	uiScoreControl = UIPlay_Result_Control.Instance.GetScoreControl();
		UILabel						labelTotalScore = uiScoreControl.m_labelClearTotalScore;

		int 		bonusPercent = 0;
		float		bonusScore = 0.0f;
		
		switch( activeOrder )
		{
		case BonusActiveOrder.eCombo:
			{
				bonusPercent = uiScoreControl.m_bounsComboPercent;	
				// For example, 1000 × 15 × 0.01 gives 150.
				bonusScore = (float)m_originTotalScore * (float)bonusPercent * 0.01f;
				break;
			}
		case BonusActiveOrder.eLife:
			{
				bonusPercent = uiScoreControl.m_bonusLifePercent;	
				bonusScore = (float)m_originTotalScore * (float)bonusPercent * 0.01f;
				break;
			}
		case BonusActiveOrder.ePerfect:
			{
				bonusPercent = uiScoreControl.m_bonusPerfectPercent;	
				bonusScore = (float)m_originTotalScore * (float)bonusPercent * 0.01f;
				break;
			}
		case BonusActiveOrder.eLevel:
			{
				byte userLevel = PlayerDataBase.Instance.UserLevel;
				// The level bonus comes from the user-level formula rather than a percent, so
				// bonusPercent stays 0 for this case.
				bonusScore = GameDataBase.Instance.UserLevelFormula.GetAddScore( userLevel, m_originTotalScore );

				break;
			}	
		}
		
		GameData_Result resultData = GameDataBase.Instance.m_resultGameData;
		
		// 게이지 세팅 관련
		UIPlay_StarScore uiStarScoreGauge = UIPlayManager.Instance.m_uiStarScoreGauge;
		
		// 보너스로 점수 증가 루틴
		int			oldFinalScore = resultData.m_myTotalScore;
		// The stored total gets the rounded-up bonus right away, so 150.2 adds 151. Everything
		// below only changes what is displayed.
		int			newBonusScore = Mathf.CeilToInt( bonusScore );
		resultData.m_myTotalScore += newBonusScore;
		DB_PlayScene.Instance.PlayLog( (int)DB_PlayLog.Type.eLog_ScoreBonus, newBonusScore );
		
		float   	total = bonusScore;
		// Both timings are multiplied by Time.timeScale. v is points per second, so 150 over 0.6 s
		// gives 250, or 2.5 points per 0.01 s step.
		float   	time = addScoreDeltaTime * Time.timeScale;
		float		v = total / time;
		float		maxTime = Time.time + time;
		
		m_soundControl.Play( true );

		m_accumulateScoreValue = 0.0f;
		m_accumulateBonusLessPercent = bonusPercent;
		
		System.Text.StringBuilder			sb = GameCommon.Instance.m_stringBuilder32;
		int									tempResult = 0;
		float								intervalTime = addScoreIntervalTime * Time.timeScale;
		while( Time.time <= maxTime )
		{
			// Once the shown amount passes the bonus, accumulation stops, but the loop keeps
			// waiting until maxTime.
			if( m_accumulateScoreValue <= total )
			{
				float scoreVal = v * intervalTime;
				m_accumulateScoreValue += scoreVal;
					
				// Truncating to int can leave the shown value slightly off the stored total. The
				// write after the loop sets the exact value.
				tempResult = (int)oldFinalScore + (int)m_accumulateScoreValue;
					
				// The shared StringBuilder is cleared before each use, so only the current number
				// is formatted.
				sb.Remove( 0, sb.Length );
				sb.AppendFormat( "{0:n0}", tempResult );
				labelTotalScore.text = sb.ToString();
				
				// TotalScore Gauge Scale 설정
				// 스테이지 모드
				if( GameState.IsGameMode_Story() == true )
				{
					uiStarScoreGauge.AdjustStarGauge( (int)tempResult );
				}
				else
				{
					m_scoreStepGaugeControlForRankMode.SetStarGaugeValue( (int)tempResult );
				}
			}

			yield return new WaitForSeconds( intervalTime );	
		}
	
		// Writes the exact stored total so the label and gauge end on m_myTotalScore whatever the
		// step rounding was.
		labelTotalScore.text = string.Format( "{0:n0}", resultData.m_myTotalScore );
		if( GameState.IsGameMode_Story() == true )
		{
			uiStarScoreGauge.AdjustStarGauge( resultData.m_myTotalScore );
		}
		else
		{
			m_scoreStepGaugeControlForRankMode.SetStarGaugeValue( resultData.m_myTotalScore );
		}
		
		m_soundControl.Stop();
	}

	private void Active_AchieveStarMark()
	{
		if( m_starClearMarkControl == null )
			return;

		m_starClearMarkControl.SetActive( true );
	}
	
	private void Active_NewRecord()
	{
		if( m_goNewRecord == null )
			return;
		
		m_goNewRecord.SetActive( true );
		// Fades the new-record mark to full alpha over 0.1 seconds with an ease-out curve.
		TweenAlpha tween = TweenAlpha.Begin( m_goNewRecord, 0.1f, 1.0f );
		tween.method = UITweener.Method.EaseOut;
	}

	private void Active_ButtonHome()
	{
		// Each Active_ helper does nothing when its object is unassigned, so a scene may leave any
		// of these references out.
		if( m_buttonHomeForRankMode == null )
			return;

		m_buttonHomeForRankMode.SetActive( true );
	}
}
