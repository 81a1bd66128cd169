// Stand-in for the Unity player: the Play scene's prefabs of the deliveries and the pets, as the scene's pools hold
// them. The Npc pool holds the delivery's NPC (its catching and body targets and the area its magnet box flies to);
// the FX pool holds the delivery box the character throws (Player_Delivery) and the bots' skill effects (PetFX).
// The pets' cool-time bars hang over the bots on the play screen, one per bot slot. The art stays blank.
using PathologicalGames;
using UnityEngine;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class PetDeliveryPrefabs
	{
		/// <summary>The delivery box that the character throws, in the FX pool.</summary>
		public const string DeliveryBox = "Fx_DeliveryBox";

		/// <summary>The NPC a delivery goes to, in the Npc pool.</summary>
		public const string DeliveryNpc = "Npc_Delivery";

		public static void Build(GameObject pools)
		{
			SpawnPool fx = pools.transform.Find("FX").GetComponent<SpawnPool>();
			SpawnPool npc = pools.transform.Find("Npc").GetComponent<SpawnPool>();
			fx.prefabs[DeliveryBox] = PlayScene.Asset(Box).transform;
			npc.prefabs[DeliveryNpc] = PlayScene.Asset(Npc).transform;
		}

		// The box: it flies by its body's velocity, its trigger meeting the NPC's targets; its visual is an animated sprite.
		static GameObject Box()
		{
			GameObject root = new GameObject(DeliveryBox);
			Rigidbody body = root.AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.useGravity = false;
			BoxCollider box = root.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(0.6f, 0.6f, 0.6f);
			Trigger_Delevery delivery = root.AddComponent<Trigger_Delevery>();
			delivery.deliveryBoxVisual = Child(root, "Visual").AddComponent<PackedSprite>().transform;
			return root;
		}

		// The NPC standing on the floor: the box caught over its head (main target) or hitting its body (sub target),
		// and the wide area around it that a delivery master's box is drawn into (YE_NPC).
		static GameObject Npc()
		{
			GameObject root = new GameObject(DeliveryNpc);
			root.AddComponent<AudioSource>();
			NpcDelevery npc = root.AddComponent<NpcDelevery>();
			npc.m_soundMainTarget = "Delivery_Success";
			npc.m_soundSubTarget = "Delivery_Hit";
			Target(root, "MainTarget", "YE_DELIVERY_MAINTARGET", new Vector3(0.0f, 2.5f, 0.0f), new Vector3(2.0f, 1.0f, 2.0f));
			Target(root, "SubTarget", "YE_DELIVERY_SUBTARGET", new Vector3(0.0f, 1.0f, 0.0f), new Vector3(1.0f, 2.0f, 2.0f));
			Target(root, "MagnetArea", "YE_NPC", new Vector3(-4.0f, 2.5f, 0.0f), new Vector3(8.0f, 5.0f, 4.0f));
			root.AddComponent<DespawnChecking>().m_poolObjectType = DespawnChecking.PoolObjectType.eNpc;
			return root;
		}

		static void Target(GameObject npc, string name, string tag, Vector3 center, Vector3 size)
		{
			GameObject target = Child(npc, name);
			target.tag = tag;
			BoxCollider box = target.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.center = center;
			box.size = size;
		}
	}
}
