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
	}
}
