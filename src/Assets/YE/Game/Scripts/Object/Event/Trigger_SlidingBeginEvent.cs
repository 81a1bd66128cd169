/*
 * Turns the area into a sliding event zone. Entry ends any sliding loop, registers this object on
 * the controller, blocks direct input and starts a reservation that Update forwards to the
 * controller every frame. While the hero is inside, auto-run decides whether input stays blocked.
 * Exit resets movement, ends the slide if the key is up, settles the jump reservation and unblocks
 * input. No tag check is made, so any collider drives these handlers.
 */
using UnityEngine;

public class Trigger_SlidingBeginEvent : MonoBehaviour 
{
	public TriggerPriority		m_triggerPriority;
	bool						m_isActionReservation;

	GameObject					m_gameObject;

	/// <summary>
	/// Caches gameObject on first access.
	/// </summary>
	public GameObject cachedGameObject {
		get {
			if (m_gameObject == null) {
				m_gameObject = this.gameObject;
			}
			return m_gameObject;
		}
	} 

	/// <summary>
	/// Cleans up a reservation left pending when the object is disabled mid-visit in the play
	/// scene, lifting the input block and the jump reservation.
	/// </summary>
	void OnDisable()
	{
		if( GameState.IsPlayScene() == false )
			return;

		if( m_isActionReservation == false )
			return;

		PlayerDataBase_FieldChar	playerDB	= PlayerDataBase.Instance.m_fieldCharDB;

		if( playerDB == null )
			return;

		FieldCharInstance			instance	= playerDB.m_fieldChar.m_components;
			
		if( instance.m_myController )
		{
			instance.m_myController.m_preventInputAction		= false;
			instance.m_myController.ReleasePlayerActionReservation( Asset_Common.PlayerActionReservation.eReserve_Jump );
		}

		m_isActionReservation	= false;
	}

	void Update()
	{
		if( m_isActionReservation == true )
		{
			PlayerDataBase_FieldChar db = PlayerDataBase.Instance.m_fieldCharDB;
			if( db == null ) return;
			FieldCharInstance fci = db.m_fieldChar.m_components;
			if( fci.m_myController )
			{
				fci.m_myController.InputAction_PlayerActionReservation();
			}
		}
	}

	void OnTriggerEnter( Collider other )
	{
		// Only a crash-area priority cancels entry; this trigger never sets the priority itself.
		if( m_triggerPriority )
		{
			if( m_triggerPriority.Priority == TriggerPriority.PriorityTrigger.eCrashArea )
			{
				return;
			}
		}

		PlayerDataBase_FieldChar	playerDB	= PlayerDataBase.Instance.m_fieldCharDB;

		if( playerDB == null )
			return;

		FieldCharInstance			instance	= playerDB.m_fieldChar.m_components;

		if( instance.m_myController == null )
			return;

		// 이벤트 구역 안으로 들어가면 슬라이딩 Loop를 해제해 준다 
		if( instance.m_myAnimControl.IsPlayAnimSliding() == true || instance.m_myAnimControl.IsPlayAnimSlidingLoop() == true )
		{
			instance.m_myAnimControl.DidSlidingLoop();
		}
		// 이벤트 영역에서 슬라이딩 예약 키를 저장해 놓는다
		instance.m_myController.m_goSlidingEvent	=	this.cachedGameObject;

		// 그 값을 유져 입력 제어로 넘긴다
		m_isActionReservation	= true;
		instance.m_myController.m_preventInputAction		= true;
		// 이벤트를 받을 수 있는지 체크를 할수 있도록 
		DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent	= true;
	}
	
	void OnTriggerStay( Collider other )
	{
		PlayerDataBase_FieldChar	playerDB	= PlayerDataBase.Instance.m_fieldCharDB;
		
		if( playerDB == null )
			return;
		
		FieldCharInstance			instance	= playerDB.m_fieldChar.m_components;

		if( instance.m_myController == null )
			return;

		// Without auto-run, the block is lifted and the jump reservation dropped on each physics
		// step, but m_isActionReservation stays true, so Update keeps forwarding.
		if( instance.m_myController.isAutoRun == false )
		{
			instance.m_myController.m_preventInputAction		= false;
			instance.m_myController.ReleasePlayerActionReservation( Asset_Common.PlayerActionReservation.eReserve_Jump );
		}
		else
		{
			instance.m_myController.m_preventInputAction		= true;
		}
	}

	void OnTriggerExit( Collider other )
	{
		PlayerDataBase_FieldChar	playerDB	= PlayerDataBase.Instance.m_fieldCharDB;
		
		if( playerDB == null )
			return;
		
		FieldCharInstance			instance	= playerDB.m_fieldChar.m_components;

		if( instance.m_myController == null )
			return;

		// 이동 방향키 처리에 따른 값 초기화
		instance.m_myController.Init_MoveState();

		if( DB_PlayScene.keyState.sliding == false )
		{	// 키가 누르지 않고 있을때 값만 초기화 하고
			instance.m_myAnimControl.DidSlidingEndAfterLoop();
		}
		
		instance.m_myController.m_goSlidingEvent		= null;

		// The jump reservation is passed to DoPlayerActionReservation and only then released, in
		// that order.
		instance.m_myController.DoPlayerActionReservation( Asset_Common.PlayerActionReservation.eReserve_Jump );
		instance.m_myController.ReleasePlayerActionReservation( Asset_Common.PlayerActionReservation.eReserve_Jump );

		m_isActionReservation								= false;

		// 슬라이딩 입력 버튼에 대한 예약이 끝났을 때 유져 입력을 풀어준다
		instance.m_myController.m_preventInputAction		= false;
		// 이벤트를 받을 수 있는지 체크를 할수 있도록 
		DB_PlayScene.Instance.m_SlidingCommonDB.IsInAreaEvent	= false;
	}
}
