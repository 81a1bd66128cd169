/*
 * Awards a score when the hero passes through, based on how high the hero's flag spawn point sits
 * above the bottom of the box collider. Start must run first to size the sector bands from the box
 * height and cache the pivot and the top limit. OnTriggerEnter maps the height to a sector, adds
 * the bonus-adjusted score, drives the head-up flag UI, spawns the flag and its effect from pools,
 * plays sounds and may briefly slow time. It then disables the collider until OnEnable re-arms it.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Trigger_HangFlagControl : MonoBehaviour
{
	Transform	m_transformRoot;
	Transform	m_transformParent;

	Transform	m_transform;

	HangFlagSectorInfo	m_flagSectorInfo;
	HangFlagObject[]	m_hangFlagObjects;
	UIPlay_HeadUp_Flag_Control m_uiHeadupFlagControl;

	float				m_pivotX;
	float				m_pivotY;
	float				m_timeDelayFlagSectorSound;

	/// <summary>
	/// Highest y a flag may be spawned at: the top of the box minus m_oxBallSizeY, e.g. pivot 8,
	/// box height 4 and 0.5 give 11.5.
	/// </summary>
	float				limitFlagPosY; 

	public bool	m_time;
	public float m_timeScale = 0.3f;
	public float m_timeWait = 0.1f;
	public float m_timeRevert = 0.15f;


	void Awake()
	{
		m_transform			= transform;
		m_transformParent	= m_transform.parent;

		GameObject uiObj = GameObject.FindWithTag( "YE_UI_HEADUP_FLAG" );

		m_uiHeadupFlagControl = uiObj.GetComponent< UIPlay_HeadUp_Flag_Control >();
	}

	void OnEnable()
	{
		collider.enabled = true;
	}

	void Start()
	{
		DB_HangFlagInfo	db_hangFlagInfo	= DB_PlayScene.Instance.m_DB_HangFlagInfo;

		m_flagSectorInfo		= db_hangFlagInfo.m_flagSectorInfo;
		m_hangFlagObjects		= db_hangFlagInfo.m_hangFlagObjects;
		m_timeDelayFlagSectorSound	= ( GameState.IsGameMode_Story() ) ? db_hangFlagInfo.m_timeDelayFlagSectorSound : db_hangFlagInfo.m_timeDelayFlagSectorSoundForRankMode ;

		BoxCollider box			= collider as BoxCollider;

		m_flagSectorInfo.CalculateScoreSectors( box.size.y );

		// The pivots are the box's bottom-left corner in world space, taking the box as centred on
		// the parent; e.g. parent y 10 and height 4 give m_pivotY 8.
		m_pivotY		= m_transformParent.position.y - ( box.size.y * 0.5f );
		m_pivotX		= m_transformParent.position.x - ( box.size.x * 0.5f );
		limitFlagPosY	= m_pivotY +  ( box.size.y ) - db_hangFlagInfo.m_oxBallSizeY ;
	}

	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		PlayerDataBase_FieldChar playerDB		= PlayerDataBase.Instance.m_fieldCharDB;

		if( playerDB == null )
			return;

		Vector3	pivotPos		= Vector3.zero;
		float	heroPosY		= playerDB.m_fieldChar.m_components.m_myBasicControl.m_spawnPointFlag.position.y;
		pivotPos.Set( m_pivotX, heroPosY, 0.0f );

		// Offset from the box bottom, e.g. 9.5 - 8 = 1.5, which GetScoreSector maps to a band;
		// eMax means no band, and the entry is ignored with the collider left enabled.
		float			diff			= pivotPos.y - m_pivotY;
		HangFlagSectorInfo.FlagSector	scoreSector	= m_flagSectorInfo.GetScoreSector( diff );

		if( scoreSector == HangFlagSectorInfo.FlagSector.eMax )
			return;
		
		int		score	= m_flagSectorInfo.m_flagScores[ (int)scoreSector ];

		if( score > 0 )
		{
			// The skill value is applied as a percentage, rounded up: score 100 with value 20
			// becomes 100 + ceil(20) = 120.
			float  value  = SkillManager.GetInstance().GetValue( 703 );
			if( value  > 0.0f )
				score += Mathf.CeilToInt( ( score * ( value * 0.01f ) ) );

			ScoreManager.Instance.AddScoreFlag( score );

			// From here, score holds the manager's total added score, and that is what gets logged
			// and shown in the head-up UI.
			score	= ScoreManager.Instance.m_totalAddScore;

			DB_PlayScene.Instance.PlayLog( (int)DB_PlayLog.Type.eLog_ScoreFlag, score );
		}

		PlayerDataBase_FieldMission playerMissionDB	= PlayerDataBase.Instance.m_fieldMissionDB;

		bool	isCompleteMission	= playerMissionDB.GetTotalMissionComplete();

		HangFlagObject	defaultFlagObject	= m_hangFlagObjects[ (int)scoreSector ];

		m_uiHeadupFlagControl.SetHeadUpFlag( pivotPos, pivotPos.y, score, defaultFlagObject.m_textTid, defaultFlagObject, ( GameState.IsGameMode_WeekRanking() )? true : isCompleteMission );

		Vector3	delta	= Vector3.zero;

		// Sectors e5 and e4 always plant the flag at the top limit. Other sectors use the hero
		// height capped at that limit, so with a limit of 11.5 a hero at 12 gives 11.5 and one at
		// 9.5 gives 9.5.
		if( scoreSector == HangFlagSectorInfo.FlagSector.e5 || scoreSector == HangFlagSectorInfo.FlagSector.e4 )
		{
			delta.Set( pivotPos.x, limitFlagPosY, 0.0f );
		}
		else
		{
			if( limitFlagPosY < pivotPos.y )
			{
				delta.Set( pivotPos.x, limitFlagPosY, 0.0f );
			}
			else
			{
				delta.Set( pivotPos.x, pivotPos.y, 0.0f );
			}
		}

		if( defaultFlagObject.m_flagObjectPrefab )
		{
			SpawnPool	pool	= PoolManager.Pools[ "Object" ];


			if( pool )
			{
				Transform tf = pool.Spawn( defaultFlagObject.m_flagObjectPrefab.name, delta, Quaternion.identity );
			}
		}

		if( defaultFlagObject.m_flagSpawnFXPrefab )
		{
			PlaySpawnFlagFx( defaultFlagObject, ref delta );
		}

		AudioManager.Instance.PlayOneShot( audio, DB_PlayScene.Instance.m_DB_HangFlagInfo.m_DefaultSoundName );

		if( isCompleteMission || GameState.IsGameMode_WeekRanking() ) 
		{
			StartCoroutine( yPlaySoundFlagSector( defaultFlagObject ) );
		}

		if( m_time )
			StartCoroutine( yRevertTimeScale() );

		// Disabling comes last, so an early return above (non-hero, no player record, eMax) leaves
		// the trigger armed for another try.
		collider.enabled = false;
	}

	IEnumerator yPlaySoundFlagSector( HangFlagObject flagObject )
	{
		yield return new WaitForSeconds( m_timeDelayFlagSectorSound );

		m_uiHeadupFlagControl.ShowHeadUpFlag();

		AudioManager.Instance.PlayOneShot( audio, flagObject.m_FlagSoundName );
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, so the second wait is multiplied by m_timeScale: 0.15 ×
	/// 0.3 = 0.045 scaled seconds, which lasts 0.15 real seconds at a 0.3 time scale.
	/// </summary>
	IEnumerator yRevertTimeScale()
	{
		yield return new WaitForSeconds( m_timeWait );

		Time.timeScale	= m_timeScale;

		yield return new WaitForSeconds( m_timeRevert * m_timeScale );

		Time.timeScale	= 1.0f;
	}

	/// <summary>
	/// A missing FX pool, a failed spawn or a missing component just leaves the effect unplayed.
	/// </summary>
	void PlaySpawnFlagFx( HangFlagObject flagObject, ref Vector3 spawnPos )
	{
		SpawnPool	pool = PoolManager.Pools[ "FX" ];

		if( pool == null)
			return;

		Transform	tf	= pool.Spawn( flagObject.m_flagSpawnFXPrefab.name, spawnPos, Quaternion.identity );

		if( tf == null)
			return;

		switch( flagObject.m_fxCompType )
		{
			case Asset_Common.FXComponentType.eSprite	:
			{
				PackedSprite	spr	= tf.GetComponent< PackedSprite >();

				if( spr )
				{
					spr.Hide( false );
					spr.DoAnim( 0 );
				}
			}
			break;
			case Asset_Common.FXComponentType.eAnimation:
			{
				Animation	ani	= tf.GetComponent< Animation >();

				if( ani )
				{
					ani.Play();
				}
			}
			break;
			case Asset_Common.FXComponentType.eAnimator	:
			{
				Animator	ator	= tf.GetComponent< Animator >();

				if( ator )
				{
				    ator.Play( 0 );    
				}
			}
			break;

		}
	}
}
