// Stand-in for the Unity player: what the patch's asset bundles hold, as they were built. The shipped bundle files of
// the characters, gears and bots are art only (empty here), so the player registers their prefabs: for each row of
// CharTable, EquipTable and PetTable (and the default gear), the prefab named in it, carrying the components the play
// scene's scripts look up on it (a bot, the skill of its buff). The art stays blank: a renderer without a mesh, an
// animation without clips.
using System;
using System.Collections.Generic;
using UnityEngine;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class Bundles
	{
		/// <summary>The gear a character wears when none is selected (Player_GearControl.SpawnGear).</summary>
		const string DefaultGear = "gear_default";

		/// <summary>The effects a gear spawns from the FX pool: its jet while it flies, its charge when a pack is full.</summary>
		public const string GearJetFx = "Fx_GearJet";
		public const string GearChargeFx = "Fx_GearCharge";

		public static void Register()
		{
			Engine.RegisterBundle("characters", Character);
			Engine.RegisterBundle("gears", Gear);
			Engine.RegisterBundle("bots", Bot);
		}

		/// <summary>The characters of CharTable in its order: a character's index is its animation set in AnimationManager.</summary>
		public static List<Asset_CharacterData> Characters()
		{
			return new List<Asset_CharacterData>(AssetTable.Instance.m_charTable.m_charDic.Values);
		}

		// A character: its controller standing on its feet (the transform's position), its controls, the model with its
		// animation and the sliding collider, the gear, pet and shield mounts, and the points the effects come out of.
		static UnityEngine.Object Character(string prefabName)
		{
			List<Asset_CharacterData> characters = Characters();
			int index = characters.FindIndex(c => string.Equals(c.m_prefabName, prefabName, StringComparison.OrdinalIgnoreCase));
			if (index < 0)
				return null;

			GameObject root = new GameObject(characters[index].m_prefabName);
			root.tag = "Player";
			root.layer = 8;
			CharacterController controller = root.AddComponent<CharacterController>();
			controller.center = new Vector3(0.0f, 1.0f, 0.0f);
			controller.height = 2.0f;
			controller.radius = 0.5f;

			GameObject model = Child(root, "Model");
			model.tag = "YE_HERO";	// the body the stage's triggers meet
			model.AddComponent<Animation>();
			CapsuleCollider body = model.AddComponent<CapsuleCollider>();
			body.isTrigger = true;
			body.center = controller.center;
			body.height = controller.height;
			model.AddComponent<Player_CapsuleColliderControl>();
			model.AddComponent<Player_AnimationEventControl>();
			model.AddComponent<PlayMakerFSM>();
			Renderer renderer = model.AddComponent<MeshRenderer>();

			// The hands over the head, that grip the bars (Grip_BasicController, Trigger_CatchJumpEvent).
			GameObject grip = Child(model, "Grip");
			grip.tag = "YE_HERO_GRIP";
			SphereCollider hands = grip.AddComponent<SphereCollider>();
			hands.isTrigger = true;
			hands.radius = 0.3f;
			hands.center = new Vector3(0.0f, 2.2f, 0.0f);

			Player_BasicControl basic = root.AddComponent<Player_BasicControl>();
			basic.m_startSetupInner = new StartSetupPlayer_Inner { m_mainCameraLookAt = Child(root, "CameraLookAt").transform };
			basic.m_startSetupInner.m_mainCameraLookAt.localPosition = new Vector3(0.0f, 1.0f, 0.0f);
			basic.m_spawnPointActionFX = Child(root, "SpawnPoint_ActionFX").transform;
			basic.m_spawnPointBar = Child(root, "SpawnPoint_Bar").transform;
			basic.m_spawnPointHeadUp = Child(root, "SpawnPoint_HeadUp").transform;
			basic.m_spawnPointFlag = Child(root, "SpawnPoint_Flag").transform;
			basic.m_myRenderer = renderer;
			basic.m_myShader = Shader.Find("Unlit/Texture");

			Player_Controller player = root.AddComponent<Player_Controller>();
			player.myHero = model;

			Player_AnimationControl animation = root.AddComponent<Player_AnimationControl>();
			animation.m_model = model;
			animation.m_playerIndex = (CommonEnum.PLAYER_INDEX)index;
			animation.runAnimSpeedUp = new RunAnimSpeedUpInfo { runAnimSpeedList = new float[0] };
			animation.m_cameraLookAt = basic.m_startSetupInner.m_mainCameraLookAt.gameObject.AddComponent<CCameraTargetAttributes>();

			Player_ShieldControl shield = root.AddComponent<Player_ShieldControl>();
			shield.m_spawnPointShield = Child(root, "SpawnPoint_Shield").transform;

			Player_Delivery delivery = root.AddComponent<Player_Delivery>();
			delivery.deliveryPrefabName = PetDeliveryPrefabs.DeliveryBox;
			delivery.spawnPoint = Child(root, "SpawnPoint_Delivery").transform;
			delivery.spawnPoint.localPosition = new Vector3(0.0f, 1.5f, 0.0f);
			delivery.spawnPoint.localRotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);	// facing the run
			delivery.throwAngles = new float[0];
			delivery.throwPowers = new[] { 12.0f, 13.0f, 14.0f, 15.0f };
			root.AddComponent<Player_HitCollider>();

			GameObject gearMount = Child(root, "Gear");
			Player_GearControl gear = gearMount.AddComponent<Player_GearControl>();
			gear.gearSpawnPoint = Child(gearMount, "SpawnPoint_Gear").transform;
			gear.m_spawnPointMagnetFX = Child(gearMount, "SpawnPoint_MagnetFX").transform;

			// The bots follow behind over the shoulders; they make items ahead, throwing them forwards and up.
			GameObject petMount = Child(root, "Pet");
			Player_PetControl pet = petMount.AddComponent<Player_PetControl>();
			pet.m_botSpawnPoint1 = Point(petMount, "SpawnPoint_Bot1", new Vector3(-1.5f, 2.5f, 0.0f), Quaternion.identity);
			pet.m_botSpawnPoint2 = Point(petMount, "SpawnPoint_Bot2", new Vector3(-2.5f, 2.0f, 0.0f), Quaternion.identity);
			pet.m_itemSpawnPoint1 = Point(petMount, "SpawnPoint_Item1", new Vector3(3.0f, 2.5f, 0.0f), Quaternion.Euler(-30.0f, 90.0f, 0.0f));
			pet.m_itemSpawnPoint2 = Point(petMount, "SpawnPoint_Item2", new Vector3(3.0f, 2.0f, 0.0f), Quaternion.Euler(-30.0f, 90.0f, 0.0f));
			pet.m_rescueSpawnPoint = Point(petMount, "SpawnPoint_Rescue", new Vector3(2.0f, 1.0f, 0.0f), Quaternion.identity);
			SceneFiller.Fill(root);
			return root;
		}

		// A gear (jetpack): its effect control with the renderer it tints, and the animation of its bag.
		static UnityEngine.Object Gear(string prefabName)
		{
			bool known = string.Equals(prefabName, DefaultGear, StringComparison.OrdinalIgnoreCase);
			foreach (Asset_GearData data in AssetTable.Instance.m_gearTable.m_gearDic.Values)
				known |= string.Equals(data.m_prefabName, prefabName, StringComparison.OrdinalIgnoreCase);
			if (!known)
				return null;

			GameObject root = new GameObject(prefabName);
			GameObject bag = Child(root, "Bag");
			bag.AddComponent<Animation>();
			GearEffectControl effect = root.AddComponent<GearEffectControl>();
			effect.attachGearEffecList = new[] { new GearEffect { attachPoint = Child(root, "AttachPoint_Zet").transform, attachFxPrefabName = GearJetFx } };
			effect.m_chargeFxPrefab = GearChargeFx;
			root.AddComponent<AudioSource>();
			effect.m_gearRenderer = bag.AddComponent<MeshRenderer>();
			effect.m_gearShader = Shader.Find("Unlit/Texture");
			effect.m_chargeFxPoint = Child(root, "ChargeFxPoint").transform;
			SceneFiller.Fill(root);
			return root;
		}

		static Transform Point(GameObject parent, string name, Vector3 position, Quaternion rotation)
		{
			Transform point = Child(parent, name).transform;
			point.localPosition = position;
			point.localRotation = rotation;
			return point;
		}

		// A bot: the pet that follows its mount, with the point its cool-time bar hangs from, and the skill of its buff
		// (BuffTable) under it: one that makes items every cool time, thrown from its item point, or a passive one; each
		// with its effect from the FX pool.
		static UnityEngine.Object Bot(string prefabName)
		{
			Asset_BotData bot = null;
			foreach (Asset_BotData data in AssetTable.Instance.m_botTable.m_botDic.Values)
				if (string.Equals(data.m_prefabName, prefabName, StringComparison.OrdinalIgnoreCase))
					bot = data;
			if (bot == null)
				return null;

			GameObject root = new GameObject(prefabName);
			root.AddComponent<AudioSource>();
			Pet pet = root.AddComponent<Pet>();
			pet.m_spawnPointCoolTimeBar = Point(root, "SpawnPoint_CoolTimeBar", new Vector3(0.0f, 1.0f, 0.0f), Quaternion.identity);
			Transform fxPoint = Child(root, "SpawnPoint_Fx").transform;
			GameObject skill = Child(root, "Skill");
			Buff buff = AssetTable.Instance.m_buffTable.GetBuff(1, bot.m_buffTID);
			if (buff != null && (buff.m_type == Asset_Common.BuffType.eCreateItem || buff.m_type == Asset_Common.BuffType.eCreateEnergyItem))
			{
				pet.m_skillType = Asset_Common.BotSkillType.eActive_ItemPerCoolTime;
				PetSkill_CreateItemPerCoolTime create = skill.AddComponent<PetSkill_CreateItemPerCoolTime>();
				create.m_petSpawnInfo = new PetSkillHelper_SpawnInfo { m_itemSpawnPoint = Child(root, "SpawnPoint_Item").transform };
				create.m_petFx = new PetFX { m_fxPrefabName = PetDeliveryPrefabs.BotCreateItemFx, m_spawnPointFx = fxPoint, m_SoundName = "Bot_CreateItem" };
			}
			else
			{
				pet.m_skillType = Asset_Common.BotSkillType.ePassive;
				skill.AddComponent<PetSkill_Passive>().m_petFx = new PetFX { m_fxPrefabName = PetDeliveryPrefabs.BotPassiveFx, m_spawnPointFx = fxPoint, m_loop = true };
			}
			SceneFiller.Fill(root);
			return root;
		}
	}
}
