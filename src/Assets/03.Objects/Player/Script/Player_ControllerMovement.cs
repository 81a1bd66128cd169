using UnityEngine;
using System;
using static Asset_Common;

/// <summary>
/// 플레이어의 컨트롤러 (이동 속도라던가 갖가지 setting value. player move controller)
/// </summary>
/// 

[Serializable]
public class Player_ControllerMovement
{
	// public attribute
	public float		runSpeed = 6.5f;				//기본 이동 속도
	public float		runSpeedMaxLimited = 9.5f;		//최대 이동 속도 제한

	public float		inAirControlAcceleration = 1f;	//공중에서의 이동 가속도의 비율
	public float		diveInAirControlAcceleration = 1f;	//다이브 상태 일 떄 가속도

	public float		gravity = 38;					//중력 가속도의 의미하는 바가
													//타켓 게임 오브젝트의 중력 가속도를 직접적으로 변경시키는 것이 아니라
													//타켓의 추락 속도를 결정짓는 값인 것으로 판단됨
													//(추락 속도를 계산하는 테이블 값이라고 보면 될듯.)
	
	public float		maxFallSpeed = 40.0f;			// 최대 추락 속도를 의미함

	[NonSerialized]
	public	float		m_runOriginSpeed;				// 기본 이동 속도를 백업, 후에 S_UP으로 추가된 이속을 원래의 이속으로 돌리기위해 백업해둠

	[NonSerialized]
	public	Vector3		direction			= Vector3.zero;
	[NonSerialized]
	public	float		verticalSpeed		= 0.0f;
	[NonSerialized]
	public	float		speed				= 0.0f;

	[NonSerialized]
	public	Vector3		velocity			= Vector3.zero;
	[NonSerialized]
	public	Vector3		inAirVelocity		= Vector3.zero;

	[NonSerialized]
	public	bool		isMoving 			= false;		// 움직인 상태 체크

	[NonSerialized]
	public	float		verticalSpeedReturnTime;

	[NonSerialized]
	public	int			distanceAccumulate;
	public	float		tempDistAccumulate;

	[NonSerialized]
	public	CollisionFlags	collisionFlags;

	[NonSerialized]
	public	float		speedChangeRatio			= 1.0f;			// 속도 조정 계수
	[NonSerialized]
	public	float		hangTime;							// 정점 도달 후 체류 시간

	[NonSerialized]
	public	float		addVerticalSpeedRatio		= 1.0f;		// 점프 시 속도 계수 추가 계수(추가되는 힘)
	public	float		speedSmoothing				= 10.0f;	// 가속도의 부드러운 변화를 위한 계수
	public	float		rotationSmoothing			= 10.0f;	// 회전 변화의 부드러운 변화를 위한 계수

	public	float		crashJumpAddVerticalSpeedRatio		= 1.2f;			// crash) 점프 시 속도 계수 추가 계수
	public	float		crashJumpVerticalSpeedReturnTime	= 0.1f;		// crash) 외부 힘으로 인한 속도 변경 후 기존 속도로 변경 되기까지 리턴 시간

	public	float		diveJumpAddVerticalSpeedRatio		= 0.8f;		// dive) 점프 시 속도 계수 추가 계수
	public	float		diveJumpVerticalSpeedReturnTime		= 4.0f;		// dive) 외부 힘으로 인한 속도 변경 후 기존 속도로 변경 되기까지 리턴 시간

	[NonSerialized]
	public	float		addAnimationSpeedModifier_SpeedChangeArea;		// 구간속도에 따라서 애니메이션 속도를 변경해주기 위한 값

	[NonSerialized]
	public	float		addSpeedChangeValue;						// 구간속도 변경 값

	[NonSerialized]
	public	float		speedChangeAreaCount;						// 구간 도달 카운터 (속도변경은 1회만 해야함)

	[NonSerialized]
	public	float		speedChangeReturnDirection;

	[NonSerialized]
	public	float		speedChangeReturnTime;

	[NonSerialized]
	public	float		jumpSwingSpeedOrigin;						// 점프 스윙 속도 원본

	[NonSerialized]
	public	float		jumpSwingSpeed;								// 점프 스윙 속도

	[NonSerialized]
	public	float		jumpSwingSpeedChangeReturnTime;				// 점프 스윙 속도 리턴 타임

	[NonSerialized]
	public	float		jumpSwingSpeedChangeDirection;				// 점프 스윙 속도

	[NonSerialized]
	public	float		jumpSwingSpeedChangeRatio	= 1.0f;			// 점프 스윙 속도 조정 계수


	public	float		constPreCatchJumpMoveSpeed = 9f;	// 강제점프시 도달하는 높이
}


[Serializable]
public class Player_ControllerJumping
{
	//////////////////////////////////////////////
	//public attribute
	public bool		enabled = true;					// 점프 enable check 변수

	public float	height = 2.15f;					// 점프 높이 기준 값
	[NonSerialized]
	public float	jump2Height = 1.8f;				// 이중 점프 높이 기준 값
	[NonSerialized]
	public bool		isJump2;						// 이중 점프 체크

	public bool		isDiving = true;				// Dive 점프사용 여부
	public float	jumpDivingHeight = 1.0f;		// Dive 점프계수

	public bool		isWallJump = true;				// 벽점프 사용 여부
	public float	jumpWallHeight = 1.0f;			// 벽점프 계수

	public bool		isCatchJump = true;				// 잡아당기기 점프 사용 여부
	public float	jumpCatchHeight = 2.1f;			// 잡아당기기 점프 계수
	[NonSerialized]
	public float	jumpCatchHeight2;				// 잡아당기기 점프 계수2

	public bool		isPreCatchJump = true;			// 잡아당기기 사전 점프 사용 여부
	public float	jumpPreCatchHeight = 0.95f;		// 잡아당기기 사전 점프 계수

	public bool		isCrashedJump = true;			// 부딪혔을 때 점프 사용 여부
	public float	jumpCrashedHeight = 1.8f;		// 부딪혔을 때 점프 계수

	public bool		isPassJump = true;				// 통과를 위한 점프 사용 여부
	public float	jumpPassHeight = 1.0f;			// 통과를 위한 점프 계수
	[NonSerialized]
	public float	jumpPassHeight2;				// 통과를 위한 점프 계수2
	public float	jumpPassInitalVelocity = 5.0f;	// 통과를 위한 점프 힘
	public float	jumpPassInAirVelocity;			// 통과 시 공중에서의 속도 변경 계수

	public bool		isPassJump2 = true;				// 통과를 위한 점프2 사용 여부
	public float	jumpPass2Height = 1.0f;			// 통과를 위한 점프2 계수
	[NonSerialized]
	public float	jumpPass2Height2;				// 통과를 위한 점프2 계수2

	public bool		isPreClimbJump = true;			// 등반을 위한 점프 사용 여부
	public float	jumpPreClimbHeight = 3f;		// 등반을 위한 점프 계수
	public float	jumpPreClimbVerticalSpeedRatio = 0.4f;	// 등반을 위한 점프 속도 계수(데이터화)
	[NonSerialized]
	public float	jumpPreClimbVerticalSpeedRatio2 = 1.0f;	// 등반을 위한 점프 속도 계수

	public bool		isClimbJump = true;				// 등반 사용 여부
	public float	jumpClimbHeight = 1.3f;			// 등반 계수
	public float	jumpClimbInitalVelocity = 5.0f;	// 등반을 위한 점프 높이
	public float	jumpClimbVerticalSpeedRatio = 1.0f;	// 등반을 위한 점프 속도 계수(데이터화)
	[NonSerialized]
	public float	jumpClimbVerticalSpeedRatio2 = 1.0f;	// 등반을 위한 점프 속도 계수

	public float	jumpClimbInAirVelocity;			// 등반 시 공중에서의 속도 변경 계수
	[NonSerialized]
	public float	jumpPassInAirVelocity2;			// 통과 입구에서 사용
	public float	jumpPass2InAirVelocity;			// 통과2 시 공중에서의 속도 변경 계수
	[NonSerialized]
	public float	jumpPass2InAirVelocity2;		// 통과2 시 공중에서의 속도 변경 계수
	[NonSerialized] 
	public float	jumpPreClimbHeight2;		// 등반을 위한 사전 점프 계수(속도 계수 포함)
	[NonSerialized]
	public float	jumpClimbHeight2;			// 등반 계수(속도 계수 포함)
	[NonSerialized] 
	public float	jumpClimbInAirVelocity2;	// 등반 시 공중에서의 속도 변경 계수

	public bool		isUltraJump = true;				// 울트라점프 사용 여부
	public float	jumpUltraHeight;				// 울트라점프 계수
	[NonSerialized]
	public float	jumpUltraHeight2;				// 울트라점프 회전 전 코인점프 계수
	[NonSerialized]
	public float	m_timePreventDiveForUltraJump = -10;// 울트라점프하고(-초) 이후에 Dive하는 것을 방지(건너뜀방지)

	public bool		isDropJump = true;				// 추락 점프사용 여부
	public float	jumpDropHeight;					// 추락 점프계수
	[NonSerialized]
	public float	jumpDropHeight2;				// 추락 점프계수 회전 전 코인점프 계수

	public bool		isStandJump = true;				// 기본 점프 사용 여부
	public float	jumpStandHeight = 1.8f;			// 기본 점프 계수
													
	[NonSerialized]
	public bool		isInStandJumpArea;				// 점프 영역 안에 들어와 있는지
	[NonSerialized]
	public bool		isStandJumpArea;				// 점프 영역을 충돌 했을 때 체크
	[NonSerialized]
	public bool		isInStandArea;					// 점프 영역이 아닌 곳에 들어와 있는지ㄴ
	[NonSerialized]
	public bool		jumping;						// 점프 중인지 체크
	[NonSerialized]
	public bool		reachedApex;					// 정점에 도달 했는지 체크

	[NonSerialized]
	public float	repeatTime = 0.02f;				// 터치 다운 유지 클릭을 위한 반복 시간
	[NonSerialized]
	public float	timeout = 0.15f;				// 터치 다운 유지 클릭을 위한 타임 아웃 시간
	[NonSerialized]
	public float	lastButtonTime = -10;			// 터치 다운 유지 클릭을 위해 마지막 버튼 클릭 시간 기록

	[NonSerialized]
	public float	lastTime = -1f;					// 마지막 시간 저장(체공 시간 체크용)

	[NonSerialized]
	public bool		jumpAutoTrigger;				// 다음 점프를 위한 트리거

	[NonSerialized]
	public float	lastStartHeight;				// 충돌 시점의 높이 저장
	[NonSerialized]
	public float	lastEndHeight;					// 충돌 시점의 높이 저장
	[NonSerialized]
	public float	lastOffsetHeight;				// 시작과 끝의 차이 값

	[NonSerialized]
	public bool		inputDiveSwipe;					// 터치로 Dive 명령 받았을 때 체크

	// 현재 점프 상태 저장 변수
	[NonSerialized]
	public CommonEnum.JUMP_STATE	jumpState;			// jumpState

	// current jump type
	[NonSerialized]
	public CommonEnum.JUMP_TYPE		jumpType;


	// jumpState methods
	public void Init_JumpState()
	{
		jumpState = CommonEnum.JUMP_STATE.eJumpState_None;
	}

	public void Set_MaxState()
	{
		jumpState = CommonEnum.JUMP_STATE.eJumpState_Max;
	}

	
	// change jumpState
	public void Set_JumpState(CommonEnum.JUMP_STATE state)
	{
		jumpState = state;
	}

	public bool CheckLimit_DefaultJump()		// 기본 점프를 제한
	{
		return 	(int)jumpState <= (int)CommonEnum.JUMP_STATE.eJumpState_EnforcedJump ? true : false;
	}

	public bool IsEnable_DivingJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_DivingJump ? true : false;
	}

	public bool IsEnable_WallJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_WallJump ? true : false;
	}

	public bool IsEnable_CatchJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_CatchJump ? true : false;
	}

	public bool IsEnable_PreCatchJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_PreCatchJump ? true : false;
	}

	public bool IsEnable_CrashedJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_CrashedJump ? true : false;
	}

	public bool IsEnable_PassJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_PassJump ? true : false;
	}

	public bool IsEnable_PassJump2State()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_PassJump2 ? true : false;
	}

	public bool IsEnable_PreClimbJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_PreClimbJump ? true : false;
	}

	public bool IsEnable_ClimbJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_ClimbJump ? true : false;
	}

	public bool IsEnable_UltraJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_UltraJump ? true : false;
	}

	public bool IsEnable_DropJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_DropJump ? true : false;
	}

	public bool IsEnable_StandJumpState()
	{
		return jumpState == CommonEnum.JUMP_STATE.eJumpState_StandJump ? true : false;
	}



	// jumpType methods
	public void Init_JumpType()
	{
		jumpType = CommonEnum.JUMP_TYPE.eNone;
	}

	public bool Is_JumpType(CommonEnum.JUMP_TYPE type)
	{
		return (jumpType == type);
	}
}
