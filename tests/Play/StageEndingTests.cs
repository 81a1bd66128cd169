using System.Linq;
using Shared;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Tests
{
	/// <summary>How a stage's run ends: a death (a zombie and a crash area taking the lives, a hazard pool, a death zone)
	/// goes through the death (and life-back) paths to the failed result, the end point to the clear result with its
	/// stars; each back to the Lobby by Home, the server recording the stage.</summary>
	[Collection("Engine")]
	public class StageEndingTests
	{
		const string Lobby = "UILobbyManager/";
		const string Jump = "UIPlayManager/Panel_ControlLeft/TouchPad_Jump";
		const string Result = "UIPlayManager/Result/Panel_Result/ModeStage/";

		static Player_Controller Player { get { return StageRun.Player; } }

		// A stage started from the Lobby's stage map, its player running.
		static void StartStage(GameRun run, int stage)
		{
			run.CloseLobbyWindows();
			run.Do("tap " + Lobby + "Mode_Select/DragPanel_SelectMode/Button_GameStage", "tap " + Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_" + stage + "/Spot/Step_Spot/Button_Spot",
				"tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
			run.Until(() => Application.loadedLevelName == "Play" && UIPlayManager.Instance.StartControl != null);
			StageRun.TapStart(run, "StageMode");
		}

		// The result once it shows, then Next and Home (of the failed result's two buttons, or the clear's three) back to the Lobby.
		static string ResultThenHome(GameRun run, bool clear)
		{
			run.Until(() => UIPlayManager.Instance.m_ResultControl.gameObject.activeSelf);
			run.Do("wait 1");
			string step01 = run.Screen();
			run.Do("tap " + Result + "Step01/Button_Next", "wait 2");
			string step02 = run.Screen();
			run.Do("tap " + Result + "Step02/" + (clear ? "Home1" : "Home2") + "/Button_Home");
			run.Until(() => Application.loadedLevelName == "Lobby");
			return step01 + step02;
		}

		static T Place<T>(string name, float ahead, System.Action<T> setup) where T : Component
		{
			return StageRun.Place<T>(name, ahead, new Vector3(2.0f, 3.0f, 4.0f), setup);
		}

		[Fact]
		public void DeathsEndTheRunAsFailedAndTheEndPointAsClearedWithItsStarsBackToTheLobby()
		{
			using (GameRun run = new GameRun("ender", users => users.Create("ender", "char_tommy").Data.StageList.Add(new CStageData { Stage = 1, MissionState = 2, AchieveStar = 3 })))
			{
				NetManager net = NetManager.Instance;
				CUserData server = run.Server.Users.Find("ender").Data;

				// Stage 2 (Tommy's three lives, a heart on the HUD): a zombie takes two, the runner falls and gets up by taps.
				StartStage(run, 2);
				UISprite heart = UIPlayManager.Instance.m_uiLife.m_uiLifeFGList[0];
				Assert.Equal((3, 1.0f), (LifeManager.Instance.basicLife, heart.alpha));
				StageRun.Place<Trigger_SpawnZombie>("SpawnZombie", 20.0f, Vector3.zero, s =>
				{
					s.transform.parent = new GameObject("Block").transform;
					s.m_zombiePrefabNames = new[] { ZombieItemPrefabs.ZombieWalker };
				});
				run.Until(() => Player.outerDeathState == CommonEnum.DEATH_STATE.eStandByDeath);
				Assert.Equal((1, 0.0f), (LifeManager.Instance.basicLife, heart.alpha));
				run.Do("wait 0.2");
				Assert.Contains("panel UIPlayManager/Panel_HUD/LifeBack", run.Screen());
				run.Do("tap " + Jump, "wait 0.2", "tap " + Jump, "wait 0.2", "tap " + Jump, "wait 0.2", "tap " + Jump);
				run.Until(() => Player.canControl && Player.isAutoRun);

				// A crash area takes the last life: the runner dies, the run ends as failed by death.
				Place<Trigger_CrashArea>("CrashArea", 10.0f, c =>
				{
					c.lifeCountType = Trigger_CrashArea.LifeCountType.eLife_PassArea;
					c.triggerPriority = c.gameObject.AddComponent<TriggerPriority>();
					GameObject top = new GameObject("ClimbEnd");
					top.transform.parent = c.transform;
					top.transform.localPosition = Vector3.up * 50.0f;
					top.AddComponent<BoxCollider>().isTrigger = true;
					c.climbEnd = top.AddComponent<Trigger_ClimbEnd>();
				});
				run.Until(() => LifeManager.Instance.IsLifeOff());
				Assert.True(StageRun.Data.m_fieldCharDB.m_fieldChar.m_components.m_myAnimControl.DeathAfterCrash && !Player.canControl);
				string result = ResultThenHome(run, false);
				Assert.Equal(CGameDefine.MissionFailCause.eDeath, StageRun.Data.m_fieldMissionDB.CauseMissionFail);
				Assert.Contains("Label_Fail: Mission Fail", result);
				Assert.Equal((byte)CGameDefine.MissionState.Mission_Fail, server.GetStageData(2).MissionState);

				// A hazard pool: the runner drowns and his lives go a moment later. A death zone: he dies at once.
				StartStage(run, 2);
				Place<Trigger_HazardPool>("HazardPool", 10.0f, null);
				run.Until(() => Player.outerDeathState == CommonEnum.DEATH_STATE.eDeath);
				float drowned = Time.time;
				Assert.Equal(3, LifeManager.Instance.basicLife);
				run.Until(() => LifeManager.Instance.IsLifeOff());
				Assert.True(Time.time - drowned >= 2.0f);
				ResultThenHome(run, false);
				StartStage(run, 2);
				Place<Trigger_DeathZone>("DeathZone", 10.0f, null);
				run.Until(() => Player.outerDeathState == CommonEnum.DEATH_STATE.eDeath);
				Assert.True(LifeManager.Instance.IsLifeOff());
				ResultThenHome(run, false);
				Assert.Equal(3, server.GetStageData(2).FailCount);

				// The end point, the missions done and the score over the third star (what the stage's items and zombies
				// give): the run ends as cleared, with three stars and the crystal of a first three-star clear; the server
				// records it and the Lobby shows the stars, the crystal and the end point's gold.
				StartStage(run, 2);
				int gold = net.UserData.Money, cash = net.UserData.Cash;
				PlayerDataBase_FieldMission missions = StageRun.Data.m_fieldMissionDB;
				foreach (FieldMission mission in missions.MissionList.Where(m => m.m_mission.m_type != Asset_Common.MissionType.eAchieveScore))
					missions.CheckMission(mission.m_mission.m_type, mission.m_mission.m_count, true);
				ScoreManager.Instance.AddTotalScore(12000);
				Place<Trigger_StageEndPoint>("EndPoint", 15.0f, null);
				run.Until(() => Player.IsEndingTouch);
				Assert.True(StageRun.Data.m_fieldStageDB.IsTouchDown && !Player.canControl);
				run.Until(() => UIPlayManager.Instance.m_ResultControl.gameObject.activeSelf);
				run.Do("wait 1", "tap " + Result + "Step01/Button_Next", "wait 2");
				Assert.True(Commands.Find(Result + "Step02/Score_Clear/Stars/Star3").activeInHierarchy);
				string clear = run.Screen();
				Assert.Contains("Label_Clear: Mission Clear", clear);
				Assert.Contains("Label_Crystal: x 1", clear);
				run.Do("tap " + Result + "Step02/Home1/Button_Home");
				run.Until(() => Application.loadedLevelName == "Lobby");
				CStageData stage = server.GetStageData(2);
				Assert.Equal(((byte)CGameDefine.MissionState.Mission_Clear, (byte)3), (stage.MissionState, stage.AchieveStar));
				run.Until(() => net.UserData.GetStageData(2).AchieveStar == 3);
				Assert.Equal(cash + 1, net.UserData.Cash);
				Assert.True(net.UserData.Money >= gold + GameDataBase.Instance.RewardData.m_rewardGold_FlagPoint);
				run.Do("wait 1");
				Assert.Contains("Label_GoldCount: " + net.UserData.Money.ToString("n0"), run.Screen());
			}
		}

		[Fact]
		public void AgainOpensThePlayedStagesInfoAndNextAfterAClearTheNextStagesInfo()
		{
			// A VIP, whom the Lobby offers no VIP (the offer would hold its windows back until the mode select shows again).
			using (GameRun run = new GameRun("nexter", users => users.Create("nexter", "char_tommy").Data.VipEndDate = System.DateTime.UtcNow.AddDays(1)))
			{
				// Stage 1 quit, then Again: back in the Lobby its info opens by itself, and its Ready plays it again.
				StartStage(run, 1);
				run.Do("tap UIPlayManager/Panel_HUD/Button_Pause", "tap UIPlayManager/PauseMenu/Panel_PauseMenu/ModeStage/Button_Quit",
					"tap " + Result + "Step01/Button_Next", "tap " + Result + "Step02/Again2/Button_Again");
				run.Until(() => Application.loadedLevelName == "Lobby");
				run.CloseLobbyWindows();
				run.Until(() => run.Screen().Contains("Label_StageNum: Stage Downtown 1"));
				run.Do("tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
				run.Until(() => Application.loadedLevelName == "Play" && UIPlayManager.Instance.StartControl != null);
				StageRun.TapStart(run, "StageMode");

				// The missions done and the score, the end point (a first clear), then Next: the Lobby opens stage 2's info.
				PlayerDataBase_FieldMission missions = StageRun.Data.m_fieldMissionDB;
				foreach (FieldMission mission in missions.MissionList)
					missions.CheckMission(mission.m_mission.m_type, mission.m_mission.m_count, true);
				ScoreManager.Instance.AddTotalScore(12000);
				Place<Trigger_StageEndPoint>("EndPoint", 15.0f, null);
				run.Until(() => UIPlayManager.Instance.m_ResultControl.gameObject.activeSelf);
				run.Do("wait 1", "tap " + Result + "Step01/Button_Next", "tap " + Result + "Step02/Next/Button_Next");
				run.Until(() => Application.loadedLevelName == "Lobby");
				run.CloseLobbyWindows();
				run.Until(() => run.Screen().Contains("Label_StageNum: Stage Downtown 2"));
				Assert.NotNull(Commands.Find(Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_1/Spot/Achieve/Star3"));	// the first clear's stars, by its spot's event

				// Stage 2 with the server gone: Home at the result can't send the play, and the notice says so.
				run.Do("tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
				run.Until(() => Application.loadedLevelName == "Play" && UIPlayManager.Instance.StartControl != null);
				StageRun.TapStart(run, "StageMode");
				run.Server.Stop();
				run.Do("tap UIPlayManager/Panel_HUD/Button_Pause", "tap UIPlayManager/PauseMenu/Panel_PauseMenu/ModeStage/Button_Quit",
					"tap " + Result + "Step01/Button_Next", "tap " + Result + "Step02/Home2/Button_Home");
				run.Until(() => run.Screen().Contains("Label_Text: Could not read the game settings."));
			}
		}
	}
}
