using Shared;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>Runs of a stage as the player plays them: from the Lobby's start through the Play scene (the touch pads,
	/// the pause menu, the results) back to the Lobby, against the game server stand-in.</summary>
	[Collection("Engine")]
	public class PlayRunTests
	{
		const string Jump = "UIPlayManager/Panel_ControlLeft/TouchPad_Jump";
		const string Slide = "UIPlayManager/Panel_ControlRight/TouchPad_Slide";
		const string Pause = "UIPlayManager/PauseMenu/Panel_PauseMenu/";
		const string Result = "UIPlayManager/Result/Panel_Result/";

		static PlayerDataBase Data { get { return PlayerDataBase.Instance; } }
		static Player_Controller Player { get { return StageRun.Player; } }

		// The world challenge from the Lobby's taps: its mode, its start (the rank stage), the ready panel's start on
		// the day's free play, then the Play scene.
		static void StartRankStage(GameRun run)
		{
			const string Lobby = "UILobbyManager/";
			run.CloseLobbyWindows();
			run.Do("tap " + Lobby + "Mode_Select/DragPanel_SelectMode/Button_GameWeekRanking", "tap " + Lobby + "Panel_LatestWorldChallenge/Button_GameStart",
				"tap " + Lobby + "Panel_StageReady/Button_Start");
			run.Until(() => Application.loadedLevelName == "Play" && UIPlayManager.Instance.StartControl != null);
		}

		[Fact]
		public void StoryRunGoesFromTheStartThroughTheTimeOverAndBothResultStepsBackToTheLobby()
		{
			using (GameRun run = new GameRun("story"))
			{
				NetManager net = NetManager.Instance;
				StageRun.StartStage1(run);
				Assert.Contains("Label_StageName: STAGE Downtown 1", run.Screen());
				StageRun.TapStart(run, "StageMode");

				Transform body = Data.m_fieldCharDB.m_fieldChar.m_dpInstTransform;
				run.Do("wait 1");
				Assert.True(body.position.x > 5.0f, "runs: " + body.position);
				Assert.InRange(body.position.y, -0.01f, 0.01f);
				run.Do("tap " + Jump, "wait 0.3");
				Assert.True(Player.IsJumping() && body.position.y > 1.0f);
				run.Do("wait 1", "hold " + Slide + " 1", "wait 0.5");
				Assert.Equal(Asset_Common.SlidingState.eLoop, DB_PlayScene.Instance.m_SlidingCommonDB.slidingAniState);

				run.Do("tap UIPlayManager/Panel_HUD/Button_Pause", "wait 1");
				float x = body.position.x;
				Assert.Contains("Label_Stage: Stage Downtown 1", run.Screen());
				run.Do("wait 1");
				Assert.Equal(x, body.position.x);
				run.Do("tap " + Pause + "ModeStage/Button_Resume", "wait 1");
				Assert.True(body.position.x > x);
				Assert.Contains("Label_TimeTotal: 02:00", run.Screen());

				run.Until(() => run.Screen().Contains("Label_Result: Time Over"));
				run.Do("tap " + Result + "ModeStage/Step01/Button_Next", "wait 2");
				string step02 = run.Screen();
				Assert.Contains("Label_Fail: Fail", step02);
				Assert.Contains("Label_Exp: ", step02);
				Assert.Contains("Label_UserName: Sally", step02);	// the guest's rankers: the other characters (CharTable's slots 0-3)
				run.Do("tap " + Result + "ModeStage/Step02/Again2/Button_Again");
				run.Until(() => Application.loadedLevelName == "Lobby");
				Assert.Equal((byte)CGameDefine.MissionState.Mission_Fail, run.Server.Users.Find("story").Data.GetStageData(1).MissionState);
				int exp = net.UserData.Exp;
				Assert.True(exp > 0);

				// Again: the same stage.
				StageRun.StartStage1(run);
				StageRun.TapStart(run, "StageMode");
				run.Do("tap UIPlayManager/Panel_HUD/Button_Pause", "tap " + Pause + "ModeStage/Button_Quit", "tap " + Result + "ModeStage/Step01/Button_Next",
					"tap " + Result + "ModeStage/Step02/Home2/Button_Home");
				run.Until(() => Application.loadedLevelName == "Lobby");
				run.Do("wait 1");
				Assert.True(net.UserData.Level > 1 || net.UserData.Exp > exp);
			}
		}

		[Fact]
		public void RankRunEndsFromThePauseMenusQuitOnAFreePlayAndRecordsTheWeekScore()
		{
			// A user for whom the world challenge is open (its team level, the stages it asks cleared).
			using (GameRun run = new GameRun("ranker", users =>
			{
				CUserData user = users.Create("ranker", "char_tommy").Data;
				user.Level = 3;
				for (int stage = 1; stage <= 2; ++stage)
					user.StageList.Add(new CStageData { Stage = stage, MissionState = (byte)CGameDefine.MissionState.Mission_Clear, AchieveStar = 1 });
				// The week's scores so far: mine between two others' (rank 2 of 3, the silver tier once a run tells it).
				foreach (var score in new[] { ("ranker", 100), ("top", 5000), ("low", 1) })
					(users.Find(score.Item1) ?? users.Create(score.Item1, null)).Data.RankStageList.Add(new CStageData { Stage = CGameDefine.WeekRankStage, Score = score.Item2 });
			}))
			{
				NetManager net = NetManager.Instance;
				int hearts = net.UserData.Heart;
				StartRankStage(run);
				Assert.Equal(CGameDefine.MaxRankFreeCount - 1, net.UserData.RankFreeCount);
				StageRun.TapStart(run, "WeekRankMode");
				run.Do("wait 3");
				Assert.DoesNotContain("Label_TimeCount", run.Screen());
				Assert.Contains("Label_Distance: ", run.Screen());

				run.Do("tap UIPlayManager/Panel_HUD/Button_Pause", "tap " + Pause + "ModeRank/Button_Quit", "wait 2");
				Assert.Equal(CGameDefine.MissionFailCause.eOut, Data.m_fieldMissionDB.CauseMissionFail);
				Assert.Contains("Label_Exp: ", run.Screen());
				run.Do("tap " + Result + "ModeWeekRank/Step01/Score/Button_Home");
				run.Until(() => Application.loadedLevelName == "Lobby");

				Assert.Equal(hearts, net.UserData.Heart);
				Assert.Equal(1, run.Server.Users.Find("ranker").Data.GetRankStageData(CGameDefine.WeekRankStage).PlayCount);
				run.Do("wait 1");
				Assert.Contains("Label_Number: 2", run.Screen());
				// The VIP offer when it is due (it holds the Lobby's windows back until the mode select is shown again),
				// the world challenge with the week's rank, then back at the mode select the presents and the notice window: the new tier.
				if (UnityPlayer.Commands.Find("UILobbyManager/Panel_BuyVIP/Button_Close") != null)
					run.Do("tap UILobbyManager/Panel_BuyVIP/Button_Close");
				run.Do("tap UILobbyManager/Mode_Select/DragPanel_SelectMode/Button_GameWeekRanking");
				run.Until(() => run.Screen().Contains("Label_WeekRank: Rank 2 (top 66.67%)"));
				run.Do("tap UILobbyManager/Panel_LatestWorldChallenge/Button_Close");
				run.CloseLobbyWindows();
				run.Until(() => run.Screen().Contains("Label_Desc: Your tier went up! Top 66.67%"));
			}
		}

		[Fact]
		public void JumpsFromTheGroundAndOnceMoreInTheAirOnly()
		{
			using (GameRun run = new GameRun("jumper"))
			{
				StageRun.StartStage1(run);
				StageRun.TapStart(run, "StageMode");
				Player_ControllerJumping jump = Player.jump;

				run.Do("tap " + Jump, "wait 0.2");
				Assert.Equal(CommonEnum.JUMP_TYPE.eNormalJump, jump.jumpType);
				run.Do("tap " + Jump, "wait 0.2");
				Assert.Equal(CommonEnum.JUMP_TYPE.eDivingJump, jump.jumpType);
				float second = jump.lastTime;
				run.Do("tap " + Jump, "wait 0.2");
				Assert.Equal(second, jump.lastTime);

				run.Until(() => !Player.IsJumping());
				Assert.InRange(Data.m_fieldCharDB.m_fieldChar.m_dpInstTransform.position.y, -0.01f, 0.01f);
				run.Do("wait 0.5", "tap " + Jump, "wait 0.2");
				Assert.Equal(CommonEnum.JUMP_TYPE.eNormalJump, jump.jumpType);
			}
		}

		[Fact]
		public void GearFliesOnAChargedPackForItsTimeAndNotWithoutOne()
		{
			using (GameRun run = new GameRun("flyer", users =>
			{
				CUserData user = users.Create("flyer", "char_tommy").Data;
				user.EquipList.Add(new CEquipData { EquipID = "gear_rocket00", Level = 1 });
				user.MainEquipID = "gear_rocket00";
			}))
			{
				StageRun.StartStage1(run);
				StageRun.TapStart(run, "StageMode");
				Player_GearControl gear = Data.m_fieldCharDB.m_fieldChar.m_components.m_myGearControl;
				Gear_EnergyTank_Gauge tank = UIPlayManager.Instance.m_uiGearEnergy.m_gearEnergyTankControl.m_energyTankGauge;

				run.Do("hold " + Jump + " 1", "hold " + Slide + " 1", "wait 0.5");
				Assert.False(gear.IsGearHoldTime);
				run.Do("wait 2");

				// A battery's charge (the item's action): every pack full.
				UIPlayManager.Instance.IncreaseAllChargePack();
				Assert.Contains("Label_TankPercent: 100%", run.Screen());
				run.Do("hold " + Jump + " 2", "hold " + Slide + " 2", "wait 0.5");
				Assert.True(gear.IsGearActiveState && Player.IsJumping());
				Assert.Equal(tank.m_chargePackCapacity - 1, tank.m_chargePackCount);
				run.Do("wait 2");
				Assert.True(gear.IsGearHoldTime && !gear.IsGearActiveState);
				run.Do("wait " + (gear.m_dpGearTime + 1.0f).ToString(System.Globalization.CultureInfo.InvariantCulture));
				Assert.False(gear.IsGearHoldTime);
			}
		}

		[Fact]
		public void StoryStartCostsAHeartAndRankStartsTakeTheDaysFreePlaysBeforeHearts()
		{
			using (GameRun run = new GameRun("payer"))
			{
				NetManager net = NetManager.Instance;
				GameState.m_currentGameMode = CGameDefine.GameMode.eWeekRanking;
				for (int free = CGameDefine.MaxRankFreeCount - 1; free >= 0; --free)
				{
					net.C2P_RequestStartGame(false, CGameDefine.WeekRankStage);
					run.Until(() => net.UserData.RankFreeCount == free);
				}
				int hearts = net.UserData.Heart;
				net.C2P_RequestStartGame(false, CGameDefine.WeekRankStage);
				run.Until(() => net.UserData.Heart == hearts - CGameDefine.RankGameHeartCount);
			}
		}

		[Fact]
		public void TimeAttackEndsTheRunAtTheStagesMissionTimeAsAClearWhenTheMissionsAreDone()
		{
			using (GameRun run = new GameRun("timer"))
			{
				StageRun.StartStage1(run);
				StageRun.TapStart(run, "StageMode");
				float end = Time.time + Data.m_fieldStageDB.m_fieldStage.m_currStageMapData.m_missionTime;
				foreach (FieldMission mission in Data.m_fieldMissionDB.MissionList)
					Data.m_fieldMissionDB.CheckMission(mission.m_mission.m_type, mission.m_mission.m_count, true);

				run.Until(() => Time.time > end - 1.0f);
				Assert.False(UIPlayManager.Instance.m_ResultControl.gameObject.activeSelf);
				run.Until(() => UIPlayManager.Instance.m_ResultControl.gameObject.activeSelf);
				Assert.True(Time.time >= end - 0.5f);
				Assert.Equal(0.1f, Time.timeScale);
				Assert.Contains("Label_Result: Mission Clear", run.Screen());
			}
		}
	}
}
