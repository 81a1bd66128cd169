using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Tests
{
	/// <summary>A stage's deliveries, in-play tutorials and the user's bots: what the level design places before the
	/// running player of stage 1 (and the bots the user has selected), met through the game's own code; what they
	/// spawn comes from the Play scene's pools.</summary>
	[Collection("Engine")]
	public class StagePetDeliveryTutorialTests
	{
		const string Jump = "UIPlayManager/Panel_ControlLeft/TouchPad_Jump";
		const string Slide = "UIPlayManager/Panel_ControlRight/TouchPad_Slide";
		static readonly Vector3 Wide = new Vector3(1.0f, 4.0f, 4.0f);

		static DB_DeliveryCommonInfo Delivery { get { return DB_PlayScene.Instance.m_DeliveryCommonDB; } }
		static Asset_Common.SlidingState Sliding { get { return DB_PlayScene.Instance.m_SlidingCommonDB.slidingAniState; } }

		[Fact]
		public void ADeliveryAreaThrowsBoxesOnTheSlidePadAndAnNpcCatchingOneScoresWithThePerfectBonus()
		{
			using (GameRun run = new GameRun("deliverer"))
			{
				StageRun.Run(run);
				StageRun.Place<Trigger_DeliveryControl>("DeliveryStart", 8.0f, Wide, null);
				StageRun.Place<Trigger_DeleveryArea>("DeliveryArea", 10.0f, Wide, a =>
				{
					a.m_areaTID = 1;
					a.deliveryNpcCount = 1;
					a.transform.position += Vector3.up * 0.1f;	// off the floor, which would enter it
				});
				StageRun.Place<Trigger_Spawn>("SpawnNpc", 40.0f, Vector3.zero, s =>
				{
					s.transform.parent = new GameObject("Block_Npc").transform;
					s.poolName = "Npc";
					s.spawnObjectPrefabName = PetDeliveryPrefabs.DeliveryNpc;
				});
				StageRun.Place<Trigger_DeleveryResult>("DeliveryResult", 50.0f, Wide, null);
				StageRun.Place<Trigger_DeliveryControl>("DeliveryEnd", 52.0f, Wide, c => c.m_start = false);

				// In the area its title shows (stage 1 has no delivery mission to count to); it has an NPC to serve.
				run.Until(() => StageRun.Player.isInDeliveryArea);
				run.Do("wait 1");
				string area = run.Screen();
				Assert.Contains("Label_AreaTitle: Downtown", area);
				Assert.Contains("Label_AreaComment: Delivery to 0", area);
				Assert.Equal(1, Delivery.m_deliveryNpcCount);
				Assert.Equal(1, DB_PlayScene.Instance.m_PlayLogDB.GetPlayLog((int)DB_PlayLog.Type.eLog_SpawnNpcCount_DeliveryNpc));	// the runner's colliders pass it once

				// The NPC comes out of the Npc pool; the slide pad throws a box instead of sliding, and 14 m before the NPC
				// the box falls into its hands: the delivery is counted and scores.
				Transform npc = null;
				run.Until(() => (npc = PoolManager.Pools["Npc"].FirstOrDefault()) != null);
				run.Until(() => StageRun.Body.position.x > npc.position.x - 14.0f);
				run.Do("tap " + Slide);
				run.Until(() => Delivery.m_deliverySuccessCount == 1);
				Assert.Equal(1, Delivery.m_deliveryThrowCount);
				Assert.Equal(Asset_Common.SlidingState.eNone, Sliding);
				int delivered = ScoreManager.Instance.m_totalDeliveryScore;
				Assert.True(delivered >= ScoreManager.Instance.deliveryScore);

				// At the result every NPC was served: the perfect bonus shows and scores; the area's counts start again.
				run.Until(() => run.Screen().Contains("Label_Bonus: Perfect bonus"));
				Assert.Equal(2 * delivered, ScoreManager.Instance.m_totalDeliveryScore);
				run.Until(() => Delivery.m_deliveryNpcCount == 0);

				// Past the area's end the slide pad slides again.
				run.Until(() => !StageRun.Player.isInDeliveryArea);
				run.Do("hold " + Slide + " 0.5", "wait 0.3");
				Assert.NotEqual(Asset_Common.SlidingState.eNone, Sliding);
				Assert.Equal(0, Delivery.m_deliveryThrowCount);
			}
		}

		// A tutorial of the stage, its UI the project's prefab; the game stops until the tap it teaches.
		static T Tutorial<T>(int number, float ahead, System.Action<T> setup) where T : Component
		{
			return StageRun.Place<T>("Tutorial" + number.ToString("00"), ahead, Wide, t =>
			{
				typeof(T).GetField("m_uiTutorialPrefab").SetValue(t, PlayScene.TutorialPlayUI(number));
				if (setup != null)
					setup(t);
			});
		}

		static void TapTutorial(GameRun run, int number, string button)
		{
			run.Until(() => Time.timeScale == 0.0f);
			run.Do("tap UIPlayManager/TutorialPosition/TutorialPlayUI" + number.ToString("00") + "(Clone)/" + button);
		}

		[Fact]
		public void TheTutorialsOfAStagePlayedBeforeStopTheRunForTheTapsTheyTeachWhenItsCheckboxIsTicked()
		{
			using (GameRun run = new GameRun("tutee", users =>
			{
				PlayerPrefs.SetInt("Key_IsUsingFieldTutorial_1", 0);	// this phone's choice: stage 1's tutorials off
				Shared.CUserData user = users.Create("tutee", "char_tommy").Data;
				user.StageList.Add(new Shared.CStageData { Stage = 1, MissionState = 2, AchieveStar = 1 });
				user.EquipList.Add(new Shared.CEquipData { EquipID = "gear_rocket00", Level = 1 });
				user.MainEquipID = "gear_rocket00";
			}))
			{
				// Stage 1 played before: its start shows the tutorials' checkbox as this phone left it, unticked; ticked, the
				// stage's tutorials play (kept for the stage), and the operator talks before the run.
				StageRun.StartStage1(run);
				DB_Tutorial tutorial = DB_PlayScene.Instance.m_TutorialDB;
				Assert.False(tutorial.IsCheck);
				run.Do("tap UIPlayManager/Panel_CheckboxTutorial/Checkbox_Tutorial", "tap UIPlayManager/Panel_Start/StageMode/Button_Start",
					"tap UIPlayManager/Operator/Panel_Operator/Button_Next");
				Assert.True(tutorial.IsCheck);
				Assert.Equal(1, PlayerPrefs.GetInt("Key_IsUsingFieldTutorial_1"));
				run.Until(() => StageRun.Player.isAutoRun && StageRun.Player.canControl);
				Player_Controller player = StageRun.Player;

				// Jump and dive: the run slows, then stops with the description until each tap, the player's own input held.
				Tutorial<Tutorial03Control>(3, 5.0f, t => t.m_tidComment_02 = 500001);
				run.Until(() => tutorial.IsProgress && Time.timeScale == 0.0f);
				Assert.True(player.m_preventInputAction);
				Assert.Contains("Label_Description: Jump over the cars!", run.Screen());
				TapTutorial(run, 3, "Button");
				Assert.True(player.IsJumping());
				TapTutorial(run, 3, "Button");
				Assert.Equal(CommonEnum.JUMP_TYPE.eDivingJump, player.jump.jumpType);
				Assert.Equal(1.0f, Time.timeScale);
				run.Until(() => !tutorial.IsProgress && !player.IsJumping());
				Assert.False(player.m_preventInputAction);

				// Delivery: in the area the tutorial's first end (Callback_Tutorial_PrepareThrowDelivery) stops for the
				// throw its button makes; its second end (Callback_Tutorial_DeliveryDone) gives the input back.
				StageRun.Place<Trigger_DeliveryControl>("DeliveryStart", 4.0f, Wide, null);
				Tutorial08End01 end1 = StageRun.Place<Tutorial08End01>("Tutorial08End01", 15.0f, Wide, null);
				Tutorial08End02 end2 = StageRun.Place<Tutorial08End02>("Tutorial08End02", 25.0f, Wide, null);
				Tutorial<Tutorial08Control>(8, 5.0f, t => { t.m_tutorialEnd01s = new[] { end1 }; t.m_tutorialEnd02 = end2; });
				run.Until(() => tutorial.IsProgress);
				Assert.Equal(0, Delivery.m_deliveryThrowCount);
				TapTutorial(run, 8, "Button");
				Assert.Equal(1, Delivery.m_deliveryThrowCount);
				run.Until(() => !tutorial.IsProgress);
				Assert.False(player.m_preventInputAction);
				StageRun.Place<Trigger_DeliveryControl>("DeliveryEnd", 2.0f, Wide, c => c.m_start = false);

				// The gear on a charged pack: both buttons jump and fly it (the gear's Callback_Tutorial_CheckInputGearActive);
				// the pads let go (…Inactive) and held again end the gear tutorial.
				UIPlayManager.Instance.IncreaseAllChargePack();
				Tutorial<Tutorial07Control>(7, 5.0f, null);
				run.Until(() => tutorial.IsGearTutorial);
				TapTutorial(run, 7, "Button");
				run.Do("tap UIPlayManager/TutorialPosition/TutorialPlayUI07(Clone)/Button_Right");
				run.Until(() => Time.timeScale == 0.0f);
				Assert.True(StageRun.Data.m_fieldCharDB.m_fieldChar.m_components.m_myGearControl.IsGearHoldTime);
				run.Do("hold " + Jump + " 0.3", "hold " + Slide + " 0.3", "wait 0.35", "hold " + Jump + " 0.3", "hold " + Slide + " 0.3", "wait 0.5");
				Assert.False(tutorial.IsGearTutorial);
				Assert.Equal(1.0f, Time.timeScale);
				run.Until(() => !StageRun.Data.m_fieldCharDB.m_fieldChar.m_components.m_myGearControl.IsGearHoldTime && !player.IsJumping());

				// Knocked down by a zombie, the tutorial (Delegate_Tutorial_AttackedByZombie) shows instead of the life-back
				// indicator: its button's taps get the player up.
				Tutorial<Tutorial09Control>(9, 0.0f, null);
				StageRun.Place<Trigger_SpawnZombie>("SpawnZombie", 25.0f, Vector3.zero, z =>
				{
					z.transform.parent = new GameObject("Block_Zombie").transform;
					z.m_zombiePrefabNames = new[] { ZombieItemPrefabs.ZombieWalker };
				});
				run.Until(() => player.outerDeathState == CommonEnum.DEATH_STATE.eStandByDeath);
				for (int i = 0; i < player.lifeBackLimitCount; ++i)
					TapTutorial(run, 9, "Button");
				Assert.Equal(CommonEnum.DEATH_STATE.eNone, player.outerDeathState);
				Assert.DoesNotContain("panel UIPlayManager/Panel_HUD/LifeBack", run.Screen());
				run.Until(() => player.isAutoRun && player.canControl);

				// The combo jump, its quick version: once jumped, the tutorial is over and the player's input is his own.
				Tutorial<Tutorial05Control>(5, 5.0f, null);
				TapTutorial(run, 5, "Button");
				run.Until(() => !tutorial.IsProgress && !player.IsJumping());

				// Jump and delivery, both tapped before the tutorial's wait for no input ends: the run keeps its speed.
				Tutorial<Tutorial12Control>(12, 5.0f, t => t.m_timeScale = 0.5f);
				run.Until(() => tutorial.IsProgress);
				run.Do("tap UIPlayManager/TutorialPosition/TutorialPlayUI12(Clone)/Button_Left");
				TapTutorial(run, 12, "Button_Right");
				run.Until(() => !tutorial.IsProgress);
				run.Do("wait 1.5");
				Assert.Equal(1.0f, Time.timeScale);
			}
		}

		[Fact]
		public void TheSelectedBotsComeIntoTheRunAndTheItemBotThrowsAnItemTheRunnerTakesAfterEachCoolTime()
		{
			using (GameRun run = new GameRun("botter", users =>
			{
				Shared.CUserData user = users.Create("botter", "char_tommy").Data;
				user.PetList.Add(new Shared.CPetData { PetID = "bot_005h", Level = 1 });
				user.PetList.Add(new Shared.CPetData { PetID = "bot_001n", Level = 1 });
				user.MainPetID1 = "bot_005h";
				user.MainPetID2 = "bot_001n";
				user.TutorialKey = 2;	// past the Lobby's bot tutorial
			}))
			{
				StageRun.Run(run);
				Pet itemBot = StageRun.Data.m_fieldBotDB.m_fieldBot1.m_dpPet, passiveBot = StageRun.Data.m_fieldBotDB.m_fieldBot2.m_dpPet;
				UISlider bar = itemBot.m_uiCoolTimeBarControl.m_uiCoolTimeBar;

				// Both bots follow the running player at their points over his shoulders, a little behind; the passive one
				// shows its effect (FX pool) and its buff adds to the energy he gains; the item bot's cool-time bar shows over
				// it, filling from 60%.
				run.Do("wait 2");
				foreach (Pet bot in new[] { itemBot, passiveBot })
					Assert.InRange(StageRun.Body.position.x - bot.transform.position.x, 1.5f, 8.0f);
				Assert.Equal(2.5f, itemBot.transform.position.y, 1);
				Assert.Equal(2.0f, passiveBot.transform.position.y, 1);
				Assert.Contains(PoolManager.Pools["FX"], fx => fx.name.StartsWith(PetDeliveryPrefabs.BotPassiveFx) && fx.parent.parent == passiveBot.transform);
				Assert.Equal(5.0f, GameDataBase.Instance.m_buffData.Buff_AddEnergyPercent);
				Assert.InRange(bar.sliderValue, 0.6f, 0.8f);
				Assert.Contains("panel Panel_BotCoolTime/CoolTimeBar_FieldBot1", run.Screen());

				// Cooled down, it flies ahead and throws one of its buff's items (BuffTable) out of the Item pool; the item
				// lands before the runner, who takes it: its time shows on the item bar.
				ItemHelper item = null;
				run.Until(() => (item = PoolManager.Pools["Item"].Select(t => t.GetComponent<ItemHelper>()).FirstOrDefault()) != null);
				Assert.True(itemBot.transform.position.x > StageRun.Body.position.x && !itemBot.m_isFollowMaster);
				Assert.Contains(item.m_pid, new[] { (int)ObjectTable.Type.eSHIELD_ITEM, (int)ObjectTable.Type.eMAGNET_ITEM });
				UIPlay_ItemBar items = UIPlayManager.Instance.m_uiItemBar;
				ItemGauge gauge = item.m_pid == (int)ObjectTable.Type.eSHIELD_ITEM ? items.m_shieldGauge : items.m_magnetGauge;
				run.Until(() => gauge.m_labelTimeCount.text.Length > 0);

				// Back over the runner's shoulder, its cool time starts again from empty.
				Assert.True(itemBot.m_isFollowMaster);
				Assert.InRange(bar.sliderValue, 0.0f, 0.3f);
			}
		}
	}
}
