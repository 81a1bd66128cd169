using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using GameServer;
using Shared;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Tests
{
	/// <summary>The lobby's quests, events, world challenge, options and tutorials, and the Start scene's cheat, played
	/// through the player's taps against the server stand-in.</summary>
	[Collection("Engine")]
	public class LobbyEventTests
	{
		const string Modes = "tap UILobbyManager/Mode_Select/DragPanel_SelectMode/";

		// The lobby of a new account (on a phone that has played the prologue), the windows it opens with closed.
		static GameRun Lobby(string account)
		{
			GameRun run = new GameRun(account);
			run.CloseLobbyWindows();
			return run;
		}

		[Fact]
		public void AQuestsRewardTheNewUsersDailyEventAndTheDaysRouletteSpinPayTheUser()
		{
			using (GameRun run = Lobby("quester"))
			{
				CUserData user = NetManager.Instance.UserData;
				NetManager.Instance.C2P_RequestQuestUpdate(1, 3);	// a play's result: stage 3 cleared
				run.Until(() => QuestManager.GetInstance().IsQuestStateReward());
				run.Do(Modes + "Button_UIDailyQuest", "tap UILobbyManager/Panel_Quest/DragPanel_Quest/Grid_Quest/Slot_Quest(Clone)#1/Quest/Button_Quest");
				run.Until(() => user.Money == 500 && user.Exp == 50);
				Assert.Contains("Label_Count: 3/3", run.Screen());
				Assert.Equal(1, Regex.Matches(run.Screen(), "Label: Go").Count);	// the quest still to play

				run.Do("tap UILobbyManager/Main_Button_TL/Button_NewDaily");
				Assert.Contains("2 Label Local IC Day: DAY 1", run.Screen());
				Assert.Contains(NetManager.Instance.MailboxData.MailList.Values, e => e.Type == "NewDailyEvent" && e.Title == "1");

				run.Do("tap UILobbyManager/Panel_NewDailyEvent/Button_Ok", Modes + "Button_UIRoulette", "tap UILobbyManager/Panel_Roulette/Button_Begin", "wait 6");
				Assert.Equal(0, user.RouletteCount);
				Assert.True(user.Money == 1000 || user.Heart == 8 || user.Cash == 5);
			}
		}

		[Fact]
		public void TheWorldChallengeShowsTheRanksARankersSeasonAndEquipmentAndPaysTheWeeksReward()
		{
			using (GameRun run = Lobby("ranker"))
			{
				CUserData user = NetManager.Instance.UserData;
				NetManager.Instance.C2P_ResultCheat("WeekScore 1234");	// as the Start scene's cheat panel sends it
				run.Do(Modes + "Button_GameWeekRanking", "tap UILobbyManager/Panel_LatestWorldChallenge/DragPanel_TotalRank/Grid_TotalRank/Slot_Rank(Clone)");
				run.Until(() => run.Screen().Contains("Label_Season: SEASON 1"));
				string screen = run.Screen();
				Assert.Contains("Label_Score: 1,234", screen);
				Assert.Contains("Label_Name: QuickTeam", screen);
				Assert.Contains("Label_SeasonRank: Rank 1 (top 100%)", screen);
				Assert.Contains("Label_Level: Lv. 1", screen);
				Assert.Contains("Label_Progress: 0/10", screen);
				Assert.Contains("Label_Cash: 50", screen);

				run.Do("tap UILobbyManager/Panel_LatestWorldChallenge/Button_Reward");
				run.Until(() => user.Cash == 50);
				run.Do("tap UILobbyManager/Panel_LatestWorldChallenge/Button_PastRankList");
				run.Until(() => PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_PastWorldChallenge));
			}
		}

		[Fact]
		public void OptionsTurnThePushOverAndAWithdrawnAccountLogsInAgainAndIsRevived()
		{
			using (GameRun run = Lobby("leaver"))
			{
				run.Do("tap UILobbyManager/Main_Button_BR/Button_Main", "tap UILobbyManager/Main_Button_BR/Slide/Button_Option", "tap UILobbyManager/Panel_Option/Button_ToggleHeart");
				run.Until(() => NetManager.Instance.UserData.MessageOff);
				Assert.Contains("Off: Push off", run.Screen());

				run.Do("tap UILobbyManager/Panel_Option/Button_OnButtonWithdrawal", "tap UILobbyManager/Message/Panel_Message/ButtonYesNo/Button_Yes", "tap UIReStartManager/Panel_Starter");
				Assert.Equal("Restart", Application.loadedLevelName);
				Assert.True(NetManager.Instance.IsWithdrawal);
				Assert.Equal("Would you like to revive the account that was withdrawn?", UIModalControl.Instance.m_labelText.text);
				run.Do("tap UIModalControl/Modal/Button_Yes");
				run.Until(() => Application.loadedLevelName == "Lobby" && !NetManager.Instance.UserData.Deleted);
			}
		}

		[Fact]
		public void ANewUsersLobbyPlaysThePrologueAndAsksForItsPlay()
		{
			PlayerPrefs.DeleteKey("Key_IsPlayPrologue");	// a phone that has not played it yet
			try
			{
				using (GameRun run = new GameRun("newcomer"))
				{
					run.Until(() => PlayerPrefs.GetInt("Key_IsPlayPrologue") == 1 && GameState.m_NextScene == GameState.SCENE_TYPE.Play);
					Assert.Contains("play: newcomer C2P_RequestStartGame", run.ServerLog);
					Assert.Equal(1, PlayerDataBase.Instance.m_fieldStageDB.m_fieldStage.DpStageDBKey);
				}
			}
			finally
			{
				PlayerPrefs.SetInt("Key_IsPlayPrologue", 1);
			}
		}

		[Fact]
		public void TheBotTutorialOpensForAUserWithTheBotWalksThroughSelectingItAndReportsItsKey()
		{
			using (GameRun run = new GameRun("trainee", users => users.Create("trainee", "char_tommy").Data.PetList.Add(new CPetData { PetID = "bot_005h", Level = 1 })))
			{
				const string Tutorial = "tap UILobbyManager/Tutorial/Helper/";
				run.CloseLobbyWindows();
				run.Do(Tutorial + "Button_Next", Tutorial + "Button_Next", Tutorial + "MoveObject/Sprite_SelectPlayer", Tutorial + "MoveObject/Tab_Bot",
					Tutorial + "Button_Next", Tutorial + "MoveObject/Button_Select", Tutorial + "Button_Next", Tutorial + "Button_Next", Tutorial + "MoveObject/Button_Close");
				run.Until(() => NetManager.Instance.UserData.TutorialKey == 2);
				Assert.Equal("bot_005h", NetManager.Instance.UserData.MainPetID1);
				Assert.False(UILobbyManager.Instance.m_uiLobbyTutorial.IsOpenPanel());
			}
		}

		[Fact]
		public void AFriendsAvatarOnTheStageMapSendsAHeartThatTheFriendGetsFromTheMailsHeartTabOnTheNextStart()
		{
			UserState friend = null;
			using (GameRun run = new GameRun("DummyUser01", users => friend = users.Create("DummyUser02", "char_tommy")))
			{
				friend.Data.TeamName = "Friend";
				friend.Data.Nation = 1001;
				friend.Data.Heart = CGameDefine.DefaultHeart - 1;	// one heart short, the next not due yet
				friend.Data.HeartRefillTime = DateTime.UtcNow.AddHours(1);
				run.CloseLobbyWindows();
				run.Do(Modes + "Button_GameStage", "tap UILobbyManager/Panel_StageMap/DragPanel_Stage/Map/Stage_1/Spot/StageFriends(Clone)/StageFriend(Clone)");
				Assert.Contains("Label_Msg: Send a heart to DummyUser02(Nick)?", run.Screen());
				run.Do("tap UILobbyManager/Panel_Present/Button_SendHeart");
				run.Until(() => run.Screen().Contains("Label_Msg: Ask DummyUser02(Nick) for a heart?"));
				run.Do("tap UILobbyManager/Panel_Present/Button_AskHeart");

				run.Start("DummyUser02");
				run.CloseLobbyWindows();
				run.Do(Modes + "Button_UIMail", "tap UILobbyManager/Panel_Mail/Button_Mail");
				Assert.Contains("Label_Message: DummyUser01(Nick) sent you a heart.", run.Screen());
				run.Do("tap UILobbyManager/Panel_Mail/DragPanel_Mail/Grid_Mail/Slot_Mail(Clone)#2/Button_Get");
				run.Until(() => NetManager.Instance.UserData.Heart == CGameDefine.DefaultHeart && !run.Screen().Contains("sent you a heart."));

				// the ask is answered with the slot's Send, and the heart waits in the asker's heart tab
				Assert.Contains("Label_Message: DummyUser01(Nick) asks you for a heart.", run.Screen());
				run.Do("tap UILobbyManager/Panel_Mail/DragPanel_Mail/Grid_Mail/Slot_Mail(Clone)/Button_Send");
				run.Until(() => run.Screen().Contains("A heart was sent to DummyUser01."));
				run.Server.Users.Find("DummyUser01").Data.Heart = CGameDefine.DefaultHeart - 1;
				run.Start("DummyUser01");
				run.CloseLobbyWindows();
				run.Do(Modes + "Button_UIMail", "tap UILobbyManager/Panel_Mail/Button_Mail");
				Assert.Contains("Label_Message: DummyUser02(Nick) sent you a heart.", run.Screen());
				run.Do("tap UILobbyManager/Panel_Mail/DragPanel_Mail/Grid_Mail/Slot_Mail(Clone)/Button_Get");
				run.Until(() => NetManager.Instance.UserData.Heart == CGameDefine.DefaultHeart);
			}
		}

		[Fact]
		public void TheStartScenesCheatPanelSendsTheTypedTextToTheServer()
		{
			ServerSettings settings = new ServerSettings { Host = "127.0.0.1", Tables = Path.Combine(AppContext.BaseDirectory, "Data", "Patch", "aos", "20150801", "tables.unity3d") };
			StandInServer server = new StandInServer(settings);
			Assert.True(server.Start());
			try
			{
				Settings.Set("GateIP", "127.0.0.1");
				Settings.Set("GatePort", server.GatePort.ToString());
				Settings.Set("Account", "cheater");
				GameRun.NewProcess();
				Commands commands = new Commands();
				foreach (string line in new[] { "tap UIStartManager/Panel_Starter/Button_Cheat", "tap UIStartManager/Panel_Cheat/Input_Cheat", "type Money 4321", "tap UIStartManager/Panel_Cheat/Button_Send" })
					commands.Add(line);
				UnityPlayer.Program.Start();
				Stopwatch clock = Stopwatch.StartNew();
				while (Application.loadedLevelName != "Lobby" || NetManager.Instance.UserData.Money != 4321)
				{
					Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "timed out");
					commands.Step();
					Engine.Frame();
				}
				Assert.True(commands.Idle);
			}
			finally
			{
				Engine.Reset();
				server.Stop();
				GameRun.NewProcess();
			}
		}
	}
}
