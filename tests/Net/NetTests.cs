using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using DraveLio.IAP;
using GameServer;
using Shared;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>NetManager against the game server stand-in started in-process on 127.0.0.1 (ports chosen by the
	/// system), from the Start scene the player builds: the user types into the game's own fields and touches its buttons.</summary>
	[Collection("Engine")]
	public class NetTests : IDisposable
	{
		readonly StandInServer m_server;
		readonly ConcurrentQueue<string> m_log = new ConcurrentQueue<string>();

		public NetTests()
		{
			ServerSettings settings = new ServerSettings { Host = "127.0.0.1", Tables = Path.Combine(AppContext.BaseDirectory, "Data", "Patch", "aos", "20150801", "tables.unity3d") };
			m_server = new StandInServer(settings) { Log = line => m_log.Enqueue(line) };
			Assert.True(m_server.Start());
		}

		public void Dispose()
		{
			Engine.Reset();
			m_server.Stop();
		}

		static void Until(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(20), "timed out");
				Engine.Frame();
				Thread.Sleep(1);
			}
		}

		// Taps the field and types the text over what it holds, then Enter.
		static void Type(UIInput input, string text)
		{
			UICamera.Click(input.gameObject);
			UICamera.Notify(input.gameObject, "OnInput", new string('\b', input.text.Length) + text + "\n");
		}

		// A new start of the game at the Start scene, its login panel shown (the patch already read), the gate server's
		// address in the player's settings.
		UIStartManager StartScene()
		{
			ShippedData.Load();
			UnityEngine.Object.DestroyImmediate(UIStartManager.Instance.gameObject);
			GameState.IsPreStartSceneLoaded = false;	// the patch is read once a run (ShippedData): not again here
			GameState.m_CurrentScene = GameState.SCENE_TYPE.Start;
			AccountManager.Reinstance();
			UnityPlayer.Settings.Set("GateIP", "127.0.0.1");
			UnityPlayer.Settings.Set("GatePort", m_server.GatePort.ToString());
			UIStartManager start = null;
			Engine.RunDeferred(() => start = UnityPlayer.StartScene.BuildScene());
			Until(() => start.m_Login.activeInHierarchy && GameConfig.Instance.IsLoaded);
			GameState.IsPreStartSceneLoaded = true;		// the tables are read from the patch, as after the Logo scene
			return start;
		}

		static void TouchLogin(UIStartManager start, string account)
		{
			Type(start.m_uiAccount.GetComponent<UIInput>(), account);
			UICamera.Click(start.m_Login.transform.Find("Button_Login").gameObject);
		}

		NetManager Login(string account)
		{
			UIStartManager start = StartScene();
			TouchLogin(start, account);
			Until(() => NetManager.Instance.IsValid());
			return NetManager.Instance;
		}

		static UIStart_TeamName_Helper TeamNamePanel()
		{
			return PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_TeamName).GetComponent<UIStart_TeamName_Helper>();
		}

		// Plays stage 1 of the story: the start takes a heart; the end adds the gold the play gave and records the stage.
		static void PlayStage(NetManager net, int gold, int score, bool clear)
		{
			GameState.m_currentGameMode = CGameDefine.GameMode.eStage;
			PlayerDataBase data = PlayerDataBase.Instance;
			data.m_lobbyItems = new MyLobbyItemCS();
			data.m_resultDB = new PlayerDataBase_Result();
			data.m_fieldStageDB = new PlayerDataBase_FieldStage();
			data.m_fieldStageDB.m_fieldStage.DpStageDBKey = 1;
			data.m_fieldStageDB.m_fieldStage.m_dpMissionState = (byte)(clear ? CGameDefine.MissionState.Mission_Clear : CGameDefine.MissionState.Mission_Fail);
			GameDataBase.Instance.m_resultGameData.m_myTotalGoldCount = gold;
			GameDataBase.Instance.m_resultGameData.m_myTotalScore = score;
			GameDataBase.Instance.m_resultGameData.m_myTotalDistance = 500;
			int hearts = net.UserData.Heart;
			net.C2P_RequestStartGame(false, 1);
			Until(() => net.UserData.Heart == hearts - CGameDefine.GameHeartCount);
			int money = net.UserData.Money;
			net.C2P_RequestEndGame(Asset_Common.ExitType.eHome, false);
			byte state = (byte)(clear ? CGameDefine.MissionState.Mission_Clear : CGameDefine.MissionState.Mission_Fail);
			Until(() => net.UserData.Money == money + gold && net.UserData.GetStageData(1) != null && net.UserData.GetStageData(1).MissionState == state && net.UserData.GetStageData(1).Score == score);
		}

		[Fact]
		public void LoginFromTheStartSceneCreatesTheUserFillsUserDataAndAsksTheTeamName()
		{
			NetManager net = Login("alice");

			CUserData user = net.UserData;
			Assert.Equal("alice", user.UserID);
			Assert.Equal("No Name", user.TeamName);
			Assert.Equal(1, user.Level);
			Assert.Equal(CGameDefine.DefaultHeart, user.Heart);
			Assert.Equal(CGameDefine.DefaultMoney, user.Money);
			Assert.Equal(CGameDefine.DefaultCash, user.Cash);
			Assert.Equal("char_tommy", user.MainCharID);
			Assert.NotNull(net.MailboxData);
			Assert.True(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_TeamName));
			// The login exchange: gate server, login, its verification, the user's data, the mailbox.
			Assert.Equal(new[] { "gate: alice -> Success", "play: login alice -> Success", "play: verify alice -> Success", "play: alice C2P_RequestUserData", "play: alice C2P_RequestGetMailList" }, m_log.Take(5));
		}

		[Fact]
		public void AGameThatLevelsTheUserUpLeavesTheLobbyItsLevelUpWindow()
		{
			NetManager net = Login("liam");
			TaskManager tasks = Singleton<TaskManager>.GetInstance();
			tasks.Clear();

			// a cleared stage of 500 m gives 550 exp; level 2 takes 2200
			for (int play = 1; play <= 3; ++play)
				PlayStage(net, play, 0, true);
			Until(() => tasks.ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUIRanking, true));
			Assert.False(tasks.ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUILevelUp, false));
			PlayStage(net, 4, 0, true);
			Until(() => tasks.ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUILevelUp, true));
			Assert.Equal(2, net.UserData.Level);
		}

		[Fact]
		public void AnEmptyAccountNameIsRefusedWithTheGamesMessage()
		{
			UIStartManager start = StartScene();

			TouchLogin(start, "");

			Assert.True(UIModalControl.Instance.IsActive);
			Assert.Equal("Please insert your name.", UIModalControl.Instance.m_labelText.text);
			Assert.False(NetManager.Instance.IsConnecting);
		}

		[Fact]
		public void TeamNameIsRefusedWhenEmptyOrTakenAndKeptWhenFree()
		{
			NetManager net = Login("bob");
			UIStart_TeamName_Helper helper = TeamNamePanel();
			Type(helper.m_input, "Rockets");
			UICamera.Click(helper.m_buttonCreate);
			Until(() => net.UserData.TeamName == "Rockets");

			net = Login("carol");
			helper = TeamNamePanel();
			Type(helper.m_input, "");
			Assert.Equal("At least 2 letters.", UIModalControl.Instance.m_labelText.text);
			UICamera.Click(UIModalControl.Instance.m_goButtonOK);
			Type(helper.m_input, "rockets");
			UICamera.Click(helper.m_buttonCreate);
			Until(() => UIModalControl.Instance.IsActive);
			Assert.Equal("The team name is taken.", UIModalControl.Instance.m_labelText.text);
			Assert.Equal("No Name", net.UserData.TeamName);
		}

		[Fact]
		public void NationSlotsAreCheckedOneAtATimeAndOnlyAChosenNationCanBeApplied()
		{
			StartScene();
			UIStart_NationSelect_Helper helper = PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_NationSelect).GetComponent<UIStart_NationSelect_Helper>();
			helper.Open();		// as NetManager does for a user with no nation
			for (int i = Mathf.RoundToInt(0.2f / Engine.FrameStep); i > 0; --i)
				Engine.Frame();
			UIStart_NationSlot_Helper[] nations = helper.m_gridNation.GetComponentsInChildren<UIStart_NationSlot_Helper>();
			BoxCollider apply = helper.m_buttonApply.GetComponent<BoxCollider>();

			// the first continent starts checked: its nations, laid out on the grid, none chosen
			Assert.Equal(new[] { "flag_kr", "flag_jp" }, nations.Select(n => n.m_spriteIcon.spriteName));
			Assert.Equal(helper.m_gridNation.cellWidth, nations[1].transform.localPosition.x);
			Assert.False(apply.enabled);

			UICamera.Click(nations[0].gameObject);
			UICamera.Click(nations[1].gameObject);
			Assert.Equal(new[] { false, true }, nations.Select(n => n.m_checkBox.isChecked));
			Assert.True(apply.enabled);

			// another continent: its nations take the slots, and nothing is chosen
			UICamera.Click(helper.m_gridContinent.GetComponentsInChildren<UIStart_ContinentSlot_Helper>()[1].gameObject);
			Assert.Equal(new[] { "flag_us" }, helper.m_gridNation.GetComponentsInChildren<UIStart_NationSlot_Helper>().Select(n => n.m_spriteIcon.spriteName));
			Assert.False(apply.enabled);
		}

		[Fact]
		public void APaidPurchaseEndsInTheUsersCashAndAReceiptForNoOrderOfTheServerIsRefused()
		{
			NetManager net = Login("ivy");
			BillingManager billing = BillingManager.Instance;
			billing.Create();

			// cash_010 gives 10 cash (CashTable); the store pays it only on this test's call
			AndroidRaven.Instance.PayNextPurchase("receipt", "signature");
			billing.StartPurchase("cash_010");
			Until(() => net.UserData.Cash == 10);
			Assert.False(UIModalControl.Instance.IsActive);

			Purchase forged = new Purchase("GooglePlay", CGameDefine.FenretoApplicationID, 1, "cash_010", "market.1", string.Empty, "receipt", "signature", string.Empty, string.Empty, "127.0.0.1", "N");
			net.C2P_RequestVerifyBillingFenreto("purchase", "GooglePlay", "fenreto", "[" + forged.toJSONString() + "]");
			Until(() => UIModalControl.Instance.IsActive);
			Assert.Equal("BillingError", UIModalControl.Instance.m_labelText.text);
			Assert.Equal(10, net.UserData.Cash);
		}
	}
}
