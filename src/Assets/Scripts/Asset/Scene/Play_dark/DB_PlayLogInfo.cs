/// <summary>
/// 플레이 로그 종류 (DB_PlayLog.Type)
/// </summary>
public static class DB_PlayLogInfo
{
	// 주간 랭킹 모드 : 점수 보상 골드
	public const int Param_34 = (int)DB_PlayLog.Type.eLog_GetScoreRewardCoinInWeekRankMode;
}
