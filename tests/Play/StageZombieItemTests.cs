using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityPlayer;
using Xunit;

namespace Tests
{
	/// <summary>A stage's zombies and items, placed before the running player of stage 1 as its level design holds them:
	/// what they spawn comes from the Play scene's pools, and the player meets them through the game's own code.</summary>
	[Collection("Engine")]
	public class StageZombieItemTests
	{
		const string Jump = "UIPlayManager/Panel_ControlLeft/TouchPad_Jump";

		static float Ahead(Transform t) { return t.position.x - StageRun.Body.position.x; }

		// A spawn point of the level design lies on a block of the stage (its parent).
		static T PlaceOnBlock<T>(string name, float ahead, System.Action<T> setup) where T : Component
		{
			return StageRun.Place<T>(name, ahead, Vector3.zero, t =>
			{
				t.transform.parent = new GameObject("Block_" + name).transform;
				setup(t);
			});
		}

		// The zombie a spawn point placed that far ahead brings out of the Zombie pool once the player comes near.
		static ZombieHelper Zombie(GameRun run, float ahead)
		{
			Trigger_SpawnZombie spawn = PlaceOnBlock<Trigger_SpawnZombie>("SpawnZombie", ahead, s => s.m_zombiePrefabNames = new[] { ZombieItemPrefabs.ZombieWalker });
			SpawnPool pool = PoolManager.Pools["Zombie"];
			run.Until(() => pool.Any(z => z.position.x == spawn.transform.position.x));
			return pool.First(z => z.position.x == spawn.transform.position.x).GetComponent<ZombieHelper>();
		}

		[Fact]
		public void ZombiesChaseTheRunnerAreTrampledFromAboveHitFromTheSideAndKilledByABlast()
		{
			using (GameRun run = new GameRun("zombies"))
			{
				StageRun.Run(run);
				PlayerDataBase_FieldMission missions = StageRun.Data.m_fieldMissionDB;
				FieldMission kills = missions.MissionList.First(m => m.m_mission.m_type == Asset_Common.MissionType.eKillZombie);

				// Spawned 18 m before the player; its AI sniffs, then detects the runner and chases.
				ZombieHelper first = Zombie(run, 30.0f);
				Assert.InRange(Ahead(first.transform), 16.0f, 18.0f);
				Assert.True(first.m_simpleAI.isSniff && !first.m_simpleAI.isDetect);
				run.Until(() => first.m_simpleAI.isDetect);
				Assert.InRange(Ahead(first.transform), 13.0f, 15.0f);

				// Jumped on: trampled, its kill counted, the score and combo on the HUD, the runner bounced off its head.
				run.Until(() => Ahead(first.transform) <= 3.6f);
				run.Do("tap " + Jump);
				run.Until(() => first.m_deathAfterHit);
				Assert.Equal(Asset_Common.AttackType.eTrample, first.m_hitType);
				Assert.Equal(CommonEnum.JUMP_TYPE.eCrashedJump, StageRun.Player.jump.jumpType);
				Assert.Equal(1, kills.m_resultCount);
				string screen = run.Screen();
				Assert.Contains("Label_Mission: 1/5", screen);
				Assert.Contains("Label_ComboCannon: 1", screen);
				Assert.True(ScoreManager.Instance.m_totalScore >= ScoreManager.Instance.zombieScore);

				// Run into from the side: the runner falls (on stage 1 no life is lost), the combo is gone and the
				// life-back indicator shows; quick taps get him up and running again.
				ZombieHelper second = Zombie(run, 25.0f);
				run.Until(() => StageRun.Player.outerDeathState == CommonEnum.DEATH_STATE.eStandByDeath);
				Assert.False(StageRun.Player.canControl);
				Assert.Equal(0, ScoreManager.Instance.m_comboCount);
				float fell = Time.time;
				run.Do("wait 0.2");
				Assert.Contains("panel UIPlayManager/Panel_HUD/LifeBack", run.Screen());
				run.Do("tap " + Jump, "wait 0.2", "tap " + Jump, "wait 0.2", "tap " + Jump, "wait 0.2", "tap " + Jump);
				Assert.Equal(CommonEnum.DEATH_STATE.eNone, StageRun.Player.outerDeathState);
				Assert.True(Time.time - fell < StageRun.Player.lifeBackLimitTime);
				run.Until(() => StageRun.Player.canControl && StageRun.Player.isAutoRun);
				Assert.False(second.m_deathAfterHit);
				Assert.Equal(1, kills.m_resultCount);
				Assert.DoesNotContain("panel UIPlayManager/Panel_HUD/LifeBack", run.Screen());

				// Left 10 m behind, the zombies go back to their pool.
				Assert.False(PoolManager.Pools["Zombie"].IsSpawned(first.transform));
				run.Until(() => Ahead(second.transform) < -10.5f);
				Assert.False(PoolManager.Pools["Zombie"].IsSpawned(second.transform));

				// A blast (a bot's Trigger_KillZombie) reaching a zombie's head kills it for the runner.
				ZombieHelper third = Zombie(run, 30.0f);
				StageRun.Place<Trigger_KillZombie>("KillZombie", Ahead(third.transform), Vector3.zero, k =>
				{
					k.m_trigger = k.gameObject.AddComponent<SphereCollider>();
					k.m_trigger.isTrigger = true;
					k.m_trigger.radius = 0.0f;
					k.m_trigger.center = new Vector3(0.0f, 1.45f, 0.0f);
					k.m_maxChangeRange = 0.3f;
				});
				run.Until(() => third.m_deathAfterHit);
				Assert.Equal(Asset_Common.Attaker.eBot, third.m_attacker);
				Assert.Equal(2, kills.m_resultCount);
				Assert.True(StageRun.Player.canControl);
			}
		}

		// A spawn point of an item or a coin box, that far ahead and that high.
		static Trigger_SpawnItem SpawnItem(float ahead, float height, Trigger_SpawnItem.SPAWN_ITEM_KIND kind, string tid)
		{
			return PlaceOnBlock<Trigger_SpawnItem>("SpawnItem", ahead, s =>
			{
				s.m_resultSpawnType = kind;
				s.m_random = tid == null;
				s.m_staticItemTID = tid;
				s.transform.position += Vector3.up * height;
			});
		}

		static ItemHelper Spawned(GameRun run, Component spawn)
		{
			SpawnPool pool = PoolManager.Pools["Item"];
			run.Until(() => pool.Any(i => i.position == spawn.transform.position));
			return pool.First(i => i.position == spawn.transform.position).GetComponent<ItemHelper>();
		}

		[Fact]
		public void ItemsAreTakenAndDoTheirActionsMagnetEnergyBallsCoinBoxesAndShield()
		{
			using (GameRun run = new GameRun("items", users =>
			{
				Shared.CUserData user = users.Create("items", "char_tommy").Data;
				user.EquipList.Add(new Shared.CEquipData { EquipID = "gear_rocket00", Level = 1 });
				user.MainEquipID = "gear_rocket00";
			}))
			{
				StageRun.Run(run);
				ScoreManager score = ScoreManager.Instance;
				FieldMission coins = StageRun.Data.m_fieldMissionDB.MissionList.First(m => m.m_mission.m_type == Asset_Common.MissionType.eCollectCoin);

				// A coin over the runner's head stays; the magnet taken on the way pulls the next one down to him.
				ItemHelper high = Spawned(run, SpawnItem(12.0f, 3.0f, Trigger_SpawnItem.SPAWN_ITEM_KIND.eStaticItem, null));
				ItemHelper magnet = Spawned(run, SpawnItem(18.0f, 0.0f, Trigger_SpawnItem.SPAWN_ITEM_KIND.eStaticItem, "itm_magnet"));
				ItemHelper pulled = Spawned(run, SpawnItem(24.0f, 3.0f, Trigger_SpawnItem.SPAWN_ITEM_KIND.eStaticItem, null));
				Assert.Equal("Item_Magnet", AssetTable.Instance.m_ItemTable.GetItemPrefabName(magnet.m_tid));
				run.Until(() => magnet.m_isCollision);
				Assert.False(high.m_isCollision);
				Assert.True(ActionController.Instance.m_isActionMagnetTime);
				Assert.Contains("Label_Time: 5", run.Screen());
				run.Until(() => pulled.m_isCollision);
				Assert.True(pulled.transform.position.y < 3.0f && Ahead(pulled.transform) > -1.0f);
				Assert.Equal(1, coins.m_resultCount);
				Assert.True(score.m_uiTotalGoldCount > 0);
				Assert.Contains("Label_Mission: 1/100", run.Screen());

				// Energy balls spawned near the runner, whatever their colour, turn to the rocket's (red) by a change
				// trigger around them, and fill the rocket's gauge as they are taken.
				SpawnItemEnergyBalls balls = StageRun.Place<SpawnItemEnergyBalls>("EnergyBalls", 30.0f, Vector3.zero, b =>
				{
					b.spawnPoints = new Transform[3];
					for (int i = 0; i < 3; ++i)
					{
						b.spawnPoints[i] = new GameObject("SpawnPoint" + i).transform;
						b.spawnPoints[i].parent = b.transform;
						b.spawnPoints[i].localPosition = new Vector3(i * 1.5f, 0.0f, 0.0f);
						b.spawnPoints[i].gameObject.AddComponent<SpawnItemEnergyBall>().isSpawnItemEnergyBall = true;
					}
				});
				StageRun.Place<Trigger_ChangeEnerygItem>("ChangeEnergyItem", 31.5f, Vector3.zero, c =>
				{
					c.m_trigger = c.gameObject.AddComponent<SphereCollider>();
					c.m_trigger.isTrigger = true;
					c.m_trigger.radius = 0.0f;
					c.m_maxChangeRange = 2.5f;
					c.m_PrefabName = ZombieItemPrefabs.ItemChangeFx;
				});
				EnergyBall red = score.energyBalls[(int)Asset_Common.EnergyType.eRed];
				run.Until(() => Ahead(balls.transform) < -4.0f);
				Assert.Equal(3, red.count);
				Assert.Equal(0, score.energyBalls[(int)Asset_Common.EnergyType.eBlue].count);
				Assert.DoesNotContain("Label_TankPercent: 0%", run.Screen());
				Assert.False(PoolManager.Pools["Item"].IsSpawned(high.transform));

				// A big coin box breaks as the runner runs into it: coins and score gems fly out and are taken, the box
				// scores with the combo.
				int gold = score.m_uiTotalGoldCount, taken = coins.m_resultCount, total = score.m_totalScore;
				SpawnItem(20.0f, 0.0f, Trigger_SpawnItem.SPAWN_ITEM_KIND.eBigCoinBox, null);
				SpawnPool objects = PoolManager.Pools["Object"];
				run.Until(() => objects.Any());
				Transform box = objects.First();
				Assert.Equal(ZombieItemPrefabs.CoinBoxBig + "001", box.name);
				run.Until(() => Ahead(box) < -4.0f);
				Assert.False(box.Find("Box").GetComponent<Collider>().enabled);
				Assert.True(coins.m_resultCount >= taken + 9);
				Assert.True(score.m_uiTotalGoldCount >= gold + 8 + 5);
				Assert.True(score.m_totalScore >= total + score.coinBoxScore);
				Assert.Equal(1, score.m_comboCannonCount);

				// A blast that breaks coin boxes (a bot's Trigger_BreakCoinBox) breaks a small one before the runner reaches it.
				SpawnItem(30.0f, 0.0f, Trigger_SpawnItem.SPAWN_ITEM_KIND.eSmallCoinBox, null);
				StageRun.Place<Trigger_BreakCoinBox>("BreakCoinBox", 30.0f, Vector3.zero, b =>
				{
					b.m_trigger = b.gameObject.AddComponent<SphereCollider>();
					b.m_trigger.isTrigger = true;
					b.m_trigger.radius = 0.0f;
				});
				run.Until(() => objects.Any(o => o.name.StartsWith(ZombieItemPrefabs.CoinBoxSmall)));
				Transform small = objects.First(o => o.name.StartsWith(ZombieItemPrefabs.CoinBoxSmall));
				run.Until(() => !small.Find("Box").GetComponent<Collider>().enabled);
				Assert.True(Ahead(small) > 10.0f);
				Assert.Equal(2, score.m_comboCannonCount);
				run.Until(() => Ahead(small) < -5.0f);

				// A shield taken, a zombie running into the runner explodes instead of felling him.
				Spawned(run, SpawnItem(15.0f, 0.0f, Trigger_SpawnItem.SPAWN_ITEM_KIND.eStaticItem, "itm_shield"));
				run.Until(() => LifeManager.Instance.HasTimeShield);
				ZombieHelper zombie = Zombie(run, 20.0f);
				run.Until(() => zombie.m_hitType != Asset_Common.AttackType.eNone || StageRun.Player.outerDeathState != CommonEnum.DEATH_STATE.eNone);
				Assert.Equal(Asset_Common.AttackType.eShield, zombie.m_hitType);
				Assert.True(StageRun.Player.canControl && StageRun.Player.outerDeathState == CommonEnum.DEATH_STATE.eNone);
			}
		}
	}
}
