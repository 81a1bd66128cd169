// Stand-in for the Unity player: the Play scene's prefabs of the deliveries and the pets, as the scene's pools hold
// them, and the bots' cool-time bars. The Npc pool holds the delivery's NPC (its catching and body targets and the
// area a delivery master's box is drawn into); the FX pool holds the delivery box the character throws
// (Player_Delivery) and the bots' skill effects (PetFX). The cool-time bars (UIPlay_HeadUp_CoolTime_Control) hang
// over the bots on the play screen, one per bot slot. The art stays blank.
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

		/// <summary>The bots' skill effects in the FX pool: an item made, a passive skill at work.</summary>
		public const string BotCreateItemFx = "Fx_BotCreateItem";
		public const string BotPassiveFx = "Fx_BotPassive";

		public static void Build(GameObject pools)
		{
			SpawnPool fx = pools.transform.Find("FX").GetComponent<SpawnPool>();
			SpawnPool npc = pools.transform.Find("Npc").GetComponent<SpawnPool>();
			fx.prefabs[DeliveryBox] = Asset(Box).transform;
			npc.prefabs[DeliveryNpc] = Asset(Npc).transform;
			foreach (string effect in new[] { BotCreateItemFx, BotPassiveFx })
				fx.prefabs[effect] = Asset(() => new GameObject(effect).AddComponent<PackedSprite>().transform);
			CoolTimeBars();
		}

		// The bots' cool-time bars, one per bot slot, on a panel of their own over the play: each finds its slot's bot,
		// hangs over it and fills while the bot's skill cools down (hidden until then).
		static void CoolTimeBars()
		{
			GameObject panel = new GameObject("Panel_BotCoolTime");
			panel.AddComponent<UIPanel>();
			foreach (CommonEnum.FIELDBOT_ORDER order in new[] { CommonEnum.FIELDBOT_ORDER.eFieldBot1, CommonEnum.FIELDBOT_ORDER.eFieldBot2 })
			{
				GameObject bar = Child(panel, "CoolTimeBar_" + order.ToString().Substring(1));
				bar.AddComponent<UIPanel>().alpha = 0.0f;
				UIPlay_HeadUp_CoolTime_Control control = bar.AddComponent<UIPlay_HeadUp_CoolTime_Control>();
				control.m_fieldBotOrder = order;
				control.m_tweenAlpha = bar.AddComponent<TweenAlpha>();
				control.m_tweenAlpha.enabled = false;
				control.m_uiCoolTimeBar = Child(bar, "Slider_CoolTime").AddComponent<UISlider>();
				GameObject foreground = Child(control.m_uiCoolTimeBar.gameObject, "Foreground");
				foreground.AddComponent<UISprite>();
				control.m_uiCoolTimeBar.foreground = foreground.transform;
				control.m_labelCoolTime = Label(bar, "Label_CoolTime", "");
			}
			SceneFiller.Fill(panel);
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
