using UnityEngine;

/// <summary>
/// 월드 챌린지 랭킹 한 칸의 정보 (빈 칸은 gameObject 만 있다)
/// </summary>
public struct WorldChallenge_SlotInfo
{
	public bool			MyRank;			// 내 순위인지
	public string		UserID;
	public string		NickName;
	public int			Rank;
	public int			Score;
	public int			NationCode;
	public GameObject	gameObject;		// 만들어진 슬롯
}
