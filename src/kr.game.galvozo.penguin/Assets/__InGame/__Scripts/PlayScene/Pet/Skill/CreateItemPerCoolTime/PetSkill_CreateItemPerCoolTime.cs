/*
 * A pet skill component that runs a cooldown and, when it expires, sends the pet to a destination
 * point and launches item prefabs from the "Item" pool. SetFieldBotOrder reads the field bot's
 * buff data to choose the cooldown and the item or items to spawn: a fixed PID, a random pick from
 * a probability pool, or an energy item chosen by gear energy type. Beginning_StartCoolTime or
 * StartCoolTime arm the timer through m_startT and m_tempCooTime. Update then advances it, pausing
 * while the stage is touched down or the character is not running, and calls DoExitCoolTime at
 * expiry. DoExitCoolTime starts coroutines that spawn the items after a delay and return the pet
 * to following its master.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static Asset_Common;
using PathologicalGames;

public class PetSkill_CreateItemPerCoolTime : MonoBehaviour
{
	// <<< [CooTime] - TestCode -----------------------
	public bool m_testCoolTime = false;
	// >>> ---------------------------------------------

	public float m_coolTime = 10f;
	/// <summary>
	/// Item PIDs that SetupBuff_CreateEnergyItem spawns for blue and red gear energy.
	/// </summary>
	private const int m_energyBlueItemPID = 2;
	private const int m_energyRedItemPID = 5;

	public PetSkillHelper_MoveInfo		 m_petMoveInfo;
	public PetSkillHelper_PetInfo		 m_petInfo;
	public PetSkillHelper_SpawnInfo		 m_petSpawnInfo;
	public PetFX						 m_petFx;
	
	private AudioSource m_audio;

	private Pet		 m_refPet = null;
	private Transform m_transformParent = null;
	
	/// <summary>
	/// -10 marks "no cooldown running": UpdateCoolTime returns at once while it holds this value,
	/// and both expiry and OnDisable put it back.
	/// </summary>
	private float m_startT = -10f;
	/// <summary>
	/// Length of the current countdown; shorter than m_coolTime when it is armed by
	/// Beginning_StartCoolTime.
	/// </summary>
	private float m_tempCooTime = 0f;

	/// <summary>
	/// While true, UpdateCoolTime pushes m_startT forward every frame, so the countdown is paused.
	/// </summary>
	private bool m_isHoldCoolTime = false;

	private const float m_bufferTime = 0.3f;
	
	/// <summary>
	/// Holds one entry per match in the item table pools, so a PID that appears more often is
	/// picked more often; the temp pool is scratch space for the second pick.
	/// </summary>
	private BetterList<int> m_probabilityPool		= new BetterList<int>(); 
	private BetterList<int> m_tempProbabilityPool	= new BetterList<int>(); 


	void OnDestroy()
	{
		m_refPet				= null;
		m_transformParent		= null;
		m_probabilityPool		= null;
		m_tempProbabilityPool	= null;
	}

	/// <summary>
	/// Caches the parent transform, its AudioSource and its Pet, so the component expects to sit on
	/// a child of the pet object.
	/// </summary>
	void Awake()
	{
		if (m_transformParent == null)
		{
			m_transformParent = transform.parent;

			m_audio = m_transformParent.audio;
			m_refPet = m_transformParent.gameObject.GetComponent<Pet>();
		}
	}

	void OnDisable()
	{
		// Outside the play scene the reset is skipped.
		if (GameState.IsPlayScene() == false)
		{
			return;
		}

		// Cancels the string-started coroutines and disarms the timer, so a re-enabled component
		// stays idle until a start call.
		StopAllCoroutines();

		m_petMoveInfo.m_isMoveToDest = false;
		m_startT = -10f;
		m_tempCooTime = 0;
		m_isHoldCoolTime = false;
	}

	void Update ()
	{
		// DoExitCoolTime sets this flag and yReturnFollowMaster clears it.
		if (m_petMoveInfo.m_isMoveToDest == true)
		{
			m_petMoveInfo.MoveToDestination(m_transformParent);
		}

		UpdateCoolTime();
	}

	/// <summary>
	/// Rebuilds m_probabilityPool from the bot's PIDs, skipping any PID with no item model or with
	/// spawnWeight 0. Each remaining PID is added once for every occurrence in the static or
	/// dynamic table pool that matches its probability type. For example, a PID listed three times
	/// in the dynamic pool gets three entries. The dynamic pool comes from the item table when the
	/// play DB has field gear, and from the play DB's sub pool otherwise.
	/// </summary>
	private void SetProbabilityPool()
	{
		m_probabilityPool.Clear();

		var num = m_petSpawnInfo.m_spawnItemPIDs.size;
		
		var staticProbability 	= AssetTable.Instance.m_ItemTable.StaticItemProbabilityPool;
		List<int> dynamicProbability	= null;
		
		var pl_db = DB_PlayScene.Instance.m_ItemProbPoolDB;
		
		if (pl_db.hasFieldGear == true)
		{
			dynamicProbability = AssetTable.Instance.m_ItemTable.DynamicItemProbabilityPool;
		}
		else
		{
			dynamicProbability = pl_db.SubDynamicItemProbPool;
		}
		
		ItemModel pool_item = null;

		for (int i = 0; i < num; ++i)
		{
			var pid = m_petSpawnInfo.m_spawnItemPIDs[i];

			pool_item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(pid);

			if (pool_item == null)
			{
				continue;
			}

			if (pool_item.spawnWeight == 0)
			{
				continue;
			}

			if (pool_item.m_probabilityType == ItemProbabilityTable.eDynamicProbability)
			{
				var tempCount = dynamicProbability.Count;
				for (int j = 0; j < tempCount; ++j)
				{
					if (dynamicProbability[j] == pid)
					{
						m_probabilityPool.Add(pid);
					}
				}
			}
			
			if (pool_item.m_probabilityType == ItemProbabilityTable.eStaticProbability)
			{
				var tempCount = staticProbability.Count;
				for (int j = 0; j < tempCount; ++j)
				{
					if (staticProbability[j] == pid)
					{
						m_probabilityPool.Add(pid);
					}
				}
			}
		}
		
		if (m_probabilityPool.size > 0)
		{
			CommonUtility.ShuffleBetterList(m_probabilityPool);
		}
	}
	
	/// <summary>
	/// Returns false on an empty pool and leaves the spawn info unchanged. Otherwise it rolls one
	/// or two items and writes them into m_petSpawnInfo, which ySpawnItemsByRandom reads.
	/// </summary>
	private bool DecideDynamicItemByRandom()
	{
		var poolCount = m_probabilityPool.size;
		
		if (poolCount == 0)
		{
			return 	false;
		}
		
		var spawnCount = 1;
		
		if (m_petSpawnInfo.m_inchantValue > 0)
		{
			var determineValue = Random.Range(0, 10);
			// Integer division: an m_inchantValue of 30 gives 3, so a roll of 0–9 below 3 means a
			// 30% chance of two items. Values under 10 never double, and values of 100 or more
			// always double.
			if (determineValue < m_petSpawnInfo.m_inchantValue / 10)	// ==> 0.%
			{
				spawnCount = 2;
			}
			else
			{
				spawnCount = 1;
			}
		}
		
		m_petSpawnInfo.m_spawnItemCount = spawnCount;
		
		switch(spawnCount)
		{
		case 1:
			var rand = Random.Range(0, poolCount);
			var pid = m_probabilityPool[rand];
			var item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(pid);
			
			if (item != null)
			{
				m_petSpawnInfo.m_itemPrefabName 		= item.prefab;
				m_petSpawnInfo.m_spawnItemPID			= item.pid;
				m_petSpawnInfo.m_spawnItemTID			= item.tid;
			}
			break;
			
		case 2:
			rand = Random.Range(0, poolCount);
			pid = m_probabilityPool[rand];
			
			// The second pick excludes every copy of the first PID. If the pool holds only that
			// PID, pid2 falls back to it.
			m_tempProbabilityPool.Clear();
			for (int i = 0; i < poolCount; ++i)
			{
				var bufferedPID = m_probabilityPool[i];
				
				if (pid == bufferedPID)
				{
					continue;
				}
				
				m_tempProbabilityPool.Add(bufferedPID);
			}
			
			if (m_tempProbabilityPool.size > 0)
			{
				CommonUtility.ShuffleBetterList(m_tempProbabilityPool);
			}
			
			rand = Random.Range(0, m_tempProbabilityPool.size);
			var pid2 = (m_tempProbabilityPool.size > 0) ? m_tempProbabilityPool[rand] : pid;
			
			// The first item goes into the normal spawn fields and the second into the ByInchant
			// fields.
			var item2 = AssetTable.Instance.m_ItemTable.GetItemModelForPID(pid);
			
			if (item2 != null)
			{
				m_petSpawnInfo.m_itemPrefabName = item2.prefab;
				
				m_petSpawnInfo.m_spawnItemPID 	= item2.pid;
				m_petSpawnInfo.m_spawnItemTID 	= item2.tid;
			}
			
			var incItem2 = AssetTable.Instance.m_ItemTable.GetItemModelForPID(pid2);
			
			if (incItem2 != null)
			{
				m_petSpawnInfo.m_itemPrefabNameByInchant = incItem2.prefab;
				
				m_petSpawnInfo.m_spawnItemPIDbyInchant 	 = incItem2.pid;
				m_petSpawnInfo.m_spawnItemTIDbyInchant 	 = incItem2.tid;
			}
			break;
		}
		
		return true;
	}
	
	public void SetFieldBotOrder(CommonEnum.FIELDBOT_ORDER order)
	{
		// If the bot is missing, this logs and returns before storing the order. If the buff data
		// is null, it returns before the FX calls. Buff types not handled below leave the cooldown
		// and spawn settings unchanged.
		FieldBot field_bot = PlayerDataBase.Instance.m_fieldBotDB.GetFieldBot(order);
		
		if (field_bot == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] 显炭脂 в萄爾 薑爾蒂 陛螳螢 熱 橈擠 (PetSkill_CreateItemPerCoolTime / SetFieldBotOrder)");
			return;
		}
		
		m_petInfo.m_fieldBotOrder = order;
		
		if (field_bot.m_dpBotBuffData == null)
		{
			return;
		}
		
		switch (field_bot.m_dpBotBuffData.m_type)
		{
		case BuffType.eCreateItem:
			SetupBuff_CreateItem(field_bot);
			break;
			
		case BuffType.eCreateEnergyItem:
			SetupBuff_CreateEnergyItem(field_bot);
			break;

		default:
			break;
		}
		
		// The FX is created now but stays hidden until CreateItem plays it.
		m_petFx.SpawnFX();
		m_petFx.ShowFX(false);
	}
	
	/// <summary>
	/// The bot cooldown is reduced by buff data. An m_itemPID of -1 means "pick among m_itemPIDs".
	/// Any other value fixes one item and nulls the PID list, which sends SpawnItems down the plain
	/// ySpawnItems path.
	/// </summary>
	private void SetupBuff_CreateItem(FieldBot fieldBot)
	{
		m_coolTime = fieldBot.GetCoolTime();
		m_coolTime = GameDataBase.Instance.m_buffData.SubtractBotCooltime(m_coolTime);

		m_petSpawnInfo.m_isRandomAll = false;
		m_petSpawnInfo.m_spawnItemCount = fieldBot.m_dpBotBuffData.m_itemCount;
		
		var itemID = fieldBot.m_dpBotBuffData.m_itemPID;
		
		if (itemID == -1)
		{
			if (fieldBot.m_dpBotBuffData.m_itemPIDs != null)
			{
				int count = m_petSpawnInfo.m_spawnItemCount;
				
				if (fieldBot.m_dpBotBuffData.m_inchantTID_itemCount > 0)
				{
					var inchantValue = (int)SkillManager.GetInstance().GetValue(fieldBot.m_dpBotBuffData.m_inchantTID_itemCount);
					
					// m_inchantValue is overwritten only with a positive value, so otherwise the
					// earlier value stays.
					if (inchantValue > 0)
					{
						m_petSpawnInfo.m_inchantValue = inchantValue;	
					}
				}
				
				m_petSpawnInfo.m_spawnItemPIDs 	= fieldBot.m_dpBotBuffData.m_itemPIDs;
				SetProbabilityPool();
				
				// When the pool is empty this is false, and SpawnItems then picks uniformly from
				// m_spawnItemPIDs instead.
				m_petSpawnInfo.m_isRandom  		= DecideDynamicItemByRandom();
			}
			else
			{
				m_petSpawnInfo.m_spawnItemPIDs	= null;
			}
		}
		else
		{
			m_petSpawnInfo.m_spawnItemPIDs	= null;
			
			var item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(itemID);
			
			if (item != null)
			{
				m_petSpawnInfo.m_itemPrefabName = item.prefab;
				
				m_petSpawnInfo.m_spawnItemPID 	= item.pid;
				m_petSpawnInfo.m_spawnItemTID 	= item.tid;
			}
		}
	}
	
	private void SetupBuff_CreateEnergyItem(FieldBot fieldBot)
	{
		var fieldGear = PlayerDataBase.Instance.m_fieldGearDB.m_fieldGear;
		
		// Without gear, or with an empty gear TID, nothing changes, including the cooldown.
		if (fieldGear == null || string.IsNullOrEmpty(fieldGear.m_dpGearTID) == true)
		{
			return;
		}
		
		m_coolTime = fieldBot.GetCoolTime();
		m_coolTime = GameDataBase.Instance.m_buffData.SubtractBotCooltime(m_coolTime);

		m_petSpawnInfo.m_spawnItemCount = fieldBot.m_dpBotBuffData.m_itemCount;
		
		int spawnItemPID 		= -1;
		EnergyType energyType 	= fieldGear.m_dpGearData.m_energyType;
		
		switch(energyType)
		{
		case EnergyType.eBlue:
			spawnItemPID = m_energyBlueItemPID;
			break;
			
		case EnergyType.eRed:
			spawnItemPID = m_energyRedItemPID;
			break;
			
		default:
			// Other energy types return after the cooldown and count are already set, keeping the
			// earlier item PID and prefab.
			return;
		}
		
		m_petSpawnInfo.m_spawnItemPID 	= spawnItemPID;
		m_petSpawnInfo.m_spawnItemPIDs	= null;
		
		var item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(spawnItemPID);
		
		if (item != null)
		{
			m_petSpawnInfo.m_itemPrefabName	= item.prefab;
		}
	}

	public void LinkMoveDestPoint(Transform link)
	{
		m_petMoveInfo.m_moveDestPoint = link;
	}

	public void Beginning_StartCoolTime()
	{
		// The first cycle begins partly charged. With m_coolTime 10, bot 1 starts at 6 and waits 4
		// seconds, and bot 2 starts at 5 and waits 5. Any other order arms nothing.
		float beginCoolTime = 0;

		if (m_refPet.m_fieldBotOrder == CommonEnum.FIELDBOT_ORDER.eFieldBot1)
		{
			beginCoolTime = m_coolTime * 0.6f;
		}
		else if (m_refPet.m_fieldBotOrder == CommonEnum.FIELDBOT_ORDER.eFieldBot2)
		{
			beginCoolTime = m_coolTime * 0.5f;
		}
		else
		{
			return;
		}

		m_refPet.StartChargingCoolTimeBar_Beginning( m_coolTime, beginCoolTime );
		m_tempCooTime = m_coolTime - beginCoolTime;
		m_startT = Time.time;
	}

	public void StartCoolTime()
	{
		// The coroutine is started by name, so StopAllCoroutines in OnDisable can cancel it; it
		// arms the full cooldown after m_bufferTime.
		StartCoroutine("yStartCoolTime");
	}

	private IEnumerator yStartCoolTime()
	{
		yield return new WaitForSeconds(m_bufferTime);
		
		m_tempCooTime = m_coolTime;
		m_refPet.StartChargingCoolTimeBar(m_tempCooTime, true);
		m_startT = Time.time;
	}
	
	private void UpdateCoolTime()
	{
		if (m_startT == -10f)
		{
			return;
		}
		
		// Adding the frame time to m_startT moves expiry back by the same amount, so time spent on
		// hold is not counted.
		if (m_isHoldCoolTime == true)
		{
			m_startT += Time.deltaTime;
			CheckHoldCoolTime();
		}
		else
		{
			if (m_startT + m_tempCooTime <= Time.time)
			{
				// The sentinel is reset before DoExitCoolTime so it fires once per arming; the
				// next cycle needs another start call.
				m_startT = -10f;
				DoExitCoolTime();
			}
			else
			{
				CheckHoldCoolTime();
			}
		}
	}
	
	private void CheckHoldCoolTime()
	{
		// A stage touch-down holds the timer. If the character DB is null or has no controller,
		// the hold state is left as it was.
		var stage_db = PlayerDataBase.Instance.m_fieldStageDB;
		if (stage_db != null)
		{
			if (stage_db.IsTouchDown == true)
			{
				m_isHoldCoolTime = true;
				m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
				return;
			}
		}

		var char_db = PlayerDataBase.Instance.m_fieldCharDB;

		if (char_db != null)
		{
			FieldCharInstance chr_instance = char_db.m_fieldChar.m_components;
			
			if (chr_instance.m_myController == null)
			{
				return;
			}
			
			var isMoving = chr_instance.m_myController.IsMoving();
			if (isMoving == false)
			{
				m_isHoldCoolTime = true;
				m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
				return;
			}
			
			var isAutoRun = chr_instance.m_myController.isAutoRun;
			var isPostRun = chr_instance.m_myAnimControl.PostRunning;
			var isDoPostDeath = chr_instance.m_myAnimControl.m_isOnceDoPostDeath;
			
			// A moving character runs the timer only while auto-running, or while post-running
			// after its post-death step; otherwise the timer is held.
			if ((isAutoRun == true) || 
				((isPostRun == true) && (isDoPostDeath == true) && (isMoving == true)))
			{
				m_isHoldCoolTime = false;
			}
			else
			{
				m_isHoldCoolTime = true;
			}
			
			m_refPet.HoldChargingCoolTimeBar(m_isHoldCoolTime);
		}
	}
	
	private void DoExitCoolTime()
	{
		// Stops following, sets the pet moving to the destination, and runs item creation and the
		// return timer side by side.
		m_refPet.EndChargingCoolTimeBar(m_tempCooTime, false, true);
		
		StopFollowMaster(true);

		m_petMoveInfo.m_isMoveToDest = true;

		StartCoroutine("CreateItem");
		StartCoroutine("yReturnFollowMaster");
	}

	private IEnumerator yReturnFollowMaster()
	{
		yield return new WaitForSeconds( m_petMoveInfo.returnFollowDelayTime );

		m_petMoveInfo.m_isMoveToDest = false;

		StopFollowMaster(false);
	}

	private void StopFollowMaster(bool stopFollow)
	{
		// Looks the Pet up again if the cached reference was lost.
		if (m_refPet == null)
		{
			m_refPet = m_transformParent.gameObject.GetComponent<Pet>();
		}
		
		if (m_refPet)
		{
			m_refPet.StopFollowMaster(stopFollow);
		}
	}

	private IEnumerator CreateItem()
	{
		yield return new WaitForSeconds(m_petSpawnInfo.m_createItemDelayTime);
		
		SpawnItems();

		m_petFx.PlayFX();
		
		// Sound plays only if Awake found an AudioSource on the parent.
		if (m_audio != null)
		{
			m_petFx.PlaySound(m_audio);
		}
	}

	/// <summary>
	/// There are three paths. With no PID list, the stored fixed item is spawned. With random set,
	/// the items are re-rolled on every spawn and the random spawner is used. With a list but no
	/// random, one PID is chosen (uniformly when there are several) and spawned m_spawnItemCount
	/// times.
	/// </summary>
	private void SpawnItems()
	{
		if (m_petSpawnInfo.m_spawnItemPIDs != null)
		{
			if (m_petSpawnInfo.m_isRandom == true)
			{
				DecideDynamicItemByRandom();
				StartCoroutine("ySpawnItemsByRandom");
			}
			else
			{
				int count = m_petSpawnInfo.m_spawnItemPIDs.size;
				
				if (count > 0)
				{
					int spawnItemPID = -1;
					
					if (count == 1)
					{
						spawnItemPID = m_petSpawnInfo.m_spawnItemPIDs[0];
						
						var item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(spawnItemPID);
						
						if (item != null)
						{
							m_petSpawnInfo.m_itemPrefabName = item.prefab;
							
							m_petSpawnInfo.m_spawnItemPID 	= item.pid;
							m_petSpawnInfo.m_spawnItemTID 	= item.tid;
						}
					}
					else
					{
						var i = Random.Range(0, count);
						spawnItemPID = m_petSpawnInfo.m_spawnItemPIDs[i];
						
						var item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(spawnItemPID);
						
						if (item != null)
						{
							m_petSpawnInfo.m_itemPrefabName = item.prefab;
							
							m_petSpawnInfo.m_spawnItemPID 	= item.pid;
							m_petSpawnInfo.m_spawnItemTID 	= item.tid;
						}
					}
				}
				
				StartCoroutine("ySpawnItems");
			}
		}
		else
		{
			StartCoroutine("ySpawnItems");
		}
	}
	
	private IEnumerator ySpawnItems()
	{
		// addForce adds the character's run speed delta to the launch; if there is no controller,
		// the coroutine spawns nothing.
		float addForce = 0f;
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (fieldCharDB != null)
		{
			if (fieldCharDB.m_fieldChar.m_components.m_myController == null)
			{
				yield break;
			}
			addForce = fieldCharDB.m_fieldChar.m_components.m_myController.GetDeltaRunSpeed() ;
		}
		
		int i = 0;

		while (i < m_petSpawnInfo.m_spawnItemCount)
		{
			Spawn(m_petSpawnInfo.m_spawnItemTID, m_petSpawnInfo.m_spawnItemPID, m_petSpawnInfo.m_itemPrefabName, addForce);  //Add2.15
			// The wait is m_spawnDelayTime multiplied by the frame time, so the gap scales with
			// frame duration.
			yield return new WaitForSeconds( m_petSpawnInfo.m_spawnDelayTime * Time.deltaTime );

			++i;
		}
	}
	
	private IEnumerator ySpawnItemsByRandom()
	{
		float addForce = 0f;
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (fieldCharDB != null)
		{
			if (fieldCharDB.m_fieldChar.m_components.m_myController == null)
			{
				yield break;
			}
			addForce = fieldCharDB.m_fieldChar.m_components.m_myController.GetDeltaRunSpeed() ;
		}

		
		// A PID of -1 is skipped.
		if (m_petSpawnInfo.m_spawnItemPID != -1)
		{
			Spawn(m_petSpawnInfo.m_spawnItemTID, m_petSpawnInfo.m_spawnItemPID, m_petSpawnInfo.m_itemPrefabName, addForce); //Add2.15
		}
		
		// The extra item is spawned only when two were rolled, and it gets five times the
		// run-speed force.
		if (m_petSpawnInfo.m_inchantValue > 0 && m_petSpawnInfo.m_spawnItemCount == 2)
		{
			yield return new WaitForSeconds( 0.1f * Time.deltaTime );
			Spawn(m_petSpawnInfo.m_spawnItemTIDbyInchant, m_petSpawnInfo.m_spawnItemPIDbyInchant, m_petSpawnInfo.m_itemPrefabNameByInchant, addForce*5.0f); //Add2.15
		}
	}

	private void Spawn(string tid, int pid, string prefabName, float addForce)//Add2.15
	{
		// Spawns at the item spawn point and sets the item up as bot-sourced. Static-physics items
		// get brief gravity, and every item despawns after 10 seconds.
		SpawnPool itemPool = PoolManager.Pools["Item"];

		Transform spawnObj = itemPool.Spawn(prefabName, m_petSpawnInfo != null ? m_petSpawnInfo.m_itemSpawnPoint.position : m_petMoveInfo.m_moveDestPoint.position, Quaternion.identity);

		if (spawnObj)
		{
			ItemHelper itemHelper = spawnObj.GetComponent<ItemHelper>();

			if (itemHelper)
			{
				itemHelper.Reused(tid, ObjectType.eBot, pid);

				if (itemHelper.m_itemPhyType == ItemPhysicType.eStatic)
				{
					itemHelper.ActiveGravityForMoment();
				}

				itemHelper.SetDespawnTime( 10f );
			}

			float force = 0f;

			// With a minimum and maximum power of 3 and an addForce of 2, the item launches at
			// speed 5 along the destination point's forward.
			if (m_petSpawnInfo.m_spawnMinPower == m_petSpawnInfo.m_spawnMaxPower)
			{
				force = m_petSpawnInfo.m_spawnMaxPower;
			}
			else
			{
				force = Random.Range( m_petSpawnInfo.m_spawnMinPower, m_petSpawnInfo.m_spawnMaxPower );
			}

			spawnObj.rigidbody.velocity = m_petMoveInfo.m_moveDestPoint.forward * (force + addForce); //Add2.15
		}
	}
}
