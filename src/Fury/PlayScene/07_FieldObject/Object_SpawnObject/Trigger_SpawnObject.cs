/*
 * Spawns the prefab spanwedPrefabName from the Object pool when the player nears. Start registers
 * this transform as a stage spawn point and polls every 0.1 s. Within 19 units on x, Spawn places
 * the instance at a random entry of spawnPoints, or at this transform if the array is empty. It
 * resets the instance's DespawnChecking, then resets an enabled ObjectHelper or otherwise starts
 * an enabled Object_ZombieFriendControl.
 */
using UnityEngine;



// 멥툴로 배치해서 Object 풀에서 오브젝트들을 생성시키는 트리거
public class Trigger_SpawnObject : MonoBehaviour
{
	public string spanwedPrefabName = string.Empty;
	
	public Transform[] spawnPoints = null;
	/// <summary>
	/// When true, the zombie friend spawns without asking the stage's
	/// m_fieldZombieFriend.CanActive.
	/// </summary>
	public bool forcedSpawn = false;

	private Transform m_transform = null;
	
	private bool m_isSpawn = false;
	private float m_repeatTime = 0.1f;
	private float m_inDistance = 19.0f;



	private void OnDestroy()
	{
		CancelInvoke();

		// Drops the references held in spawnPoints once polling is cancelled.
		int length = spawnPoints.Length;
		for(int i = 0; i < length; ++i)
			spawnPoints.SetValue(null, i);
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

		// Absolute x distance: player at 10 and trigger at 28 gives 18, within 19.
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
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["Object"];

		if(spawnPool == null)
			return;

		Transform point = GetRandomSpawnPoint();
		Transform insInstance = spawnPool.Spawn(spanwedPrefabName, point.position, point.rotation);

		if(insInstance)
		{
			DespawnChecking despChecker = insInstance.GetComponent<DespawnChecking>();
			if(despChecker)
				despChecker.Reused();

			ObjectHelper objHelper = insInstance.GetComponent<ObjectHelper>();
			// An enabled ObjectHelper wins; returning here skips the zombie friend check.
			if(objHelper != null && objHelper.enabled == true)
			{
				objHelper.Reused();
				return;
			}

			Object_ZombieFriendControl zombieFriendCtrl = insInstance.GetComponent<Object_ZombieFriendControl>();
			if(zombieFriendCtrl != null && zombieFriendCtrl.enabled == true)
			{
				if(forcedSpawn == true)
				{
					zombieFriendCtrl.Spawn();
				}
				else
				{
					PlayerDataBase_FieldStage stageDB = PlayerDataBase.Instance.m_fieldStageDB;

					if(stageDB == null)
						return;

					// If the stage refuses, the instance stays spawned but its Spawn is not
					// called.
					if(stageDB.m_fieldZombieFriend.CanActive() == false)
						return;

					zombieFriendCtrl.Spawn();
				}
			}
		}
	}

	private Transform GetRandomSpawnPoint()
	{
		int spawnPointCount = spawnPoints.Length;

		if(spawnPointCount == 0)
			return m_transform;

		if(spawnPointCount == 1)
			return spawnPoints[0];

		// Exclusive upper bound: 4 points give index 0 to 3.
		int findIndex = Random.Range(0, spawnPointCount);

		return spawnPoints[findIndex];
	}
}
