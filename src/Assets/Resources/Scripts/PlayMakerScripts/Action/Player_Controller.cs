using UnityEngine;
using System.Collections;

/*
	Description Test Player Controller
	
*/

public class Player_Controller : MonoBehaviour
{
    /// <summary>
    /// Read by Spawn without a null check, so it must be assigned before Spawn is called.
    /// </summary>
    [System.NonSerialized]
    public Transform spawnPoint = null;
	/// <summary>
	/// Holds the speed, direction, ratio and timing values that nearly every method here reads or
	/// writes. Awake copies runSpeed into m_runOriginSpeed, which GetDeltaRunSpeed measures
	/// against.
	/// </summary>
	public Player_ControllerMovement movement = new Player_ControllerMovement();
	/// <summary>
	/// Holds jump flags, heights, timers and the requested jump state. DoJump and ActionDive write
	/// the request, ApplyJumping consumes it, and Update's landing branch resets it.
	/// </summary>
	public Player_ControllerJumping jump = new Player_ControllerJumping();
	
	/// <summary>
	/// Filled in Awake from the same GameObject. The animation, gear and delivery calls all go
	/// through it, and only TutorialEvent_ActionLifeBack checks it for null.
	/// </summary>
	Player_BasicControl myBasicControl = null;


    /// <summary>
    /// ActionJump sets this for a default jump, and releasing the jump key or pad clears it.
    /// TouchPad_Gear checks it so that a two-pad press made during that default jump can still
    /// start the gear coroutine.
    /// </summary>
    public bool IsDefaultJumpByKeyDown { get; set; }
    /// <summary>
    /// yUseGearAfterJump sets this and clears it only if both pads are still held after its wait.
    /// TouchPad_Gear stops early only while both this and IsActiveCoroutine_UseGear are true.
    /// </summary>
    public bool IsLockUseGear { get; set; }
    /// <summary>
    /// True from the start of yUseGearAfterJump until its 0.2 second wait ends. While it is true,
    /// TouchPad_Gear does not start the coroutine again.
    /// </summary>
    public bool IsActiveCoroutine_UseGear { get; set; }
    bool m_isPressedButtonLeft = false;
    bool m_isPressedButtonRight = false;

    public bool IsPressedButtonLeft
    {
        get { return m_isPressedButtonLeft; }
    }

    public bool IsPressedButtonRight
    {
        get { return m_isPressedButtonRight; }
    }
    
    /// <summary>
    /// When true, InputAction only tracks key and pad state through InputAction_Monitor. Jumps and
    /// dives are never requested in that mode, and slides happen only outside area events and while
    /// grounded.
    /// </summary>
    public bool m_preventInputAction = false;
    /// <summary>
    /// When set, CheckLandingForEndingPlay calls DoEndingPlayForAirDelegate with true on the next
    /// landing.
    /// </summary>
    bool m_endingPlayAir = false;
    bool m_endingTouch = false;

    public bool IsEndingPlayAir
    {
        get { return m_endingPlayAir; }
        set { m_endingPlayAir = value; }
    }

    public bool IsEndingTouch
    {
        get { return m_endingTouch; }
        set { m_endingTouch = value; }
    }


    [System.NonSerialized]
    public GameObject m_gameObject = null;

    [System.NonSerialized]
    public Transform m_transform = null;

    [System.NonSerialized]
    public CharacterController controller = null;
    public GameObject myHero = null;

    [System.NonSerialized]
    public bool isInDeliveryArea = false;

    /// <summary>
    /// Animation ID passed to the wall and catch jump animations. It is set from outside before the
    /// jump is requested, for example by TutorialEvent_ActionCatchJump.
    /// </summary>
    [System.NonSerialized]
    public AnimationManager.PlayerAnimationID outerAnimID = AnimationManager.PlayerAnimationID.CASE_NONE;

    /// <summary>
    /// ActionLifeBack counts presses only while this is eStandByDeath. DoLifeBack sets it back to
    /// eNone.
    /// </summary>
    [System.NonSerialized]
    public CommonEnum.DEATH_STATE outerDeathState = CommonEnum.DEATH_STATE.eNone;
    /// <summary>
    /// Incremented by life-back presses. ActionLifeBack and ActiveLifeBackTimer both revive the
    /// player once it reaches lifeBackLimitCount, and DoLifeBack resets it to 0.
    /// </summary>
    [System.NonSerialized]
	public int lifeBackCount = 0;
    /// <summary>
    /// Polled by ActiveLifeBackTimer on every pass of its loop. The timer clears it again when it
    /// ends, and StartLifeBackTimer clears it too, so a cancel never carries over to the next
    /// timer.
    /// </summary>
    [System.NonSerialized]
    public bool m_canclelifeBackTimer = false;

    // outer input
	public bool isAutoRun = true;
	/// <summary>
	/// When false, the keyboard path sends every frame to ActionLifeBack, and the touch Do* helpers
	/// turn jump, dive and slide presses into life-back presses.
	/// </summary>
	public bool canControl  = true;
    /// <summary>
    /// Overwritten in Awake from the runtime platform: false on Android and iOS, true everywhere
    /// else.
    /// </summary>
    [System.NonSerialized]
    public bool isKeyboard  = true;
    
	// move state
	[System.NonSerialized]
	public bool isMoveStateSucceed = true;
	/// <summary>
	/// Init_MoveState resets this to eRun on every landing. Set_RailMoveState changes it to eRail.
	/// </summary>
	[System.NonSerialized]
	public CommonEnum.MOVE_STATE moveState = CommonEnum.MOVE_STATE.eRun;

    /// <summary>
    /// Passed together with the time and delay below to PlayManager.CameraShaking when a life-back
    /// succeeds.
    /// </summary>
    public float m_lifeBackCamShakeMagnitude = 0.1f;
    public float m_lifeBackCamShakeTime = 0.3f;
    public float m_lifeBackCamShakeDelay = 0.2f;
    /// <summary>
    /// Total time the life-back timer allows. ActiveLifeBackTimer spends 0.2 s of it in an initial
    /// wait, so with 1.5 it polls for the remaining 1.3 s.
    /// </summary>
    public float lifeBackLimitTime = 1.5f;
    /// <summary>
    /// Number of counted presses that triggers a revival. With 3, the third counted press makes
    /// lifeBackCount reach the limit, and the next ActionLifeBack call or timer poll runs
    /// DoLifeBack.
    /// </summary>
    public int lifeBackLimitCount = 3;


    // gear state
    GearOuterInfo gear = new GearOuterInfo();

    // touch
    [System.NonSerialized]
    public Joystick jumpTouchPad;
    [System.NonSerialized]
    public Joystick slidingTouchPad;
	private bool canJumpTouchPad = true;
	private bool canSlidingTouchPad = true;

    /// <summary>
    /// One-frame latch. It is set when both pads are down and gear is not yet active, and consumed
    /// in the same TouchPad_Gear call to send DoActionGear(true).
    /// </summary>
    private bool canGearActiveTouchPad = false;
	/// <summary>
	/// True while a touch-started gear is active. The first frame in which either pad is up sends
	/// DoActionGear(false) and clears it.
	/// </summary>
	private bool canGearInactiveTouchPad = false;

	// ending
	[System.NonSerialized]
	public Delegate_DoEndingPlay DoEndingPlayForAirDelegate = null;

	// debug
	public bool debugIsGrounded;
	/// <summary>
	/// The four debug fields are copied from live state at the end of Update's movement step, so
	/// they can be watched in the Inspector.
	/// </summary>
	public bool debugIsJumping;
	public float debugVerticalSpeed;
	public float debugSpeed;

	
	/// <summary>
	/// Drops the references and the ending delegate so they are not held after the component is
	/// destroyed.
	/// </summary>
	void OnDestroy()
	{
        spawnPoint = null;
		myBasicControl = null;
		DoEndingPlayForAirDelegate = null;
	}


	/// <summary>
	/// Caches the components and sets up the start values that Update needs before it first runs.
	/// </summary>
	void Awake()
	{
		m_gameObject = gameObject;
		m_transform = transform;


		// The starting direction is the object's forward axis in world space.
		// UpdateSmoothedMovementDirection replaces it with +X as soon as the character is moving.
		movement.direction = m_transform.TransformDirection(Vector3.forward);
		movement.m_runOriginSpeed = movement.runSpeed;

		// If the object has no CharacterController, Update returns at once every frame.
		controller = GetComponent<CharacterController>();
		myBasicControl = GetComponent<Player_BasicControl>();


        gear.InitField();
        DoEndingPlayForAirDelegate = null;


        // Mobile platforms read the touch pads. Every other platform reads the keyboard.
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            isKeyboard = false;
        }
        else
        {
            isKeyboard = true;
        }
	}


	
	void Update()
	{
		// Uses Unity's bool test for a destroyed or missing component, so the whole frame is
		// skipped.
		if (!controller)
		{
			return;
		}
		

		// The position before the move lets the actual velocity be measured after collisions have
		// clipped the motion.
		Vector3 preCalPos = m_transform.position;
		Vector3 moveDirection = Vector3.zero;

		moveDirection.Set( 0.0f, movement.verticalSpeed, 0.0f);
		// Per-second velocity turned into a per-frame step. Example: direction (1,0,0), speed 10,
		// verticalSpeed 5 and inAirVelocity (0.4,0,0) give (10.4,5,0); with deltaTime 0.02 the
		// step is (0.208,0.1,0).
		Vector3 velocity = movement.direction * movement.speed + moveDirection + movement.inAirVelocity;
		velocity *= Time.deltaTime;

		// calculate offset height
		if (jump.jumping && gear.type == -1 && (jump.reachedApex == false))
		{
			// While rising in a gearless jump, the climb is clamped so that it never passes
			// lastEndHeight. Example: total 2, offset already 1.95, velocity.y 0.1, so leftHeight
			// 0.05 becomes the step and the offset reaches 2. Later frames climb 0 until
			// ApplyGravity marks the apex, so the character holds at the top instead of
			// overshooting.
			float totalHeight = jump.lastEndHeight - jump.lastStartHeight;
			float leftHeight = totalHeight - jump.lastOffsetHeight;

			if (leftHeight < velocity.y)
			{
				// Also zeroes z, which keeps the motion on the X–Y plane.
				velocity.Set( velocity.x, leftHeight, 0.0f);
				
				jump.lastOffsetHeight += leftHeight;
			}
			else
			{
				jump.lastOffsetHeight += velocity.y;
			}
		}
		


		// The returned flags are kept for IsTouchingCeiling.
		movement.collisionFlags = controller.Move(velocity);
		// Measured from the real displacement, so a blocked move gives a near-zero velocity even
		// when speed is high. IsMovingPhy depends on this.
		movement.velocity = (m_transform.position - preCalPos) / Time.deltaTime;
		
		// Landing is handled only when grounded and not in the crashed-jump state. During a crash
		// jump a grounded frame does not end the jump.
		if (controller.isGrounded != false && jump.IsEnable_CrashedJumpState() == false)
		{
			movement.inAirVelocity = Vector3.zero;
			
			if (jump.jumping)
			{
				jump.jumping = false;
				
				// The jump type is passed to the animation before Init_JumpType clears it below.
				myBasicControl.myAnimControl.DidLand(jump.jumpType);

                Init_MoveState();
				

				// inAirVelocity was just zeroed, so this is direction times speed. The 0.01
				// squared threshold (speed 0.1) avoids normalizing a near-zero vector.
				Vector3 controlVector = movement.direction * movement.speed + movement.inAirVelocity;
				if (controlVector.sqrMagnitude > 0.01f)
				{
					movement.direction = controlVector.normalized;
				}
				jump.Init_JumpType();
				jump.Init_JumpState();

                // Runs after the jump flags are reset, so the landing hooks, including the sliding
                // reservation, see a grounded character that is not jumping.
                CheckLanding();
			}
		}
		else
		{
            // Every airborne frame goes here, so the jump enchant flag is set while in the air.
            CheckJumping();
		}

		
		debugIsGrounded = controller.isGrounded;
		debugIsJumping = jump.jumping;
		debugVerticalSpeed = movement.verticalSpeed;
		debugSpeed = movement.speed;
		


        // Input is read after this frame's move, so a request made now is applied by ApplyJumping
        // at the end of this Update and shows up as motion next frame.
        InputAction();
		

		UpdateSmoothedMovementDirection();
        Update_ReturnSpeedValue();
        Update_ReturnTime_JumpSwingArea();

		
        // Gravity runs before jumping, so a jump that starts this frame replaces the reduced
        // vertical speed instead of being reduced by it.
        ApplyGravity();
        ApplyJumping();
	}


    /// <summary>
    /// Puts the character at spawnPoint with no speed and turns off control and auto-run. With
    /// isAutoRun false, UpdateSmoothedMovementDirection keeps the ground speed at 0.
    /// </summary>
    public void Spawn()
    {
        movement.verticalSpeed = 0.0f;
        movement.speed = 0.0f;

        m_transform.position = spawnPoint.position;

        SetMoveControl(false, false);
    }


	void UpdateEffects()
	{

	}


	/// <summary>
	/// Sets direction and speed from the auto-run flag. On the ground speed is recomputed every
	/// frame; in the air speed keeps its takeoff value and only a small drift is added.
	/// </summary>
	void UpdateSmoothedMovementDirection()
	{
		
		float h = 0.0f;
		// Only auto-run produces input, so h is either 1 (move toward +X) or 0 (stand).
		if( isAutoRun != false )
		{
			h = 1.0f;
		}
		else
		{
			h = 0.0f;
		}
		
		movement.isMoving = (Mathf.Abs(h) > 0.1f) ? true : false;
		
		if (movement.isMoving)
		{
			movement.direction.Set( h, 0.0f, 0.0f);
			
		}
		
		
		if (jump.jumping == false)
		{
			if (movement.isMoving)
			{
				if (movement.runSpeed > 0.0f)
				{
					// Example: runSpeed 10, addSpeedChangeValue 2 and speedChangeRatio 0.5 give
					// speed (10+2)*0.5 = 6. A runSpeed of 0 or below gives 0 whatever the bonus.
					movement.speed = (movement.runSpeed + movement.addSpeedChangeValue) * movement.speedChangeRatio;
				}
				else
				{
					movement.speed = 0.0f;
				}
			}
			else
			{
				movement.speed = 0;
			}

			movement.hangTime = 0.0f;
		}
		else
		{
            // hangTime grows only while jumping and resets to 0 on every grounded frame.
            movement.hangTime += Time.deltaTime;
            

            float inAirAcceleration = 0.0f;
            switch (jump.jumpType)
            {
                case CommonEnum.JUMP_TYPE.eDivingJump: inAirAcceleration = movement.diveInAirControlAcceleration; break;
                // A nonzero second value overrides the first. Example: jumpPassInAirVelocity2 = 0
                // falls back to jumpPassInAirVelocity. The same rule applies to pass 2 and climb.
                case CommonEnum.JUMP_TYPE.ePassJump: inAirAcceleration = 0.0 != jump.jumpPassInAirVelocity2 ? jump.jumpPassInAirVelocity2 : jump.jumpPassInAirVelocity; break;
                case CommonEnum.JUMP_TYPE.ePassJump2: inAirAcceleration = 0.0 != jump.jumpPass2InAirVelocity2 ? jump.jumpPass2InAirVelocity2 : jump.jumpPass2InAirVelocity; break;
                case CommonEnum.JUMP_TYPE.eClimbJump: inAirAcceleration = 0.0 != jump.jumpClimbInAirVelocity2 ? jump.jumpClimbInAirVelocity2 : jump.jumpClimbInAirVelocity; break;
                default: inAirAcceleration = movement.inAirControlAcceleration; break;
            }
            
			// Example: acceleration 20 gives drift 0.02*20 = 0.4 units/s along X. Mathf.Sign
			// returns 1 for 0, so the drift points forward even when h is 0.
			movement.inAirVelocity.Set(Mathf.Sign(h) * 0.02f * inAirAcceleration, 0.0f, 0.0f);
		}
	}
	
	
	/// <summary>
	/// Updates vertical speed for this frame: marks the apex, zeroes it on the ground or while an
	/// auto-triggered jump is pending, suspends gravity for an active gear of type 1–3, otherwise
	/// applies scaled gravity, then caps the fall.
	/// </summary>
	void ApplyGravity()
	{
		// The apex is the first frame vertical speed drops to 0 or below. Update's height clamp
		// stops once this is set.
		if (jump.jumping && !jump.reachedApex && movement.verticalSpeed <= 0.0f)
		{
			jump.reachedApex = true;
		}
		
		
		if (controller.isGrounded)
		{
			movement.verticalSpeed = 0;
		}
		else if (jump.jumpAutoTrigger)
		{
			movement.verticalSpeed = 0;
		}
		else if (gear.type == 1) // Rocket
		{
			if (gear.active == false)
			{
                movement.verticalSpeed -= movement.gravity * movement.addVerticalSpeedRatio * Time.deltaTime;
			}
		}
		else if (gear.type == 2) // Turbo
		{
			if (gear.active == false)
			{
                movement.verticalSpeed -= movement.gravity * movement.addVerticalSpeedRatio * Time.deltaTime;
			}
		}
		else if (gear.type == 3)
		{
			if (gear.active == false)
			{
                movement.verticalSpeed -= movement.gravity * movement.addVerticalSpeedRatio * Time.deltaTime;
			}
		}
		else
		{
            // Covers no gear (type -1) and every other type number. addVerticalSpeedRatio scales
            // gravity, for example 0.5 halves the fall rate.
            movement.verticalSpeed -= movement.gravity * movement.addVerticalSpeedRatio * Time.deltaTime;
		}
		
		
		// Vertical speed can never go below -maxFallSpeed.
		movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
	}
	
	
	/// <summary>
	/// Starts at most one pending jump per frame. A press is buffered for jump.timeout seconds
	/// after lastButtonTime, and a new jump is refused for repeatTime seconds after the last one
	/// started.
	/// </summary>
	void ApplyJumping()
	{
		if (Time.time < jump.lastTime + jump.repeatTime)
		{
			return;
		}

        // default 
        if (jump.CheckLimit_DefaultJump() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
				ApplyJumping_DefaultJump();
			}
        }
        // diving 
        else if (jump.IsEnable_DivingJumpState() == true)
        {
			if (jump.isDiving)
			{
                // Diving needs the dive key held or a swipe. The swipe flag is used up as soon as
                // it is seen.
                if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.B) || jump.inputDiveSwipe)
                {
                    jump.inputDiveSwipe = false;
                    
                    if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
                    {
                        // PreventJump(true) is true on the ground, so a grounded dive request is
                        // dropped by pushing lastButtonTime far into the past.
                        if (PreventJump(true) != false)
                        {
                            jump.lastButtonTime = -10.0f;
                            return;
                            
                        }
                        
                        ApplyJumping_DivingJump();
                    }
                }
			}
        }
        // wall 
        else if (jump.isWallJump && jump.IsEnable_WallJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
                // A wall jump requested while grounded is dropped the same way as a grounded dive.
                if (PreventJump(true) != false)
                {
                    jump.lastButtonTime = -10.0f;
                    return;
                }

                ApplyJumping_WallJump();
			}
        }
        // catch 
        else if (jump.isCatchJump && jump.IsEnable_CatchJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
                ApplyJumping_CatchJump();
			}
        }
        // pre catch
        else if (jump.isPreCatchJump && jump.IsEnable_PreCatchJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
                ApplyJumping_PreCatchJump();
			}
        }
        // crash
        else if (jump.isCrashedJump && jump.IsEnable_CrashedJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
                ApplyJumping_CrashedJump();
			}
        }
        // pass 
        else if (jump.isPassJump && jump.IsEnable_PassJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
                ApplyJumping_PassJump();
			}
        }
        // pass 2
        else if (jump.isPassJump2 && jump.IsEnable_PassJump2State() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
                ApplyJumping_PassJump2();
			}
        }
        // pre climb 
        else if (jump.isPreClimbJump && jump.IsEnable_PreClimbJumpState() == true)
        {
			if (jump.enabled)
			{
                // Pre-climb and climb also fire without a fresh press when jumpAutoTrigger is set.
                if (Time.time < jump.lastButtonTime + jump.timeout || jump.jumpAutoTrigger)
				{
					ApplyJumping_PreClimbJump();
				}
			}
        }
        // climb 
        else if (jump.isClimbJump && jump.IsEnable_ClimbJumpState() == true)
        {
			if (jump.enabled)
			{
                if (Time.time < jump.lastButtonTime + jump.timeout || jump.jumpAutoTrigger)
				{
					ApplyJumping_ClimbJump();
				}
			}
        }
        // ultra 
        else if (jump.isUltraJump && jump.IsEnable_UltraJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
				ApplyJumping_UltraJump();
			}
        }
        // drop 
        else if (jump.isDropJump && jump.IsEnable_DropJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
                ApplyJumping_DropJump();
			}
        }
        // stand
        else if (jump.isStandJump && jump.IsEnable_StandJumpState() == true)
        {
			if (jump.enabled && (Time.time < jump.lastButtonTime + jump.timeout))
			{
				ApplyJumping_StandJump();
        	}
        }
        
	}
	
    
    /// <summary>
    /// Takeoff speed that reaches the target height under the current scaled gravity: v =
    /// sqrt(2·h·g·ratio). Example: h 2, gravity 20, ratio 1 gives sqrt(80) ≈ 8.94. Because the same
    /// ratio scales the fall, the apex stays at h for any ratio. A negative height gives NaN from
    /// Mathf.Sqrt.
    /// </summary>
    float CalculateJumpVerticalSpeed(float targetJumpHeight)
    {
		return Mathf.Sqrt(2.0f * targetJumpHeight * (movement.gravity * movement.addVerticalSpeedRatio));
	}
    
    
    void InitKeyState_Sliding()
    {
        

    }
  
    
    /// <summary>
    /// Starts a default jump. The start and end heights feed Update's rise clamp, lastTime starts
    /// the repeatTime cooldown, and lastButtonTime = -10 uses up the buffered press so it cannot
    /// fire twice. The other Did* methods follow the same steps and differ only in jump type and
    /// animation call.
    /// </summary>
    void DidJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eNormalJump;

        myBasicControl.myAnimControl.DidJump();
        

        InitKeyState_Sliding();
	}


    /// <summary>
    /// The animation ID comes from the caller, which passes outerAnimID.
    /// </summary>
    void DidWallJump(AnimationManager.PlayerAnimationID animID, float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eWallJump;
        

        myBasicControl.myAnimControl.DidWallJump(animID);
    }


    void DidDivingJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
        jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eDivingJump;


        myBasicControl.myAnimControl.DidDivingJump();
    }


     void DidCatchJump(AnimationManager.PlayerAnimationID animID, float jumpHeight)
     {
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
        jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eCatchJump;


        myBasicControl.myAnimControl.DidCatchJump(animID);
     }

    // outter
    public void DidPreCatchJump(float jumpHeight)
    {
        // Public so that outside code can start a pre-catch jump directly. It records the same
        // jump bookkeeping as DidJump.
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
        jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.ePreCatchJump;


        myBasicControl.myAnimControl.DidPreCatchJump();
    }


    void DidCrashedJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
        jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eCrashedJump;


        myBasicControl.myAnimControl.DidCrashedJump();


        InitKeyState_Sliding();
    }

    
    void DidPassJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.ePassJump;


        myBasicControl.myAnimControl.DidPassJump();


        InitKeyState_Sliding();
    }


    /// <summary>
    /// Records ePassJump2 as the type but plays the same animation call as DidPassJump.
    /// </summary>
    void DidPassJump2(float jumpHeight)
    {
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
        jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.ePassJump2;


        myBasicControl.myAnimControl.DidPassJump();


        InitKeyState_Sliding();
    }


    void DidPreClimbJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
        jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.ePreClimbJump;


        myBasicControl.myAnimControl.DidPreClimbJump();
    }


    void DidClimbJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
        jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eClimbJump;


        myBasicControl.myAnimControl.DidClimbJump();
        

        InitKeyState_Sliding();
    }


    void DidUltraJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
        jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eUltraJump;


        myBasicControl.myAnimControl.DidUltraJump();

        
        InitKeyState_Sliding();
    }


    void DidDropJump(float jumpHeight)
    {
        jump.jumping = true;
        jump.reachedApex = false;
        jump.lastTime = Time.time;
        jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
        jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eDropJump;


        myBasicControl.myAnimControl.DidDropJump();

        
        InitKeyState_Sliding();
    }


    void DidStandJump(float jumpHeight)
    {
		jump.jumping = true;
		jump.reachedApex = false;
        jump.lastTime = Time.time;
		jump.lastStartHeight = m_transform.position.y;
        jump.lastEndHeight = jump.lastStartHeight + jumpHeight;
		jump.lastOffsetHeight = 0.0f;
        jump.lastButtonTime = -10.0f;
        jump.jumpType = CommonEnum.JUMP_TYPE.eStandJump;


        myBasicControl.myAnimControl.DidStandJump();
    }
   

    
    /// <summary>
    /// Called on every landing, so any rail or other move state ends when the character touches
    /// ground.
    /// </summary>
    public void Init_MoveState()
    {
        moveState = CommonEnum.MOVE_STATE.eRun;
        isMoveStateSucceed = true;
    }

    public bool Is_MoveState(CommonEnum.MOVE_STATE state)
    {
        return (moveState == state) ? true : false;
    }
    
    public void Set_MoveState(CommonEnum.MOVE_STATE state)
    {
        moveState = state;
    }

    public CommonEnum.MOVE_STATE Get_MoveState()
    {
        return moveState;
    }
    
    /// <summary>
    /// Marks a rail move and records whether it succeeded. Init_MoveState sets the flag back to
    /// true on the next landing.
    /// </summary>
    public void Set_RailMoveState(bool succeed)
    {
        isMoveStateSucceed = succeed;
        moveState = CommonEnum.MOVE_STATE.eRail;
    }


	public float GetSpeed () 
	{
		return movement.speed;
	}
	
	
	public Vector3 GetVelocity ()
	{
		return movement.velocity;
	}

    /// <summary>
    /// True when the measured speed is above 0.1 units/s (squared 0.01).
    /// </summary>
    public bool IsMovingPhy()
    {
        return ((movement.velocity.sqrMagnitude > 0.01f) ? true : false);
    }

    /// <summary>
    /// Needs both the intent to move and real movement, so running into a wall reports not moving.
    /// </summary>
    public bool IsMoving() 
	{
        return (movement.isMoving != false) ? IsMovingPhy() : false;
	}
 
	
	public bool IsJumping ()
	{
		return jump.jumping;
	}


    /// <summary>
    /// Uses the collision flags from the last controller.Move in Update.
    /// </summary>
    bool IsTouchingCeiling() 
	{
        return (((movement.collisionFlags & CollisionFlags.CollidedAbove) != 0) ? true : false);
    }

	
	Vector3 GetDirection () 
	{
		return movement.direction;
	}
	
	
	float GetHangTime () 
	{
		return movement.hangTime;
	}
	
	
	void Reset ()
	{
		m_gameObject.tag = "Player";
	}
	
	
	void SetControllable (bool controllable)
	{
		canControl = controllable;
	}

    [System.NonSerialized]
    public GameObject m_goSlidingEvent = null;

    /// <summary>
    /// Hides the stored sliding-event object and forgets it. The reference must be set before this
    /// is called.
    /// </summary>
    public void ReleaseForce_SlidingEvent()
    {
        m_goSlidingEvent.SetActive(false);
        m_goSlidingEvent = null;
    }
    
    
    /// <summary>
    /// After the wait, the speed ratio snaps to 1 even if the gradual return in
    /// Update_ReturnSpeedValue has not finished.
    /// </summary>
    IEnumerator SpeedChangeDelayTime (float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        ResetSpeedChangeRatio();
    }


    void ResetSpeedChangeRatio()
    {
        movement.speedChangeReturnTime = 0.0f;
        movement.speedChangeRatio = 1.0f;
        movement.speedChangeReturnDirection = 0.0f;
    }


    /// <summary>
    /// Stores the ratio and which way it must move to return to 1: -1 when slowed (ratio below 1),
    /// +1 when sped up.
    /// </summary>
    void SpeedChange(float delayTime, float ratio)
    {
        movement.speedChangeReturnTime = delayTime;
        movement.speedChangeRatio = ratio;
        

        if (ratio < 1.0)
        {
            movement.speedChangeReturnDirection = -1.0f;
        }
        else
        {
            movement.speedChangeReturnDirection = +1.0f;
        }
    }
    
    
    /// <summary>
    /// A ratio of exactly 1 is ignored. A negative delay skips the snap-back coroutine, so only the
    /// gradual per-frame return applies. Each call starts its own coroutine, and whichever finishes
    /// first resets the ratio.
    /// </summary>
    public void SetChangeSpeed (float delayTime, float changeRatio)
    {
        if (changeRatio == 1.0)
        {
            return;
        }
        

        SpeedChange(delayTime, changeRatio);


        if (0.0 <= delayTime)
        {
            StartCoroutine("SpeedChangeDelayTime", delayTime);
        }
    }
    
    
    /// <summary>
    /// Moves the speed ratio back toward 1 by deltaTime/(ratio·returnTime) per frame. Example:
    /// ratio 0.5, returnTime 2 and deltaTime 0.02 step by 0.02, to 0.52. With returnTime 0 the step
    /// is infinite and the clamp snaps the ratio to 1.
    /// </summary>
    void Update_ReturnSpeedValue()
    {
        if (movement.speedChangeRatio == 1.0)
        {
            return;
        }
        

        float timePerRatio = Time.deltaTime / (movement.speedChangeRatio * movement.speedChangeReturnTime);

        if (movement.speedChangeReturnDirection < 0.0)
        {
            movement.speedChangeRatio += timePerRatio;
            

            if (1.0 < movement.speedChangeRatio)
            {
                movement.speedChangeRatio = 1.0f;
            }

        }
        else if (movement.speedChangeReturnDirection > 0.0)
        {
            movement.speedChangeRatio -= timePerRatio;
            if (1.0 > movement.speedChangeRatio)
            {
                movement.speedChangeRatio = 1.0f;
            }

        }

    }
    
    
    /// <summary>
    /// Restores the pre-swing speed after the delay by calling Reset_JumpSwingSpeedChangeRatio.
    /// </summary>
    IEnumerator JumpSwingSpeedChangeDelayTime(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        Reset_JumpSwingSpeedChangeRatio();
    }


    /// <summary>
    /// Puts speed back to the value saved by Change_JumpSwingSpeed and returns the swing ratio to
    /// neutral.
    /// </summary>
    void Reset_JumpSwingSpeedChangeRatio()
    {
        movement.speed = movement.jumpSwingSpeedOrigin;
        movement.jumpSwingSpeedChangeReturnTime = 0.0f;
        movement.jumpSwingSpeedChangeRatio = 1.0f;
        movement.jumpSwingSpeedChangeDirection = 0.0f;
    }


    /// <summary>
    /// Saves the current speed, then sets a fixed swing speed. Example: constMoveSpeed 12 and ratio
    /// 0.5 give speed 6 until the reset.
    /// </summary>
    void Change_JumpSwingSpeed(float delayTime, float ratio, float constMoveSpeed)
    {
        movement.jumpSwingSpeedChangeReturnTime = delayTime;
        movement.jumpSwingSpeedChangeRatio = ratio;


        if (ratio < 1.0)
        {
            movement.jumpSwingSpeedChangeDirection = -1.0f;
        }
        else
        {
            movement.jumpSwingSpeedChangeDirection = +1.0f;
        }

        movement.jumpSwingSpeedOrigin = movement.speed;
        movement.speed = constMoveSpeed * ratio;
    }


    /// <summary>
    /// Same pattern as SetChangeSpeed: ratio 1 is ignored, and a negative delay skips the coroutine
    /// that restores the saved speed.
    /// </summary>
    public void Set_ReturnTime_JumpSwingArea(float delayTime, float changeRatio, float constMoveSpeed)
    {
        if (changeRatio == 1.0)
        {
            return;
        }


        Change_JumpSwingSpeed(delayTime, changeRatio, constMoveSpeed);
        

        if (0.0 <= delayTime)
        {
            StartCoroutine("JumpSwingSpeedChangeDelayTime", delayTime);
        }
    }


    /// <summary>
    /// Only while jumping, moves the swing ratio toward 1 by deltaTime·ratio/returnTime per frame.
    /// Example: ratio 0.5, returnTime 1 and deltaTime 0.02 step 0.01. Only the ratio changes here;
    /// speed itself is put back by Reset_JumpSwingSpeedChangeRatio.
    /// </summary>
    void Update_ReturnTime_JumpSwingArea()
    {
        if (jump.jumping == false)
        {
            return;
        }
        if (movement.jumpSwingSpeedChangeRatio == 1.0)
        {
            return;
        }


        float timePerRatio = Time.deltaTime * (movement.jumpSwingSpeedChangeRatio / movement.jumpSwingSpeedChangeReturnTime);
        if (movement.jumpSwingSpeedChangeDirection < 0.0)
        {
            movement.jumpSwingSpeedChangeRatio += timePerRatio;

            if (1.0 < movement.jumpSwingSpeedChangeRatio)
            {
                movement.jumpSwingSpeedChangeRatio = 1.0f;
            }
        }
        else if (movement.jumpSwingSpeedChangeDirection > 0.0)
        {
            movement.jumpSwingSpeedChangeRatio -= timePerRatio;

            if (1.0 > movement.jumpSwingSpeedChangeRatio)
            {
                movement.jumpSwingSpeedChangeRatio = 1.0f;
            }
        }
    }
    
    
    void ChangeSliding(bool begin)
    {
        if (begin != false)
        {
            myBasicControl.myAnimControl.DidSliding();
        }
        else
        {
            myBasicControl.myAnimControl.CheckSlidingUp();
        }
    }
    
    
    /// <summary>
    /// Requests a jump of the given kind. ApplyJumping starts it if the matching state check passes
    /// within jump.timeout of this press.
    /// </summary>
    public void DoJump (CommonEnum.JUMP_STATE state)
    {
        jump.lastButtonTime = Time.time;
        jump.Set_JumpState(state);
        

        InitWhenJump();
    }

    /// <summary>
    /// Resets the sliding state on a jump, but only outside a delivery area, while the sliding pad
    /// is held and outside the tutorial.
    /// </summary>
    void InitWhenJump()
    {    	
        if(isInDeliveryArea) return;
        bool sliding = slidingTouchPad.IsFingerDown();
        if(!sliding) return;
        DB_PlayScene db = DB_PlayScene.Instance;
        if(db.m_TutorialDB.IsProgress) return;
        db.m_SlidingCommonDB.InitWhenJump();
    }
    
    /// <summary>
    /// Returns true when the grounded state matches the argument: with true it refuses on the
    /// ground, with false it refuses in the air.
    /// </summary>
    bool PreventJump (bool onGround)
    {
        if (onGround != false)
        {
            if (controller.isGrounded)
            {
                return true;
            }
        }
        else
        {
            if (!controller.isGrounded)
            {
                return true;
            }
        }
        
        
        return false;
    }


    void ApplyJumping_DefaultJump()
    {
		DidJump(jump.height);
        

		// Stopping the coroutine also resets the gravity ratio to 1, so the default jump's speed
		// is computed with normal gravity.
		StopCoroutine_VerticalSpeedChangeDelayTime();
		movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
		movement.inAirVelocity = Vector3.zero;
    }


    void ApplyJumping_DivingJump()
    {
        DidDivingJump(jump.jumpDivingHeight);


        // The dive's gravity ratio is set before the speed is computed, so the takeoff speed
        // matches the changed gravity and still reaches jumpDivingHeight.
        SetChangeVerticalSpeed_DiveJump();

        movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.jumpDivingHeight);
        movement.inAirVelocity = Vector3.zero;


        jump.Set_MaxState();
    }
    
    
    void ApplyJumping_WallJump()
    {
    	DidWallJump(outerAnimID, jump.jumpWallHeight);
        StopCoroutine_VerticalSpeedChangeDelayTime();
    		movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.jumpWallHeight);
    		movement.inAirVelocity = Vector3.zero;
        jump.Set_MaxState();
    }


     void ApplyJumping_CatchJump()
     {
        // A positive second height overrides the base height. The same rule is used by the pass,
        // climb, ultra and drop jumps.
        float calHeight = jump.jumpCatchHeight2 > 0 ? jump.jumpCatchHeight2 : jump.jumpCatchHeight;
        DidCatchJump(outerAnimID, calHeight);
        StopCoroutine_VerticalSpeedChangeDelayTime();
        movement.verticalSpeed = CalculateJumpVerticalSpeed(calHeight);
        movement.inAirVelocity = Vector3.zero;
        // Catch jumps clear the jump state, while wall, pre-catch, dive and stand jumps call
        // Set_MaxState.
        jump.Init_JumpState();
     }

    // outter
    public void ApplyJumping_PreCatchJump()
    {
        DidPreCatchJump(jump.jumpPreCatchHeight);
        StopCoroutine_VerticalSpeedChangeDelayTime();
        movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.jumpPreCatchHeight);
        movement.inAirVelocity = Vector3.zero;
        jump.Set_MaxState();
    }


    void ApplyJumping_CrashedJump()
    {
		DidCrashedJump(jump.jumpCrashedHeight);
        

        SetChangeVerticalSpeed_CrashJump();

        
		movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.jumpCrashedHeight);
		movement.inAirVelocity = Vector3.zero;


        jump.Init_JumpState();
    }

    void ApplyJumping_PassJump()
    {
        float calHeight = jump.jumpPassHeight2 > 0 ? jump.jumpPassHeight2 : jump.jumpPassHeight;
		DidPassJump(calHeight);


		StopCoroutine_VerticalSpeedChangeDelayTime();
		movement.verticalSpeed = CalculateJumpVerticalSpeed(calHeight);
		movement.inAirVelocity = Vector3.zero;
        jump.Init_JumpState();
    }

    void ApplyJumping_PassJump2()
    {
        float calHeight = jump.jumpPass2Height2 > 0 ? jump.jumpPass2Height2 : jump.jumpPass2Height;
        DidPassJump2(calHeight);


        StopCoroutine_VerticalSpeedChangeDelayTime();
        movement.verticalSpeed = CalculateJumpVerticalSpeed(calHeight);
        movement.inAirVelocity = Vector3.zero;
        jump.Init_JumpState();
    }

    void ApplyJumping_PreClimbJump()
    {
        float calHeight = jump.jumpPreClimbHeight2 > 0 ? jump.jumpPreClimbHeight2 : jump.jumpPreClimbHeight;
        DidPreClimbJump(calHeight);


        StopCoroutine_VerticalSpeedChangeDelayTime();


        // A second ratio that is not exactly 1 overrides the base one. It is applied after the
        // coroutine stop has reset the ratio, and nothing here puts it back. Example: height 3,
        // gravity 20 and ratio 0.5 give takeoff sqrt(60) ≈ 7.75 with the same 3-unit apex.
        float calRatio = jump.jumpPreClimbVerticalSpeedRatio2 != 1.0f ? jump.jumpPreClimbVerticalSpeedRatio2 : jump.jumpPreClimbVerticalSpeedRatio;
        movement.addVerticalSpeedRatio = calRatio;


        movement.verticalSpeed = CalculateJumpVerticalSpeed(calHeight);
        movement.inAirVelocity = Vector3.zero;
        jump.Init_JumpState();


        // Clearing the trigger lets ApplyGravity resume pulling the character down.
        jump.jumpAutoTrigger = false;
    }


    void ApplyJumping_ClimbJump()
    {
        float calHeight = jump.jumpClimbHeight2 > 0 ? jump.jumpClimbHeight2 : jump.jumpClimbHeight;
        DidClimbJump(calHeight);


        StopCoroutine_VerticalSpeedChangeDelayTime();

        
        float calRatio = jump.jumpClimbVerticalSpeedRatio2 != 1.0f ? jump.jumpClimbVerticalSpeedRatio2 : jump.jumpClimbVerticalSpeedRatio;
        movement.addVerticalSpeedRatio = calRatio;


        movement.verticalSpeed = CalculateJumpVerticalSpeed(calHeight);
        movement.inAirVelocity = Vector3.zero;
        jump.Init_JumpState();


        jump.jumpAutoTrigger = false;
    }


    void ApplyJumping_UltraJump()
    {
        float calHeight = jump.jumpUltraHeight2 > 0 ? jump.jumpUltraHeight2 : jump.jumpUltraHeight;
		DidUltraJump(calHeight);


		StopCoroutine_VerticalSpeedChangeDelayTime();

        
		movement.verticalSpeed = CalculateJumpVerticalSpeed(calHeight);
		movement.inAirVelocity = Vector3.zero;
        

        jump.Init_JumpState();
    }


    void ApplyJumping_DropJump()
    {
        float calHeight = jump.jumpDropHeight2 > 0 ? jump.jumpDropHeight2 : jump.jumpDropHeight;
        DidDropJump(calHeight);
        

        StopCoroutine_VerticalSpeedChangeDelayTime();


        movement.verticalSpeed = CalculateJumpVerticalSpeed(calHeight);
        movement.inAirVelocity = Vector3.zero;


        jump.Init_JumpState();
    }


    void ApplyJumping_StandJump()
    {
        DidStandJump(jump.jumpStandHeight);
			

		StopCoroutine_VerticalSpeedChangeDelayTime();
		movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.jumpStandHeight);
		movement.inAirVelocity = Vector3.zero;
        

        jump.Set_MaxState();
    }


    /// <summary>
    /// The coroutine was started by name, so it can only be stopped by name. The ratio is reset as
    /// well, because stopping skips the reset at the end of the coroutine.
    /// </summary>
    public void StopCoroutine_VerticalSpeedChangeDelayTime()
    {
        StopCoroutine("VerticalSpeedChangeDelayTime");
        ResetVerticalSpeedChangeRatio();
    }
    
    
    public void SCR_VerticalSpeedChangeDelayTime(float delayTime)
    {
        StartCoroutine("VerticalSpeedChangeDelayTime", delayTime);
    }
    
    
    /// <summary>
    /// Started by name from several places. After the delay it resets the gravity ratio to 1.
    /// </summary>
    public IEnumerator VerticalSpeedChangeDelayTime (float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        ResetVerticalSpeedChangeRatio();
    }


    void ResetVerticalSpeedChangeRatio()
    {
        movement.verticalSpeedReturnTime = 0.0f;
        movement.addVerticalSpeedRatio = 1.0f;
    }


    void VerticalSpeedChange(float delayTime, float ratio)
    {
        movement.verticalSpeedReturnTime = delayTime;
        movement.addVerticalSpeedRatio = ratio;
    }


    /// <summary>
    /// Applies the crash gravity ratio for the configured time. A negative return time leaves the
    /// ratio in place until another reset.
    /// </summary>
    void SetChangeVerticalSpeed_CrashJump()
    {
        StopCoroutine_VerticalSpeedChangeDelayTime();

        
        float addRatio = movement.crashJumpAddVerticalSpeedRatio;
        float delayTime = movement.crashJumpVerticalSpeedReturnTime;

        
        VerticalSpeedChange(delayTime, addRatio);


        if (0.0 <= delayTime)
        {
            StartCoroutine("VerticalSpeedChangeDelayTime", delayTime);
        }
    }


    void SetChangeVerticalSpeed_DiveJump()
    {
        StopCoroutine_VerticalSpeedChangeDelayTime();


        float addRatio = movement.diveJumpAddVerticalSpeedRatio;
        float delayTime = movement.diveJumpVerticalSpeedReturnTime;


        VerticalSpeedChange(delayTime, addRatio);


        if (0.0 <= delayTime)
        {
            StartCoroutine("VerticalSpeedChangeDelayTime", delayTime);
        }
    }


    /// <summary>
    /// A death clears the same state as a crash.
    /// </summary>
    public void ClearAll_ForDeath()
    {
        ClearAll_ForCrash();
    }


    /// <summary>
    /// Resets every speed and gravity modifier and stops the character. Jump bookkeeping is cleared
    /// only if a jump is in progress, with the start height set to the current y.
    /// </summary>
    public void ClearAll_ForCrash()
    {
        ResetSpeedChangeRatio();
        Reset_JumpSwingSpeedChangeRatio();
        StopCoroutine_VerticalSpeedChangeDelayTime();


        if (jump.jumping)
        {
		    jump.jumping = false;
            jump.Init_JumpState();
		    jump.Init_JumpType();
		    jump.reachedApex = false;
		    jump.lastTime = -1.0f;
		    jump.lastStartHeight = m_transform.position.y;
		    jump.lastEndHeight = 0.0f;
		    jump.lastOffsetHeight = 0.0f;
            jump.lastButtonTime = -10.0f;
            movement.verticalSpeed = 0.0f;
        }
        

        movement.speed = 0.0f;
    }


    /// <summary>
    /// Both branches clear the same state. Speed is assigned after the clear because the clear
    /// zeroes it. Since the jump has ended, the next UpdateSmoothedMovementDirection recomputes
    /// ground speed from runSpeed.
    /// </summary>
    public void SetMoveControl(bool outerCanControl, bool outerAutoRun, bool outerIsCrash, float outerSpeed)
    {
        canControl = outerCanControl;
        isAutoRun = outerAutoRun;
        

        if (outerIsCrash != false)
        {
            ClearAll_ForCrash();
        }
        else
        {
            ClearAll_ForDeath();
        }


        movement.speed = outerSpeed;
    }
    
    
    public void SetMoveControl(bool outerCanControl, bool outerAutoRun)
    {
        canControl = outerCanControl;
        isAutoRun = outerAutoRun;
    }
    
    public void SetCanControl(bool outerCanControl)
    {
		canControl = outerCanControl;
    }


    /// <summary>
    /// Speed above the base run speed, never negative. Example: speed 14 and origin 10 give 4;
    /// speed 8 gives 0.
    /// </summary>
    public float GetDeltaRunSpeed()
    {
        float deltaSpeed = (movement.speed - movement.m_runOriginSpeed);
        return ((deltaSpeed > 0.0f) ? deltaSpeed : 0.0f);
    }


    /// <summary>
    /// Raises the cap together with the speed, so SpeedUp's limit keeps the same margin.
    /// </summary>
    public void Do_AddRunSpeed(float addSpeed)
    {
        movement.runSpeed += addSpeed;
        movement.runSpeedMaxLimited += addSpeed;
    }
    
    
    public void Do_AddRunSpeed(float addSpeed, float addAnimSpeed)
    {
        movement.runSpeed += addSpeed;
        movement.runSpeedMaxLimited += addSpeed;
        myBasicControl.myAnimControl.AddRunAnimSpeedBySpeedChangeEvent(addAnimSpeed);
    }


    /// <summary>
    /// Bonuses stack across overlapping speed areas, and the combined animation modifier is sent
    /// each time. A negative delay never reverts through this path.
    /// </summary>
    public void Do_AddSpeedChangeValue(float delayTime, float addRunSpeedVal, float addRunAniSpeedVal)
    {
        movement.addSpeedChangeValue += addRunSpeedVal;
        movement.addAnimationSpeedModifier_SpeedChangeArea += addRunAniSpeedVal;
        myBasicControl.myAnimControl.AddRunAnimSpeedBySpeedChangeEvent(movement.addAnimationSpeedModifier_SpeedChangeArea);

        

        if (0.0f <= delayTime)
        {
            StartCoroutine(RevertTime_AddSpeedChangeValue(delayTime));
        }
    }


    /// <summary>
    /// The count goes up before the first yield, that is, during StartCoroutine, so overlapping
    /// areas are counted at once.
    /// </summary>
    IEnumerator RevertTime_AddSpeedChangeValue(float delayTime)
    {
        movement.speedChangeAreaCount++;
        yield return new WaitForSeconds(delayTime);


        Reset_Set_AddSpeedChangeValue();
    }


    /// <summary>
    /// Clears the bonuses only when the last overlapping area expires. Example: two areas give
    /// count 2; the first expiry leaves 1 and returns, the second reaches 0 and clears both.
    /// </summary>
    void Reset_Set_AddSpeedChangeValue()
    {
        movement.speedChangeAreaCount--;
        if (movement.speedChangeAreaCount > 0.0f)
        {
            return;
        }


        movement.addSpeedChangeValue = 0.0f;
        movement.addAnimationSpeedModifier_SpeedChangeArea = 0.0f;
        myBasicControl.myAnimControl.ResetRunAnimSpeedBySpeedChangeEvent();
    }


    /// <summary>
    /// Does nothing at the cap and otherwise clamps. Example: runSpeed 9, cap 10, add 2 gives 11,
    /// clamped to 10.
    /// </summary>
    void SpeedUp(float addSpeed)
    {
        if (movement.runSpeedMaxLimited == movement.runSpeed)
        {
            return;
        }


        movement.runSpeed += addSpeed;
        if (movement.runSpeedMaxLimited < movement.runSpeed)
        {
            movement.runSpeed = movement.runSpeedMaxLimited;
            return;
        }
    }    


    /// <summary>
    /// Stores the gear state. A speedGear of -1 keeps the current speed. An inactive gear changes
    /// nothing else. An active gear sets vertical speed directly, or, when likeJump is set, to the
    /// takeoff speed for heightGear.
    /// </summary>
    public void SetGearInfo(bool activeGear, int typeGear, float speedGear, float gravityGear, bool likeJump = false, float heightGear = 0)
    {
        StopCoroutine_VerticalSpeedChangeDelayTime();


        gear.active = activeGear;
        gear.type = typeGear;
        gear.gravity = gravityGear;


        if (speedGear != -1.0f)
        {
            movement.speed = speedGear;
        }


        if (activeGear == false)
        {
            return;
        }

        
        if (likeJump == false)
        {
            movement.verticalSpeed = gravityGear;
        }
        else
        {
			movement.verticalSpeed = CalculateJumpVerticalSpeed(heightGear);
			movement.inAirVelocity = Vector3.zero;
        }
        
    }


    /// <summary>
    /// Type -1 brings back Update's rise clamp and normal gravity in ApplyGravity.
    /// </summary>
    public void ReleaseGearInfo()
    {
        gear.active = false;
        gear.type = -1;
        gear.gravity = 0.0f;
    }


    void CheckLandingForReset()
    {
        ScoreManager.Instance.ResetComboCount();

    }


    void CheckLandingForGear()
    {
        ReleaseGearInfo();
        myBasicControl.myGearControl.SetLandingGear();
    }


    void CheckLandingForCrashedAir()
    {
        myBasicControl.isFallingCrashedAir = false;
    }


    /// <summary>
    /// Runs the air-ending callback only when the ending flag is set and a delegate is assigned.
    /// </summary>
    void CheckLandingForEndingPlay()
	{
        if(IsEndingPlayAir == false)
        {
            return;
        }
		if (DoEndingPlayForAirDelegate == null)
		{
			return;
		}

        DoEndingPlayForAirDelegate(true);
	}

    /// <summary>
    /// Runs a slide that was reserved while airborne, if it is still within its time window.
    /// </summary>
    void CheckLandingForSlidingActionReservation()
    {
        DoPlayerActionReservation(Asset_Common.PlayerActionReservation.eReserve_Sliding);
    }
    

    /// <summary>
    /// Same hooks as a landing, without the sliding reservation and the ending callback.
    /// </summary>
    void CheckCrash()
    {
        CheckLandingEnchant();
        CheckLandingForReset();
        CheckLandingForGear();
        CheckLandingForCrashedAir();

    }


    void CheckLanding()
    {
        CheckLandingEnchant();
        CheckLandingForReset();
        CheckLandingForGear();
        CheckLandingForCrashedAir();
        CheckLandingForSlidingActionReservation();
        CheckLandingForEndingPlay();

    }


    public void CheckCrashedLanding()
    {
        CheckLandingEnchant();
        CheckLandingForReset();
        CheckLandingForGear();
        CheckLandingForCrashedAir();
    }


    /// <summary>
    /// Paired with CheckJumpingEnchant: when the skill value is positive, enchant state 8 is set
    /// while airborne and cleared on landing.
    /// </summary>
    void CheckLandingEnchant()
    {
        int value = (int)SkillManager.GetInstance().GetValue(802);
        
        if (value > 0)
        {

            DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Clear(8);
        }
        
    }


    void CheckJumping()
    {
        if (jump.jumping == false)
        {
            return;
        }

        CheckJumpingEnchant();
    }


    void CheckJumpingEnchant()
    {
        if (jump.jumping == false)
        {
            return;
        }


        int value = (int)SkillManager.GetInstance().GetValue(802);

        if (value > 0)
        {
            DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Set(8);
        }
        
    }


    /// <summary>
    /// Only one action can be pending. A new reservation replaces the old one and restarts its
    /// timestamp.
    /// </summary>
    public Asset_Common.PlayerActionReservation PlayerActionReservation
    {
        get;
        set;
    }

    public float TimeKeepReservation
    {
        get;
        set;
    }

    /// <summary>
    /// Only clears the reservation if it matches, so releasing a slide never cancels a pending
    /// jump.
    /// </summary>
    public void ReleasePlayerActionReservation(Asset_Common.PlayerActionReservation action)
    {
        if (action != PlayerActionReservation)
        {
            return;
        }

        PlayerActionReservation = Asset_Common.PlayerActionReservation.eReserve_None;
        TimeKeepReservation = 0.0f;
    }


    /// <summary>
    /// Runs the pending action only if it is the one asked for and its window has not run out: 0.4
    /// s for a jump, 30 s for a slide. The reservation is always cleared first. Example: a jump
    /// reserved at t=10 runs at 10.3 but is dropped at 10.5.
    /// </summary>
    public void DoPlayerActionReservation(Asset_Common.PlayerActionReservation action)
    {
        if (action != PlayerActionReservation)
        {
            return;
        }
        

        switch (PlayerActionReservation)
        {
            case Asset_Common.PlayerActionReservation.eReserve_Jump:
            {
                bool canKeepReservation = false;
                if (CheckTimeKeepReservation(PlayerActionReservation, 0.4f))
                {
                    canKeepReservation = true;
                }

                ReleasePlayerActionReservation(PlayerActionReservation);

                if (canKeepReservation && (false == DB_PlayScene.Instance.m_TutorialDB.IsProgress))
                {
                    ActionJump();
                }
            }
            break;

            case Asset_Common.PlayerActionReservation.eReserve_Sliding:
            {
                bool canKeepReservation = false;
                if (CheckTimeKeepReservation(PlayerActionReservation, 30.0f))
                {
                    canKeepReservation = true;
                }

                ReleasePlayerActionReservation(PlayerActionReservation);

                if (canKeepReservation && (false == DB_PlayScene.Instance.m_TutorialDB.IsProgress) && (false == isInDeliveryArea))
                {
                    ActionSlide();
                }
            }
            break;
        }
    }


    public void SetPlayerActionReservation(Asset_Common.PlayerActionReservation action)
    {
        PlayerActionReservation = action;
        TimeKeepReservation = Time.time;
    }
    
    /// <summary>
    /// True while the current time is within checkTime of the moment the reservation was stored.
    /// </summary>
    bool CheckTimeKeepReservation(Asset_Common.PlayerActionReservation action, float checkTime)
    {
        return (Time.time <= TimeKeepReservation + checkTime) ? true : false;
    }


    /// <summary>
    /// Turns a jump press made while grounded into a jump reservation, using the keyboard button or
    /// the touch pad.
    /// </summary>
    public void InputAction_PlayerActionReservation()
    {
        if (isKeyboard)
        {
            if (canControl)
            {
                // Jump
                if (Input.GetButtonDown("Jump") && (jump.jumping == false))
                {
                    SetPlayerActionReservation(Asset_Common.PlayerActionReservation.eReserve_Jump);
                }
            }
        }
        else
        {
            TouchPad_Jump_PlayerActionReservation();
        }
    }

    /// <summary>
    /// Uses the shared keyState flag for edge detection, so a held finger reserves only once per
    /// press.
    /// </summary>
    void TouchPad_Jump_PlayerActionReservation()
    {
        int jumpTapcount = jumpTouchPad.tapCount;
        bool jumpPress = jumpTouchPad.IsFingerDown();

        // Jump
        if (jumpPress != false)
        {
            if (DB_PlayScene.keyState.jumping == false)
            {
                DB_PlayScene.keyState.jumping = true;
				
                if (jump.jumping == false)
				{
					SetPlayerActionReservation(Asset_Common.PlayerActionReservation.eReserve_Jump);
				}
            }
        }
        else
        {
            if (DB_PlayScene.keyState.jumping != false)
            {
                DB_PlayScene.keyState.jumping = false;
            }
        }
    }
    /// <summary>
    /// Does nothing while the gear bans jumping. In a stand-jump area it requests a stand jump;
    /// otherwise it requests a default jump and marks it as key-started for the gear combo.
    /// </summary>
    public void ActionJump()
    {
        if (myBasicControl.Gear_Ban_Jump())
        {
            return;
        }


        if (jump.isStandJumpArea)
        {
            DoJump(CommonEnum.JUMP_STATE.eJumpState_StandJump);
        }
        else
        {
            DoJump(CommonEnum.JUMP_STATE.eJumpState_DefaultJump);
            IsDefaultJumpByKeyDown = true;
        }
        
        DB_PlayScene.Instance.PlayLog(4, 1);
    }
	
	
	/// <summary>
	/// Refuses a dive while the gear bans it, in a stand-jump area, while the ultra-jump block time
	/// is still ahead, or while already diving or catching. A passed block time is reset to -10.
	/// Otherwise it only records the request; ApplyJumping starts the dive.
	/// </summary>
	public void ActionDive(bool isSwipe)
	{
        if (myBasicControl.Gear_Ban_Dive())
        {
            return;
        }
		if (jump.isStandJumpArea)
		{
			return;
		}
        if (jump.m_timePreventDiveForUltraJump > Time.time)
        {
            return;
        }
        jump.m_timePreventDiveForUltraJump = -10.0f;

		if (jump.Is_JumpType(CommonEnum.JUMP_TYPE.eDivingJump))
		{
            return;
		}
        
        if (jump.Is_JumpType(CommonEnum.JUMP_TYPE.ePreCatchJump))
        {
            return;
        }
        if (jump.Is_JumpType(CommonEnum.JUMP_TYPE.eCatchJump))
        {
            return;
        }


		jump.lastButtonTime = Time.time;
        jump.inputDiveSwipe = isSwipe;
		jump.jumpState = CommonEnum.JUMP_STATE.eJumpState_DivingJump;
	}
	
	
	/// <summary>
	/// Refuses when sliding input is banned. A character that is not moving and not in a stand-jump
	/// area may slide only during an area event.
	/// </summary>
	public void ActionSlide(bool begin = true)
	{
		if( DB_PlayScene.Instance.m_SlidingCommonDB.IsBanSlidingInput )
		{
			return;
		}
        if (!movement.isMoving && !jump.isInStandJumpArea)
		{
			if(!DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent)
			{
				return;
			}
		}

		
		ChangeSliding(begin);
	}
	
	
	public void ActionGear(bool active)
	{
        myBasicControl.myGearControl.DoGear(active, true);
	}

	
    public void ActionDelivery()
	{
        myBasicControl.myDeliveryControl.ThrowDelivery();
	}


    /// <summary>
    /// Counts presses only while waiting to be revived. Once the count reaches the limit, the next
    /// call revives. On keyboard this is called every frame while control is off, so only
    /// Jump-button-down frames count; touch callers call it only on a press.
    /// </summary>
    public void ActionLifeBack()
    {
        if (outerDeathState == CommonEnum.DEATH_STATE.eStandByDeath)
        {
            // touch pad
            if (lifeBackLimitCount <= lifeBackCount)
            {
                DoLifeBack();
            }
                
            // keyboard  
            else if (isKeyboard)
            {
                if (Input.GetButtonDown("Jump"))
                {
                    lifeBackCount++;
                }
            }
            // touch pad
            else  
            {
                lifeBackCount++;
            }
        }
    }


    /// <summary>
    /// Ends the life-back: plays the animation, shakes the camera, hides the indicator, stops the
    /// timer and resets the counter and death state.
    /// </summary>
    void DoLifeBack()
    {
        myBasicControl.myAnimControl.LifeBackSuccess();
        PlayManager.Instance.CameraShaking(m_lifeBackCamShakeMagnitude, m_lifeBackCamShakeTime, m_lifeBackCamShakeDelay);
        UIPlayManager.Instance.LifeBackIndicator.Hide();

        StopLifeBackTimer();
        outerDeathState = CommonEnum.DEATH_STATE.eNone;
        lifeBackCount = 0;
        myBasicControl.ChangeLayer(true);
        m_goSlidingEvent = null;

    }

    
    /// <summary>
    /// Stops the timer and also raises the cancel flag for a loop that might still be polling it.
    /// </summary>
    public void CancleStopLifeBackTimer()
    {
        StopLifeBackTimer();
        m_canclelifeBackTimer = true;
    }

    void StopLifeBackTimer()
    {
        StopCoroutine("ActiveLifeBackTimer");
    }


    public void StartLifeBackTimer()
    {
        m_canclelifeBackTimer = false;
        StartCoroutine("ActiveLifeBackTimer");
    }


    /// <summary>
    /// Revives once the time runs out or enough presses arrive, and exits quietly on cancel.
    /// Example: limit 1.5 waits 0.2 s, then polls every 0.1 s until 1.3 s later.
    /// </summary>
    IEnumerator ActiveLifeBackTimer()
    {

        float waitTime = 0.2f;
        yield return new WaitForSeconds(waitTime);


        float endTime = Time.time + (lifeBackLimitTime - waitTime);


        while (true)
        {
            if (endTime < Time.time)
            {
                DoLifeBack();
                yield break;
            }

            if (m_canclelifeBackTimer)
            {
                m_canclelifeBackTimer = false;
                yield break;
            }


            if (lifeBackLimitCount <= lifeBackCount)
            {
                DoLifeBack();
                yield break;
            }


            yield return new WaitForSeconds(0.1f);
        }
    }
    
    
    /// <summary>
    /// Nothing happens while the pause menu is open. On keyboard the else-if chain handles at most
    /// one key event per frame; touch checks gear, then jump, then sliding every frame.
    /// </summary>
    void InputAction()
	{
        if (UIPlay_PauseMenu_Controller.m_Activate)
        {
            return;
        }

		if (m_preventInputAction != false)
        {
            InputAction_Monitor();
            return;
        }
        

        if (isKeyboard)
        {
            if (canControl)
            {
                // Dive
                if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.B))
                {
                    if (jump.jumping == false)
                    {
                        ActionDive(false);
                    }
                }
                // Jump
                else if (Input.GetKeyDown(KeyCode.Space))
                {
                    // Space is a two-stage input: a press on the ground jumps, and a press in the
                    // air requests a dive.
                    DB_PlayScene.keyState.jumping = true;
                    // Second Jump
                    if (jump.jumping)
                    {
                        DoActionDive();
                    }
                    // First Jump
                    else
                    {
                        DoActionJump();
                    }
                }
                else if (Input.GetKeyUp(KeyCode.Space))
                {
                    DB_PlayScene.keyState.jumping = false;
                    IsDefaultJumpByKeyDown = false;
                }
                // Sliding
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    DB_PlayScene.keyState.sliding = true;

                    if (jump.jumping == false)
                    {
                        ActionSlide();
                    }
					else
					{
						// A slide pressed in the air is reserved and runs on landing. Releasing
						// the key in the air cancels the reservation.
						SetPlayerActionReservation(Asset_Common.PlayerActionReservation.eReserve_Sliding);
					}
                }
                else if (Input.GetKeyUp(KeyCode.DownArrow))
                {
                    if (DB_PlayScene.keyState.sliding != false)
                    {
                        DB_PlayScene.keyState.sliding = false;

                        if (jump.jumping == false)
                        {
                            ActionSlide(false);
                        }
						else
						{
							ReleasePlayerActionReservation(Asset_Common.PlayerActionReservation.eReserve_Sliding);
						}
                    }
                }
                // Delivery
                else if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    ActionDelivery();
                }
            }
			else
			{
                ActionLifeBack();
			}
        }
        else
        {
			//	Gear
			TouchPad_Gear();

			//	Jump
			TouchPad_Jump();
			
			//  Sliding
			TouchPad_Sliding();
        }        
	}
	

    /// <summary>
    /// Keeps the shared key-state flags in step while normal actions are blocked. Only slides can
    /// still fire, through the KeyDown/KeyUp helpers.
    /// </summary>
    void InputAction_Monitor()
    {
        if (isKeyboard)
        {
            if (canControl)
            {
                if (Input.GetKeyDown(KeyCode.Space))
                {
                    KeyDown_JumpingForMonitor();
                }
                else if (Input.GetKeyUp(KeyCode.Space))
                {
                    KeyUp_JumpingForMonitor();
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    KeyDown_SlidingForMonitor();
                }
                else if (Input.GetKeyUp(KeyCode.DownArrow))
                {
                    KeyUp_SlidingForMonitor();
                }
            }
        }
        else
        {
            // Sliding
            TouchPad_Monitor_Sliding();
        }
    }


    /// <summary>
    /// Turns the sliding pad state into press and release events. The helpers act only on changes.
    /// </summary>
    void TouchPad_Monitor_Sliding()
    {
        int slidingTapcount = slidingTouchPad.tapCount;
        bool slidingPress = slidingTouchPad.IsFingerDown();


        if (slidingPress != false)
        {
            KeyDown_SlidingForMonitor();
        }
        else
        {
            KeyUp_SlidingForMonitor();
        }
    }


    /// <summary>
    /// Same edge handling for the jump pad, which only updates the flags.
    /// </summary>
    void TouchPad_Monitor_Jumping()
    {
        int jumpTapcount = jumpTouchPad.tapCount;
        bool jumpPress = jumpTouchPad.IsFingerDown();


        if (jumpPress != false)
        {
            KeyDown_JumpingForMonitor();
        }
        else
        {
            KeyUp_JumpingForMonitor();
        }
    }


    /// <summary>
    /// Acts only on a change from released to pressed. The slide starts only outside area events
    /// and while grounded.
    /// </summary>
    void KeyDown_SlidingForMonitor()
    {
		if( !DB_PlayScene.keyState.sliding ) 
		{
            DB_PlayScene.keyState.sliding = true;
			if( !DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent && !jump.jumping )
			{
				DoActionSlide(true);
			}
		}
    }


    void KeyUp_SlidingForMonitor()
    {
		if( DB_PlayScene.keyState.sliding )
		{
			DB_PlayScene.keyState.sliding = false;
			if( !DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent && !jump.jumping )
			{
				DoActionSlide(false);
			}
		}
    }


    void KeyDown_JumpingForMonitor()
    {
		if( !DB_PlayScene.keyState.jumping ) 
		{
            DB_PlayScene.keyState.jumping = true;
		}
    }


    void KeyUp_JumpingForMonitor()
    {
		if( DB_PlayScene.keyState.jumping ) 
		{
            DB_PlayScene.keyState.jumping = false;
            IsDefaultJumpByKeyDown = false;
		}
    }
    
    
    /// <summary>
    /// With control on a press jumps; with control off it counts toward life-back.
    /// </summary>
    void DoActionJump()
    {
		if( canControl != false )
		{
            ActionJump();
		}
		else
		{
			ActionLifeBack();
		}
    }
    
    
    void DoActionDive()
    {
        if (canControl != false)
        {
            if (jump.jumping)
            {
                ActionDive(true);
            }
        }
        else
        {
            ActionLifeBack();
        }
    }
    
    
    /// <summary>
    /// With control off, only a press counts toward life-back, and not during the tutorial. A
    /// release does nothing.
    /// </summary>
    void DoActionSlide(bool begin)
    {
        if (canControl != false)
        {
            ActionSlide(begin);
        }
        else
        {
            if (begin != false)
            {
				if( !DB_PlayScene.Instance.m_TutorialDB.IsProgress )
				{
                	ActionLifeBack();
				}
            }
        }
    }
    

    void DoActionGear(bool active)
    {
        if (canControl != false)
        {
            ActionGear(active);
        }
    }
    

    void DoActionThrowDelivery()
    {
        if (canControl != false)
        {
            ActionDelivery();
        }
    }

    
	/// <summary>
	/// Ignored during an area event. The shared flag makes a held finger act once: a first press
	/// jumps, and a press while jumping requests a dive with the swipe flag set, so ApplyJumping
	/// does not need a held key.
	/// </summary>
	void TouchPad_Jump()
	{
		if(DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent)
		{
			return;
		}
		
		int jumpTapcount = jumpTouchPad.tapCount;
		bool jumpPress = jumpTouchPad.IsFingerDown();
		
		// Jump
		if( jumpPress != false)
		{
            if (DB_PlayScene.keyState.jumping == false)
            {
                DB_PlayScene.keyState.jumping = true;
				
				// First Jump
				if (jump.jumping == false)
				{
                	DoActionJump();
				}
                // Second Jump
				else
				{
					DoActionDive();
				}
            }
		}
		else
		{
            if (DB_PlayScene.keyState.jumping != false)
            {
                DB_PlayScene.keyState.jumping = false;
                IsDefaultJumpByKeyDown = false;
            }
		}
	}
	

    /// <summary>
    /// In a delivery area a press throws the delivery and a release does nothing. Elsewhere it
    /// slides on the ground, or reserves or cancels a slide while airborne.
    /// </summary>
    void TouchPad_Sliding()
    {
        int slidingTapcount = slidingTouchPad.tapCount;
        bool slidingPress = slidingTouchPad.IsFingerDown();


        if (slidingPress != false)
		{
            if (DB_PlayScene.keyState.sliding == false)
            {
                DB_PlayScene.keyState.sliding = true;
				
				if( isInDeliveryArea )
				{
					DoActionThrowDelivery();
				}
				else
				{
					if (jump.jumping == false)
					{
						DoActionSlide(true);
					}
					else
					{
						SetPlayerActionReservation(Asset_Common.PlayerActionReservation.eReserve_Sliding);
					}
				}
            }
        }
        else
        {
            if (DB_PlayScene.keyState.sliding != false)
            {
                DB_PlayScene.keyState.sliding = false;

				if( isInDeliveryArea )
				{
				}
				else
				{
					if (jump.jumping == false)
					{
						DoActionSlide(false);
					}
					else
					{
						ReleasePlayerActionReservation(Asset_Common.PlayerActionReservation.eReserve_Sliding);
					}
				}
            }
        }
		
    }
	
	
	/// <summary>
	/// Holding both pads starts the gear and letting go of either stops it. The latches make each
	/// hold send one start and one stop.
	/// </summary>
	void TouchPad_Gear()
	{
        if (canControl == false)
        {
            return;
        }
		if (jump.isStandJumpArea)
		{
			return;
		}
		if(DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent)
		{

			return;
		}

        Joystick jumpTouch = jumpTouchPad;
        Joystick slidingTouch = slidingTouchPad;
        
        // input state
        bool jumpInputDown = jumpTouch.IsFingerDown();
        bool slidingInputDown = slidingTouch.IsFingerDown();
		

        // using booster
        if (IsActiveCoroutine_UseGear == false)
        {
            // A two-pad press on the ground, or during a key-started default jump, starts the
            // short lock coroutine. That coroutine sets both flags right away, so this call
            // returns below before the latch runs.
            if (jumpInputDown && slidingInputDown)
            {
                if (jump.jumping == false)
                {
                    UseGearAfterJump();
                }
                else if (IsDefaultJumpByKeyDown)
                {
                    IsDefaultJumpByKeyDown = false;
                    UseGearAfterJump();
                }
            }
        }
        if (IsLockUseGear && IsActiveCoroutine_UseGear)
		{
			return;
		}
        
        
		// Touch Bus
		bool controllGear = false;
        bool releaseGear = false;
        

        // Gear Inactive
        if (canGearInactiveTouchPad)
        {
            if (!jumpInputDown || !slidingInputDown)
            {
                releaseGear = true;
                canGearInactiveTouchPad = false;
            }
        }

        
		
        // Print 
        if (releaseGear)
        {
            DoActionGear(false);
        }

        
        // GearControll Set
        if ((canGearInactiveTouchPad == false) && jumpInputDown && slidingInputDown)
        {
            canGearActiveTouchPad = true;
        }
        // Gear Active
        if (canGearActiveTouchPad)
        {
            controllGear = true;
            canGearActiveTouchPad = false;
            canGearInactiveTouchPad = true;
        }
		
        // Print 
        if (controllGear)
        {
            DoActionGear(true);
        }
	}


    /// <summary>
    /// Skipped in the gear tutorial. It is restarted by name, so at most one instance runs.
    /// </summary>
    public void UseGearAfterJump()
    {
        if( DB_PlayScene.Instance.m_TutorialDB.IsGearTutorial )
        {
            return;
        }
		
		StopCoroutine("yUseGearAfterJump");
		StartCoroutine("yUseGearAfterJump");
    }


    /// <summary>
    /// The flags are set before the first yield, so TouchPad_Gear sees them in the same frame.
    /// After 0.2 s the lock clears only if both pads are still held. A lock left set without the
    /// active flag no longer blocks TouchPad_Gear.
    /// </summary>
    IEnumerator yUseGearAfterJump()
    {
        IsActiveCoroutine_UseGear = true;
        IsLockUseGear = true;

        yield return new WaitForSeconds(0.2f);


        bool leftDown = jumpTouchPad.IsFingerDown();
        bool rightDown = slidingTouchPad.IsFingerDown();

        if (leftDown && rightDown)
        {
            IsLockUseGear = false;
        }

        IsActiveCoroutine_UseGear = false;
    }
    
	
	/// <summary>
	/// A value of 0 means keep the current speed.
	/// </summary>
	void SetMomentarySpeed(float momentarySpeed)
	{
		if( momentarySpeed != 0.0f )
		{
			movement.speed = momentarySpeed;
		}
	}
	
	
	/// <summary>
	/// The tutorial events skip the canControl check and the input edge handling, but each action
	/// keeps its own checks, such as the gear bans.
	/// </summary>
	public void TutorialEvent_ActionJump(float momentarySpeed)
	{
		SetMomentarySpeed(momentarySpeed);
		ActionJump();
	}
	public void TutorialEvent_ActionDive(float momentarySpeed)
	{
		SetMomentarySpeed(momentarySpeed);
        ActionDive(true);
	}
	public void TutorialEvent_ActionSlide(float momentarySpeed)
	{
		SetMomentarySpeed(momentarySpeed);
		ActionSlide();
	}
    public void TutorialEvent_ActionCatch(float momentarySpeed)
    {
		SetMomentarySpeed(momentarySpeed);
        DoJump(CommonEnum.JUMP_STATE.eJumpState_PreCatchJump);
    }
    public void TutorialEvent_ActionCatchJump(float momentarySpeed)
    {
        SetMomentarySpeed(momentarySpeed);
        // Set before the request because ApplyJumping_CatchJump passes outerAnimID to the
        // animation.
        outerAnimID = AnimationManager.PlayerAnimationID.CASE_CATCH_JUMP;
        DoJump(CommonEnum.JUMP_STATE.eJumpState_CatchJump);
    }
    public void TutorialEvent_ActionClimb(float momentarySpeed)
	{
		SetMomentarySpeed(momentarySpeed);
        DoJump(CommonEnum.JUMP_STATE.eJumpState_PreClimbJump);
	}
    public void TutorialEvent_ActionClimbJump(float momentarySpeed)
    {
        SetMomentarySpeed(momentarySpeed);
        DoJump(CommonEnum.JUMP_STATE.eJumpState_ClimbJump);
    }
    /// <summary>
    /// Plays only the revival animation and layer change. It does not touch the counter, the timer
    /// or the death state.
    /// </summary>
    public void TutorialEvent_ActionLifeBack(float momentarySpeed)
	{
		SetMomentarySpeed(momentarySpeed);
        if (myBasicControl && myBasicControl.myAnimControl)
        {
            myBasicControl.myAnimControl.LifeBackSuccess();
            myBasicControl.ChangeLayer(true);
        }
	}
	public void TutorialEvent_ActionDelivery(float momentarySpeed)
	{
		SetMomentarySpeed(momentarySpeed);
		ActionDelivery();
	}
    
}
