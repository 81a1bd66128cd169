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
		public void APhoneWithCommaDecimalsReadsTheTablesDecimalsAsWritten()
		{
			System.Globalization.CultureInfo phone = System.Globalization.CultureInfo.CurrentCulture;
			System.Globalization.CultureInfo comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
			comma.NumberFormat.NumberDecimalSeparator = ",";
			comma.NumberFormat.NumberGroupSeparator = ".";
			System.Globalization.CultureInfo.CurrentCulture = comma;
			try
			{
				AssetTable table = ShippedData.Load();

				Assert.Equal(0.99f, table.m_cashTable.GetAssetData("cash_010").m_dollar);
				Assert.Equal(9.99f, table.m_cashTable.GetAssetPackageData("package_novice").m_originDollar);
				Assert.Equal(0.5f, table.m_buffTable.GetBuff(1, "buff_gear_rocket00").m_addValueF);
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = phone;
			}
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
	}
}
