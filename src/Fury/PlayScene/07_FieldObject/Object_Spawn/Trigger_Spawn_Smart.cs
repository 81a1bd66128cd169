/*
 * Spawns a box or a life item near the player once it is armed at runtime. Awake registers this
 * object with SmartBalanceManager, and Start just hides the parent's renderer. Polling starts in
 * ActiveSmartSpawn, which reads m_SpawnTID, and Spawn reads m_PoolType, so both need values first.
 * When the player's x is within m_inDistance, m_PoolType 0 spawns the item prefab for m_SpawnTID
 * from the Item pool, and 1 spawns m_SpawnTID itself from the Object pool.
 */
using UnityEngine;
using System;



// 스마트 스폰 오브젝트 트리거. 풀 타입이 Item이면 PoolType에 0, Object이면 1로 설정
public class Trigger_Spawn_Smart : Trigger_Spawn_Base
{
	public Transform cachedTransform
	{ 
		get 
		{
			if(m_transform == null)
				m_transform = transform;
			return m_transform;
		}
	}



	private bool m_isSpawn = false;
	private Transform m_transform = null;
	
	[NonSerialized]
	public string m_SpawnTID = string.Empty;
	private float m_repeatTime = 0.1f;
	private float m_inDistance = 18.0f;

	[NonSerialized]
	public int m_PoolType = -1;



	private void OnDestroy()
	{
		CancelInvoke();
	}



	private void Awake()
	{
		SmartBalanceManager.GetInstance().AddSpawn(SmartBalanceManager.SMART_BALANCE_SPAWN_WISE.SMART_SPAWN, this);
	}



	private void Start()
	{
		Transform parent = cachedTransform.parent;
		if(parent.renderer)
			parent.renderer.enabled = false;
	}



	public void ActiveSmartSpawn()
	{
		// When the TID is the small coin box, polling starts only if an eProbeBox field mission
		// exists.
		if(string.Compare(m_SpawnTID, ItemManager.Instance.spawnFieldItem.spawnedSmallCoinBox) == 0)
		{
			// 목표 상자 이외의 상자는 배치하지 않음
			PlayerDataBase_FieldMission fieldMission = PlayerDataBase.Instance.m_fieldMissionDB;

			if(fieldMission == null)
				return;

			FieldMission findMission = fieldMission.GetFieldMission(Asset_Common.MissionType.eProbeBox);

			if(findMission == null)
				return;
		}

		StartInvokeRepeating();
	}

	public void StartInvokeRepeating()
	{
		if(DB_PlayScene.m_testPreventSpawn == true)
			return;

		if(IsInvoking("UpdateInvokeRepeating") == true)
			return;

		// Cleared so re-arming spawns again; the IsInvoking check keeps one poll running.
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
		float myPosX = cachedTransform.position.x;

		// Absolute x distance, as in the other spawn triggers; y and z are ignored.
		float findX = playerPosX <= myPosX ? myPosX - playerPosX : playerPosX - myPosX;
		if(findX <= m_inDistance)
		{
			if(m_isSpawn == false)
			{
				Spawn();
				m_isSpawn = true;
			}

			CancelInvoke("UpdateInvokeRepeating");
		}
	}



	public void Spawn()
	{
		switch(m_PoolType)
		{
			case 0:
				SpawnLife();
				break;

			case 1:
				SpawnBox();
				break;
		}
	}

	// 박스
	private void SpawnBox()
	{
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["Object"];

		if(spawnPool == null)
			return;

		// m_transform is filled by the cachedTransform access in Start.
		Transform spawnInstance = spawnPool.Spawn(m_SpawnTID, m_transform.position, m_transform.rotation);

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

	// 생명 아이템
	private void SpawnLife()
	{
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["Item"];

		if(spawnPool)
		{
			string prefabName = AssetTable.Instance.m_ItemTable.GetItemPrefabName(m_SpawnTID);

			Transform spawnInstance = spawnPool.Spawn(prefabName, m_transform.position, m_transform.rotation);
			if(spawnInstance)
			{
				ItemHelper helper = spawnInstance.GetComponent<ItemHelper>();
				if(helper)
					helper.Reused(m_SpawnTID, Asset_Common.ObjectType.eNone, -1);
			}
		}
	}
}
