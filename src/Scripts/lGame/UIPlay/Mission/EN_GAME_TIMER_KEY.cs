/// <summary>
/// 게임 통계 키 (DB_PlayLog.Type)
/// </summary>
public static class EN_GAME_TIMER_KEY
{
	// 미션 클리어 보상 골드
	public const int eGTK_MISSION_REWARD = (int)DB_PlayLog.Type.eLog_GetRewardCoin_MissionClear;
}
