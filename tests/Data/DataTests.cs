using System.Collections.Generic;
using Shared;
using UnityEngine;
using Xunit;

namespace Tests
{
	[Collection("Engine")]
	public class DataTests
	{
		[Fact]
		public void StartScenePatchesFromTheShippedFilesThenLoadsStringsAndTables()
		{
			AssetTable table = ShippedData.Load();

			Assert.Same(table, AssetTable.Instance);
			PatchManager patch = Singleton<PatchManager>.GetInstance();
			Assert.Equal("CharTable", patch.GetObject<TextAsset>(PatchManager.BundleType.Tables, "CharTable").name);
			Assert.Equal("gear_default", patch.GetObject<GameObject>(PatchManager.BundleType.Gears, "Gear_Default").name);
			Assert.Equal((1, 1), (PlayerPrefs.GetInt("version"), PlayerPrefs.GetInt("tables")));

			LocalizeManager localize = LocalizeManager.Instance;
			Assert.Equal("Connecting...", localize.GetText(17018));
			Assert.Equal("Would you like to revive the account that was withdrawn?", localize.GetText(3022004));
		}

		[Fact]
		public void StringTableAnswersByIdAndSetsLabels()
		{
			ShippedData.Load();
			LocalizeManager localize = LocalizeManager.Instance;

			Assert.Equal("[sec] sec", localize.GetText(100102, true));
			Assert.Equal(string.Empty, localize.GetText(1, false));
			Assert.Equal(SystemLanguage.English, localize.GetCurrentSystemLanguage());

			UILabel label = new GameObject("Label").AddComponent<UILabel>();
			localize.SetLabel(label, 17018);
			Assert.Equal("Connecting...", label.text);
			localize.SetLabel(label, 5029);
			Assert.Equal("Buy this item?", label.text);
			Assert.Equal(5029, label.GetComponent<ChangeLanguage>().ID);
		}

		[Fact]
		public void CharacterJetpackAndBotTablesAnswerByTidSlotAndGrade()
		{
			AssetTable table = ShippedData.Load();

			Asset_CharacterData sally = table.m_charTable.GetAssetData("char_sally");
			Assert.Equal((100011, CGameDefine.ClassType.A, 5), (sally.m_nameTid, sally.m_classType, sally.m_unlockDic[CGameDefine.LockType.level]));

			Asset_GearData glider = table.m_gearTable.GetAssetData("gear_glider01");
			Assert.Equal((Asset_Common.GearType.eGlider, 8.0f, 2), (glider.m_gearType, glider.m_gearTime, glider.m_unlockDic[CGameDefine.LockType.stage]));
			Assert.Equal(new List<int> { 300, 600 }, table.m_gearTable.GetAssetLevelData(2).m_listCost);

			Asset_Bot bots = table.m_botTable;
			Asset_BotData robo = bots.GetAssetData("bot_005h");
			Assert.Equal((5, Asset_Common.Class.eA, (int)Asset_Common.BotGrade.Silver, true), (robo.m_nid, robo.m_class, robo.m_gradeType, robo.m_core));
			Assert.Equal("bot_001n", bots.GetAssetDataByID(2).m_tid);
			Assert.Equal(300, bots.GetAssetLevelData((int)Asset_Common.BotGrade.Bronze, 2).m_gold);
		}

		[Fact]
		public void BuffValuesGrowWithLevelAndFillTheirTexts()
		{
			AssetTable table = ShippedData.Load();
			Asset_Buff buffs = table.m_buffTable;

			Buff chip = buffs.GetBuff(3, "buff_bot_001n");
			Assert.Equal(Asset_Common.BuffType.eAddEnergy, chip.m_type);
			Assert.Equal(5.0f, buffs.GetBuffDeltaValue(chip, 1));
			Assert.Equal(9.0f, buffs.GetBuffDeltaValue(chip, 3));
			Assert.Equal("Energy +9%", buffs.GetBuffDesc(3, "buff_bot_001n"));
			Assert.Equal(new[] { 1003, 1002 }, buffs.GetBuff(1, "buff_bot_005h").m_itemPIDs.ToArray());

			// a jetpack's time: seconds added for AddGearTime, a percent of its time for AddPercentGearTime
			string desc = string.Empty;
			buffs.GetBuffDescForGear2("gear_rocket00", 3, ref desc);
			Assert.Equal("Flies for 6.5 sec.", desc);
			buffs.GetBuffDescForGear2("gear_glider01", 2, ref desc);
			Assert.Equal("Glides for 12 sec (+50%).", desc);

			Assert.Equal((Asset_Common.LobbyBuffType.eAddGold, 10.0f), (buffs.m_buffLobbyDic["itm_lobby_gold"].m_type, buffs.m_buffLobbyDic["itm_lobby_gold"].m_value));
		}

		[Fact]
		public void ItemTablesAnswerByTidAndPidAndPoolByWeight()
		{
			AssetTable table = ShippedData.Load();
			ItemTable items = table.m_ItemTable;

			Assert.Equal(1003, items.GetItemModel("itm_magnet").pid);
			Assert.Equal("itm_magnet", items.GetItemModelForPID(1003).tid);
			Assert.Equal((Asset_Common.PaymentType.eCash, 5), (items.GetItemModel("itm_lobby_magnet").m_paymentType, items.GetItemModel("itm_lobby_magnet").price));
			Assert.Equal(CGameDefine.PartsItem.HighParts, items.GetItemModel("itm_HQparts").partsItem);
			Assert.Null(items.GetItemPrefabName(string.Empty));

			// 100 places, as many for each item as its share of the weights
			Assert.Equal(100, items.DynamicItemProbabilityPool.Count);
			Assert.Equal(15, items.DynamicItemProbabilityPool.FindAll(pid => pid == 1003).Count);
			Assert.Equal(70, items.StaticItemProbabilityPool.FindAll(pid => pid == 0).Count);

			ItemBundle bundle = items.GetItemBundle(2);
			Assert.Equal(((short)5, (short)20, (byte)20, Asset_Common.PaymentType.eCash), (bundle.m_bundleList[1].m_count, bundle.m_bundleList[1].m_price, bundle.m_bundleList[1].m_dc, bundle.m_bundleList[1].m_payType));

			ItemAction magnet = table.m_ItemActionTable.GetItemAction("act_magnet");
			Assert.Equal((Asset_Common.ActionType.eMagnet, 5.0f, 50), (magnet.m_type, magnet.m_time, magnet.m_score));

			Assert.Contains(table.m_comboCannonItemTable.GetRandomItemPID(), new[] { 1002, 1003, 1006 });
		}

		[Fact]
		public void StageTablesAnswerByStageAndMissionsHoldTheirCounts()
		{
			AssetTable table = ShippedData.Load();
			StageMapXml map = table.m_StageTable.m_stageMapXml;

			StageMapData first = map.GetStageMapData(1);
			Assert.Equal(new List<int> { 1, 2, 3 }, first.m_missionList);
			Assert.Equal(new List<int> { 3000, 3000, 4000 }, first.m_starScoreList);
			Assert.Equal("char_tommy", first.m_equipmentTip.m_listTipEquipment[0].m_tId);
			Assert.Equal(new List<short> { 3 }, map.m_GateWayList);
			Assert.True(map.IsExistTutorialStageList(1));
			Assert.Equal("Downtown 2", table.m_StageTable.GetStageName(2));
			Assert.Equal(new[] { 800, 1600 }, table.m_StageTable.m_stageXml.GetStageData("stage_003").m_stageDistanceDZ.ToArray());

			Mission mission = new Mission();
			Assert.True(table.m_missionTable.GetMission(4, ref mission));
			Assert.Equal((Asset_Common.MissionType.eCollectItem, 3, 1003), (mission.m_type, mission.m_count, mission.m_itemPID));
			Assert.Equal(new List<int> { 1003, 1002 }, mission.m_associationItemPIDs);
			Assert.False(table.m_missionTable.GetMission(99, ref mission));

			Assert.Equal("itm_parts01", table.m_StageRewardTable.GetData(1).m_rewardItem);
			Assert.Equal(300003, table.m_AreaTable.GetValue(2).m_titleTid);

			Asset_TipData tip = table.m_tipTable.GetTipData(2);
			Assert.Equal((eTipType.Mission, eDetailType.BotTwo, "bot_005h", "bot_001n"), (tip.m_type, tip.m_listDetailData[0].m_type, tip.m_listDetailData[0].m_tid, tip.m_listDetailData[0].m_tid2));
			Assert.Equal(eTipType.Facebook, table.m_tipTable.GetTipData(201).m_type);
			Assert.Equal(1, table.m_loadingTable.GetStoryLoadingData(1).m_listGotoGame[0].m_tipTid);
			Assert.Equal(101, table.m_loadingTable.m_worldChallengeData.m_listGotoGame[0].m_tipTid);
		}

		[Fact]
		public void ShopAndAccountTablesAnswerByKey()
		{
			AssetTable table = ShippedData.Load();

			Assert.Equal(55, table.m_cashTable.GetAssetData("cash_055").m_cashAmount);
			Asset_PackageData novice = table.m_cashTable.GetAssetPackageData("package_novice");
			Assert.Equal((CGameDefine.ePackageType.Novice, "money", "5000"), (novice.m_packageType, novice.m_itemList[1].Type, novice.m_itemList[1].Value));
			Assert.Equal(30, table.m_cashTable.GetAssetVipData(Asset_Common.TIdVip).m_days);
			Assert.Equal(6000, table.m_goldTable.m_goldDic["gold_002"].m_goldAmount);

			Assert.Equal(3, table.m_modeTable.GetData(CGameDefine.eModeType.GameWeekRanking).m_conditionTeamLevel);
			Assert.Null(table.m_modeTable.GetData(CGameDefine.eModeType.UIDressShop));
			Assert.Equal("flag_kr", table.m_nationTable.GetNationData(1001).m_iconName);
			Assert.Equal(new List<int> { 500 }, table.m_QuestTable.GetData(2).m_valueList);
			Assert.Equal(6100, table.m_UserExpTable.GetAssetData(3).m_Exp);
			Assert.Equal((3, CGameDefine.ITEMTYPE.heart), (table.m_newDailyEventTable.m_maxDays, table.m_newDailyEventTable.GetData(2).m_type));
			Assert.True(table.m_prohibitTextTable.CompareText(SystemLanguage.English, "The ADMIN team"));
			Assert.False(table.m_prohibitTextTable.CompareText(SystemLanguage.English, "Runners"));
			Assert.False(table.m_prohibitTextTable.CompareText(SystemLanguage.French, "admin"));
		}

		[Fact]
		public void ManagersReadTheirShippedTables()
		{
			ShippedData.Load();

			LoadingTutorialTable tutorial = LoadingTutorialTable.Instance;
			Assert.Equal("tutorial_slide", tutorial.GetTutorialImageFileName(1, 1));

			Assert.Equal(("TSF10101", 5), (SkillManager.GetInstance().GetSkill(10101).ID, SkillManager.GetInstance().GetSkill(10101).MaxLevel));
			Assert.Equal(10, QuestManager.GetInstance().GetChallengeQuest(1, 1).complete_count);
		}

		[Fact]
		public void BlockStageKeepsTheBlockRunAndTheNextOneOn()
		{
			AssetTable table = ShippedData.BuildStartScene();
			StageHelper helper = null;
			Engine.RunDeferred(() =>
			{
				helper = new GameObject("Stage").AddComponent<StageHelper>();
				helper.m_spawnPointChar = new GameObject("SpawnPoint").transform;
				helper.m_stageCamOffsetY = 1.5f;
				helper.m_stageBlockInfo = new GameObject("Blocks").AddComponent<StageBlockInfo>();
				helper.m_stageBlockInfo.m_stageBlocks = new StageBlockPrefab[3];
				for (int i = 0; i < 3; ++i)
				{
					StageBlockPrefab block = new StageBlockPrefab();
					block.m_blockSpawnPoint = new GameObject("BlockPoint" + i).transform;
					block.m_blockSpawnPoint.position = new Vector3(100.0f * i, 0.0f, 0.0f);
					block.m_landSetPrefab = new GameObject("LandSet" + i);
					block.m_objectSetPrefabs = new GameObject[] { new GameObject("ObjectSet" + i) };
					helper.m_stageBlockInfo.m_stageBlocks[i] = block;
				}
			});

			Transform start = null;
			float camOffsetY = 0.0f;
			table.m_StageTable.StartStageBlock(string.Empty, ref start, ref camOffsetY);
			Assert.Same(helper.m_spawnPointChar, start);
			Assert.Equal(1.5f, camOffsetY);

			Transform blocks = helper.m_stageBlockInfo.transform;
			Assert.Equal(3, blocks.childCount);
			Assert.Equal(new Vector3(200.0f, 0.0f, 0.0f), blocks.GetChild(2).position);
			Assert.NotNull(blocks.GetChild(2).Find("LandSet2(Clone)"));
			Assert.Equal(new[] { true, true, false }, new[] { blocks.GetChild(0).gameObject.activeSelf, blocks.GetChild(1).gameObject.activeSelf, blocks.GetChild(2).gameObject.activeSelf });

			table.m_StageTable.ActiveStageBlock(++table.m_StageTable.m_stageBlockCount);
			Assert.Equal(new[] { false, true, true }, new[] { blocks.GetChild(0).gameObject.activeSelf, blocks.GetChild(1).gameObject.activeSelf, blocks.GetChild(2).gameObject.activeSelf });
			Assert.Same(helper.m_stageBlockInfo, table.m_StageTable.GetStageBlockInfo());
		}

		[Fact]
		public void TierFollowsTheSeasonRateAndShowsItsStep()
		{
			ShippedData.Load();
			TierManager tiers = TierManager.GetInstance();

			Assert.Equal(50, tiers.GetTier(true, 0.5f, 100).ID);
			Assert.Equal(41, tiers.GetTier(true, 5.0f, 100).ID);
			Assert.Equal(22, tiers.GetTier(true, 60.0f, 100).ID);
			Assert.Equal(10, tiers.GetTier(true, -1.0f, 100).ID);
			Assert.Equal(10, tiers.GetTier(true, 0.5f, 0).ID);

			UISprite emblem = new GameObject("Emblem").AddComponent<UISprite>();
			UILabel number = new GameObject("Number").AddComponent<UILabel>();
			TierManager.SetTierFrame(tiers.GetTier(true, 3.0f, 100), emblem, number, false);
			Assert.Equal(("UI_tier_diamond", true, "1"), (emblem.spriteName, number.enabled, number.text));
			TierManager.SetTierFrame(tiers.GetTier(true, 0.5f, 100), emblem, number, false);
			Assert.Equal(("UI_tier_master", false), (emblem.spriteName, number.enabled));

			Assert.Equal("-", CommonUtility.GetRankRate(-1.0f));
			Assert.Equal("0.25", CommonUtility.GetRankRate(0.25f));
		}

		[Fact]
		public void SecureValuesHoldAddAndSubtractThroughTheNativeLibrary()
		{
			Mission mission = new Mission();
			mission._Awake();
			mission.m_count = 40;
			Assert.Equal(40, mission.m_count);
			mission.m_count += 2;
			Assert.Equal(42, mission.m_count);
			mission._Destroy();

			GameData_Result result = new GameData_Result();
			result.m_myTotalScore = 1000;
			result.m_myTotalScore += 250;
			result.m_myTotalScore -= 50;
			Assert.Equal(1200, result.m_myTotalScore);
			Assert.Equal(0, result.m_myTotalGoldCount);
			result.Release();
		}
	}
}
