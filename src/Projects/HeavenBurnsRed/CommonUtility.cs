using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class CommonUtility
{
	// PlayerPrefs에 값을 저장한다 (int, float, string)
	public static void SaveCache<T>(string key, T value)
	{
		object obj = value;

		if (obj is int)
		{
			PlayerPrefs.SetInt(key, (int)obj);
		}
		else if (obj is float)
		{
			PlayerPrefs.SetFloat(key, (float)obj);
		}
		else
		{
			PlayerPrefs.SetString(key, obj == null ? string.Empty : obj.ToString());
		}

		PlayerPrefs.Save();
	}

	public static void DeleteCache(string key)
	{
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.Save();
	}

	// 순위 백분률 표시 (순위가 없으면 -)
	public static string GetRankRate(float rate)
	{
		if (rate < 0.0f)
		{
			return "-";
		}

		return rate.ToString("0.##");
	}

	public static void ShuffleList<T>(List<T> list)
	{
		for (int i = list.Count - 1; i > 0; --i)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	public static void ShuffleBetterList<T>(BetterList<T> list)
	{
		for (int i = list.size - 1; i > 0; --i)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T temp = list[i];
			list[i] = list[j];
			list[j] = temp;
		}
	}

	// 안드로이드 API 레벨이 level 이상인가 (안드로이드가 아니면 항상 true)
	public static bool CheckSDKLevel(int level)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			return true;
		}

		Match match = Regex.Match(SystemInfo.operatingSystem, @"API-(\d+)");
		if (!match.Success)
		{
			return false;
		}

		return int.Parse(match.Groups[1].Value) >= level;
	}
}
