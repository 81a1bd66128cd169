/*
 * Handles a pass-through obstacle. On hero entry it claims the shared TriggerPriority, drops held
 * gear and asks LifeManager whether the stored life count allows passing. A pass starts a pass
 * jump toward warpPoint and switches off the listed colliders, some of them only for
 * enableWaitTime; a failure plays the death animation. The collider then disables itself, and
 * OnDisable re-enables it so that a deactivated and reactivated object fires again.
 */
using UnityEngine;
using System.Collections;

public class Trigger_PassJumpEvent : MonoBehaviour 
{
	public TriggerPriority		triggerPriority;
	public TriggerPriority.PriorityTrigger priorityThanMe;
	public float jumpHeight;
	public Transform warpPoint;

	public Transform[] postDisableBoxCollider;
	public Transform[] postEnableListByCoroutine;

	public float verticalSpeedRatio = 0.8f;
	public float verticalSpeedReturnTime = 0.5f;
	public float jumpInAirVelocity = -180.0f;
	public float jumpPassInitalVelocity = 6.0f;
	public bool postRunning = true;
	public float enableWaitTime = 0.5f;

	int storeLifeCount;

	void Start() 
	{
		// Without warpPoint, Start returns before reading the life count, so storeLifeCount stays
		// 0.
		if( warpPoint == null )
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[����] Trigger_PassJumpEvent : warpPoint == null", null);
			return;
		}

		storeLifeCount = LifeManager.Instance.life_triggerPassArea;
	}

	void OnDisable()
    {
		collider.enabled = true;
	}

	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		if ( triggerPriority )
		{
			// A priority already set by another trigger makes this entry a no-op; the ePassArea
			// claim is not cleared here.
			if( triggerPriority.Priority != TriggerPriority.PriorityTrigger.eNone )
			{
				return;
			}

			triggerPriority.Priority	= TriggerPriority.PriorityTrigger.ePassArea;
		}


		PlayerDataBase_FieldChar fieldCharacterDB = PlayerDataBase.Instance.m_fieldCharDB;
		if (fieldCharacterDB == null) return;

		FieldCharInstance	fci	= fieldCharacterDB.m_fieldChar.m_components;

		fci.m_myBasicControl.Gear_ReleaseGearForCrash();

		bool check = CheckLife();
		if (check)
		{
			DoLifeOn(fci.m_myAnimControl);
			PostWork_TriggerEnter();
		} 
		else
		{
			DoLifeOff(fci.m_myAnimControl);
		}

		collider.enabled = false;
	}

	bool CheckLife()
	{
		// Logs a crash distance of 0 before every life check, whatever the outcome.
		DB_PlayScene.Instance.PlayLogInt( (int)DB_PlayLog.TypeInt.eLog_Obstacle_CrashDistance, 0 );

		return LifeManager.Instance.CheckLife( storeLifeCount, Asset_Common.ObjectType.eObstacle );
	}

	void DoLifeOff( Player_AnimationControl myAnimControl )
	{
		myAnimControl.DoDeathAnim2( false, false );
	}

	void DoLifeOn( Player_AnimationControl myAnimControl )
	{
		myAnimControl.DoPassJump( this, warpPoint.position );
	}

	void PostWork_TriggerEnter()
	{
		PostDisableBoxCollider();
		StartCoroutine_PostEnableOnOffBoxColliderList();
	}

	void PostDisableBoxCollider()
	{
		for( int startCount = postDisableBoxCollider.Length, i = 0; i < startCount; i++ )
		{
			postDisableBoxCollider[ i ].collider.enabled = false;
		}
	}

	void StartCoroutine_PostEnableOnOffBoxColliderList()
	{
		if( postEnableListByCoroutine.Length == 0 )
			return;

		StartCoroutine( PostEnableOnOffBoxColliderListByCoroutine() );
	}

	/// <summary>
	/// Disables every listed collider at once and re-enables them after enableWaitTime scaled
	/// seconds; an empty list never starts this coroutine.
	/// </summary>
	IEnumerator PostEnableOnOffBoxColliderListByCoroutine()
	{
		int		countCollider	= postEnableListByCoroutine.Length;
		
		for( int i = 0; i < countCollider; i++ )
		{
			postEnableListByCoroutine[ i ].collider.enabled = false;
		}

		yield return new WaitForSeconds( enableWaitTime );

		for(  int i = 0; i < countCollider; i++ )
		{
			postEnableListByCoroutine[ i ].collider.enabled	= true;
		}
	}
}
