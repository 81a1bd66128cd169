using System;
using UnityEngine;

public class CommonTime
{
	// 주간 랭킹 보상(리셋)까지 남은 시간을 글자로 만든다. 6시간 미만 남았으면 true (깜빡임)
	public static bool GetRemainTime(ref string remainTime)
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
			remainTime = string.Empty;
			return false;
		}

		// 주간 랭킹은 매주 CGameDefine.StartWeekRank 요일 0시(UTC)에 새로 시작한다 (WeekRankRewardDate 는 보상을 받은 시간)
		DateTime today = DateTime.UtcNow.Date;
		DayOfWeek start = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), Shared.CGameDefine.StartWeekRank);
		int days = ((int)start - (int)today.DayOfWeek + 6) % 7 + 1;
		TimeSpan remain = today.AddDays(days) - DateTime.UtcNow;

		string text = LocalizeManager.Instance.GetText(7001009, false);
		if (remain.Days == 0)
		{
			remainTime = string.Format("{0} {1:00}:{2:00}:{3:00}", text, remain.Hours, remain.Minutes, remain.Seconds);
			return remain.Hours < 6;
		}

		remainTime = string.Format("{0} D - {1:0}", text, remain.Days);
		return false;
	}
}
