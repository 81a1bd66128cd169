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
	}
}
