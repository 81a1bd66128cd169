using System;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The Lobby's jobs as the player runs them: taps on the Lobby scene the player registers, through the
	/// game's own code, against the game server stand-in.</summary>
	[Collection("Engine")]
	public class LobbySceneTests
	{
		const string Lobby = "UILobbyManager/";
		const string Modes = Lobby + "Mode_Select/DragPanel_SelectMode/";
		const string Stage1 = Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_1/Spot/Step_Spot/Button_Spot";

		[Fact]
		public void TheTopBarShowsTheTeamsValuesAndTheHeartTimerAndTheExpTipOpensOnItsBar()
		{
			using (GameRun run = new GameRun("lobby_top", users =>
			{
				Shared.CUserData user = users.Create("lobby_top", "char_tommy").Data;
				user.Money = 1234;
				user.Cash = 56;
				user.Heart = 2;
				user.HeartRefillTime = DateTime.UtcNow.AddMinutes(10);
			}))
			{
				string top = run.Screen();
				Assert.Contains("Label_TeamName: QuickTeam", top);
				Assert.Contains("Label_UserLevel: Lv. 1", top);
				Assert.Contains("Label_GoldCount: 1,234", top);
				Assert.Contains("Label_CashCount: 56", top);
				Assert.Contains("Label_HeartCount: 2", top);
				Assert.Matches("Label_HeartChargeTime: 0?9:[0-5][0-9]", top);

				run.Do("tap " + Lobby + "Top/TopBarLevel/Button_Exp", "wait 0.3");
				Assert.Contains("Label_Exp: ( 0 / 2200 )", run.Screen());
			}
		}

		[Fact]
		public void AStageSpotShowsItsInfoAndStartTakesAHeartOnTheWayToPlay()
		{
			using (GameRun run = new GameRun("lobby_stage"))
			{
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "wait 1");
				Assert.Contains("Label_StageNum: Stage Downtown 1", run.Screen());
				Assert.Contains("Label_Text: Collect 100 coins", run.Screen());

				run.Do("tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
				run.Until(() => Application.loadedLevelName == "Play");
				Assert.Equal(4, NetManager.Instance.UserData.Heart);
				Assert.Contains("play: lobby_stage C2P_RequestStartGame", run.ServerLog);
			}
		}

		[Fact]
		public void ALockedAreasGatewayIsBoughtWithCashAndOpens()
		{
			using (GameRun run = new GameRun("lobby_gate"))
			{
				// A user who has cleared the stages before the gateway and has the cash it costs, back in the Lobby.
				Shared.CUserData server = run.Server.Users.Find("lobby_gate").Data;
				foreach (Shared.CUserData user in new[] { server, NetManager.Instance.UserData })
				{
					user.Cash = Shared.CGameDefine.DefaultGateOpenCharge + 5;
					for (int stage = 1; stage <= 2; ++stage)
						user.StageList.Add(new Shared.CStageData { Stage = stage, MissionState = 2, AchieveStar = 1 });
				}
				UILobbyManager before = UILobbyManager.Instance;
				Application.LoadLevel("Lobby");
				run.Until(() => UnityEngine.Object.FindObjectOfType<UILobbyManager>() != before);
				run.Frames(30);

				run.Do("tap " + Modes + "Button_GameStage", "tap " + Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_3/Spot/Step_Spot/Button_Spot", "wait 1");
				Assert.Contains("Label_StarCount: 2 / 4", run.Screen());
				run.Do("tap " + Lobby + "Panel_Gateway/Tween/Button_Cash", "tap " + Lobby + "Panel_Gateway/Tween/Button_Buy");
				run.Until(() => NetManager.Instance.UserData.Cash == 5);
				Assert.Contains(3, server.GatewayList);
			}
		}

		// A mail of the game's operators: a gift of the asset.
		static Shared.CMailData GMGift(string userID, string type, int count)
		{
			Shared.CMailData mail = new Shared.CMailData { _id = MongoDB.Bson.ObjectId.GenerateNewId(), UserID = userID, SendID = "GM", Type = Shared.CGameDefine.MailType.GMGift.ToString(), Title = string.Empty, Message = type, Date = DateTime.UtcNow, ExpireDate = DateTime.UtcNow.AddDays(7) };
			mail.AssetList.Add(new Shared.CAssetData { Type = type, ID = string.Empty, Value = count.ToString() });
			return mail;
		}

		[Fact]
		public void MailsAreListedAndReadOneByOneOrAllTogether()
		{
			using (GameRun run = new GameRun("lobby_mail", users =>
			{
				GameServer.UserState user = users.Create("lobby_mail", "char_tommy");
				user.Data.CreateDate = DateTime.UtcNow.AddDays(-7);	// past the new users' daily event (its mail)
				user.Data.Heart = 3;
				user.Data.HeartRefillTime = DateTime.UtcNow.AddHours(1);
				user.Mails.Add(GMGift("lobby_mail", "heart", 1));
				user.Mails.Add(GMGift("lobby_mail", "money", 100));
				user.Mails.Add(GMGift("lobby_mail", "cash", 5));
			}))
			{
				run.Do("tap " + Modes + "Button_UIMail", "tap " + Lobby + "Panel_Mail/Button_GM", "wait 1");
				string list = run.Screen();
				Assert.Contains("Label_FoldMessage: You received Gold x100.", list);
				Assert.Contains("Label_FoldMessage: You received Crystals x5.", list);

				// The heart's mail, then the rest together: each reward comes from the server and shows on the top bar.
				run.Do("tap " + Lobby + "Panel_Mail/DragPanel_Mail/Grid_Mail/Slot_GM(Clone)#1/Button_Get");
				run.Until(() => run.Screen().Contains("Label_HeartCount: 4"));
				run.Do("tap " + Lobby + "Panel_Mail/Button_RewardMailAll");
				run.Until(() => run.Screen().Contains("Label_GoldCount: 100") && run.Screen().Contains("Label_CashCount: 5") && !run.Screen().Contains("Slot_GM"));
			}
		}

		[Fact]
		public void AFriendWhoPlaysIsShownAtTheStageTheFriendIsOn()
		{
			// The player's friends are the buddies of the account (DummyUser01's are DummyUser02 and on).
			using (GameRun run = new GameRun("DummyUser01", users =>
			{
				Shared.CUserData friend = users.Create("DummyUser02", "char_tommy").Data;
				friend.StageList.Add(new Shared.CStageData { Stage = 1, MissionState = 2, AchieveStar = 3, Score = 9000 });
			}))
			{
				run.Do("tap " + Modes + "Button_GameStage", "wait 0.5");
				Assert.Contains("tap " + Lobby + "Panel_StageMap/DragPanel_Stage/Map/Stage_2/Spot/StageFriends(Clone)/StageFriend(Clone)", run.Screen());
				Assert.Equal(2, Singleton<FriendManager>.GetInstance().GetFriendInfo("DummyUser02").CurrentStage);
			}
		}

		[Fact]
		public void TheShopSellsGoldAndHeartsForTheTablesCashPriceAndTheStoreLeavesRealMoneyUnpaid()
		{
			using (GameRun run = new GameRun("lobby_shop", users =>
			{
				Shared.CUserData user = users.Create("lobby_shop", "char_tommy").Data;
				user.Cash = 100;
				user.Heart = 2;
				user.HeartRefillTime = DateTime.UtcNow.AddHours(1);
			}))
			{
				const string Shop = Lobby + "Panel_Shop/";
				run.Do("tap " + Lobby + "Top/Button_Gold", "tap " + Shop + "Gold/Slot_gold_001/Tween/Button_Price", "tap " + Shop + "Gold/Slot_gold_001/Tween/Button_Buy");
				run.Until(() => run.Screen().Contains("Label_GoldCount: 1,000"));
				Assert.Contains("Label_CashCount: 90", run.Screen());

				run.Do("tap " + Shop + "Button_Heart", "tap " + Shop + "Heart/Slot_RefillMaxHeart/Tween/Button_Price", "tap " + Shop + "Heart/Slot_RefillMaxHeart/Tween/Button_Buy");
				run.Until(() => run.Screen().Contains("Label_HeartCount: 5"));
				Assert.Contains("Label_CashCount: 85", run.Screen());

				run.Do("tap " + Shop + "Button_Cash", "tap " + Shop + "Cash/Slot_cash_010/Tween/Button_Price", "tap " + Shop + "Cash/Slot_cash_010/Tween/Button_Buy");
				run.Until(() => UIModalControl.Instance.IsActive);
				Assert.Contains("Label_Text: Purchase canceled", run.Screen());
				Assert.Contains("Label_CashCount: 85", run.Screen());
			}
		}

		[Fact]
		public void TheSelectorBuysAndSelectsCharactersJetpacksAndBotsAndLevelsUpAJetpack()
		{
			using (GameRun run = new GameRun("lobby_select", users => { Shared.CUserData user = users.Create("lobby_select", "char_tommy").Data; user.Money = 20000; user.Cash = 100; }))
			{
				const string Lists = Lobby + "Selector/";
				const string Select = Lobby + "Panel_StageReadySelect/";
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Selector/Button_Character");
				foreach (string slot in new[] { Lists + "Panel_Char/DragPanel_Char/Grid_Char/Slot_Char(Clone)#2/", Lists + "Panel_Jetpack/DragPanel_Jetpack/Grid_Jetpack/Slot_Jetpack(Clone)#2/" })
				{
					if (slot.Contains("Jetpack"))
						run.Do("tap " + Select + "Tab_Jetpack");
					int cash = NetManager.Instance.UserData.Cash;
					run.Do("tap " + slot + "Tween/Button_Cash", "tap " + slot + "Tween/Button_Buy");
					run.Until(() => NetManager.Instance.UserData.Cash < cash);
					run.Do("wait 0.3", "tap " + slot + "Button_OwnIcon", "tap " + slot + "Button_Use", "wait 0.5");
				}
				string ready = run.Screen();
				Assert.Contains("Label_Name: Sally", ready);
				Assert.Contains("Label_Name: Glider", ready);
				Assert.Equal(20, NetManager.Instance.UserData.Cash);

				// The jetpack's "+" opens its level up; the level up takes its gold (EquipTable) and shows the new level.
				run.Do("tap " + Select + "JetInfo/SelectInfo/JetLevel/Button_Up", "tap " + Lobby + "Panel_LevelUp/Gear/Button_LevelUp");
				run.Until(() => NetManager.Instance.UserData.GetEquipData("gear_glider01").Level == 2);
				Assert.Equal(19800, NetManager.Instance.UserData.Money);

				const string Bot = Lists + "Panel_Bot/DragPanel_Bot/Grid_Bot/Slot_Bot(Clone)#1/";
				run.Do("tap " + Lobby + "Panel_LevelUp/Button_Close", "tap " + Select + "Tab_Bot", "tap " + Bot + "Lock/Tween/Button_Money", "tap " + Bot + "Lock/Tween/Button_Buy");
				run.Do("tap " + Bot + "UnLock/Button_Select");
				run.Until(() => NetManager.Instance.UserData.MainPetID1 == "bot_005h");

				// The first bot's button shows its skill for a moment; tapped again while it shows, it still fades away.
				const string BotSlots = Lists + "Panel_Bot/BotSlots/";
				UIPanel skill = UnityPlayer.Commands.Find(BotSlots + "Panel_FstSkill").GetComponent<UIPanel>();
				run.Do("tap " + BotSlots + "Button_Bot1", "wait 0.5");
				Assert.Equal(1.0f, skill.alpha);
				run.Do("tap " + BotSlots + "Button_Bot1", "wait 2");
				Assert.Equal(0.0f, skill.alpha);
			}
		}

		[Fact]
		public void ALockedBotIsBoughtForTheCashItsSlotShows()
		{
			using (GameRun run = new GameRun("lobby_bot", users => { Shared.CUserData user = users.Create("lobby_bot", "char_tommy").Data; user.Money = 5000; user.Cash = 50; }))
			{
				// Chip (bot_001n) opens at team level 3; before that its slot sells it for its cash (PetTable).
				const string Chip = Lobby + "Selector/Panel_Bot/DragPanel_Bot/Grid_Bot/Slot_Bot(Clone)#2/Lock/";
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Selector/Button_Character", "tap " + Lobby + "Panel_StageReadySelect/Tab_Bot");
				Assert.Contains("Label_Cash: 20", run.Screen());
				run.Do("tap " + Chip + "Tween/Button_Cash", "tap " + Chip + "Tween/Button_Buy");
				run.Until(() => NetManager.Instance.UserData.GetPetData("bot_001n") != null);
				run.Do("wait 0.3");
				Assert.Contains("Label_CashCount: 30", run.Screen());
				Assert.Contains("Label_GoldCount: 5,000", run.Screen());
			}
		}

		[Fact]
		public void AnItemBundleIsBoughtForItsPriceAndGivesItsCount()
		{
			using (GameRun run = new GameRun("lobby_item", users => users.Create("lobby_item", "char_tommy").Data.Money = 10000))
			{
				// The score booster's third bundle (ItemBundleTable): 10 for 8,000 gold.
				const string Bundle = Lobby + "Panel_Item/Bundle3/Tween/";
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/LobbyItems/Item_itm_lobby_score",
					"tap " + Lobby + "Panel_StageReady/LobbyItemInfo/Purchase/Button_Purchase", "tap " + Bundle + "Button_Money", "tap " + Bundle + "Button_Buy");
				run.Until(() => run.Screen().Contains("Label_ItemCount: 10"));
				Assert.Contains("Label_GoldCount: 2,000", run.Screen());
			}
		}

		[Fact]
		public void ABotLevelUpTakesItsPartsAndGold()
		{
			using (GameRun run = new GameRun("lobby_botup", users =>
			{
				Shared.CUserData user = users.Create("lobby_botup", "char_tommy").Data;
				user.Money = 1000;
				user.PetList.Add(new Shared.CPetData { PetID = "bot_005h", Level = 1 });
				user.PartsItemList.Add(new Shared.CItemData { ItemID = "itm_parts01", Count = 6 });
				user.PartsItemList.Add(new Shared.CItemData { ItemID = "itm_parts02", Count = 6 });
				user.PartsItemList.Add(new Shared.CItemData { ItemID = "itm_HQparts", Count = 2 });
			}))
			{
				// PetTable's Silver level 1: 10 low parts (of the two kinds together), 1 high part and 200 gold.
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Selector/Button_Character", "tap " + Lobby + "Panel_StageReadySelect/Tab_Bot",
					"tap " + Lobby + "Selector/Panel_Bot/DragPanel_Bot/Grid_Bot/Slot_Bot(Clone)#1/UnLock/Button_LevelUp", "tap " + Lobby + "Panel_LevelUp/Bot/Button_LevelUp");
				run.Until(() => NetManager.Instance.UserData.GetPetData("bot_005h").Level == 2);
				Shared.CUserData data = NetManager.Instance.UserData;
				Assert.Equal((800, 0, 2, 1), (data.Money, data.PartsItemList.Find(e => e.ItemID == "itm_parts01").Count, data.PartsItemList.Find(e => e.ItemID == "itm_parts02").Count, data.PartsItemList.Find(e => e.ItemID == "itm_HQparts").Count));
			}
		}

		[Fact]
		public void ATeamSkillLevelIsBoughtWithItsGoldAndItsDetailShown()
		{
			using (GameRun run = new GameRun("lobby_skill", users =>
			{
				Shared.CUserData user = users.Create("lobby_skill", "char_tommy").Data;
				user.Money = 1000;
				user.Level = 5;
				for (int stage = 1; stage <= 3; ++stage)
					user.StageList.Add(new Shared.CStageData { Stage = stage, MissionState = 2, AchieveStar = 1 });
			}))
			{
				const string Skill = Lobby + "Panel_TeamSkill/DragPanel_Skill/Grid_Skill/SkillGroup4(Clone)#1/Skill1/";
				run.Do("tap " + Modes + "Button_UIEnchant", "tap " + Skill + "Price/Tween/Button_Price", "tap " + Skill + "Price/Tween/Button_Buy");
				run.Until(() => SkillManager.GetInstance().GetSkill(101).CurrentLevel == 1);
				run.Do("wait 0.3");
				Assert.Contains("Label_GoldCount: 900", run.Screen());

				run.Do("tap " + Skill + "Button_Detail", "wait 0.3");
				Assert.Contains("panel UILobbyManager/Panel_TeamSkillDetailInfo (Lobby_TeamSkillDetailInfo)", run.Screen());
			}
		}

		[Fact]
		public void TheTeamSkillsStayLockedBelowTheirLevelWithTheGamesMessage()
		{
			using (GameRun run = new GameRun("lobby_skilllock"))
			{
				run.Do("tap " + Modes + "Button_UIEnchant", "wait 0.3");
				Assert.Contains("Label_CenterPopupMessage: Reach team level 5 first.", run.Screen());
				Assert.DoesNotContain("Lobby_TeamSkill", run.Screen());
			}
		}

		[Fact]
		public void StartWithoutHeartsShowsTheGamesMessageAndStaysInTheLobby()
		{
			using (GameRun run = new GameRun("lobby_noheart"))
			{
				Shared.CUserData user = run.Server.Users.Find("lobby_noheart").Data;
				user.Heart = 0;
				user.HeartRefillTime = DateTime.UtcNow.AddHours(1);
				run.Do("tap " + Modes + "Button_GameStage", "tap " + Stage1, "tap " + Lobby + "Panel_StageInfo/Button_Ready", "tap " + Lobby + "Panel_StageReady/Button_Start");
				run.Until(() => UILobbyManager.Instance.m_uiNewMessage.m_message.m_panelMessage.alpha >= 1.0f);
				Assert.Contains("Label_Icon: " + LocalizeManager.Instance.GetText(16015).Replace("@", "\\n"), run.Screen());
				Assert.Equal("Lobby", Application.loadedLevelName);
			}
		}
	}
}
