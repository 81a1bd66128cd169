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
		const string ServerNotice = "Server check at 6";

		public NetTests()
		{
			ServerSettings settings = new ServerSettings { Host = "127.0.0.1", Tables = Path.Combine(AppContext.BaseDirectory, "Data", "Patch", "aos", "20150801", "tables.unity3d"), Notice = ServerNotice };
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
		public void TheServersNoticeGoesToTheLobbysNoticeBar()
		{
			UINoticeManager.Instance.Reset();
			Login("kate");
			string notice = null;
			Until(() => (notice = UINoticeManager.Instance.PopLobbyNotice()) != null);
			Assert.Equal(ServerNotice, notice);
			Assert.False(UIModalControl.Instance.IsActive);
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
		public void BuyIsRefusedWithoutEnoughGoldAndTakesThePriceWithIt()
		{
			NetManager net = Login("dave");

			// char_sally costs 50 cash (CharTable); a new account has none. The refusal leaves everything as it was.
			net.C2P_RequestBuy((int)Packet_C2P.BuyType.Char, "char_sally");
			PlayStage(net, 6000, 12345, true);
			Assert.Null(net.UserData.GetCharData("char_sally"));
			Assert.Equal(6000, net.UserData.Money);

			m_server.Users.Find("dave").Data.Cash = 60;
			net.C2P_RequestBuy((int)Packet_C2P.BuyType.Char, "char_sally");
			Until(() => net.UserData.GetCharData("char_sally") != null);
			Assert.Equal(10, net.UserData.Cash);
		}

		[Fact]
		public void OnlyAnOwnedCharacterCanBeSelectedAsTheMainOne()
		{
			NetManager net = Login("hank");

			net.C2P_RequestSelect((int)Packet_C2P.SelectType.MainChar, "char_sally");
			PlayStage(net, 6000, 1, true);
			Assert.Equal("char_tommy", net.UserData.MainCharID);

			m_server.Users.Find("hank").Data.Cash = 50;
			net.C2P_RequestBuy((int)Packet_C2P.BuyType.Char, "char_sally");
			net.C2P_RequestSelect((int)Packet_C2P.SelectType.MainChar, "char_sally");
			Until(() => net.UserData.MainCharID == "char_sally");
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

		[Fact]
		public void ReadingAHeartMailAddsTheHeart()
		{
			Login("erin");
			NetManager net = Login("frank");
			net.C2P_RequestSendMail(Asset_Common.eMailType.SendHeart.ToString(), "erin");
			Until(() => net.UserData.SendHeartList.Exists(e => e.FriendID == "erin"));

			net = Login("erin");
			Until(() => net.MailboxData.MailList.Values.Any(e => e.SendID == "frank"));
			PlayStage(net, 0, 0, false);
			CMailData mail = net.MailboxData.MailList.Values.First(e => e.SendID == "frank");
			Assert.Equal(CGameDefine.MailType.HeartGet.ToString(), mail.Type);
			net.C2P_RequestReadMail(mail._id);
			Until(() => !net.MailboxData.MailList.Values.Contains(mail));
			Assert.Equal(CGameDefine.DefaultHeart, net.UserData.Heart);
		}

		[Fact]
		public void AWithdrawnAccountIsOfferedRevivalAtTouchToStart()
		{
			NetManager net = Login("gina");
			net.C2P_RequestWithdrawal();
			Until(() => m_log.Contains("play: gina C2P_RequestWithdrawal"));

			UIStartManager start = StartScene();
			TouchLogin(start, "gina");
			Until(() => net.IsValid() && start.m_panelStarter.alpha >= 1.0f);
			Assert.True(NetManager.Instance.IsWithdrawal);
			UICamera.Click(start.m_panelStarter.gameObject);
			Assert.Equal("Would you like to revive the account that was withdrawn?", UIModalControl.Instance.m_labelText.text);
			UICamera.Click(UIModalControl.Instance.m_goButtonYes);
			Until(() => !NetManager.Instance.IsWithdrawal);
			Assert.False(NetManager.Instance.UserData.Deleted);
		}
	}
}
