/*
 * Overrides the player's animation with playerAnimId in two cases: when the hero enters while
 * airborne, or when the hero entered airborne and then presses Jump while still airborne inside.
 * It fires at most once per visit, and OnTriggerExit re-arms it.
 */
using UnityEngine;

public class Trigger_JumpEvent : MonoBehaviour 
{
	public AnimationManager.PlayerAnimationID  playerAnimId;

	public bool random = true;

	public bool isTrigger { get; set; }
	public bool isRealActive { get; set; }

	CharacterController charController;
	Player_BasicControl myBasicControl;

	public int[] randomWeights;

	void Start()
	{
		// Components are looked up on the object tagged Player, not on the collider that enters.
		GameObject player = GameObject.FindWithTag ("Player");
		if (player) 
		{
			charController     = player.GetComponent< CharacterController > ();
			if (charController == null) 
			{
				DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[����] Trigger_JumpEvent : charController == null", null);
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

		if (charController.isGrounded)
			return;

		isTrigger = true;

		DoTriggerEvent();

		isRealActive = true;
	}

	void OnTriggerStay( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		// A grounded entry leaves isTrigger false, so Stay never fires for that visit;
		// isRealActive stops a second firing.
		if (!isTrigger)
			return;

		if (isRealActive)
			return;

		if (charController.isGrounded)
			return;

		if (!Input.GetButtonDown( "Jump" ))
			return;

		DoTriggerEvent();

		isRealActive = true;
	}

	void OnTriggerExit( Collider other )
	{
		if( other.CompareTag( "YE_HERO" ) == false )
			return;

		Init ();
	}

	void Init()
	{
		isTrigger = false;
		isRealActive = false;
	}

	void DoTriggerEvent()
	{
		Set_PlayerAnimation ();
	}

	void Set_PlayerAnimation()
	{
		// Only writes outerAnimID on the controller; this component does not play the animation
		// itself.
		myBasicControl.myController.outerAnimID = playerAnimId;
	}
}
