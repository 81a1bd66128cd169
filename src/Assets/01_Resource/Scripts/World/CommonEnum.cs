/// <summary>
/// 플레이 씬 공용 열거형
/// </summary>
public class CommonEnum
{
	// 캐릭터 타입 (0 : 서버의 유저 정보로 캐릭터를 설정)
	public enum CHAR_TYPE
	{
	}

	// 캐릭터 애니메이션 세트 번호 (AnimationManager의 m_playerList 인덱스)
	public enum PLAYER_INDEX
	{
	}

	// 기어 종류
	public enum GEAR_TYPE
	{
		eDefault = 0,
		eRocket,
		eGlider,
		ePropeller,
		eBooster2,
	}

	// 필드 펫 순서
	public enum FIELDBOT_ORDER
	{
		eFieldBot1 = 0,
		eFieldBot2,
	}

	// 점프 상태 : eJumpState_EnforcedJump 까지는 기본 점프로 처리
	public enum JUMP_STATE
	{
		eJumpState_None = 0,
		eJumpState_DefaultJump,
		eJumpState_EnforcedJump,

		eJumpState_DivingJump,
		eJumpState_WallJump,
		eJumpState_CatchJump,
		eJumpState_PreCatchJump,
		eJumpState_CrashedJump,
		eJumpState_PassJump,
		eJumpState_PassJump2,
		eJumpState_PreClimbJump,
		eJumpState_ClimbJump,
		eJumpState_UltraJump,
		eJumpState_DropJump,
		eJumpState_StandJump,

		eJumpState_Max,
	}

	// 현재 점프 종류
	public enum JUMP_TYPE
	{
		eNone = 0,
		eNormalJump,
		eWallJump,
		eDivingJump,
		eCatchJump,
		ePreCatchJump,
		eCrashedJump,
		ePassJump,
		ePassJump2,
		ePreClimbJump,
		eClimbJump,
		eUltraJump,
		eDropJump,
		eStandJump,
	}

	// 이동 상태
	public enum MOVE_STATE
	{
		eRun = 0,
		eSliding,
		eRail,
	}

	// 사망 상태 : eDefaultOut 은 체력 소모량으로도 쓰인다 (LifeManager.CheckLife)
	public enum DEATH_STATE
	{
		eNone = 0,
		eStandByDeath,
		eDeath,
		eDefaultOut = 100,
	}

	// 액션 진행 단계
	public enum ACTION_STEP
	{
		eNone = 0,
		eEnter,
		eDo,
		eExit,
	}
}
