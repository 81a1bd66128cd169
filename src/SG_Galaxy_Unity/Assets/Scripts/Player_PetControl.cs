/*
 * Spawns up to two field-bot pets next to the player from the slots stored in PlayerDataBase. For
 * each slot with a non-empty bot TID, it fetches the prefab and instantiates it at that slot's
 * spawn point. It then initialises the pet's order and its links to the master, the item-spawner
 * point and the rescue point, and records the pet back in the slot. Clearing all pets is handed to
 * the field-bot database, and the spawn-point references are released when the component is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;									// 리스트 처리

public class Player_PetControl : MonoBehaviour
{
    //==============================================================================
	public	Transform		m_botSpawnPoint1;							// 펫 스폰 위치 
	public  Transform		m_botSpawnPoint2;							// 펫 스폰 위치 

	//-----------------------------------------------------------------------------
	public	Transform		m_itemSpawnPoint1;							// TargetItemSpawner 스폰 위치 
	public  Transform		m_itemSpawnPoint2;							// TargetItemSpawner 스폰 위치 

	//-----------------------------------------------------------------------------
	public	Transform		m_rescueSpawnPoint;		

    //==============================================================================
	void OnDestroy() 
	{
		// These references are dropped on destroy so the scene transforms are no longer held.
		m_botSpawnPoint1 		= null;									
		m_botSpawnPoint2 		= null;									
					
		m_itemSpawnPoint1 		= null;									
		m_itemSpawnPoint2 		= null;	

		m_rescueSpawnPoint		= null;						
	}

    //============================================================================
    // 펫 모두를 제거한다.  
    //============================================================================
    public void ClearAll()
    {
		// Removal is done entirely by the database. If the database is missing, nothing happens.
		PlayerDataBase_FieldBots fieldBotDB = PlayerDataBase.Instance.m_fieldBotDB;
		if (fieldBotDB != null) 
		{
			fieldBotDB.ClearAll();
		}
	}
	 	
	//==============================================================================
	void SpawnFieldBot(CommonEnum.FIELDBOT_ORDER order, FieldBot fieldBot, GameObject botPrefab, Transform spawnPoint, Transform itemSpawnPoint)
	{
		// The slot's pet link is cleared first, so if the spawned prefab has no Pet component the
		// slot ends up with no pet rather than a previous one.
		if (fieldBot != null)
			fieldBot.m_dpPet = null;
	
		// The pet appears at the spawn point's position with no rotation.
		object newObject = Instantiate(botPrefab, spawnPoint.position, Quaternion.identity);		// 펫생성
	   	GameObject	spawnBot = newObject as GameObject;
		
		Pet pet = spawnBot.GetComponent<Pet>();
		if (pet)
		{
			// Init runs before the order and the links are set, so those values are not reset by
			// initialisation.
			pet.Init();	
			pet.SetFieldBotOrder(order);
			pet.LinkMaster(spawnPoint);												 
			pet.LinkTargetItemSpawner(itemSpawnPoint);
			pet.LinkTargetRescueSpawner(m_rescueSpawnPoint);

			// The slot is linked to the pet only after the pet is fully set up.
			if (fieldBot != null)
				fieldBot.m_dpPet = pet;
		}
	}										
		
	//==============================================================================
	// 펫을 스폰한다.  
	//==============================================================================
	public void SpawnFieldBot()
    {	   				
		
		//-------------------------------------------------------------------------
		// 저장되어 있는 펫의 정보를 읽는다 
		PlayerDataBase_FieldBots fieldBotDB = PlayerDataBase.Instance.m_fieldBotDB;
		// Without a field-bot database no pets are spawned.
		if (fieldBotDB == null)
			return;
			
		//-------------------------------------------------------------------------
		// 펫 슬롯 1번째 펫 생성  
		string mainBotTid = fieldBotDB.m_fieldBot1.m_dpBotTID;
	   	// An empty or null TID means the slot is empty and is skipped.
	   	if (!string.IsNullOrEmpty(mainBotTid))
	   	{
			// A failed prefab lookup only logs an error, and the second slot is still tried.
			GameObject botPrefab = fieldBotDB.GetFieldBotPrefab(fieldBotDB.m_fieldBot1);
			
			if (botPrefab)
			{
				SpawnFieldBot(CommonEnum.FIELDBOT_ORDER.eFieldBot1, fieldBotDB.m_fieldBot1, botPrefab, m_botSpawnPoint1, m_itemSpawnPoint1);
			}
			else
			{
				DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] 펫 프리팹을 로딩하지 힘음 ( Player_PetControl / SpawnFieldBot / mainBot1 )" );
			}
	   	}	

		//-------------------------------------------------------------------------
		// 펫 슬롯 2번째 펫 생성  
		string subBotTid = fieldBotDB.m_fieldBot2.m_dpBotTID;
	   	// The second slot is handled the same way as the first, independently, with its own spawn
	   	// and item points.
	   	if (!string.IsNullOrEmpty(subBotTid))
	   	{
			GameObject botPrefab = fieldBotDB.GetFieldBotPrefab(fieldBotDB.m_fieldBot2);

			if (botPrefab)
			{
		   	 	SpawnFieldBot(CommonEnum.FIELDBOT_ORDER.eFieldBot2, fieldBotDB.m_fieldBot2, botPrefab, m_botSpawnPoint2, m_itemSpawnPoint2);
			}
			else
			{
				DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] 펫 프리팹을 로딩하지 힘음 ( Player_PetControl / SpawnFieldBot / mainBot2 )" );
			}
	  	}	
	}	
}
