/*
 * Tracks at most one shield object, spawned from the "Item" spawn pool and parented under
 * m_spawnPointShield, together with the item action that made it and the impact-FX point the
 * shield prefab supplies. SpawnShieldItem replaces a shield from a different action and fills this
 * state. DespawnShieldItem reparents the shield to the pool, despawns it and clears the tracked
 * fields. SpawnImapctFX, AlarmShieldItem and FadeShieldItem work on the current shield and return
 * early when there is none; FadeShieldItem calls DespawnShieldItem by name once its fade ends.
 */
using UnityEngine;

//==============================================================================
public class Player_ShieldControl : MonoBehaviour
{
	public	Transform		m_spawnPointShield;							// 쉴드 스폰 위치 

	//-----------------------------------------------------------------------------
	private Transform 		m_currentShield;							// 현재 쉴드 아이템 
	/// <summary>
	/// Set only when the spawned shield carries an ActionHelper_ImpactFX component; while it stays
	/// null, SpawnImapctFX does nothing.
	/// </summary>
	private Transform		m_spawnPointShieldImapctFX;					// SpawnPoint 쉴드아이템 충격 FX 위치 

	//-----------------------------------------------------------------------------
	private	string			m_actionTID;								// 아이템 TID 
	/// <summary>
	/// Kept so SpawnImapctFX can read the impact FX prefab name after spawning.
	/// </summary>
	private ItemAction		m_itemAction;								// 아이템 ItemAction 

	//=============================================================================
	// 실드가 존재하는지 
	//=============================================================================
	public bool IsExistShiledItem()
	{
		// Uses Unity's overloaded comparison, so a Transform whose object was destroyed also reads
		// as no shield.
		return (m_currentShield != null);			
	}

    //============================================================================
    public void ClearAll()
    {

    }

    //==============================================================================
	// 쉴드 아이템을 스폰 
    //==============================================================================
    public void SpawnShieldItem (ItemAction itemAction)
    {
		// An action without a prefab name leaves any current shield in place.
		if (string.IsNullOrEmpty(itemAction.m_prefab))
			return;
		
		PathologicalGames.SpawnPool itemPool = PathologicalGames.PoolManager.Pools["Item"];
		if(itemPool == null)
		{
			return;
		}
		
		// 쉴드가 이미 있으면 다시 생성시키지 않는다. 
		if (m_currentShield && m_actionTID == itemAction.m_tid)
			return;

		// Reached only when there is no shield or its TID differs, so a shield from another action
		// is despawned before the new one replaces it.
		DespawnShieldItem();

		// 쉴드 아이템 스폰 
		m_currentShield 			= itemPool.Spawn(itemAction.m_prefab, m_spawnPointShield.position, Quaternion.identity);
		// If the pool returns no instance, the TID, action and FX point are not updated.
		if(m_currentShield)
		{
			Transform tr = m_currentShield.transform;
			tr.parent 				= m_spawnPointShield.transform;						// 인게임 플레이어 아래로 장착시키기. 
			tr.localPosition 		= Vector3.zero;										// 0,0,0으로 
			tr.localRotation 		= Quaternion.identity;								// 회전은 원래대로...	

			m_actionTID				= itemAction.m_tid;
			m_itemAction			= itemAction;

			ActionHelper_ImpactFX	actionHelper_ImpactFX = m_currentShield.gameObject.GetComponent<ActionHelper_ImpactFX>();
			if (actionHelper_ImpactFX)
			{
				// The impact point comes from the prefab's helper, so each shield prefab decides
				// where its hits show.
				m_spawnPointShieldImapctFX = actionHelper_ImpactFX.m_spawnPoint;
			}

			// A zero-time tween sets the colour to white at once, so a tint left on a reused
			// pooled instance by AlarmShieldItem is not carried over.
			iTween.ColorTo(m_currentShield.gameObject, Color.white, 0.0f);
		}
	}

    //==============================================================================
	// 쉴드 아이템을 Despawn한다. 
    //==============================================================================
    public void DespawnShieldItem()
    {
		// Also run as FadeShieldItem's completion callback; with nothing tracked it returns early,
		// so a repeat call changes nothing.
		if (m_currentShield == null)
			return;
		
		
		PathologicalGames.SpawnPool itemPool = PathologicalGames.PoolManager.Pools["Item"];
		if(itemPool == null)
		{
			return;
		}

		// Moves the shield back under the pool's transform first so it does not stay a child of
		// the player's spawn point after despawn.
		AttachToOriginalShieldPos();
		m_currentShield.localPosition = Vector3.zero;
		
		// Returns the instance to the pool, where a later Spawn can reuse it.
		itemPool.Despawn(m_currentShield);	

		// Clearing the TID lets a later SpawnShieldItem with the same TID spawn a shield again.
		m_currentShield	= null;	
		m_actionTID		= string.Empty;
		m_itemAction	= null;
		m_spawnPointShieldImapctFX	= null;
	}

    //==============================================================================
	// 원래 디폴트 SpawnPool 위치로 붙이기.  
	//==============================================================================
	void AttachToOriginalShieldPos()
	{
		// Reads m_currentShield without a null check; its only caller, DespawnShieldItem, has
		// already checked it.
		PathologicalGames.SpawnPool itemPool = PathologicalGames.PoolManager.Pools["Item"];
		if(itemPool == null)
		{
			return;
		}
								
		Transform tr = m_currentShield.transform;
		tr.parent 				= itemPool.transform;						// 인게임 플레이어 아래로 장착시키기. 
		tr.localPosition 		= Vector3.zero;								// 0,0,0으로 
		tr.localRotation 		= Quaternion.identity;						// 회전은 원래대로...		
	}
	
	//==============================================================================
	// 충격 FX 
	//==============================================================================
	public void SpawnImapctFX()
	{
		// Each of these guards returns quietly, so hits on a shield without impact FX show
		// nothing.
		if (m_itemAction == null)
			return;

		if (string.IsNullOrEmpty(m_itemAction.m_impactFX))
			return;
		
		if (m_spawnPointShieldImapctFX == null)
			return;
				
		PathologicalGames.SpawnPool itemPool = PathologicalGames.PoolManager.Pools["Item"];
		if(itemPool == null)
			return;			

		//-----------------------------------------------------------------------------
		// 충격 FX 스폰 
		Transform	fx = itemPool.Spawn(m_itemAction.m_impactFX, m_spawnPointShieldImapctFX.position, Quaternion.identity);

		// The pool despawns the effect by itself after 2 seconds, so it needs no tracking here.
		itemPool.Despawn(fx, 2.0f);	
	}
	
	//==============================================================================
	// 쉴드 집중시 색 변경 
	//==============================================================================
	public void AlarmShieldItem(float time)
	{
		if (m_currentShield == null)
			return;

		GameObject shieldGameObj = m_currentShield.gameObject;
		if(shieldGameObj == null)
		{
			return;
		}

		// 쉴드 깜박이기  
		iTween.ColorTo(shieldGameObj, iTween.Hash("r", 1.0f, "g", 0.0f, "b", 0.0f, "a", 0.0f, "time", time, "looptype", "pingpong" ));
	}

	//==============================================================================
	// 쉴드 종료   
	//==============================================================================
	public void FadeShieldItem()
	{
		if (m_currentShield == null)
			return;
	
		GameObject shieldGameObj = m_currentShield.gameObject;
		if(shieldGameObj == null)
		{
			return;
		}

		// Fades alpha to 0 over 0.2 s, then iTween sends "DespawnShieldItem" to this gameObject;
		// renaming that method breaks the callback.
		iTween.FadeTo(shieldGameObj, iTween.Hash("alpha", 0.0f, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "DespawnShieldItem"));
	}
	
	//==============================================================================
	public void ResetComboCountForShield()
	{
		// While LifeManager reports a time shield, the combo count is kept.
		if(LifeManager.Instance.HasTimeShield)
		{
			return;
		}

		ScoreManager.Instance.ResetComboCount();
	}
}
