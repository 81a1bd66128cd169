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

		TimeSpan remain = userData.WeekRankRewardDate - DateTime.UtcNow;
		if (remain < TimeSpan.Zero)
		{
			remain = TimeSpan.Zero;
		}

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
