/// <summary>
/// 월드 챌린지 순위 보상 (RankWeekRewardTable 한 줄)
///  순위 구간(BeginRank ~ EndRank) 또는 백분율 구간(BeginPercent ~ EndPercent) 에 주는 캐시
/// </summary>
public class WorldChallenge_RankReward
{
	public int BeginRank;
	public int EndRank;
	public int BeginPercent;
	public int EndPercent;
	public int RewardAmount;
}
