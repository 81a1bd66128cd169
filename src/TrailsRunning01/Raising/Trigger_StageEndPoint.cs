/*
 * When the hero reaches the stage end, marks touchdown, counts the flag-point gold reward, checks
 * the survival mission, sets up end play in the UI and action managers, then stops the character
 * and schedules the ending animation. A hero in the air receives DoEndingPlay as a controller
 * delegate instead of having it called here; on the ground it runs immediately or after
 * m_waitTimeGround seconds. DoEndingPlay always counts weekly-ranking mode as a goal, and
 * otherwise asks whether every mission is complete. It then releases the camera's follow target
 * and tweens the camera to a fixed offset from the character.
 */
using UnityEngine;
using PlayerDataInDB;

public class Trigger_StageEndPoint : MonoBehaviour
{
	public float		m_waitTimeResult = 0.01f;
	/// <summary>
	/// Delay before the ground ending. A value of 0 runs the ending in the same frame.
	/// </summary>
	[HideInInspector]
	public float		m_waitTimeGround = 0.4f;

	private void OnEnable()
	{
		collider.enabled = true;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO"))		return;

		CheckTouchDown();
		SetRewardDestGoldCount();

		CheckMission();
		SetupEndPlay();

		CheckAirCondition();

		// Disabled last, so the end point fires once until OnEnable re-enables the collider.
		collider.enabled = false;
	}


	// MARK: Instance Functions ------------------------------------

	private void CheckTouchDown()
	{
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		
		if (fieldStageDB == null)
			return;
		
		fieldStageDB.IsTouchDown = true;
	}

	private void CheckMission()
	{
		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		
		if (fieldMissionDB == null)
			return;

		fieldMissionDB.CheckMission(Asset_Common.MissionType.eSurvival);
	}

	private void StopBotAI()
	{
		PlayerDataBase_FieldBots fieldBotsDB = PlayerDataBase.Instance.m_fieldBotDB;
		
		if (fieldBotsDB == null)
			return;

		fieldBotsDB.StopSkillAI();
	}

	private void CheckAirCondition()
	{
		PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if (fieldCharDataDB == null)
			return;
		
		FieldCharInstance charInst = fieldCharDataDB.m_fieldChar.m_components;
		
		if (charInst.m_myController == null)
			return;

		charInst.m_myController.SetMoveControl(false, false);
		charInst.m_myController.IsEndingTouch = true;
		
		// A running gear hold time is ended before the ending plays.
		if (charInst.m_myGearControl.IsGearHoldTime)
		{
			charInst.m_myGearControl.EndRun();
		}

		if (charInst.m_myController.IsJumping() == true)
		{
			// The controller later calls DoEndingPlay through this delegate and passes its own
			// isAir value.
			SetEndingPlayDelegate(charInst);
			return;
		}

		if (m_waitTimeGround == 0.0f)
		{
			DoEndingPlay(false);
		}
		else
		{
			// Invoke counts scaled time, so the delay stretches if the time scale is lowered.
			Invoke("Invoke_DoEndingPlayForGround", m_waitTimeGround);
		}
	}
	
	private void Invoke_DoEndingPlayForGround()
	{
		DoEndingPlay(false);
	}

	private void SetEndingPlayDelegate(FieldCharInstance charInst)
	{
		charInst.m_myController.DoEndingPlayForAirDelegate = DoEndingPlay;
		charInst.m_myController.IsEndingPlayAir = true;
	}

	private void DoEndingPlay(bool isAir)
	{
		PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if (fieldCharDataDB == null)
			return;
		
		FieldCharInstance charInst = fieldCharDataDB.m_fieldChar.m_components;
		
		if (charInst.m_myAnimControl == null)
			return;

		bool isGoal;

		if (GameState.IsGameMode_WeekRanking() == true)
		{
			isGoal = true;
		}
		else
		{
			// Outside weekly ranking, a stage with zero real missions never counts as a goal.
			isGoal = IsTotalMissionComplete();
		}

		charInst.m_myAnimControl.DidEndingPlay(isAir, isGoal);
		
		MoveMainCamera(fieldCharDataDB.m_fieldChar.m_dpInstTransform);
	}

	private bool IsTotalMissionComplete()
	{
		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		
		if (fieldMissionDB == null)
			return	false;
		
		int missionCount = fieldMissionDB.RealMissionCount;
		
		if (missionCount == 0)
			return	false;
		
		return	fieldMissionDB.GetTotalMissionComplete();
	}

	private void MoveMainCamera(Transform charT)
	{
		PlayManager.Instance.m_gameCameraFocus.ReleaseTarget();
		DB_CameraEndPoint camEP = DB_PlayScene.Instance.m_CameraEndPointDB;
		// For example, an offset of (0,2,-5) with the character at (10,0,0) gives an end point of
		// (10,2,-5), which is stored on the shared camera data.
		camEP.m_endPoint = camEP.m_offset + charT.position;
		iTween.MoveTo(Camera.main.gameObject, camEP.m_endPoint, camEP.m_moveTime);
	}

	private void SetRewardDestGoldCount()
	{
		UIPlayManager.Instance.m_uiRewardDestGold.m_gameObject.SetActive(true);
		
		int	flagPoint = GameDataBase.Instance.RewardData.m_rewardGold_FlagPoint;
		
		ScoreManager.Instance.CountingGold(flagPoint, false, 1.3f);

		DB_PlayScene.Instance.PlayLog(70, flagPoint);
	}

	public void SetupEndPlay()
	{
		UIPlayManager.Instance.SetupEndPlay();
		ActionController.Instance.SetupEndPlay();
	}
}
