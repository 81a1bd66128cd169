using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	[Collection("Engine")]
	public class PlayDataTests
	{

		[Fact]
		public void FlagPoleSectorsComeFromTheHubsBallAndPerfectZone()
		{
			Engine.Reset();
			DB_HangFlagInfo flagDB = DB_PlayScene.Instance.m_DB_HangFlagInfo;
			flagDB.m_oxBallSizeY = 1.0f;
			flagDB.m_perfectZoneSizeY = 2.0f;

			// pole 11 : four sectors of 2, the perfect zone, then the ball
			HangFlagSectorInfo sectors = flagDB.m_flagSectorInfo;
			sectors.CalculateScoreSectors(11.0f);
			Assert.Equal(HangFlagSectorInfo.FlagSector.e1, sectors.GetScoreSector(3.0f));
			Assert.Equal(HangFlagSectorInfo.FlagSector.e4, sectors.GetScoreSector(9.0f));
			Assert.Equal(HangFlagSectorInfo.FlagSector.e5, sectors.GetScoreSector(10.5f));
			Assert.Equal(HangFlagSectorInfo.FlagSector.eMax, sectors.GetScoreSector(12.0f));
		}

		[Fact]
		public void DeliveryIsPerfectOnceEveryNpcOfTheAreaGotABox()
		{
			Engine.Reset();
			DB_DeliveryCommonInfo deliveryDB = DB_PlayScene.Instance.m_DeliveryCommonDB;
			deliveryDB.m_deliveryNpcCount = 2;
			deliveryDB.AddDeliverySuccess();
			Assert.False(deliveryDB.IsDeliveryPerfect());
			deliveryDB.AddDeliverySuccess();
			Assert.True(deliveryDB.IsDeliveryPerfect());
			Assert.Equal(10000, deliveryDB.GetBonusScoreByDeliveryPerfect(5000));

			// the next area starts over; an area without npcs is never perfect
			deliveryDB.InitRepeat();
			Assert.False(deliveryDB.IsDeliveryPerfect());
		}

		[Fact]
		public void FieldStageTakesItsStageFromTheTablesAndCountsTriesOnTheSameStage()
		{
			ShippedData.Load();
			PlayerDataBase_FieldStage stageDB = new PlayerDataBase_FieldStage();
			stageDB.SetFieldStageInfo(3);
			Assert.Equal(("Harbor Gate", "stage_003", 3), (stageDB.GetCurrentStageName(), stageDB.GetCurrentStagePrefabName(), stageDB.GetCurrentStageDBKey()));
			Assert.Equal(180, stageDB.m_fieldStage.m_currStageMapData.m_missionTime);
			Assert.True(stageDB.m_fieldStarScore.GetMaxStarScorePerStarSection(Asset_Common.StarSection.eS1) > 0);

			stageDB.Reset_StartPlay();
			stageDB.RunDistance = 900;
			stageDB.IsTouchDown = true;
			stageDB.m_fieldZombieFriend.Active();
			Assert.False(stageDB.m_fieldZombieFriend.CanActive());
			stageDB.Reset_StartPlay();
			Assert.Equal((2, 0, false, true), (stageDB.TryCount, stageDB.RunDistance, stageDB.IsTouchDown, stageDB.m_fieldZombieFriend.CanActive()));

			stageDB.SetFieldStageInfo(3);
			Assert.Equal(2, stageDB.TryCount);
			stageDB.SetFieldStageInfo(1);
			Assert.Equal(0, stageDB.TryCount);
			stageDB.SetFieldStageInfo(99);
			Assert.Null(stageDB.m_fieldStage.m_currStageMapData);
			Assert.Equal(string.Empty, stageDB.GetCurrentStageName());
		}

		[Fact]
		public void StarSectionAndGaugeFollowTheStageThresholds()
		{
			ShippedData.Load();
			PlayerDataBase_FieldStage stageDB = new PlayerDataBase_FieldStage();
			stageDB.SetFieldStageInfo(1);
			FieldStarScore stars = stageDB.m_fieldStarScore;
			Assert.Equal(Asset_Common.StarSection.eNone, stars.CheckStarSection(2999));
			Assert.Equal(Asset_Common.StarSection.eS2, stars.CheckStarSection(6000));
			Assert.Equal(Asset_Common.StarSection.eS3, stars.CheckStarSection(20000));
			Assert.Equal(0.5f, stars.GetStarGaugeValue(5000));
			Assert.Equal(1.0f, stars.GetStarGaugeValue(20000));
			Assert.Equal(120.0f, stars.GetStarMarkPosX(200.0f, Asset_Common.StarSection.eS2), 3);
			Assert.Equal(0, stars.GetMaxStarScorePerStarSection(Asset_Common.StarSection.eNone));
		}

		[Fact]
		public void MissionsCountTheirItemsAndScoresUntilAllAreDone()
		{
			ShippedData.Load();
			PlayerDataBase_FieldMission missionDB = new PlayerDataBase_FieldMission();
			missionDB.SetupMissions(new List<int> { 1, 4, 3, 99 });
			missionDB.CauseMissionFail = Shared.CGameDefine.MissionFailCause.eDeath;
			missionDB.Reset_StartPlay();
			Assert.Equal((3, Shared.CGameDefine.MissionFailCause.eShort), (missionDB.RealMissionCount, missionDB.CauseMissionFail));
			Assert.Equal(Asset_Common.MissionType.eCollectItem, missionDB.GetMissionType(1));
			Assert.Equal(3, missionDB.GetGoalMissionCount(Asset_Common.MissionType.eCollectItem));

			// the item mission counts its own items and their associates only
			missionDB.CheckMission(Asset_Common.MissionType.eCollectItem, 999);
			missionDB.CheckMission(Asset_Common.MissionType.eCollectItem, 1003);
			missionDB.CheckMission(Asset_Common.MissionType.eCollectItem, 1002);
			Assert.Equal("2/3", missionDB.GetMissionCheckCountText(1, false, true));
			missionDB.CheckMission(Asset_Common.MissionType.eCollectItem, 1002);
			Assert.True(missionDB.MissionList[1].m_missionComplete);

			// scores are set, not added, and never go back
			missionDB.CheckMission(Asset_Common.MissionType.eAchieveScore, 9000, true);
			missionDB.CheckMission(Asset_Common.MissionType.eAchieveScore, 4000, true);
			Assert.Equal((9000, false), (missionDB.MissionList[2].m_resultCount, missionDB.MissionList[2].m_missionComplete));
			missionDB.CheckMission(Asset_Common.MissionType.eAchieveScore, 12000, true);
			Assert.False(missionDB.GetTotalMissionComplete());

			for (int i = 0; i < 100; ++i)
				missionDB.CheckMission(Asset_Common.MissionType.eCollectCoin, 0);
			Assert.True(missionDB.IsTotalMissionComplete);
			Assert.Equal("100/100", missionDB.GetMissionCheckCountText(0, true, true));

			missionDB.Reset_StartPlay();
			Assert.False(missionDB.GetTotalMissionComplete());
		}

		[Fact]
		public void DefaultJumpIsLimitedUpToTheEnforcedJumpState()
		{
			Player_ControllerJumping jump = new Player_ControllerJumping();
			jump.Set_JumpState(CommonEnum.JUMP_STATE.eJumpState_EnforcedJump);
			Assert.True(jump.CheckLimit_DefaultJump());
			jump.Set_JumpState(CommonEnum.JUMP_STATE.eJumpState_DivingJump);
			Assert.False(jump.CheckLimit_DefaultJump());
			jump.Set_MaxState();
			Assert.False(jump.CheckLimit_DefaultJump());
		}
	}
}
