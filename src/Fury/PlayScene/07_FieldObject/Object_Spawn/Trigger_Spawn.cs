/*
 * Spawns one pooled object when the player comes near a point placed in the stage. Start hides the
 * parent's renderer, adds this transform to the stage's spawn point list and begins polling every
 * 0.1 s. Once the player's x is within m_inDistance of this x, SpawnObject spawns from pool
 * poolName. It uses spawnObjectPrefabName, or an item prefab looked up by m_objectTID, then
 * ResetReusedObject resets the instance by pool type and polling stops.
 */
using UnityEngine;



// 멥툴로 배치해서 생성만 시키는 간단 트리거
public class Trigger_Spawn : MonoBehaviour
{
	public string poolName = string.Empty;
	public string spawnObjectPrefabName = string.Empty;
	/// <summary>
	/// Used only when spawnObjectPrefabName is empty and poolName is "Item".
	/// </summary>
	public string m_objectTID = string.Empty;

	private Transform m_transform = null;
	
	private bool m_isSpawn = false;
	private float m_repeatTime = 0.1f;
	private float m_inDistance = 18.0f;



	private void OnDestroy()
	{
		CancelInvoke();
	}



	private void Start()
	{
		m_transform = transform;

		Transform parent = m_transform.parent;
		if(parent.renderer)
			parent.renderer.enabled = false;

		PlayerDataBase_FieldStage stageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if(stageDB != null)
			stageDB.m_fieldSpawnPoints.Add(m_transform);

		StartInvokeRepeating();
	}



	public void DoPost()
	{
		if(collider)
			collider.enabled = false;
	}



	/// <summary>
	/// Re-arms the trigger after a spawn: m_isSpawn is cleared so the next approach spawns again,
	/// and the IsInvoking check keeps two polls from running at once.
	/// </summary>
	public void StartInvokeRepeating()
	{
		if(DB_PlayScene.m_testPreventSpawn == true)
			return;

		if(IsInvoking("UpdateInvokeRepeating") == true)
			return;

		m_isSpawn = false;

		InvokeRepeating("UpdateInvokeRepeating", 0.1f, m_repeatTime);
	}

	private void UpdateInvokeRepeating()
	{
		PlayerDataBase_FieldChar fieldChar = PlayerDataBase.Instance.m_fieldCharDB;

		if(fieldChar == null)
			return;

		if(fieldChar.m_fieldChar.m_dpInstTransform == null)
			return;

		float playerPosX = fieldChar.m_fieldChar.m_dpInstTransform.position.x;
		float myPosX = m_transform.position.x;

		// Absolute x distance; y and z are ignored. Player at x 100 and trigger at 115 gives 15,
		// within 18, so it spawns; at 120 it is 20 and polling goes on.
		float findX = playerPosX <= myPosX ? myPosX - playerPosX : playerPosX - myPosX;
		if(findX <= m_inDistance)
		{
			if(m_isSpawn == false)
			{
				SpawnObject();
				m_isSpawn = true;
			}

			CancelInvoke("UpdateInvokeRepeating");
		}
	}

	public void SpawnObject()
	{
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools[poolName];

		if(spawnPool == null)
			return;

		if(string.IsNullOrEmpty(spawnObjectPrefabName) == false)
		{
			Transform insInstance = spawnPool.Spawn(spawnObjectPrefabName, m_transform.position, m_transform.rotation);

			if(insInstance)
				ResetReusedObject(insInstance);
		}
		else if(string.IsNullOrEmpty(m_objectTID) == false && string.Compare(poolName, "Item") == 0)
		{
			ItemTable itemTable = AssetTable.Instance.m_ItemTable;
			ItemModel itemModel = itemTable.GetItemModel(m_objectTID);

			if(itemModel != null && string.IsNullOrEmpty(itemModel.prefab) == false)
			{
				Transform insInstance = spawnPool.Spawn(itemModel.prefab, m_transform.position, m_transform.rotation);

				if(insInstance)
					ResetReusedObject(insInstance);
			}
		}
	}

	/// <summary>
	/// Pooled instances carry state from earlier use. FX gets its sprite shown, animation 0
	/// restarted and a despawn scheduled after despawnDelayTime; Combine and Trigger get their
	/// helpers' Reused; other pools get no reset.
	/// </summary>
	private void ResetReusedObject(Transform inst)
	{
		if(poolName == "FX")
		{
			PackedSprite sprite = inst.GetComponent<PackedSprite>();
			if(sprite)
			{
				sprite.Hide(false);
				sprite.DoAnim(0);
			}

			FxHelper fxHelper = inst.GetComponent<FxHelper>();
			if(fxHelper)
			{
				PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools[poolName];
				if(spawnPool)
					spawnPool.Despawn(inst ,fxHelper.despawnDelayTime);
			}
		}
		else if(poolName == "Combine")
		{
			CombineHelper combHelper = inst.GetComponent<CombineHelper>();
			if(combHelper)
				combHelper.Reused();

			DespawnChecking despChecker = inst.GetComponent<DespawnChecking>();
			if(despChecker)
				despChecker.Reused();
		}
		else if(poolName == "Trigger")
		{
			TriggerHelper trigHelper = inst.GetComponent<TriggerHelper>();
			if(trigHelper)
				trigHelper.Reused();

			DespawnChecking despChecker = inst.GetComponent<DespawnChecking>();
			if(despChecker)
				despChecker.Reused();
		}
	}
}
