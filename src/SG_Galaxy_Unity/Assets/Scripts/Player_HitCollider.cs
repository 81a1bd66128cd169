/*
 * Handles the player's contacts while the player moves. A CharacterController hit against a
 * trampled-tagged object either stomps it, when the player is moving down, or triggers the enemy's
 * side-collision effect. A trigger contact with an item collects that item. The sibling controls
 * are looked up once in Awake, and a missing one only produces a warning.
 */
using UnityEngine;

public class Player_HitCollider : MonoBehaviour
{
	CharacterController	m_charController;

	Player_BasicControl		m_myBasicControl;
	Player_AnimationControl	m_myAnimControl;
	
    //==============================================================================
    // 인게임 캐릭터 충돌체크 
    //==============================================================================
    void Awake()
    {	
	   	//-------------------------------------------------------------------------
	    // 메인 캐릭터 컨트롤러 
		m_charController = gameObject.GetComponent<CharacterController>();
		// A missing component is only logged here. Later handlers use these references without
		// checking them again.
		if (m_charController == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_HitCollider : m_charController = null");
		}
		
	   	//-------------------------------------------------------------------------
	    // 캐릭터 기본 제어 
		m_myBasicControl = gameObject.GetComponent<Player_BasicControl>();
		if (m_myBasicControl == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_HitCollider : m_myBasicControl = null");
		}
		
	   	//-------------------------------------------------------------------------
	    // 메인 캐릭터 애니매이션 제어 
		m_myAnimControl = gameObject.GetComponent<Player_AnimationControl>();
		if (m_myAnimControl == null)  
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Player_HitCollider : m_myAnimControl = null");
		}
    }

    //==============================================================================
    // 유저 캐릭터 부딪침 
    //==============================================================================
	void OnControllerColliderHit(ControllerColliderHit hit) 
	{
		// Once the crash-death state is set, every further controller hit is ignored.
		if (m_myAnimControl.DeathAfterCrash)
			return;

		//-------------------------------------
		// 밟기 
		if (hit.gameObject.CompareTag("YE_TRAMPLED"))
		{
			// Stomps and side hits are both skipped while the player has no control or is falling
			// after an in-air crash.
			if (!m_myBasicControl.myController.canControl)
				return;

			if (m_myBasicControl.isFallingCrashedAir)
			   	return;

			// moveDirection is the controller's motion at contact. For example, landing on the
			// object from above gives y = -0.5, which counts as a stomp, while a mostly sideways
			// contact at y = 0 goes to the side-hit branch.
			if (hit.moveDirection.y < -0.1f)
			{
				// Hit receives whether the player is currently jumping, so the helper can tell a
				// jump landing from a walk-on contact.
				ZombieTrampledHelper zombieTrampledHelper = hit.gameObject.GetComponent<ZombieTrampledHelper>();
				if ( zombieTrampledHelper )
					zombieTrampledHelper.Hit(m_myBasicControl.myController.IsJumping());
			}
			else // 옆에서 부딪칠 때 몬스터 이펙트 효과
			{
				// The collision trigger is searched under the hit object's parent, so a
				// trampled-tagged collider must have a parent transform.
				Trigger_EnemyCollision trigger_EnemyCollision = hit.gameObject.transform.parent.gameObject.GetComponentInChildren<Trigger_EnemyCollision>();
				if ( trigger_EnemyCollision )
					trigger_EnemyCollision.HitEnemy();
			}
		}
	}

	//==============================================================================
	void OnTriggerEnter(Collider other)
	{	
		// 아이템 부딪치기
		TriggerCollectItem(other);	
	}
	
    //==============================================================================
	void TriggerCollectItem(Collider other)
	{
		// Only colliders that carry an ItemCollect component are handled. Other triggers pass
		// through with no effect.
		ItemCollect itemCollector = other.gameObject.GetComponent<ItemCollect>();
		if (itemCollector)
		{
			// The energy-ball ID is synced to the current gear before Collect runs, so collection
			// uses the gear's ball type.
			itemCollector.SetSyncEnergyBallIDWithCurrentGear(m_myBasicControl.myGearControl.GetCurrentGearEnergyBallType());
			itemCollector.Collect();
			// The item's visual hit reaction runs after collection.
			itemCollector.itemHelper.CollisionHit();
		}
	}
}
