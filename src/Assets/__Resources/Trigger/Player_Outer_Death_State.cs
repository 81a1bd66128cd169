/// <summary>
/// 캐릭터 사망 상태 (Player_Controller.outerDeathState)
/// </summary>
public static class Player_Outer_Death_State
{
	public const CommonEnum.DEATH_STATE ALIVE = CommonEnum.DEATH_STATE.eNone;
}
