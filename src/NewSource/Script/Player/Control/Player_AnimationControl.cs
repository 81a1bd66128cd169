/*
 * Drives one player character's legacy Animation component and its PlayMaker animation-graph FSM
 * in response to movement and damage events. It also starts the scripted jumps (pass, ultra, drop,
 * climb) by writing values into Player_Controller and then calling DoJump. Most public Did*
 * methods share one pattern: they return early once DeathAfterCrash is set or the ending has been
 * touched, release the sliding collider through InitializedBeforeAction, and look up this player's
 * clip name through AnimationManager. They then play, blend or queue that clip, often with the run
 * loop queued behind it. Sliding is coordinated through the shared DB_SlidingCommonInfo (its input
 * timestamp and slidingAniState) and through coroutines that wait on a clip's normalized time.
 * Update watches LifeManager and starts the post-death result screen once.
 */
using UnityEngine;
using System.Collections;
using Shared;

public class Player_AnimationControl : MonoBehaviour
{
	/// <summary>
	/// Unity's legacy Animation gives this suffix to the copy that PlayQueued creates. Appending it
	/// to the run clip name finds the queued copy, so its speed can be kept equal to the playing
	/// run state.
	/// </summary>
	private const string animClone = " - Queued Clone";

	/// <summary>
	/// Cast to int and passed with each animation ID to the name controller, so the same animation
	/// ID can resolve to a different clip name for each player index.
	/// </summary>
	public CommonEnum.PLAYER_INDEX m_playerIndex;
	/// <summary>
	/// Awake calls Init on it. ChangeRunAnimSpeedUpByRunAnimSpeedTable walks runAnimSpeedList with
	/// itorRunAnim and records the applied speed in currentRunAnim, which
	/// ResetRunAnimSpeedBySpeedChangeEvent later restores.
	/// </summary>
	public RunAnimSpeedUpInfo runAnimSpeedUp;
	/// <summary>
	/// Once true, Play, the run-speed changers and every Did* method return without touching the
	/// Animation, leaving the character to the death FSM. SendFSMEvent_toDeathAnim sets it, and so
	/// does DoDeathAnim2 when it is not a stand-by death. Within this class only Awake clears it.
	/// </summary>
	[System.NonSerialized]
	public bool DeathAfterCrash;
	/// <summary>
	/// Lets DidSliding go ahead when the character is standing still and not auto-running. In that
	/// case control is first reverted to auto-run.
	/// </summary>
	[System.NonSerialized]
	public bool hasSlideTrigger;
	
	// 攻撃を受けた時に、加える鉛直方向速度の倍率。
	public float verticalSpeedRatioForAirDeath = 2.0f;
	
	// Runアニメーション開始からの速度を徐々に上げる演出用変数。(外部から操作する)
	public float runFastAnimSpeedStart = 1.0f;
	public float runFastAnimSpeedEnd = 1.0f;
	
	// キャリアが落下エリアに落ちたときにライフが減算されるまでの時間。
	public float waitTimeCheckLifeFallIntoHazardPool = 0.3f;
	
	// Postでしかライフ0で死ねなかったでも、Post固定GOでも
	[System.NonSerialized]
	public bool PostRunning = true;
	
	// AdventureRunSceneのみで使用。
	[System.NonSerialized]
	public bool m_isOnceDoPostDeath = true;
	
	private CharacterController m_charController;
	private Player_Controller m_myController;
	private Player_BasicControl m_myBasicControl;
	private Transform m_transform;
	/// <summary>
	/// Awake reads the capsule collider, Animation and PlayMakerFSM from this object only when it
	/// is assigned. Otherwise all three stay null, and the methods that send FSM events return
	/// early.
	/// </summary>
	public GameObject m_model;
	private Animation m_modelAnim;
	private Player_CapsuleColliderControl m_modelCapCollider;
	/// <summary>
	/// Receives named transition events such as "To Crash Anim". It handles the transitions this
	/// class does not drive directly on the Animation.
	/// </summary>
	private PlayMakerFSM m_modelAniGraphFSM;
	public CCameraTargetAttributes m_cameraLookAt;
	
	// ワープ用の変数。クリアするために毎度Set(0,0,0)の必要あり。
	private Vector3 m_warpPosition = Vector3.zero;
	
	public Player_AnimationControl()
	{
	}
	
	/// <summary>
	/// Drops the component references and stops every coroutine this behaviour started. The
	/// sliding, life-back, ending and hazard-pool waits therefore do not resume after destruction.
	/// </summary>
	void OnDestroy()
	{
		m_myBasicControl = null;
		m_charController = null;
		m_myController = null;
		m_model = null;
		m_modelCapCollider = null;
		m_modelAnim = null;
		m_modelAniGraphFSM = null;
		
		m_cameraLookAt = null;
		
		base.StopAllCoroutines();
	}
	
	void Awake()
	{
		// 初期化
		m_transform = transform;
		// Sibling components on the same GameObject. Later code dereferences m_myController and
		// m_myBasicControl without null checks.
		m_charController = GetComponent<CharacterController>();
		m_myBasicControl = GetComponent<Player_BasicControl>();
		m_myController = GetComponent<Player_Controller>();
		if( m_model )
		{
			m_modelCapCollider = m_model.GetComponent<Player_CapsuleColliderControl>();
			m_modelAnim = m_model.GetComponent<Animation>();
			m_modelAniGraphFSM = m_model.GetComponent<PlayMakerFSM>();
		}
		runAnimSpeedUp.Init();
		
		DeathAfterCrash = false;
		
		PostRunning = true;   // Post上に乗って初めて走る
		
		m_isOnceDoPostDeath = true;
	}
	
	void Update()
	{
		// Makes the post-death sequence fire only once. Only Awake sets the flag back to true, so
		// after DoPostDeath this Update does nothing more.
		if(m_isOnceDoPostDeath)
		{
			if(LifeManager.Instance.IsLifeOff())
			{
				// If life reaches zero outside a play scene, the flag stays true and the check
				// repeats every frame until GameState reports a play scene.
				if(GameState.IsPlayScene())
				{
					m_isOnceDoPostDeath = false;
					DoPostDeath();
				}
			}
		}
	}
	
	/// <summary>
	/// Called at the start of most actions, so a capsule collider changed for sliding is put back
	/// as soon as the character switches to something else. Does nothing when the model has no such
	/// component.
	/// </summary>
	public void InitializedBeforeAction()
	{
		// SlidingEnd→ほか、へ遷移するタイミングでスライディング用コリジョンを解除しとく
		if( m_modelCapCollider )
		{
			m_modelCapCollider.Control_CapsuleCollider("end");
		}
	}
	
	/// <summary>
	/// Starts the run loop only when none of these blocking states holds: the controller object is
	/// on layer 17, the ending has been touched, a jump is active, the character is in a stand-jump
	/// area, it is not moving, the slide key is held, or a sliding area event is running. DidRun
	/// then applies its own death and ending checks.
	/// </summary>
	public void PlayRun()
	{
		if(m_myController.m_gameObject.layer == 17) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		if(m_myController.jump.jumping) {
			return;
		}
		
		if(m_myController.jump.isStandJumpArea) {
			return;
		}
		
		if( m_myController.movement.isMoving == false )
		{
			return;
		}
		
		if( DB_PlayScene.keyState.sliding ) {
			return;
		}
		
		if(DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent) {
			return;
		}
		
		DidRun();
	}
	
	/// <summary>
	/// Uses the same guards as PlayRun, one for one, but finishes in DidShieldRun.
	/// </summary>
	public void PlayShieldRun()
	{
		if(m_myController.m_gameObject.layer == 17) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		if(m_myController.jump.jumping) {
			return;
		}
		
		if(m_myController.jump.isStandJumpArea) {
			return;
		}
		
		if( m_myController.movement.isMoving == false )
		{
			return;
		}
		
		if( DB_PlayScene.keyState.sliding ) {
			return;
		}
		
		if(DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent) {
			return;
		}
		
		DidShieldRun();
	}
	
	// - - - - - - - - - - - - - - - -
	
	private string GetAnimName( AnimationManager.PlayerAnimationID animID )
	{
		// Returns whatever the name controller maps for this player index and ID. Play treats an
		// empty result as "no animation"; the Did* methods pass the name on unchecked.
		return AnimationManager.Instance.m_playerAnimationNameController.GetAnimationName(
			(int)m_playerIndex,
			(int)animID
		);
	}
	
	// Noneの場合は空文字を返すこと。
	
	private string GetRunAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_RUN );
	}
	private string Get1JumpAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_JUMP1 );
	}
	/// <summary>
	/// A shield item takes precedence over the random pick. Random.Range with int bounds excludes
	/// the upper bound, so r is 0, 1 or 2 with equal chance; for example, r = 1 selects JUMP2. The
	/// return after the switch is never reached with this range.
	/// </summary>
	private string GetRandom_1JumpAnimName()
	{
		if( m_myBasicControl.m_myShieldControl.IsExistShiledItem() ) {
			return GetAnimName( AnimationManager.PlayerAnimationID.CASE_SHIELD_JUMP );
		}
		else
		{
			int r = Random.Range(0, 3);
			switch(r)
			{
			case 0:
				return GetAnimName( AnimationManager.PlayerAnimationID.CASE_JUMP1 );
			case 1:
				return GetAnimName( AnimationManager.PlayerAnimationID.CASE_JUMP2 );
			case 2:
				return GetAnimName( AnimationManager.PlayerAnimationID.CASE_JUMP3 );
			}
		}
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_JUMP1 );
	}
	private string GetLandAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_LAND );
	}
	private string GetCrashRunAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_CRASH_RUN );
	}
	private string GetCrashAirAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_CRASH_AIR );
	}
	private string GetCrashLandAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_CRASH_LAND );
	}
	private string GetSlidingStartAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_SLIDING_START );
	}
	private string GetSlidingLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_SLIDING_LOOP );
	}
	private string GetSlidingEndAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_SLIDING_END );
	}
	private string GetDivingAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_DIVING );
	}
	private string GetDivingLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_DIVING_LOOP );
	}
	private string GetDivingLandAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_DIVING_LAND );
	}
	private string GetPreCatchJumpAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_CATCH );
	}
	private string GetFallAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_FALL );
	}
	private string GetRideGliderLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_RIDE_GLIDER );
	}
	private string GetRidePropellerUpLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_RIDE_PROPELLER_U );
	}
	private string GetRidePropellerDownLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_RIDE_PROPELLER_D );
	}
	private string GetRideRocketUpLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_RIDE_ROCKET_U );
	}
	private string GetRideRocketDownLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_RIDE_ROCKET_D );
	}
	private string GetRideBooster2AnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_RIDE_BOOSTER2 );
	}
	private string GetDeathAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_DEATH );
	}
	private string GetPassJumpAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_PASSJUMP );
	}
	private string GetStandUpRunAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_STANDUPRUN );
	}
	private string GetThrowDeliveryAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_THROW_DELIVERY );
	}
	private string GetThrowDeliveryJumpAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_THROW_DELIVERY_JUMP );
	}
	private string GetClimbStartAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_CLIMB_START );
	}
	private string GetClimbEndAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_CLIMB_END );
	}
	private string GetDrownAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_DROWN );
	}
	private string GetShieldRunAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_SHIELD_RUN );
	}
	private string GetShieldJumpAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_SHIELD_JUMP );
	}
	private string GetShieldFallAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_SHIELD_FALL );
	}
	private string GetStandJumpAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_STAND_JUMP );
	}
	private string GetStandLandAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_STAND_LAND );
	}
	private string GetStandLoopAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_STAND_LOOP );
	}
	private string GetRevivalAnimName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_REVIVAL );
	}
	
	// - - - - - - - - - - - - - - - -
	
	private string GetEndingPlayClearAniName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_ENDING_PLAY_CLEAR );
	}
	private string GetEndingPlayClearAirAniName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_ENDING_PLAY_CLEAR_AIR );
	}
	private string GetEndingPlayFailAniName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_ENDING_PLAY_FAIL );
	}
	private string GetEndingPlayFailAirAniName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_ENDING_PLAY_FAIL_AIR );
	}
	private string GetStandUpAniName()
	{
		return GetAnimName( AnimationManager.PlayerAnimationID.CASE_STAND_UP );
	}
	
	/// <summary>
	/// Looks up the AnimationState first. If play is set it starts the clip, and if queuedRun is
	/// set and the player is not dead it queues the run loop behind the clip. It then waits frame
	/// by frame until the clip nears the normalized time ratio. Callers chain it with
	/// StartCoroutine to build staged timelines on a single clip.
	/// </summary>
	private IEnumerator WaitForAnimation( string name, float ratio, bool play, bool queuedRun )
	{
		AnimationState animState = m_modelAnim[ name ];
		
		if( play ) {
			m_modelAnim.Play( name );
		}
		
		if(queuedRun && !DeathAfterCrash) {
			PlayQueuedRun();
		}
		
		// Adding one frame's deltaTime lets the wait end a frame early. Example: ratio 0.5,
		// normalizedTime 0.48, deltaTime 0.033 gives 0.513, which is not below 0.5, so the wait
		// ends. With ratio 0.0 the loop never runs and the coroutine returns right after playing.
		while( ( animState.normalizedTime + float.Epsilon + Time.deltaTime ) < ratio )
		{
			yield return new WaitForEndOfFrame();
		}
	}
	
	// - - - - - - - - - - - - - - - -
	
	public void Stop()
	{
		// Stops every clip on the model, including any queued copies.
		m_modelAnim.Stop();
	}
	
	// - - - - - - - - - - - - - - - -
	
	// simple singlePlay
	public void Play( AnimationManager.PlayerAnimationID animID )
	{
		// Unlike the Did* methods, this neither checks the ending flag nor resets the sliding
		// collider. It only skips empty names, so IDs mapped to nothing are silently ignored.
		if(DeathAfterCrash) {
			return;
		}
		
		string animName = GetAnimName( animID ) as string;   // ( 開発用の場合、文字列が返ってくる )
		if( animName.Length == 0 )
		{ // NONEだったりしたら
			return;
		}
		
		m_modelAnim.Play( animName );
	}
	
	// - - - - - - - - - - - - - - - -
	
	public void ChangeRunAnimSpeedUpByRunAnimSpeedTable()
	{
		// Each successful call applies the next table entry to the run state. Example: list {1.0,
		// 1.2, 1.5} with itorRunAnim 1 sets the speed to 1.2, stores 1.2 in currentRunAnim and
		// advances the index to 2. Once the index reaches the list length, further calls do
		// nothing.
		if(DeathAfterCrash) {
			return;
		}
		
		int setLength = runAnimSpeedUp.runAnimSpeedList.Length;
		if (setLength == 0) {
			return;
		}
		
		int count = runAnimSpeedUp.itorRunAnim;
		if (setLength <= count) {
			return;
		}
		
		// アニメーションスピードチェンジ
		string str = GetRunAnimName();
		AnimationState animState = m_modelAnim[str];
		if (animState == null) {
			return;
		}
		
		// Run中に速度をあげて、QueuedRunに復帰したときに速度を戻すようにQueueRunに速度を適用する。
		animState.speed = runAnimSpeedUp.runAnimSpeedList[count];
		// This baseline is what ResetRunAnimSpeedBySpeedChangeEvent returns to. Speed-change
		// events add on top of it without changing it.
		runAnimSpeedUp.currentRunAnim = animState.speed;
		runAnimSpeedUp.itorRunAnim++;
		
		// A queued clone exists only while a run is queued. Without one, only the main state
		// changes, and PlayQueuedRun copies the speed when it next queues the run.
		str += animClone;
		AnimationState animState2 = m_modelAnim[str];
		if(animState2) {
			animState2.speed = animState.speed;
		}
	}
	
	/// <summary>
	/// Sets the named state's speed outright rather than adding to it. Returns quietly when the
	/// player is dead or the clip name is unknown.
	/// </summary>
	private void ChangeAnimSpeed( string animName, float speedModifier, float addSpeedModifier = 0.0f )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		// アニメーションスピードチェンジ
		AnimationState animState = m_modelAnim[animName];
		if (animState == null) {
			return;
		}
		
		// アニメーションスピードチェンジ
		animState.speed = speedModifier;
	}
	
	// スピード変更イベント用
	public void AddRunAnimSpeedBySpeedChangeEvent(float addSpeedModifier)
	{
		if(DeathAfterCrash) {
			return;
		}
		
		// アニメーションスピードチェンジ
		string str = GetRunAnimName();
		AnimationState animState = m_modelAnim[str];
		if (animState == null) {
			return;
		}
		
		animState.speed += addSpeedModifier;
		// スピード変更イベントによる変更分はrunAnimSpeedUp.currentRunAnimに影響を与えない。
		
		str += animClone;
		AnimationState animState2 = m_modelAnim[str];
		if(animState2) {
			animState2.speed = animState.speed;
		}
	}
	
	// スピード変更イベント用
	public void ResetRunAnimSpeedBySpeedChangeEvent()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		// アニメーションスピードチェンジ
		string str = GetRunAnimName();
		AnimationState animState = m_modelAnim[str];
		if (animState == null) {
			return;
		}
		
		animState.speed = runAnimSpeedUp.currentRunAnim;   // この動作は「スピード変更イベントの値」を幾つにしようが同じ挙動になることが確定しているため。追加と条件が限定される死亡リスポーン地点なので。
		
		str += animClone;
		AnimationState animState2 = m_modelAnim[str];
		if(animState2) {
			animState2.speed = animState.speed;
		}
	}
	
	// - - - - - - - - - - - - - - - -
	// - - - - - - - - - - - - - - - -
	
	public void PlayQueuedRun()
	{
		// Queues the shield run when a shield item is held, otherwise the normal run, using
		// PlayQueued's default of waiting for other clips to complete. The original state's speed
		// is copied onto the returned clone so a table speed-up carries into the queued run. There
		// is no death check here; WaitForAnimation checks DeathAfterCrash before calling it.
		if( m_myBasicControl.m_myShieldControl.IsExistShiledItem() )
		{
			string animName = GetShieldRunAnimName();
			
			AnimationState animState2 = m_modelAnim.PlayQueued( animName );
			if(animState2) {
				AnimationState animState = m_modelAnim[animName];
				if(animState) {
					animState2.speed = animState.speed;
				}
			}
		}
		else
		{
			string animName = GetRunAnimName();
			
			AnimationState animState2 = m_modelAnim.PlayQueued( animName );
			if(animState2) {
				AnimationState animState = m_modelAnim[animName];
				if(animState) {
					animState2.speed = animState.speed;
				}
			}
		}
	}
	
	// - - - - - - - - - - - - - - - -
	// - - - - - - - - - - - - - - - -
	
	public void DidRun()
	{
		// Plays the run clip only when it is not already playing, so repeated calls do not restart
		// the loop from its first frame.
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName = GetRunAnimName();
		if(!m_modelAnim.IsPlaying(animName)) {
			m_modelAnim.Play(animName);
		}
	}
	
	/// <summary>
	/// Plays no clip directly. It asks the FSM for the running or standing charge variant depending
	/// on whether the controller is auto-running.
	/// </summary>
	public void DidRunFast()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		// Playerの関節Pointに子クラスのパーティクルを登録するかもしれない。
		if(m_modelAniGraphFSM)
		{
			if( m_myController.isAutoRun )
			{
				m_modelAniGraphFSM.SendEvent("To Run Fast Charging Anim");
			}
			else
			{
				m_modelAniGraphFSM.SendEvent("To Stand Fast Charging Anim");
			}

		}
	}
	
	/// <summary>
	/// A new random jump variant is picked on each call and played without blending.
	/// </summary>
	public void DidJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName = GetRandom_1JumpAnimName();
		m_modelAnim.Play(animName);
	}
	
	/// <summary>
	/// Chooses the landing by jump type. Diving and ultra jumps use the diving landing with the run
	/// queued, and pass jumps do the same and also restore control. A pre-climb jump hands the
	/// landing to the FSM and ends with auto-run off. A climb jump uses the normal landing, queues
	/// the run and restores control. A stand jump lands into the stand loop without running. Every
	/// other type uses the normal landing with the run queued.
	/// </summary>
	public void DidLand(CommonEnum.JUMP_TYPE jumpType)
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		switch( jumpType )
		{
		case CommonEnum.JUMP_TYPE.eDivingJump:
		case CommonEnum.JUMP_TYPE.eUltraJump:
			m_modelAnim.Stop(m_modelAnim.name);
			string animName  = GetDivingLandAnimName();
			m_modelAnim.Play(animName);
			// Blend's second argument is a target weight for the named clip, not a fade time.
			m_modelAnim.Blend(animName, 0.1f);
			PlayQueuedRun();
			break;
		case CommonEnum.JUMP_TYPE.ePassJump:
		case CommonEnum.JUMP_TYPE.ePassJump2:
			m_modelAnim.Stop(m_modelAnim.name);
			animName = GetDivingLandAnimName();
			m_modelAnim.Play(animName);
			m_modelAnim.Blend(animName, 0.1f);
			PlayQueuedRun();
			
			Revert_PlayerBasicControlValue();
			break;
		case CommonEnum.JUMP_TYPE.ePreClimbJump:
			if(m_modelAniGraphFSM)
			{
				m_modelAniGraphFSM.SendEvent("To Stand Land Anim");
			}
			
			// ClimbJumpを強制予約したJumpを無理やりClimbJumpに飛ばしている為、ClimbJumpへ遷移にかかる時間、平行移動で移動してしまう。
			// ので、登場開始時から動かさない仕様にしました。
			Revert_PlayerBasicControlValue();
			// Must come after Revert_PlayerBasicControlValue, which turns auto-run on; in the
			// other order the character would be left auto-running.
			m_myController.isAutoRun = false;
			break;
		case CommonEnum.JUMP_TYPE.eClimbJump:
			m_modelAnim.Stop(m_modelAnim.name);
			animName  = GetLandAnimName();
			m_modelAnim.Play(animName);
			m_modelAnim.Blend(animName, 0.1f);
			PlayQueuedRun();
			
			Revert_PlayerBasicControlValue();
			break;
		// No Stop call here and no run queued; the stand loop is queued instead, so the character
		// stays in place after landing.
		case CommonEnum.JUMP_TYPE.eStandJump:
			animName  = GetStandLandAnimName();
			m_modelAnim.Play(animName);
			m_modelAnim.Blend(animName, 0.1f);
			
			animName  = GetStandLoopAnimName();
			m_modelAnim.PlayQueued(animName);
			break;
		default:
			m_modelAnim.Stop(m_modelAnim.name);
			animName  = GetLandAnimName();
			m_modelAnim.Play(animName);
			m_modelAnim.Blend(animName, 0.1f);
			PlayQueuedRun();
			break;
		}
	}
	
	/// <summary>
	/// Stops everything first so the crash clip, queued with CrossFadeQueued's default mode, has
	/// nothing ahead of it and fades in over 0.05 s. The run is then queued behind it.
	/// </summary>
	public void DidCrashRun()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		m_modelAnim.Stop();
		string animName = GetCrashRunAnimName();
		m_modelAnim.CrossFadeQueued(animName, 0.05f);   // Don'Blend.（床に着く３パターンがあるので、FSM側へイベント送信のみ行う)
		
		PlayQueuedRun();
	}
	
	/// <summary>
	/// Follows the same steps and uses the same crash clip name as DidCrashRun.
	/// </summary>
	public void DidCrashAir()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		m_modelAnim.Stop();
		string animName = GetCrashRunAnimName();
		m_modelAnim.CrossFadeQueued(animName, 0.05f);   // Don'Blend.（床に着く３パターンがあるので、FSM側へイベント送信のみ行う)
		
		PlayQueuedRun();
	}
	
	public void DidCrashLand()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName = GetCrashLandAnimName();
		m_modelAnim.Play(animName);
	}
	
	// - - - - - - - - - - - - - - - -
	// - - - - - - - - - - - - - - - -
	
	public void DidSliding()
	{
		// Standing still without auto-run, a slide is accepted only when hasSlideTrigger is set,
		// and control is reverted to auto-run first. Input then passes a debounce. The move state
		// is set to sliding even if the slide clips are already running. The timeline coroutine
		// starts only when neither the start clip nor the loop clip is playing, so held or
		// repeated input does not restart it.
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		if( !m_myController.isAutoRun && m_myController.movement.speed == 0.0f )
		{ // 止まっているとこ用
			if(hasSlideTrigger) { // SlideTriggerアリなら継続したい。
				Revert_PlayerBasicControlValue();
			}
			else
			{
				return;
			}
		}
		
		DB_SlidingCommonInfo slidingDB = DB_PlayScene.Instance.m_SlidingCommonDB;
		// Debounce against the last accepted slide. Example: inputTime 10.0 and inputDelayTime 0.3
		// reject input at 10.2 and accept it at 10.35, which becomes the new inputTime.
		if(Time.time < slidingDB.inputTime + slidingDB.inputDelayTime) {
			return;
		}
		slidingDB.inputTime = Time.time;
		
		m_myController.Set_MoveState( CommonEnum.MOVE_STATE.eSliding );
		
		// 現在「_Start_、_Loop_」が再生中かどうかを確認するもの
		bool isStartOrLoopAnim = false;
		string startAnim = GetSlidingStartAnimName();
		string loopAnim = GetSlidingLoopAnimName();
		if(m_modelAnim.IsPlaying(startAnim) || (m_modelAnim.IsPlaying(loopAnim))) {
			isStartOrLoopAnim = true;
		}
		
		if(!isStartOrLoopAnim) {
			StartCoroutine(ySliding(startAnim, loopAnim));
		}
	}
	
	/// <summary>
	/// Staged timeline on the start clip. The state is eDown while the clip begins. At 10% the
	/// slide bonus is checked, and at 50% the state becomes eLoop so a pending release can end the
	/// slide. At 96%, if the start clip is no longer playing, the loop plays with the run queued.
	/// If the start clip is still playing at that point, the coroutine ends without touching the
	/// loop.
	/// </summary>
	private IEnumerator ySliding(string startAnim, string loopAnim)
	{
		DB_SlidingCommonInfo slidingDB = DB_PlayScene.Instance.m_SlidingCommonDB;
		slidingDB.slidingAniState = Asset_Common.SlidingState.eDown;
		
		yield return StartCoroutine( WaitForAnimation( startAnim, 0.1f, true, false ) );
		
		// ガードの為、ここで計算なり演出しても、
		// 一度離して再スライディングした場合は、この処理が動いてこない。
		// OOPSの中で呼ばれる事になるので、それに注意。
		// (シーケンス上就衝突もあるので同じフレーム中に通らない場合もある為、この遅延の方を削除)
		// （例えば下から本当に飛び上がる演出やら、特定の入力受付中てやらの演出を入れたらおかしくなるので注意）
		Inchant_BrilliantSliding();
		
		yield return StartCoroutine( WaitForAnimation( startAnim, 0.5f, false, false ) );
		
		slidingDB.slidingAniState = Asset_Common.SlidingState.eLoop;   // オブジェクトのイベントでSlidinLoopへ即移行させる可能性があるので
		
		yield return StartCoroutine( WaitForAnimation( startAnim, 0.96f, false, false ) );
		
		if(!m_modelAnim.IsPlaying(startAnim))
		{
			// A ratio of 0.0 means no wait, so this plays the loop and queues the run behind it,
			// then returns.
			yield return StartCoroutine( WaitForAnimation( loopAnim, 0.0f, true, true ) );
		}
		
		
		
	}
	
	/// <summary>
	/// Skipped while the jump key is held or the character is not moving. The skill value is
	/// truncated to int, so 2.7 becomes 2. Only a positive result adds slide score and spawns the
	/// effect at this transform.
	/// </summary>
	private void Inchant_BrilliantSliding()
	{
		if(DB_PlayScene.keyState.jumping) {
			return;
		}
		
		if(!m_myController.IsMoving()) {
			return;
		}
		
		DB_PlayScene.Instance.PlayLog(5, 1);
		
		SkillManager skillMgr = SkillManager.GetInstance();
		int multiplyScore = (int)skillMgr.GetValue( 801 ); // ID 801 = "スライドスコア";
		if( 0<multiplyScore )
		{
			ScoreManager.Instance.AddScoreSliding( multiplyScore );
			DB_PlayScene.Instance.m_EnchantCommonDB.SpawnEnchantFX( 801, m_transform );
		}
	}
	
	// Slideキー離した時にも呼んで、スライディングを「1回スキップさせる」対策。
	public void CheckSlidingUp()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		DB_SlidingCommonInfo slidingDB = DB_PlayScene.Instance.m_SlidingCommonDB;
		if(slidingDB.IsInAreaEvent) {
			return;
		}
		
		if( slidingDB.slidingAniState == Asset_Common.SlidingState.eNone ) {
			return;
		}
		
		// このif文を2回通ってしまう現象はDidSlidingUpで解決。
		if(slidingDB.slidingAniState == Asset_Common.SlidingState.eDown)
		{
			// Stopping before starting keeps at most one poller alive, even if a release is
			// reported twice.
			StopCoroutine("yDelaySlidingUp");
			StartCoroutine("yDelaySlidingUp");
			return;
		}
		
		StopCoroutine("yDelaySlidingUp");
		DidSlidingUp();
	}
	
	/// <summary>
	/// Sets eUp before the already-playing check, so the state becomes eUp even when the end clip
	/// is already running. There is no death or ending check here; CheckSlidingUp checks first, but
	/// the poller calls this directly.
	/// </summary>
	private void DidSlidingUp()
	{
		DB_SlidingCommonInfo slidingDB = DB_PlayScene.Instance.m_SlidingCommonDB;
		if(slidingDB.IsInAreaEvent) {
			return;
		}
		
		slidingDB.slidingAniState = Asset_Common.SlidingState.eUp;
		
		string animName = GetSlidingEndAnimName();
		if(m_modelAnim.IsPlaying(animName)) {
			return;
		}
		
		string loopAnimName = GetSlidingLoopAnimName();
		if(m_modelAnim.IsPlaying(loopAnimName)) {
			m_modelAnim.Blend(loopAnimName, 0.03f);
		}
		// Plays the end clip and queues the run behind it, returning the character to running once
		// the slide ends.
		m_modelAnim.Play(animName);
		
		PlayQueuedRun();
	}
	
	// Touch/Button離した後、0.02秒ごとにLoopへの移行を確認してから上げる
	private IEnumerator yDelaySlidingUp()
	{
		const float slideDelay = 0.02f;
		while(true)
		{
			yield return new WaitForSeconds(slideDelay);
			if(DB_PlayScene.Instance.m_SlidingCommonDB.slidingAniState == Asset_Common.SlidingState.eLoop)
			{
				DidSlidingUp();
				yield break;
			}
		}
	}
	
	// 特定アニメを再生してるかを調べる
	public bool IsPlayAnimSliding()
	{
		var name = GetSlidingStartAnimName();
		return m_modelAnim.IsPlaying( name );
	}
	public bool IsPlayAnimSlidingLoop()
	{
		var name = GetSlidingLoopAnimName();
		return m_modelAnim.IsPlaying( name );
	}
	public bool IsPlayAnimSlidingEnd()
	{
		var name = GetSlidingEndAnimName();
		return m_modelAnim.IsPlaying( name );
	}
	
	/// <summary>
	/// Cancelling the poller here drops a pending release, so the slide continues in the loop until
	/// CheckSlidingUp is called again. The loop clip is not restarted if it is already playing.
	/// </summary>
	public void DidSlidingLoop()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		// OLD
		DB_PlayScene.Instance.m_SlidingCommonDB.slidingAniState = Asset_Common.SlidingState.eLoop;
		
		StopCoroutine("yDelaySlidingUp");
		
		string animName = GetSlidingLoopAnimName();
		
		if(m_modelAnim.IsPlaying(animName)) {
			return;
		}
		
		string startAnimName = GetSlidingStartAnimName();
		if(m_modelAnim.IsPlaying(startAnimName)) {
			m_modelAnim.Blend(startAnimName, 0.03f);
		}
		m_modelAnim.Play(animName);
	}
	
	/// <summary>
	/// Unlike DidSlidingUp, plays the end clip even if it is already playing, then queues the run.
	/// </summary>
	public void DidSlidingEndAfterLoop()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		DB_PlayScene.Instance.m_SlidingCommonDB.slidingAniState = Asset_Common.SlidingState.eUp;
		
		string animName = GetSlidingEndAnimName();
		m_modelAnim.Play(animName);
		m_modelAnim.Blend(animName, 0.03f);
		
		PlayQueuedRun();
	}
	
	// - - - - - - - - - - - - - - - -
	// - - - - - - - - - - - - - - - -
	
	public void DidDivingJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		string animName  = GetDivingAnimName();
		m_modelAnim.Play(animName);
		m_modelAnim.Blend(animName, 0.1f);
		
		animName = GetDivingLoopAnimName();
		m_modelAnim.PlayQueued(animName);
	}
	
	/// <summary>
	/// The caller supplies the animation ID; an empty mapped name is passed to Play unchecked.
	/// </summary>
	public void DidWallJump( AnimationManager.PlayerAnimationID animID )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetAnimName( animID );
		m_modelAnim.Play(animName);
	}
	
	/// <summary>
	/// Like DidWallJump but without resetting the sliding collider.
	/// </summary>
	public void DidCatchJump( AnimationManager.PlayerAnimationID animID )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		string animName  = GetAnimName( animID );
		m_modelAnim.Play(animName);
	}
	
	public void DidPreCatchJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetPreCatchJumpAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidCrashedJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		// Clearing all clips first drops any run queued behind a crash, so nothing takes over once
		// the jump clip finishes.
		m_modelAnim.Stop();
		string animName  = GetRandom_1JumpAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidPassJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		m_modelAnim.Stop();
		string animName  = GetPassJumpAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidPreClimbJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetClimbStartAnimName();
		m_modelAnim.Play(animName);
	}
	
	/// <summary>
	/// Plays the climb-end clip, then applies the warp stored by DoPassJump, DoPassJump2 or
	/// DoClimbJumpEvent. A warp counts as pending when its x is nonzero, and it is zeroed after use
	/// so a later climb does not teleport again.
	/// </summary>
	public void DidClimbJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetClimbEndAnimName();
		m_modelAnim.Play(animName);
		
		// ワープだったら実行
		if(m_warpPosition.x != 0)
		{
			m_transform.position = m_warpPosition;
			m_warpPosition.Set(0,0,0);
		}
	}
	
	/// <summary>
	/// Plays no clip directly; the FSM runs the ultra jump animation.
	/// </summary>
	public void DidUltraJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		if(m_modelAniGraphFSM)
		{
			m_modelAniGraphFSM.SendEvent("To UltraJump Anim");
		}
	}
	
	public void DidDropJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName;
		// A held shield item swaps the fall clip for the shield fall.
		if( m_myBasicControl.m_myShieldControl.IsExistShiledItem() ) {
			animName  = GetShieldFallAnimName();
		}
		else {
			animName  = GetFallAnimName();
		}
		m_modelAnim.Play(animName);
	}
	
	public void DidStandJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		m_modelAnim.Stop();
		string animName  = GetStandJumpAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidRocketLoop( bool up )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		string animName;
		if( up ) {
			animName = GetRideRocketUpLoopAnimName();
		}
		else {
			animName = GetRideRocketDownLoopAnimName();
		}
		m_modelAnim.Play(animName);
	}
	
	public void DidGliderLoop()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		string animName = GetRideGliderLoopAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidPropellerLoop( bool up )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		string animName;
		if( up ) {
			animName = GetRidePropellerUpLoopAnimName();
		}
		else {
			animName = GetRidePropellerDownLoopAnimName();
		}
		m_modelAnim.Play(animName);
	}
	
	public void DidBooster2()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetRideBooster2AnimName();
		// QueueMode.PlayNow starts the crossfade immediately over 0.03 s instead of waiting for
		// current clips to finish.
		m_modelAnim.CrossFadeQueued( animName, 0.03f, QueueMode.PlayNow );
	}
	
	public void DidDeath()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetDeathAnimName();
		// Restarts nothing when the death clip is already playing. Otherwise it stops every clip,
		// including queued runs, before playing it.
		if(!m_modelAnim.IsPlaying(animName)) {
			m_modelAnim.Stop();
			m_modelAnim.Play(animName);
		}
	}
	
	public void DidStandUpRun()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		StartCoroutine( yStandUpRun( GetStandUpRunAnimName() ) );
	}
	
	/// <summary>
	/// Plays the stand-up-run clip with the run queued. At half the clip it restores control with
	/// auto-run on. The final wait only holds the coroutine until the clip finishes; nothing
	/// follows it.
	/// </summary>
	private IEnumerator yStandUpRun(string animName)
	{
		yield return StartCoroutine( WaitForAnimation( animName, 0.5f, true, true ) );
		
		// Faceの座標移動に合わせてカメラターゲットを下げる
		Revert_PlayerBasicControlValue();
		
		yield return StartCoroutine( WaitForAnimation( animName, 1.0f, false, false ) );
	}
	
	public void DidThrowDelivery()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetThrowDeliveryAnimName();
		// Plays over whatever is running now and queues the run behind it.
		m_modelAnim.CrossFadeQueued( animName, 0.03f, QueueMode.PlayNow );
		
		PlayQueuedRun();
	}
	
	public void DidThrowDeliveryJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetThrowDeliveryJumpAnimName();
		// Unlike DidThrowDelivery, queues no run, so whatever follows this jump is left to other
		// callers.
		m_modelAnim.CrossFadeQueued( animName, 0.03f, QueueMode.PlayNow );
	}
	
	public void DidDrown()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetDrownAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidShieldRun()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetShieldRunAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidShieldJump()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		string animName  = GetShieldJumpAnimName();
		m_modelAnim.Play(animName);
	}
	
	public void DidLifeBack()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		// 途中でEventが判定されないように先にとじておく。
		DoNoneAnim();
		
		// The coroutine runs even though DoNoneAnim itself returns early when the FSM is missing.
		StartCoroutine( yLifeBack() );
	}
	
	/// <summary>
	/// Plays revival to 90%. In a stand or stand-jump area it then plays the stand-up clip without
	/// a queued run; otherwise it plays stand-up-run with the run queued. At 50% of that clip,
	/// control is restored, which also turns auto-run on in stand areas. Only in a stand-jump area
	/// does it wait to 90% and then start the stand loop.
	/// </summary>
	private IEnumerator yLifeBack()
	{
		// 空中では、アニメイベントでJump→FallAnimに繋いでいるが、
		// 途中でリスポーン座標がランダムなものになるが、無視する。
		string animName  = GetRevivalAnimName();
		yield return StartCoroutine( WaitForAnimation( animName, 0.9f, true, false ) );
		
		// キーパフォーマンスがランダム配置地点によって変わる可能性があるので起き上がりのみ。
		bool queuedRun = false;
		if(m_myController.jump.isInStandJumpArea || m_myController.jump.isInStandArea)
		{
			animName = GetStandUpAniName();
		}
		else
		{
			animName  = GetStandUpRunAnimName();
			queuedRun = true;
		}
		yield return StartCoroutine( WaitForAnimation( animName, 0.5f, true, queuedRun ) );
		
		// Faceの座標移動に合わせてカメラターゲットを下げる
		Revert_PlayerBasicControlValue();
		
		if(m_myController.jump.isInStandJumpArea)
		{
			yield return StartCoroutine( WaitForAnimation( animName, 0.9f, false, false ) );
			animName = GetStandLoopAnimName();
			yield return StartCoroutine( WaitForAnimation( animName, 0.0f, true, false ) );
		}
	}
	
	public void DidStandUp()
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsEndingTouch) {
			return;
		}
		
		InitializedBeforeAction();
		
		if(m_modelAniGraphFSM)
		{
			m_modelAniGraphFSM.SendEvent("To StandUp Anim");
		}
	}
	
	/// <summary>
	/// Has no death or ending checks, so it runs even after DeathAfterCrash. It stops every clip
	/// and picks one of four clips from the clear and air flags.
	/// </summary>
	public void DidEndingPlay( bool isAir, bool clear )
	{
		m_modelAnim.Stop();
		string animName = string.Empty;
		if(clear)
		{
			if(isAir) {
				animName = GetEndingPlayClearAirAniName();
			} else {
				animName = GetEndingPlayClearAniName();
			}
		}
		else
		{
			if(isAir)   {
				animName = GetEndingPlayFailAirAniName();
			} else {
				animName = GetEndingPlayFailAniName();
			}
		}
		StartCoroutine( yEndingPlay( animName ) );
	}
	
	/// <summary>
	/// Waits until half the clip and, if the clip is still playing, shows the result after half its
	/// length plus 0.1 s. Example: a 3 s clip gives Show(1.6). If the clip has stopped by then,
	/// this method shows no result.
	/// </summary>
	private IEnumerator yEndingPlay(string animName)
	{
		// UC-18915
		// yEndingPlay() だけ、記述が他と違っていたので揃え。
		// これにより様々な所から「m_modelAnim」をいじくられても影響なくなる。
		// ただし「CASE_ENDING_PLAY_CLEARの縦揺れモーションを止めて'勝利判定カメラ'へ切り替える為のEvent」を
		// 狙った動作をさせるための条件が表現しにくいので場当たり的に「0.5」を代入した。
		float eventRatio = 0.5f;
		yield return StartCoroutine( WaitForAnimation( animName, eventRatio, true, false ) );
		
		if( m_modelAnim.IsPlaying( animName ) )
		{
			AnimationState animState = m_modelAnim[animName];
			float animLen = animState.length * eventRatio;
			UIPlayManager.Instance.m_ResultControl.Show(animLen + 0.1f);
		}
	}
	
	/// <summary>
	/// Treats the character as grounded either when the CharacterController says so or when a
	/// downward ray of up to 10 units reports a distance of 0.2 or less. The death paths use this
	/// to choose between the air and ground animations.
	/// </summary>
	private bool CheckAllowableGround()
	{
		if(m_charController.isGrounded)
		{
			return true;
		}
		else
		{
			RaycastHit hitInfo;
			Physics.Raycast( m_transform.position, Vector3.down, out hitInfo, 10.0f );
			float length = hitInfo.distance;
			if(length <= 0.2f) {
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Final death. The flag is set before anything else so a second call returns early. All clips
	/// are stopped, and the air or ground death event is chosen. In the air, the vertical speed
	/// ratio is set to verticalSpeedRatioForAirDeath (2.0 by default).
	/// </summary>
	public void SendFSMEvent_toDeathAnim()
	{
		// Debug
		if( m_modelAniGraphFSM == null ) {
			return;
		}
		
		if(DeathAfterCrash) { // 前提で２回呼ばれる可能性はあるので、ここでチェックしないとダメです。
			return;
		}
		
		InitializedBeforeAction();
		
		// Damage関数に判定条件を含ませた方がthis.DeathAfterCrashを1回触るだけです。
		DeathAfterCrash = true;
		
		m_myController.outerDeathState = CommonEnum.DEATH_STATE.eDeath;
		m_modelAnim.Stop();
		
		bool isAir = false;
		if(m_myController.jump.jumping) {
			isAir = true;
		}
		else if(!CheckAllowableGround()) {
			isAir = true;
		}
		
		if(isAir) {
			m_myController.movement.addVerticalSpeedRatio = verticalSpeedRatioForAirDeath;
			m_modelAniGraphFSM.SendEvent( "To AirCrashDeath Anim" );
		}
		else {
			m_modelAniGraphFSM.SendEvent( "To CrashDeath Anim" );
		}
		
		// Each death path in this class ends movement with this same call: all flags false and
		// zero speed.
		m_myController.SetMoveControl( false, false, false, 0.0f );
	}
	
	// キーパフォーマンス
	public void DoDeathAnim2( bool standByDeath, bool isBuff_KeepLife = false )
	{
		// Debug
		if(m_modelAniGraphFSM == null) {
			return;
		}
		
		if(DeathAfterCrash) { // 前提で２回呼ばれる可能性はあるので、ここでチェックしないとダメです。
			return;
		}
		
		InitializedBeforeAction();
		
		// Damage関数に判定条件を含ませた方がthis.DeathAfterCrashを1回触るだけです。
		if( standByDeath )
		{
			// MoveするだけでLifeBackチャレンジできるように。
			// SkillなどMoveしないで発火するものはLifeBackチャレンジリセット呼んでいいが、仕様検討は必要だな。
			m_myController.outerDeathState = CommonEnum.DEATH_STATE.eStandByDeath;
			m_myController.StartLifeBackTimer();
		}
		else
		{
			DeathAfterCrash = true;
			m_myController.outerDeathState = CommonEnum.DEATH_STATE.eDeath;
		}
		
		m_modelAnim.Stop();
		
		bool isAir = false;
		if(m_myController.jump.jumping) {
			isAir = true;
		}
		else if(!CheckAllowableGround()) {
			isAir = true;
		}
		
		if(isAir) {
			m_myController.movement.addVerticalSpeedRatio = verticalSpeedRatioForAirDeath;
			m_modelAniGraphFSM.SendEvent( "To AirCrashDeath2 Anim" );
		}
		else {
			m_modelAniGraphFSM.SendEvent( "To CrashDeath2 Anim" );
		}
		
		m_myController.SetMoveControl( false, false, false, 0.0f );
	}
	
	public void DoNoneAnim()
	{
		// Debug
		if(m_modelAniGraphFSM == null) {
			return;
		}
		
		if(DeathAfterCrash) {
			return;
		}
		
		InitializedBeforeAction();
		
		m_modelAniGraphFSM.SendEvent( "To None Anim" );
	}
	
	public void SendFSMEvent_PostRunning( bool isRunning )
	{
		// Only stores the flag; the crash and pass-jump methods overwrite it too.
		PostRunning = isRunning;
	}
	/// <summary>
	/// A crash that is not a death; DeathAfterCrash is left untouched. Air is decided from the jump
	/// flag and isGrounded only, without CheckAllowableGround's tolerance. In the air the sliding
	/// collider is not reset, and isFallingCrashedAir is set, which makes both drop-jump methods
	/// refuse to run.
	/// </summary>
	public void DoCrashAnim( bool postRunning, float addVerticalSpeedRatio )
	{
		// Debug
		if(m_modelAniGraphFSM == null) {
			return;
		}
		
		if(DeathAfterCrash) {
			return;
		}
		
		PostRunning = postRunning;
		
		bool isAir = false;
		if(m_myController.jump.jumping) {
			isAir = true;
		}
		else if(!m_charController.isGrounded) {
			isAir = true;
		}
		
		if(isAir) {
			m_myController.movement.addVerticalSpeedRatio = addVerticalSpeedRatio; // 上に吹きかすパターンを念頭においた記述。
			m_modelAniGraphFSM.SendEvent( "To AirCrash Anim" );
			m_myBasicControl.isFallingCrashedAir = true;
		}
		else {
			InitializedBeforeAction();
			m_modelAniGraphFSM.SendEvent( "To Crash Anim" );
			m_myBasicControl.isFallingCrashedAir = false;
		}
		
		// 行動不能にする
		m_myController.SetMoveControl( false, false, true, 0.0f ); // OLD
	}
	
	// イベントによるものが多いPosition与えて良いかわからないので、遅延実行としました。(2014/07/29)
	public void SendFSMEvent_postStandUp()
	{
		// Debug
		if(m_modelAniGraphFSM == null) {
			return;
		}
		
		if(DeathAfterCrash) {
			return;
		}
		
		InitializedBeforeAction();
		
		// 再ジャンプ・コントロール可能に戻す、LeftRightOnly。
		m_myController.canControl = true;
		m_myController.isAutoRun = false;
		m_myController.movement.addVerticalSpeedRatio = 1.0f;
		
		m_myController.outerDeathState = CommonEnum.DEATH_STATE.eNone;
	}
	
	public void SendFSMEvent_DoAfterGroundCrash()
	{
		// Debug
		if(m_modelAniGraphFSM == null) {
			return;
		}
		
		if(DeathAfterCrash) {
			return;
		}
	}
	
	public void SendFSMEvent_DoAfterAirCrashLand()
	{
		// Debug
		if(m_modelAniGraphFSM == null) {
			return;
		}
		
		if(DeathAfterCrash) {
			return;
		}
		
		// Clears the gear's air flag before asking the controller to check the crashed landing.
		m_myBasicControl.myGearControl.m_isAir = false;
		m_myController.CheckCrashedLanding();
	}
	
	public void SendFSMEvent_StandUpRun()
	{
		// DidStandUpRun reverts the same values again when its clip reaches half.
		Revert_PlayerBasicControlValue();
		
		DidStandUpRun();
	}
	
	public void SendFSMEvent_PostPassJump()
	{
		
	}
	
	/// <summary>
	/// Shared reset used by landings, sliding, life-back and stand-up. It releases the sliding
	/// collider, gives control back, turns auto-run on and returns the vertical speed ratio to 1.0.
	/// </summary>
	public void Revert_PlayerBasicControlValue()
	{
		InitializedBeforeAction();
		
		m_myController.canControl = true;
		m_myController.isAutoRun = true;
		m_myController.movement.addVerticalSpeedRatio = 1.0f;
	}
	
	/// <summary>
	/// Steering is disabled and auto-run forced on for the pass jump. The clear comes before the
	/// assignments, so it cannot undo them. A trigger velocity of 0 falls back to the controller's
	/// default; for example, a trigger value of 0 with a default of 8 gives speed 8.
	/// </summary>
	private void SendFSMEvent_doPassJump( Trigger_PassJumpEvent passJump )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.canControl = false;
		m_myController.isAutoRun = true;
		
		m_myController.ClearAll_ForCrash(); // ScriptFromObstacleに合わせた。LifeBack時との差を確認して。
		
		// 位置はFSMで調整するから、ここで問題ないです。
		m_myController.movement.speed = passJump.jumpPassInitalVelocity!=0 ? passJump.jumpPassInitalVelocity : m_myController.jump.jumpPassInitalVelocity;
		m_myController.movement.addVerticalSpeedRatio = passJump.verticalSpeedRatio;
		// The return timer is scheduled only for a positive time. Zero or negative leaves the new
		// ratio in place for other code to reset.
		if(0.0f < passJump.verticalSpeedReturnTime) {
			m_myController.SCR_VerticalSpeedChangeDelayTime( passJump.verticalSpeedReturnTime );
		}
		
		m_myController.jump.jumpPassInAirVelocity2 = passJump.jumpInAirVelocity;
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_PassJump );
	}
	
	/// <summary>
	/// Same setup as SendFSMEvent_doPassJump, plus PostRunning from the trigger and a warp position
	/// that DidClimbJump applies later.
	/// </summary>
	public void DoPassJump(Trigger_PassJumpEvent passJump, Vector3 warpPos)
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.canControl = false;
		m_myController.isAutoRun = true;
		
		m_myController.ClearAll_ForCrash(); // ScriptFromObstacleに合わせた。LifeBack時との差を確認して。
		
		// 位置はFSMで調整するから、ここで問題ないです。
		m_myController.movement.speed = passJump.jumpPassInitalVelocity!=0 ? passJump.jumpPassInitalVelocity : m_myController.jump.jumpPassInitalVelocity;
		m_myController.movement.addVerticalSpeedRatio = passJump.verticalSpeedRatio;
		if(0.0f < passJump.verticalSpeedReturnTime) {
			m_myController.SCR_VerticalSpeedChangeDelayTime( passJump.verticalSpeedReturnTime );
		}
		
		m_myController.jump.jumpPassInAirVelocity2 = passJump.jumpInAirVelocity;
		PostRunning = passJump.postRunning;   // 「DoJump」の前の方がいい？
		
		m_warpPosition = warpPos;
		
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_PassJump );
	}
	
	/// <summary>
	/// Unlike DoPassJump, the speed comes from the controller's run speed rather than the trigger.
	/// It writes the PassJump2 air velocity and jump state.
	/// </summary>
	public void DoPassJump2(Trigger_PassJumpEvent2 passJump, Vector3 warpPos)
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.canControl = false;
		m_myController.isAutoRun = true;
		
		m_myController.ClearAll_ForCrash(); // ScriptFromObstacleに合わせた。LifeBack時との差を確認して。
		
		// 位置はFSMで調整するから、ここで問題ないです。
		m_myController.movement.speed = m_myController.movement.runSpeed;
		m_myController.movement.addVerticalSpeedRatio = passJump.verticalSpeedRatio;
		if(0.0f < passJump.verticalSpeedReturnTime) {
			m_myController.SCR_VerticalSpeedChangeDelayTime( passJump.verticalSpeedReturnTime );
		}
		
		m_myController.jump.jumpPass2InAirVelocity2 = passJump.jumpInAirVelocity;
		PostRunning = passJump.postRunning;   // 「DoJump」の前の方がいい？
		
		m_warpPosition = warpPos;
		
		// 無視してくる可能性あり
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_PassJump2 );
	}
	
	private void SendFSMEvent_DoUltraJumpEvent( Trigger_UltraJumpEvent ultraJump )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		// Speed is saved across ClearAll_ForCrash and written back, so the ultra jump keeps the
		// current forward speed.
		float storeSpeed = m_myController.movement.speed;
		
		m_myController.ClearAll_ForCrash();
		
		m_myController.movement.speed = storeSpeed;
		m_myController.jump.jumpUltraHeight2 = ultraJump.jumpHeight;
		m_myController.movement.addVerticalSpeedRatio = ultraJump.verticalSpeedRatio;
		
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_UltraJump );
	}
	
	/// <summary>
	/// Same as SendFSMEvent_DoUltraJumpEvent, but it also gives control back and forces auto-run on
	/// before jumping.
	/// </summary>
	public void DoUltraJumpEvent( float jumpHeight, float verticalSpeedRatio )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.canControl = true;
		m_myController.isAutoRun = true;
		
		float storeSpeed = m_myController.movement.speed;
		
		m_myController.ClearAll_ForCrash();    // ScriptFromObstacleに合わせた。LifeBack時との差を確認して。
		
		m_myController.movement.speed = storeSpeed;
		m_myController.jump.jumpUltraHeight2 = jumpHeight;
		m_myController.movement.addVerticalSpeedRatio = verticalSpeedRatio;
		
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_UltraJump );
	}
	
	/// <summary>
	/// Ignored while already jumping or after an air crash. Any pending vertical-speed delay
	/// coroutine is stopped before the new ratio is written, and a new one is scheduled only for a
	/// positive return time.
	/// </summary>
	private void SendFSMEvent_doDropJump( Trigger_DropJumpEvent dropJump )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myController.IsJumping()) { // 進んでてジャンプ中なら無視したい。
			return;
		}
		
		if(m_myBasicControl.isFallingCrashedAir) { // 飛び上がって死んだ場合、いつもの場合と同じなはずだぜ。
			return;
		}
		
		m_myController.StopCoroutine_VerticalSpeedChangeDelayTime();
		m_myController.movement.addVerticalSpeedRatio = dropJump.verticalSpeedRatio; // 値的に必ず0.0f未満になると想定しています。
		if(0.0f < dropJump.verticalSpeedReturnTime) {
			m_myController.SCR_VerticalSpeedChangeDelayTime( dropJump.verticalSpeedReturnTime );
		}
		
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_DropJump );
	}
	
	/// <summary>
	/// Same as SendFSMEvent_doDropJump without the IsJumping check, so it can start while a jump is
	/// in progress.
	/// </summary>
	public void DoDropJump( float verticalSpeedRatio, float verticalSpeedReturnTime )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		if(m_myBasicControl.isFallingCrashedAir) { // 飛び上がって死んだ場合、いつもの場合と同じなはずだぜ。
			return;
		}
		
		m_myController.StopCoroutine_VerticalSpeedChangeDelayTime();
		m_myController.movement.addVerticalSpeedRatio = verticalSpeedRatio; // 値的に必ず0.0f未満になると想定しています。
		if(0.0f < verticalSpeedReturnTime) {
			m_myController.SCR_VerticalSpeedChangeDelayTime( verticalSpeedReturnTime );
		}
		
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_DropJump );
	}
	
	/// <summary>
	/// Movement is restricted before the pre-climb values are written. jumpAutoTrigger is set just
	/// before DoJump, which is the call expected to use these values.
	/// </summary>
	private void SendFSMEvent_DoPreClimbJumpEvent( Trigger_ClimbJumpEvent climbPreJump )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.SetMoveControl( false, false, true, 0.0f );
		
		m_myController.jump.jumpPreClimbVerticalSpeedRatio2 = climbPreJump.jumpPreClimbHeight_VerticalSpeedRatio;
		m_myController.jump.jumpPreClimbHeight2 = climbPreJump.jumpPreClimbHeight;
		
		m_myController.jump.jumpAutoTrigger = true;
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_PreClimbJump );
	}
	
	public void DoPreClimbJumpEvent( float jumpHeight, float verticalSpeedRatio )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.SetMoveControl( false, false, true, 0.0f );
		
		m_myController.jump.jumpPreClimbVerticalSpeedRatio2 = verticalSpeedRatio;
		m_myController.jump.jumpPreClimbHeight2 = jumpHeight;
		
		m_myController.jump.jumpAutoTrigger = true;
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_PreClimbJump );
	}
	
	private void SendFSMEvent_DoClimbJumpEvent( Trigger_ClimbJumpEvent climbJump )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.StopCoroutine_VerticalSpeedChangeDelayTime();
		
		// A trigger velocity of 0 falls back to the controller's climb velocity, the same rule the
		// pass jumps use.
		float initVel = climbJump.jumpClimbInitalVelocity!=0 ? climbJump.jumpClimbInitalVelocity : m_myController.jump.jumpClimbInitalVelocity;
		
		m_myController.SetMoveControl( false, true, true, initVel );
		
		m_myController.jump.jumpClimbVerticalSpeedRatio2 = climbJump.jumpClimbHeight_VerticalSpeedRatio;
		m_myController.jump.jumpClimbHeight2 = climbJump.jumpClimbHeight;
		m_myController.jump.jumpClimbInAirVelocity2 = climbJump.jumpClimbInAirVelocity;
		
		m_myController.jump.jumpAutoTrigger = true;
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_ClimbJump );
	}
	
	/// <summary>
	/// Same sequence as SendFSMEvent_DoClimbJumpEvent with plain arguments. It also stores a warp
	/// position that DidClimbJump consumes.
	/// </summary>
	public void DoClimbJumpEvent( float initVel, float verticalSpeedRation, float jumpHeight, float inAirVel, Vector3 warpPos )
	{
		if(DeathAfterCrash) {
			return;
		}
		
		m_myController.StopCoroutine_VerticalSpeedChangeDelayTime();
		
		float argSpeed = initVel!=0 ? initVel : m_myController.jump.jumpClimbInitalVelocity;
		m_myController.SetMoveControl( false, true, true, argSpeed );
		
		m_myController.StopCoroutine_VerticalSpeedChangeDelayTime();
		
		m_myController.jump.jumpClimbVerticalSpeedRatio2 = verticalSpeedRation;
		m_myController.jump.jumpClimbHeight2 = jumpHeight;
		m_myController.jump.jumpClimbInAirVelocity2 = inAirVel;
		
		m_myController.jump.jumpAutoTrigger = true;
		m_myController.DoJump( CommonEnum.JUMP_STATE.eJumpState_ClimbJump );
		
		m_warpPosition = warpPos;
	}
	
	// リスポーン判定を廃止した為、コントローラーから呼ばれていたが実装をここに移動
	public void LifeBackSuccess()
	{
		DidLifeBack();
	}
	public void LifeBackFailure()
	{
		// Uses the same LifeManager call, with the same arguments, that the hazard-pool coroutine
		// makes.
		LifeManager.Instance.CheckLife( 100, Asset_Common.ObjectType.eObstacle );
	}
	
	/// <summary>
	/// Marks the death, stops movement, releases the gear, plays the drown clip and then schedules
	/// the life check. There is no DeathAfterCrash check at the top, but DidDrown itself returns
	/// early in that case.
	/// </summary>
	public void FallIntoHazardPool()
	{
		m_myController.outerDeathState = CommonEnum.DEATH_STATE.eDeath;
		m_myController.SetMoveControl( false, false, false, 0.0f );
		
		// 念のためリリースしておく
		m_myBasicControl.Gear_ReleaseGearForCrash();
		
		DidDrown();
		
		// Started by name, so it can be stopped by name. StopAllCoroutines in OnDestroy also
		// cancels it.
		StartCoroutine( "DecreaseLife_FallIntoHazardPool" );
		
		DB_PlayScene.Instance.PlayLogInt(4, 0);
	}
	
	/// <summary>
	/// A fixed 2.1 s wait runs before life is checked.
	/// </summary>
	private IEnumerator DecreaseLife_FallIntoHazardPool()
	{
		// 始まったアニメが終わるくらい待つ。
		yield return new WaitForSeconds( 2.1f );
		
		LifeManager.Instance.CheckLife( 100, Asset_Common.ObjectType.eObstacle );
	}
	
	// Called from Update() once the player's life has run out.
	// Action if the way of the player's death is "Post".
	private void DoPostDeath()
	{
		// 0Lifeに反応して、Crash中へ移行させる
		m_myController.outerDeathState = CommonEnum.DEATH_STATE.eDeath;
		
		// 移動禁止
		m_myController.SetMoveControl( false, false, false, 0.0f );
		
		// Resultを表示する
		// （これは'死因=Crash'のパターンでもMissionFailカウント増になるのが厄介）
		// （なので、PlayerDataBase_FieldMissionに死因が何であるかを記録することとした）
		PlayerDataBase_FieldMission missionPDB = PlayerDataBase.Instance.m_fieldMissionDB;
		// With no mission record, the fail cause is not recorded, but the result screen is still
		// shown.
		if(missionPDB != null)
		{
			missionPDB.CauseMissionFail = CGameDefine.MissionFailCause.eDeath;
		}
		UIPlayManager.Instance.SetupEndPlay();
		UIPlayManager.Instance.m_ResultControl.Show(1.0f);   // 目視確認の為、1.0f待つ
	}
	
	public void CalculateGameResultForTutorial()
	{
		// EndDisplayを出す用。
	}
}
