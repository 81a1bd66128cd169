/*
 * Spawns a zombie from the Zombie pool when the player nears. Awake adds a normal-spawn count to
 * SmartBalanceManager, and Start registers this transform as a stage spawn point and polls every
 * 0.1 s. Within m_inDistance on x, Spawn picks a prefab name at random on each call, resets the
 * instance through ZombieHelper and records a spawn count of 1 in the play log.
 */
using UnityEngine;



// 멥툴로 배치해서 좀비를 소환 시키는 트리거
public class Trigger_SpawnZombie : MonoBehaviour
{
	public string[] m_zombiePrefabNames = null;

	private Transform m_transform = null;
	
	/// <summary>
	/// Holds the index chosen by the last Spawn; InvalidValue before the first.
	/// </summary>
	private int m_randVal = Asset_Common.InvalidValue;
	private bool m_isSpawn = false;
	private float m_repeatTime = 0.1f;
	private float m_inDistance = 18.0f;



	private void Awake()
	{
		SmartBalanceManager.GetInstance().AddSpawnZombie(SmartBalanceManager.SMART_BALANCE_SPAWN_ZOMBIE_WISE.NORMAL_SPAWN);
	}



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

		if(fieldChar.m_fieldChar.m_dpInstTransform == null)
			return;

		float playerPosX = fieldChar.m_fieldChar.m_dpInstTransform.position.x;
		float myPosX = m_transform.position.x;

		// Absolute x distance: player at 30 and trigger at 45 gives 15, within 18.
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



	public void DoPost()
	{
		if(collider)
			collider.enabled = false;
	}



	public void Spawn()
	{
		PathologicalGames.SpawnPool spawnPool = PathologicalGames.PoolManager.Pools["Zombie"];

		if(spawnPool == null)
			return;

		int length = m_zombiePrefabNames.Length;
		// An empty name list returns before any index is used.
		if(length == 0)
			return;
		
		if(length == 1)
			m_randVal = 0;
		else
			SetRandomValue();

		Transform insInstance = spawnPool.Spawn(m_zombiePrefabNames[m_randVal], m_transform.position, m_transform.rotation);

		if(insInstance == null)
			return;

		ZombieHelper zombieHelper = insInstance.GetComponent<ZombieHelper>();
		if(zombieHelper)
			zombieHelper.Reused();

		// Logged only after the pool returned an instance.
		DB_PlayScene.Instance.PlayLog((int)DB_PlayLog.Type.eLog_CountSpawnZombie, 1);
	}



	private void SetRandomValue()
	{
		int length = m_zombiePrefabNames.Length;
		if(length != 0)
			m_randVal = Random.Range(0, length);
		else
			m_randVal = 0;
	}
}
