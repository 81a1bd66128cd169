// Stand-in for the Unity player: what the Play scene's pools hold for a stage's zombies and items, and the item
// manager that names them, as the scene file holds them (the art stays blank). The Zombie pool holds the zombies the
// stages' Trigger_SpawnZombie name: a zombie's helper, its simple AI and the state machine they talk to, its body
// that hits the hero (Trigger_EnemyCollision, a trigger above the floor) and its head that the hero tramples (a solid
// box tagged YE_TRAMPLED on top of the body). The Item pool holds the item of each prefab ItemTable names (coins,
// energy balls, the dynamic items): its helper with its rigidbody, and the child the hero collects it by
// (ItemCollect, a trigger). The Object pool holds the coin boxes that Trigger_SpawnItem names through ItemManager; the
// FX pool the effects of items taken and changed. The colliders are triggers but for the zombie's head: the stand-in
// has no layers to keep the hero's controller off an item's body.
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using static UnityPlayer.SceneParts;

namespace UnityPlayer
{
	public static class ZombieItemPrefabs
	{
		/// <summary>The zombies of the Zombie pool, by the simple AI they run: a walker that sniffs, then detects the hero.</summary>
		public const string ZombieWalker = "Zombie_Walker";

		/// <summary>The coin boxes of the Object pool, and the effects of the FX pool.</summary>
		public const string CoinBoxBig = "Object_CoinBoxBig";
		public const string CoinBoxSmall = "Object_CoinBoxSmall";
		public const string ItemCollectFx = "Fx_ItemCollect";
		public const string ItemGlowFx = "Fx_ItemGlow";
		public const string ItemChangeFx = "Fx_ItemChange";

		// The energy balls of ItemManager in their order (0 red, 1 blue: SpawnItemEnergyBalls' tids) and the items
		// whose tids they are; the score gems a coin box throws out besides its coins.
		static readonly string[] s_energyBalls = { "itm_redBall", "itm_blueBall" };
		static readonly string[] s_scoreGems = { "itm_coin_silver", "itm_coin_king" };

		/// <summary>Fills the pools under the PoolManager root and adds the scene's ItemManager.</summary>
		public static void Build(GameObject pools)
		{
			SpawnPool zombie = Pool(pools, "Zombie");
			zombie.prefabs[ZombieWalker] = Asset(() => Zombie(ZombieWalker, ZombieSimpleAI.SimpleAIType.eA));

			SpawnPool fx = Pool(pools, "FX");
			foreach (string effect in new[] { ItemCollectFx, ItemGlowFx, ItemChangeFx })
				fx.prefabs[effect] = Asset(() => Effect(effect));

			SpawnPool item = Pool(pools, "Item");
			ItemTable table = AssetTable.Instance.m_ItemTable;
			List<string> tids = new List<string>(table.m_dynamicItemTidList);
			tids.AddRange(table.m_staticItemTidList);
			foreach (string tid in tids)
			{
				ItemModel model = table.GetItemModel(tid);
				if (model != null && !string.IsNullOrEmpty(model.prefab) && !item.prefabs.ContainsKey(model.prefab))
					item.prefabs[model.prefab] = Asset(() => Item(model, fx));
			}

			SpawnPool objects = Pool(pools, "Object");
			objects.prefabs[CoinBoxBig] = Asset(() => CoinBox(CoinBoxBig, true));
			objects.prefabs[CoinBoxSmall] = Asset(() => CoinBox(CoinBoxSmall, false));

			// The item manager: the energy balls by their prefabs, the field items' spawn weights (big box, small box,
			// static item) and the coin boxes, the score gems.
			ItemManager manager = new GameObject("ItemManager").AddComponent<ItemManager>();
			manager.energyBallPrefabNames = System.Array.ConvertAll(s_energyBalls, tid => table.GetItemPrefabName(tid));
			manager.energyBallGroup00Weights = new byte[0];
			manager.energyBallGroup01Weights = new byte[0];
			manager.energyBallGroup02Weights = new byte[0];
			manager.spawnFieldItem = new SpawnFieldItemInfo { spawnWeights = new[] { 20, 50, 30 }, spawnedBigCoinBox = CoinBoxBig, spawnedSmallCoinBox = CoinBoxSmall };
			manager.m_scoreGemItems = new ScoreGemItemManager { m_scoreGemItemTidList = s_scoreGems };
		}

		static SpawnPool Pool(GameObject pools, string name)
		{
			return pools.transform.Find(name).GetComponent<SpawnPool>();
		}

		static Transform Asset(System.Func<GameObject> build)
		{
			return SceneParts.Asset(() =>
			{
				GameObject go = build();
				SceneFiller.Fill(go);
				return go.transform;
			});
		}

		// An animated sprite that goes back to its pool after a while.
		static GameObject Effect(string name)
		{
			GameObject go = new GameObject(name);
			go.AddComponent<PackedSprite>();
			go.AddComponent<FxHelper>().despawnDelayTime = 0.5f;
			return go;
		}

		// A zombie standing on its feet (the transform's position): its model, the body that hits the hero and the head
		// the hero lands on, both switched off once the zombie is down.
		static GameObject Zombie(string name, ZombieSimpleAI.SimpleAIType type)
		{
			GameObject root = new GameObject(name);
			PlayMakerFSM fsm = root.AddComponent<PlayMakerFSM>();
			ZombieSimpleAI ai = root.AddComponent<ZombieSimpleAI>();
			ai.m_simpleAIType = type;
			ZombieHelper helper = root.AddComponent<ZombieHelper>();
			helper.triggerPriority = root.AddComponent<TriggerPriority>();
			helper.m_fsmSimpleAI = fsm;
			helper.m_simpleAI = ai;
			helper.m_SoundBasicGrowl = "Zombie_Growl";
			root.AddComponent<AudioSource>();

			GameObject model = Child(root, "Model");
			model.AddComponent<Animation>();
			model.AddComponent<ZombieAnimationControl>();

			GameObject body = Child(root, "EnemyCollision");
			body.AddComponent<BoxCollider>().isTrigger = true;
			Box(body, 0.2f, 1.1f);
			Trigger_EnemyCollision hit = body.AddComponent<Trigger_EnemyCollision>();
			hit.priorityThanMe = TriggerPriority.PriorityTrigger.eEnemyCollision;
			hit.simpleAIFSM = fsm;
			hit.zombieHelper = helper;
			helper.enemyCollision = hit;

			GameObject head = Child(root, "Trampled");
			head.tag = "YE_TRAMPLED";
			head.AddComponent<BoxCollider>();
			Box(head, 1.3f, 1.6f);
			ZombieTrampledHelper trampled = head.AddComponent<ZombieTrampledHelper>();
			trampled.priorityThanMe = TriggerPriority.PriorityTrigger.eEnemyCollision;
			trampled.m_zombieHelper = helper;
			trampled.m_simpleAIFSM = fsm;

			helper.enableColliderList = new[] { body.transform, head.transform };
			return root;
		}

		// The box of a collider from the bottom to the top, a metre wide.
		static void Box(GameObject go, float bottom, float top)
		{
			BoxCollider box = go.GetComponent<BoxCollider>();
			box.size = new Vector3(1.0f, top - bottom, 1.0f);
			box.center = new Vector3(0.0f, (bottom + top) * 0.5f, 0.0f);
		}

		// An item of ItemTable: the helper on its rigidbody with the sprite it shows and the glow around it, and the child
		// the hero collects (its energy colour for the energy balls, the mission it counts for).
		static GameObject Item(ItemModel model, SpawnPool fx)
		{
			GameObject root = new GameObject(model.prefab);
			root.AddComponent<Rigidbody>();
			SphereCollider body = root.AddComponent<SphereCollider>();
			body.isTrigger = true;
			body.center = new Vector3(0.0f, 0.5f, 0.0f);
			ItemHelper helper = root.AddComponent<ItemHelper>();
			bool coin = model.m_probabilityType == Asset_Common.ItemProbabilityTable.eStaticProbability;
			helper.m_missionType = coin ? Asset_Common.MissionType.eCollectCoin
				: model.pid == (int)ObjectTable.Type.eSPEED_ITEM ? Asset_Common.MissionType.eCollectEnergyR
				: model.pid == (int)ObjectTable.Type.eSCORE_ITEM ? Asset_Common.MissionType.eCollectEnergyB
				: Asset_Common.MissionType.eCollectItem;
			helper.m_itemPhyType = coin ? Asset_Common.ItemPhysicType.eStatic : Asset_Common.ItemPhysicType.eDynamic;
			helper.isUseGravity = !coin;
			helper.itemHelperFxPrefab = fx.prefabs[ItemGlowFx];
			GameObject sprite = Child(root, "Sprite");
			sprite.AddComponent<PackedSprite>();
			helper.m_itemRenderer = sprite.transform;

			GameObject collect = Child(root, "Collect");
			SphereCollider touch = collect.AddComponent<SphereCollider>();
			touch.isTrigger = true;
			touch.center = body.center;
			collect.AddComponent<AudioSource>();
			ItemCollect collector = collect.AddComponent<ItemCollect>();
			collector.itemHelper = helper;
			collector.itemRenderer = sprite.GetComponent<Renderer>();
			collector.spawnItemCollectFX = fx.prefabs[ItemCollectFx];
			collector.itemEnergyBallID = model.pid == (int)ObjectTable.Type.eSPEED_ITEM ? Asset_Common.EnergyType.eRed
				: model.pid == (int)ObjectTable.Type.eSCORE_ITEM ? Asset_Common.EnergyType.eBlue : Asset_Common.EnergyType.eMax;
			collector.m_SoundName = coin ? "Item_Coin" : "Item_Get";
			helper.m_itemCollect = collector;
			helper.enableColliderList = new[] { collect.transform };
			return root;
		}

		// A coin box: the box (standing a little above the floor) the hero breaks running into it, the coins (and items)
		// it throws out from before it (the stand-in has no physics to throw them there), its closed and open sprites,
		// and its return to the pool once the hero is past.
		static GameObject CoinBox(string name, bool big)
		{
			GameObject root = new GameObject(name);
			ObjectHelper helper = root.AddComponent<ObjectHelper>();
			root.AddComponent<DespawnChecking>().m_poolObjectType = DespawnChecking.PoolObjectType.eObject;

			GameObject closed = Child(root, "Sprite_Closed");
			closed.AddComponent<MeshRenderer>();
			GameObject open = Child(root, "Sprite_Open");
			open.AddComponent<PackedSprite>().GetComponent<Renderer>().enabled = false;

			GameObject box = Child(root, "Box");
			BoxCollider collider = box.AddComponent<BoxCollider>();
			collider.isTrigger = true;
			collider.size = new Vector3(1.0f, 1.0f, 1.0f);
			collider.center = new Vector3(0.0f, 0.65f, 0.0f);
			box.AddComponent<AudioSource>();
			Trigger_BreakableCoinBox breakable = box.AddComponent<Trigger_BreakableCoinBox>();
			breakable.bigBox = big;
			breakable.postDisableRendererList = new[] { closed.transform };
			breakable.postEnableRendererList = new Transform[0];
			breakable.postPlayAnimationSM2List = new[] { open.transform };
			breakable.m_objectHelper = helper;
			breakable.m_SoundName = "Object_CoinBox";

			GameObject direction = Child(root, "CoinDirection");
			direction.transform.localPosition = new Vector3(2.5f, 0.5f, 0.0f);
			CreateItemCoins coins = root.AddComponent<CreateItemCoins>();
			coins.coinDirection = direction.transform;
			coins.bigBox = big;
			coins.spawnCoinCount = big ? 8 : 4;
			coins.m_scoreGemItemSpawnCountMin = big ? 1 : 0;
			coins.m_scoreGemItemSpawnCountMax = big ? 2 : 1;
			coins.m_inchantIndexList = new int[0];
			breakable.m_createCoins = coins;

			TriggerReused reused = root.AddComponent<TriggerReused>();
			reused.m_enableColliderList = new[] { box.transform };
			reused.m_disableColliderList = new Transform[0];
			reused.m_enableRendererList = new[] { closed.transform };
			helper.m_triggerReused = reused;
			return root;
		}
	}
}
