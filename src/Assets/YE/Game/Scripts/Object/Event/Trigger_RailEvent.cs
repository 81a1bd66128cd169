/*
 * Switches the player's controller into a rail-move state while the hero is inside this trigger.
 * Start caches the controller components from the object tagged "Player". A Space press on entry,
 * or on any later stay frame, marks the rail move as succeeded. Without that press on entry, the
 * failed state is set and speed is changed by speedChangeRatio over speedChangeReturnTime. On
 * exit, the move state is reset and the flags are cleared, and a short coroutine picks a drop jump
 * or the run animation.
 */
using UnityEngine;
using System.Collections;

public class Trigger_RailEvent : MonoBehaviour 
{
	bool isTrigger { get; set; }
	bool isRealActive { get; set; }
	bool isSucceedAnim { get; set; }

	CharacterController charController;
	Player_BasicControl myBasicControl;

	public float speedChangeRatio = 0.7f;
	public float speedChangeReturnTime = 1.0f;

	void Start()
	{
		GameObject player = GameObject.FindWithTag ("Player");
		if (player) 
		{
			charController     = player.GetComponent< CharacterController > ();
			if (charController == null) 
			{
				DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[����] Trigger_RailEvent : charController == null", null);
			}
			
			myBasicControl     = player.GetComponent< Player_BasicControl > ();
			if (myBasicControl == null) 
			{
				DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[����] Trigger_JumpEvent : myBasicControl == null", null);
			}
		}
		Init ();
	}

	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		isTrigger = true;

		DoTriggerEnterEvent ();
	}
	
	void OnTriggerStay( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;
		
		if (!isTrigger)
			return;

		// Once the move has succeeded, stay frames no longer poll for Space.
		if (isSucceedAnim)
			return;

		DoTriggerStayEvent ();
	}

	void OnTriggerExit( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		DoTriggerExitEvent ();
		// Init runs after the exit event so the next entry starts from a clean success state.
		Init ();
	}
	
	void Init()
	{
		isTrigger = false;
		isRealActive = false;
		isSucceedAnim = false;
	}
	
	void DoTriggerEnterEvent()
	{
		// GetKeyDown is true only in the frame the key went down, so Space must land in exactly
		// the entry frame.
		if( Input.GetKeyDown( KeyCode.Space ) == true )
		{
			isSucceedAnim = true;
			
			myBasicControl.myController.Set_RailMoveState (isSucceedAnim);
		}
		else
		{
			isSucceedAnim = false;
			
			myBasicControl.myController.Set_RailMoveState (isSucceedAnim);
			
			myBasicControl.myController.SetChangeSpeed(speedChangeReturnTime, speedChangeRatio);
		}
	}
	
	void DoTriggerStayEvent()
	{
		if( Input.GetKeyDown( KeyCode.Space ) == true )
		{
			isSucceedAnim = true;

			myBasicControl.myController.Set_RailMoveState (isSucceedAnim);
		}
	}
	
	void DoTriggerExitEvent()
	{
		myBasicControl.myController.Init_MoveState();

		// The coroutine is started by its name string, so renaming Play_DefaultAnimation breaks
		// this call without a compile error.
		StartCoroutine ("Play_DefaultAnimation");
	}

	IEnumerator Play_DefaultAnimation()
	{
		yield return new WaitForSeconds( 0.03f );

		// An ongoing jump is left alone. Otherwise, an airborne player gets a drop jump and a
		// grounded one resumes running.
		if( myBasicControl.myController.jump.jumping == true )
		{
			// do nothing;
		}
		else
		{
			if( !charController.isGrounded )
			{
				myBasicControl.myController.DoJump (CommonEnum.JUMP_STATE.eJumpState_DropJump);
			}
			else 
			{
				myBasicControl.myAnimControl.DidRun();
			}
		}
	}
}
