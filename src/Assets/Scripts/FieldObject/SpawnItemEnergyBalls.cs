/*
 * Spawns energy-ball items at a set of child spawn points once the main character comes within 20
 * units along x. Awake reports the point count to SmartBalanceManager, and Start registers this
 * transform with the stage database and starts polling every 0.1 s. The first poll inside range
 * spawns once and stops polling. Each flagged point gets a prefab chosen by smart balancing if it
 * is active, otherwise from random chance tables, and spawns are spaced 0.1 s apart.
 */
using UnityEngine;
using System.Collections;

public class SpawnItemEnergyBalls : MonoBehaviour
{
	public Transform[] spawnPoints;
	private bool m_isSpawn = false;
	private Transform m_transform = null;
    private float m_repeatTime = 0.1f;
    private float m_inDistance = 20.0f;
    
    void Awake()
    {
        // 스마트밸런싱관련
        SmartBalanceManager.GetInstance().AddSpawnEnergy(spawnPoints.Length);
    }
    
    void OnDestroy()
    {
        CancelInvoke();

        int i = 0;
        int imax = spawnPoints.Length;
        for (; i < imax; ++i)
        {
            spawnPoints[i] = null;
        }
    }

	// Use this for initialization
	void Start ()
	{
        m_transform = transform;
		
        CancelInvoke();       

		//생성하면 현재 스테이지 db에 다 등록 해두고, 가까워 질 때 스폰 시키자
		PlayerDataBase_FieldStage FieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if (FieldStageDB != null)
		{
			FieldStageDB.m_fieldSpawnPoints.Add (m_transform);
		}

        StartInvokeRepeating();
	}

	public void StartInvokeRepeating()
	{
		// 치트 : Spawn 못하도록 함
		if ( DB_PlayScene.m_testPreventSpawn ) return;
		
		if( IsInvoking("UpdateInvokeRepeating") ) 
		{
			return;
		}
		
		// Resetting the flag lets a later call arm a fresh one-time spawn after polling has ended.
		m_isSpawn = false;
		
		InvokeRepeating("UpdateInvokeRepeating", 0.1f, m_repeatTime);
	}

	private void UpdateInvokeRepeating()
	{
		//char x축과의 거리를 계산하여 일정 거리 안에 들어오면 스폰시킴. (한번만 실행)
		PlayerDataBase_FieldChar FieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (FieldCharDB == null)
		{
			return;
		}
		
		if (FieldCharDB.m_fieldChar.m_dpInstTransform == null)
		{
			return;
		}
		
		
		float charX = FieldCharDB.m_fieldChar.m_dpInstTransform.position.x;
		float currentX = m_transform.position.x;
		
		// Uses the absolute x difference, so the trigger fires whichever side the character
		// approaches from.
		float distance = charX <= currentX ? currentX - charX : charX - currentX;		//거리차이 계산
		
		if (distance <= m_inDistance)
		{
			if( !m_isSpawn )
			{
				Spawn();				
				m_isSpawn = true;
			}
					
			// Polling stops on the first in-range check, so each arming spawns at most once.
			CancelInvoke ("UpdateInvokeRepeating");
		}
	}

	public void Spawn()
	{
		StartCoroutine (SpawnEnergyBalls ());

		if( collider )
			collider.enabled = false;
	}

    /// <summary>
    /// 스마트 밸런싱에 의한 프리팹의 스폰을 선택 합니다.
    /// </summary>
    /// <param name="outPrefabID"></param>
    /// <returns></returns>
    private string SelectSpawnPrefabForSmartBalance(out int outPrefabID)
    {
        outPrefabID = -1;
        // Returns ID -1 and an empty name when smart balancing is off, which makes the caller fall
        // back to SelectSpawnPrefab.
        bool isActive = SmartBalanceManager.GetInstance().GetActive(SmartBalanceManager.SmartType.Energy);
        if (isActive == false)
            return string.Empty;

        bool isRed = false;

        FieldMission_Min red = PlayerDataBase.Instance.m_fieldMissionDB.GetFieldMission(Asset_Common.MissionType.eCollectEnergyR);
        if(red != null )        // 빨간색 에너지볼이 플레이어가 할당 받은 미션이 있다.
        {
            isRed = true;
        }

        // Random.Range with ints excludes the upper bound, giving an index from 0 to 99 into the
        // group table. The red table is used when the player has a red-energy collection mission.
        int rand = Random.Range(0, 100);
        ItemManager itemManager = ItemManager.Instance;

        if (isRed == true)
        {
            outPrefabID = itemManager.redEnergyBallGroupForSmartBalance[rand];
        }
        else
        {
           outPrefabID = itemManager.blueEnergyBallGroupForSmartBalance[rand];
        }

        if (outPrefabID < 0)
            return string.Empty;

        return itemManager.energyBallPrefabNames[outPrefabID];
    }

	private string SelectSpawnPrefab(out int outPrefabID)
	{
		ItemManager itemManager = ItemManager.Instance;
		int selectType = -1;
		// Picks one of three chance groups (0 to 2), then an entry from 0 to 99 within it; a
		// negative entry means no ball for this point.
		int typeRand = Random.Range(0, 3);
		int chanceRand = Random.Range(0, 100);
		switch (typeRand)
		{
		    case 0:
			    selectType = itemManager.energyBallGroup00Chance[chanceRand];
			    break;
		    case 1:
			    selectType = itemManager.energyBallGroup01Chance[chanceRand];
			    break;
		    case 2:
			    selectType = itemManager.energyBallGroup02Chance[chanceRand];
			    break;
		}

        outPrefabID = selectType;

        if (selectType < 0)
            return string.Empty;

		return itemManager.energyBallPrefabNames[selectType];
	}

	private IEnumerator SpawnEnergyBalls()
	{
		PathologicalGames.SpawnPool pool = PathologicalGames.PoolManager.Pools ["Item"];

        SpawnItemEnergyBall spawnItemEnergyBall = null;
        Transform itemEnergyBall = null;
        string prefabName = null;
        Transform t = null;

        int i = 0;
        int imax = spawnPoints.Length;
		for (; i < imax; ++i)
		{
            t = spawnPoints[i];
            spawnItemEnergyBall = t.GetComponent<SpawnItemEnergyBall>();
            if (spawnItemEnergyBall == null)
            {
                continue;
            }

			if (spawnItemEnergyBall.isSpawnItemEnergyBall == false)
            {
				continue;
            }

            int outPrefabID = -1;

            // 스마트 발란싱에 의하여 가져온다.
            prefabName = SelectSpawnPrefabForSmartBalance(out outPrefabID);
            // Fallback happens whenever the smart-balance path yields -1, whether balancing is off
            // or its table entry is -1. Other negative IDs come back with an empty name, and the
            // point is skipped below.
            if (outPrefabID == -1)
            {
                // 스마트 밸런스가 아니면 일반 알고리즘에 의하여 처리 합니다.
                prefabName = SelectSpawnPrefab(out outPrefabID);
            }

            if (string.IsNullOrEmpty(prefabName))
            {
                continue;
            }


		    itemEnergyBall = pool.Spawn(prefabName, t.position, Quaternion.identity);
			if (itemEnergyBall)
			{
				ItemHelper itemHelper = itemEnergyBall.GetComponent<ItemHelper>();
				if(itemHelper)
				{
                    // IDs 0 and 1 are re-initialised as red and blue balls; other IDs spawn
                    // without a Reused call.
                    if (outPrefabID == 0)        // 레드
                    {
                        itemHelper.Reused("itm_redBall", Asset_Common.ObjectType.eNone, -1); 
                    }
                    else if (outPrefabID == 1)   // 블루
                    {
					    itemHelper.Reused("itm_blueBall", Asset_Common.ObjectType.eNone, -1);
                    }
				}
				else
				{
					DebugLog.GetInstance ().Write (DebugLog.Type.Error, "[Error] SpawnItemEnergyBalls : ItemHelper 컴포넌트가 없습니다!");
				}
			}
			// Waiting inside the loop spaces spawns 0.1 s apart; skipped points continue without
			// waiting.
			yield return new WaitForSeconds (0.1f);
		}
	}
}
