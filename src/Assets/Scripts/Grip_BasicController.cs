/*
 * Turns the player's jump into a catch jump when they hold jump inside a grip area. OnTriggerStay
 * checks, in order, the tag, that no grip has fired yet and that the Trigger_CatchJumpEvent child
 * is sending. DoGripEvent then checks the jump input, that a jump is in progress and the swing
 * speed ratio, and either jumps at once or after a delay. isRealActive blocks a repeat until
 * OnTriggerExit resets it. Half a second after the grip, a coroutine clears the sliding area flag
 * and resets the jump type.
 */
using UnityEngine;
using System.Collections;

public class Grip_BasicController : MonoBehaviour
{
	//--------------------------------
	public float distX = -1.2f;
	public float distY = -1.5f;
	public float runSpeedChangeRatio = 0.4f;
	public float runSpeedChangeReturnTime = 0.3f;
		
	public float catchJumpReserveInterval = 0.5f;
	/// <summary>
	/// Set when a grip fires and cleared on trigger exit, so each pass through the area fires at
	/// most once.
	/// </summary>
	[System.NonSerialized] public bool      isRealActive = false; 
	//--------------------------------
	
	public float jumpHeight;
	public float delayTime_CatchJump;
	public Transform gripTrigger;
        
	private Trigger_CatchJumpEvent m_triggerCatchJumpEvent;
	//-----------------------------
	//------------DESTROY------------
	void OnDestroy()
	{
		gripTrigger = null;
		m_triggerCatchJumpEvent = null;
	}
	
	void Start()
	{
		if(gripTrigger == null)
		{
			Debug.LogWarning("[경고] GripTrigger 객체 참조가 유효하지 않습니다");
		}

		// Searches gripTrigger and its children; a missing component only logs a warning here.
		m_triggerCatchJumpEvent = gripTrigger.gameObject.GetComponentInChildren<Trigger_CatchJumpEvent>();
		if(m_triggerCatchJumpEvent == null)
		{
			Debug.LogWarning("[경고] Player_BasicControl : triggerCatchJumpEvent = null");
		}
		
        isRealActive = false;
        // Zero means there is no pending delay, because Time.time is already past it.
        delayTime_CatchJump = 0f;
	}
    
    /// <summary>
    /// Runs on every physics step while the colliders overlap, so the early returns keep the grip
    /// from firing again.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
		if(!other.CompareTag("YE_HERO_GRIP"))
		{
			return;
		}

		if(isRealActive)
		{
			return;
		}
		
		if(!m_triggerCatchJumpEvent.isActiveSending)
		{
			return;
		}
		
		DoGripEvent();
	}
	
	void OnTriggerExit(Collider other)
	{
		if(!other.CompareTag("YE_HERO_GRIP"))
		{
			return;
		}

		// If no grip fired during the pass, the area flag is cleared here; otherwise the 0.5 s
		// coroutine clears it.
		if(!isRealActive)
		{
			DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent = false;
		}

		isRealActive = false;
		m_triggerCatchJumpEvent.isActiveSending = false;
		delayTime_CatchJump = 0f;
	}
   
	private void DoGripEvent()
	{
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if(fieldCharDB == null)
		{
			return;
		}
		
		Player_Controller playerController = fieldCharDB.m_fieldChar.m_components.m_myController;
		if(playerController == null)
		{
			return;
		}
		
		// 점프 터치 중이어야 한다.
		if(playerController.isKeyboard)
		{
		    if (Input.GetKey(KeyCode.Space) == false)
			{
				return;
			}
		}
		else
		{
			if(!playerController.jumpTouchPad.IsFingerDown())
			{
				return;
			}
		}
		
		if(!playerController.jump.jumping)
		{
			return;
		}
		
		
		// A ratio of exactly 1.0 stops the grip; any other value lets it go on.
		if(playerController.movement.jumpSwingSpeedChangeRatio == 1.0d)
		{
			return;
		}


		// delayTime_CatchJump is compared with Time.time as an absolute time: for example, 10.3 at
		// time 10.0 waits 0.3 s, and the default 0 jumps at once.
		float delayTime_new = delayTime_CatchJump - Time.time;
		if(delayTime_new > 0)
		{
			StartCoroutine(DelayCatchJump(delayTime_new));
		}
		else
		{
			DoCatchJump();
		}
		
		// Set right away, even when the jump is delayed, so the trigger does not start a second
		// grip in the meantime.
		isRealActive = true;
		
		StartCoroutine(yReleaseCatchJumpType());
	}
	
	IEnumerator DelayCatchJump(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		
		DoCatchJump();
	}
	
	
	private void DoCatchJump()
	{
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if(fieldCharDB == null)
		{
			return;
		}
		
		Player_Controller playerController = fieldCharDB.m_fieldChar.m_components.m_myController;
		if(playerController == null)
		{
			return;
		}
		
		// Skips the jump if a catch jump is already running, which can happen when a delayed call
		// lands after another grip.
		if(playerController.jump.Is_JumpType(CommonEnum.JUMP_TYPE.eCatchJump)) // 그립서비스 점프 중 그립 체크에 걸린다면...
		{
			return;
		}
		
		playerController.outerAnimID			= AnimationManager.PlayerAnimationID.CASE_CATCH_JUMP;
		playerController.jump.jumpCatchHeight2	= jumpHeight;
		playerController.DoJump(CommonEnum.JUMP_STATE.eJumpState_CatchJump);
		
		// After the catch jump starts, speed is put back to the swing's original speed.
		playerController.movement.speed			= playerController.movement.jumpSwingSpeedOrigin;
	}
	
	IEnumerator yReleaseCatchJumpType()
	{
		// The fixed 0.5 s wait does not depend on delayTime_CatchJump.
		yield return new WaitForSeconds(0.5f);
		DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent= false;
		
		PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
		if(fieldCharDB == null)
		{
			yield break;
		}

		{
			Player_Controller playerController = fieldCharDB.m_fieldChar.m_components.m_myController;
			if(playerController == null)
			{
				yield break;
			}
            
			// Resets the jump type so the next grip check is no longer blocked by eCatchJump.
			playerController.jump.Init_JumpType();
		}
	}
}
