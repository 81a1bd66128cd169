/*
 * Works like a fixed spawn point but spawns one name picked from m_spawnPrefabNames. Start chooses
 * the index first, then hides the parent's renderer, registers this transform as a stage spawn
 * point and polls every 0.1 s. When the player's x comes within m_inDistance, SpawnObject takes
 * that name from pool m_poolName, ResetReusedObject resets the instance by pool name, and polling
 * stops.
 */
using UnityEngine;



// 생성할 때는 m_poolName 로프의 자식인 m_spawnPrefabNames 중의 하나가 생성되고
// 생성된 후에는 해당 생성된 게임 오브젝트 타입에 따라 (Helper 스크립트를
// 가지고 있으면) 초기화 메서드를 실행함.
public class Trigger_Spawn_Random : MonoBehaviour
{
	public string m_poolName = string.Empty;
	public string[] m_spawnPrefabNames = null;

	private Transform m_transform = null;
	
	/// <summary>
	/// Picked once in Start and kept, so spawns after StartInvokeRepeating re-arms use the same
	/// prefab.
	/// </summary>
	private int m_randomID = 0;
	private bool m_isSpawn = false;
	private float m_repeatTime = 0.1f;
	private float m_inDistance = 18.0f;



	private void OnDestroy()
	{
		CancelInvoke();
	}



	private void Start()
	{
		SetRandomSpawnObject();

		m_transform = transform;
		
		Transform parent = m_transform.parent;
		if(parent.renderer)
			parent.renderer.enabled = false;

		PlayerDataBase_FieldStage stageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if(stageDB != null)
			stageDB.m_fieldSpawnPoints.Add(m_transform);

		StartInvokeRepeating();
	}



	private void SetRandomSpawnObject()
	{
		int length = m_spawnPrefabNames.Length;
		
		if(length == 1)
		{
			m_randomID = 0;
			return;
		}

		// Upper bound is exclusive: with 3 names the index is 0, 1 or 2.
		m_randomID = Random.Range(0, length);
	}



	public void DoPost()
	{
		if(collider)
			collider.enabled = false;
	}



	public void StartInvokeRepeating()
	{
		if(DB_PlayScene.m_testPreventSpawn == true)
			return;

		if(IsInvoking("UpdateInvokeRepeating") == true)
			return;

		// Cleared so a re-armed trigger spawns again; the IsInvoking check keeps one poll running.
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

		// Absolute x distance only: player at 50 and trigger at 40 gives 10, within 18.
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
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools[m_poolName];

		if(spawnPool == null)
			return;

		Transform insInstance = spawnPool.Spawn(m_spawnPrefabNames[m_randomID], m_transform.position, m_transform.rotation);
		if(insInstance)
			ResetReusedObject(insInstance);
	}

	private void ResetReusedObject(Transform inst)
	{
		// FX instances are shown, restarted at animation 0 and scheduled to despawn after
		// despawnDelayTime; Combine and Trigger call their helpers' Reused; other pools are not
		// reset.
		if(m_poolName == "FX")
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
				PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools[m_poolName];
				if(spawnPool)
					spawnPool.Despawn(inst ,fxHelper.despawnDelayTime);
			}
		}
		else if(m_poolName == "Combine")
		{
			CombineHelper combHelper = inst.GetComponent<CombineHelper>();
			if(combHelper)
				combHelper.Reused();

			DespawnChecking despChecker = inst.GetComponent<DespawnChecking>();
			if(despChecker)
				despChecker.Reused();
		}
		else if(m_poolName == "Trigger")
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
