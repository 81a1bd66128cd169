/*
 * Replaces items touched by an expanding sphere trigger with the red or blue energy item that
 * matches the current field gear. Update grows the radius, and OnTriggerEnter checks the item and
 * gear, plays a pooled change effect, then spawns the replacement from the "Item" pool at the old
 * item's position and despawns the original.
 */
using UnityEngine;
using PathologicalGames;

public class Trigger_ChangeEnerygItem : MonoBehaviour
{
	/// <summary>
	/// Item-table PIDs for the red and blue energy items; ChangeItem also compares against them to
	/// choose the sprite name passed to Reused.
	/// </summary>
	private const int m_redPID	 = 1000;
	private const int m_bluePID  = 1001;
	
	public SphereCollider m_trigger = null;
	public string m_PrefabName = null;
	
	public float m_maxChangeRange = 8f;

	void Update ()
	{
		if (m_trigger == null)
		{
			return;
		}

		if (m_trigger.enabled == true)
		{
			if (m_trigger.radius < m_maxChangeRange)
			{
				// At 10 units per second, reaching the default 8 takes about 0.8 seconds; at 60
				// fps each frame adds roughly 0.167.
				m_trigger.radius += Time.deltaTime * 10f;
			}
			else
			{
				m_trigger.radius = m_maxChangeRange;
			}
		}
		else
		{
			m_trigger.radius = 0f;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		ChangeItem(other);
	}

	private void ChangeItem(Collider other)
	{
		ItemHelper itemHelper = other.gameObject.GetComponent<ItemHelper>();
		
		if (itemHelper == null)
		{
			return;
		}
		
		PlayerDatabase_FieldGear gearDB = PlayerDataBase.Instance.m_fieldGearDB;
		
		if (gearDB == null)
		{
			return;
		}
		
		FieldGear gear = gearDB.m_fieldGear;
		
		if (gear == null)
		{
			return;
		}

		if (gear.IsFieldGear() == false)
		{
			return;
		}
		
		// The effect plays before the energy type is checked, so it also appears when the gear is
		// neither blue nor red and nothing is replaced.
		SpawnChangeFX(itemHelper.m_transform);
		
		var energyType = gear.GetEnergyType();
		
		int destPID = -1;

		if (energyType == Asset_Common.EnergyType.eBlue)
		{
			destPID = m_bluePID;
		}
		else if (energyType == Asset_Common.EnergyType.eRed)
		{
			destPID = m_redPID;
		}
		else
		{
			return;
		}

		ChangeItem(itemHelper.m_pid, destPID, itemHelper);
	}

	/// <summary>
	/// Returns false and leaves the source untouched when it already has the target PID or the
	/// pool, model or prefab is missing; once a spawn is attempted, the source is despawned and
	/// true is returned even if the spawn produced nothing.
	/// </summary>
	public bool ChangeItem(int fromPID, int toPID, ItemHelper fromItemHelper)
	{
		if (fromPID == toPID)
		{
			return false;
		}

		SpawnPool itemPool = PoolManager.Pools["Item"];
		
		if (itemPool == null)
		{
			return false;
		}

		ItemModel item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(toPID);
		
		if (item == null)
		{
			return false;
		}

		if (string.IsNullOrEmpty(item.prefab) == true)
		{
			return false;
		}
		
		ItemHelper spawanItemHelper = null;
		
		Transform spawnObj = itemPool.Spawn(item.prefab, fromItemHelper.m_transform.position, Quaternion.identity);
		
		if (spawnObj)
		{
			spawanItemHelper = spawnObj.GetComponent<ItemHelper>();

			if (spawanItemHelper)
			{
				if (toPID == m_redPID)
				{
					spawanItemHelper.Reused("itm_redBall", Asset_Common.ObjectType.eNone, -1);
				}
				if (toPID == m_bluePID)
				{
					spawanItemHelper.Reused("itm_blueBall", Asset_Common.ObjectType.eNone, -1);
				}
			}
			else
			{
				DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] ItemHelper 컴포넌트가 없습니다!");
			}
		}

		itemPool.Despawn(fromItemHelper.m_transform);

		return true;
	}
	
	private void SpawnChangeFX(Transform spawnPoint)
	{		
		SpawnPool itemPool = PoolManager.Pools["FX"];
		
		if (itemPool == null)
		{
			return;
		}
		
		Transform spawnObj = itemPool.Spawn(m_PrefabName, spawnPoint.position, Quaternion.identity);
		
		if (spawnObj)
		{
			PackedSprite spanwnObjSprite = spawnObj.GetComponent<PackedSprite>();
			if (spanwnObjSprite)
			{
				spanwnObjSprite.Hide(false);
				spanwnObjSprite.DoAnim(0);
			}
			
			FxHelper fxHelper = spawnObj.GetComponent<FxHelper>();
			
			if (fxHelper)
			{
				// The effect returns to the "FX" pool after the FxHelper delay, or after 1 second
				// when there is no FxHelper.
				itemPool.Despawn(spawnObj, fxHelper.despawnDelayTime);
			}
			else
			{
				itemPool.Despawn(spawnObj, 1);
			}
		}
	}
}
