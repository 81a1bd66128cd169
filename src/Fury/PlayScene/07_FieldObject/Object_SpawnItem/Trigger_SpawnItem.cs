/*
 * Places one pooled item in the level once the player comes within a horizontal distance of this
 * trigger. Awake registers coin-box triggers with SmartBalanceManager. Start hides the parent's
 * renderer and settles which kind to spawn: either the inspector value or, when that is eNone and
 * m_random is set, a weighted roll. It then records this transform in the field stage DB and
 * starts polling. The poll runs every 0.1 seconds, spawns on the first check within range and then
 * stops; calling StartInvokeRepeating again rearms the trigger.
 */
using UnityEngine;



// 멥툴로 배치해서 아이템을 생성시키는 트리거
public class Trigger_SpawnItem : Trigger_Spawn_Base
{
	public enum SPAWN_ITEM_KIND : int
	{
		eNone = 0,
		eBigCoinBox,
		eSmallCoinBox,
		eStaticItem,
		eMax,
	}

	/// <summary>
	/// The kind set in the inspector; eNone with m_random true lets Start roll a kind. If it is
	/// still eNone after Start, Spawn does nothing.
	/// </summary>
	public SPAWN_ITEM_KIND m_resultSpawnType = SPAWN_ITEM_KIND.eNone;
	public string m_staticItemTID = string.Empty;
	public string m_staticItemName = string.Empty;
	/// <summary>
	/// Read in Start: for a fixed kind it is then cleared, and for eStaticItem its prior value
	/// decides whether the item TID is chosen randomly.
	/// </summary>
	public bool m_random = true;

	private Transform m_transform = null;
	private bool m_randomStaticItem = false;
	private bool m_isSpawn = false;
	private float m_repeatTime = 0.1f;
	/// <summary>
	/// Measured on the X axis only, in world units.
	/// </summary>
	private float m_inDistance = 18.0f;



	private void OnDestroy()
	{
		CancelInvoke();
	}



	private void Awake()
	{
		switch(m_resultSpawnType)
		{
			case SPAWN_ITEM_KIND.eBigCoinBox:
			case SPAWN_ITEM_KIND.eSmallCoinBox:
				// Only kinds fixed in the inspector register here; Awake runs before Start, so
				// kinds rolled in Start are never registered.
				SmartBalanceManager.GetInstance().AddSpawn(SmartBalanceManager.SMART_BALANCE_SPAWN_WISE.eCoinBox, this);
				break;
		}
	}



	private void Start()
	{
		// Cached because the poll and both spawn paths read its position and rotation.
		m_transform = transform;

		Transform parent = m_transform.parent;
		if(parent.renderer)
			parent.renderer.enabled = false;

		m_randomStaticItem = false;
		if(m_resultSpawnType != SPAWN_ITEM_KIND.eNone)
		{
			if(m_resultSpawnType == SPAWN_ITEM_KIND.eStaticItem)
				m_randomStaticItem = m_random;

			m_random = false;
		}
		else if(m_random == true)
		{
			// If ItemManager is missing, the kind stays eNone and nothing spawns.
			CalculateWeightForSpawnItemKind();
			m_randomStaticItem = (m_resultSpawnType == SPAWN_ITEM_KIND.eStaticItem);
		}

		PlayerDataBase_FieldStage stageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if(stageDB != null)
			stageDB.m_fieldSpawnPoints.Add(m_transform);

		StartInvokeRepeating();
	}



	public void StartInvokeRepeating()
	{
		if(DB_PlayScene.m_testPreventSpawn == true)
			return;

		// Prevents a second schedule from running alongside an active one.
		if(IsInvoking("UpdateInvokeRepeating") == true)
			return;

		// Cleared so a rearmed trigger spawns again.
		m_isSpawn = false;

		InvokeRepeating("UpdateInvokeRepeating", 0.1f, m_repeatTime);
	}

	private void UpdateInvokeRepeating()
	{
		PlayerDataBase_FieldChar fieldChar = PlayerDataBase.Instance.m_fieldCharDB;

		if(fieldChar == null)
			return;

		Transform dpInstTransform = fieldChar.m_fieldChar.m_dpInstTransform;
		if(dpInstTransform == null)
			return;

		float playerPosX = dpInstTransform.position.x;
		float myPosX = m_transform.position.x;

		// Absolute X distance; for example, a player at 10 and a trigger at 25 give 15, which is
		// within 18, so it spawns.
		float findX = playerPosX <= myPosX ? myPosX - playerPosX : playerPosX - myPosX;
		if(findX <= m_inDistance)
		{
			if(m_isSpawn == false)
			{
				Spawn();
				m_isSpawn = true;
			}

			// Polling stops only once in range, so it keeps running while the player is far away.
			CancelInvoke("UpdateInvokeRepeating");
		}
	}



	public void DoPost()
	{
		if(collider)
			collider.enabled = false;
	}



	public void Spawn()
	{
		switch(m_resultSpawnType)
		{
			case SPAWN_ITEM_KIND.eBigCoinBox:
				SpawnObject(ItemManager.Instance.spawnFieldItem.spawnedBigCoinBox);
				break;

			case SPAWN_ITEM_KIND.eSmallCoinBox:
				SpawnObject(ItemManager.Instance.spawnFieldItem.spawnedSmallCoinBox);
				break;

			case SPAWN_ITEM_KIND.eStaticItem:
				// Passes eNone as the creator, and the static item is handed -1 in
				// ItemHelper.Reused.
				SpawnStaticItem(Asset_Common.ObjectType.eNone);
				break;
		}
	}

	// 코인상자, 특수 아이템 상자
	private void SpawnObject(string prefabName)
	{
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["Object"];

		if(spawnPool)
		{
			Transform spawnInstance = spawnPool.Spawn(prefabName, m_transform.position, m_transform.rotation);

			if(spawnInstance)
			{
				ObjectHelper objHelper = spawnInstance.GetComponent<ObjectHelper>();
				if(objHelper)
					objHelper.Reused();

				DespawnChecking despChecker = spawnInstance.GetComponent<DespawnChecking>();
				if(despChecker)
					despChecker.Reused();
			}
		}
	}

	// 고정 아이템(=일일퀘스트)
	private void SpawnStaticItem(Asset_Common.ObjectType creator)
	{
		string itemTID;
		string itemPrefab;
		if(m_randomStaticItem == true)
		{
			// The random path returns both the prefab name and, through out, the matching TID.
			itemPrefab = AssetTable.Instance.m_ItemTable.GetStaticItemPrefabForSpawnName(out itemTID);
		}
		else
		{
			itemTID = m_staticItemTID;
			itemPrefab = AssetTable.Instance.m_ItemTable.GetItemPrefabName(itemTID);
		}

		if(string.IsNullOrEmpty(itemPrefab))
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] ItemPrefab == null (Trigger_SpawnItem / SpawnStaticItem / staticItemPrefab)");
			return;
		}

		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["Item"];
		if(spawnPool)
		{
			Transform spawnInstance = spawnPool.Spawn(itemPrefab, m_transform.position, m_transform.rotation);
			if(spawnInstance)
			{
				ItemHelper itemHelper = spawnInstance.GetComponent<ItemHelper>();
				if(itemHelper)
					itemHelper.Reused(itemTID, creator, -1);
				else
					DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Trigger_SpawnItem : ItemHelper 컴포넌트가 없습니다!");
			}
		}
	}

	// 소형상자, 코인상자
	private void CalculateWeightForSpawnItemKind()
	{
		if(ItemManager.Instance == null)
			return;

		int totalWeight = 0;
		int[] weights = ItemManager.Instance.spawnFieldItem.spawnWeights;

		int length = weights.Length;
		for(int i = 0; i < length; ++i)
			totalWeight += weights[i];

		float totalWeight_F = (float)totalWeight;

		// Reads weights 0, 1 and 2 as big box, small box and static item, so at least three are
		// needed. For example, weights {5,3,2} give rates 50, 30 and 20 and ranges 50, 80 and 100.
		// If there are more than three weights, the ranges stop short of 100 and high rolls fall
		// to the warning.
		int bigCoinWeightRate = Mathf.CeilToInt((float)((weights[0] / totalWeight_F) * 100.0f));
		int smallCoinWeightRate = Mathf.CeilToInt((float)((weights[1] / totalWeight_F) * 100.0f));
		int staticItemWeightRate = Mathf.CeilToInt((float)((weights[2] / totalWeight_F) * 100.0f));

		// 가중치 부여 범위
		int rangeBig = bigCoinWeightRate;
		int rangeSmall = bigCoinWeightRate + smallCoinWeightRate;
		int rangeStatic = rangeSmall + staticItemWeightRate;

		// 0~99 난수 결정
		int randResult = Random.Range(0, 100);

		if(randResult < rangeBig) // 대형 코인상자 출력
		{
			m_resultSpawnType = SPAWN_ITEM_KIND.eBigCoinBox;
		}
		else if(rangeBig <= randResult && randResult < rangeSmall) // 소형 코인상자 출력
		{
			m_resultSpawnType = SPAWN_ITEM_KIND.eSmallCoinBox;
		}
		else if(rangeSmall <= randResult && randResult < rangeStatic) // 고정 아이템 출력
		{
			m_resultSpawnType = SPAWN_ITEM_KIND.eStaticItem;
		}
		else // 오류
		{
			// In this branch m_resultSpawnType keeps eNone, so this trigger spawns nothing.
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Trigger_SpawnItem : 랜덤 변수가 범위를 넘은 난수 값이 확률 계산에 들어옴");
		}
	}
}
