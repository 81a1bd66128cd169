using System;

// 시즌 티어 (TierTable.xml 의 한 줄)
// ID : 십의 자리가 등급(엠블럼), 일의 자리가 등급 안의 단계(0이면 단계 없음)
[Serializable]
public class Tier_Detail
{
	public int		ID;
	public float	Rate;			// 이 티어가 되는 시즌 순위 백분률 상한
	public string	SpriteName;		// 엠블럼 스프라이트

	public int Step		{ get { return ID % 10; } }
}
