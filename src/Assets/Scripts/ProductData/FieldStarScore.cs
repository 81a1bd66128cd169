using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스테이지 별 점수 : 별 1 ~ 3 개를 얻는 점수
/// </summary>
[System.Serializable]
public class FieldStarScore
{
	// 현재 얻은 별 단계
	[System.NonSerialized]
	public Asset_Common.StarSection m_currStarSection = Asset_Common.StarSection.eNone;

	private List<int> m_starScoreList = new List<int>();

	public void SetStarScore(List<int> starScoreList)
	{
		m_starScoreList.Clear();
		m_currStarSection = Asset_Common.StarSection.eNone;

		if (starScoreList == null)
		{
			return;
		}

		// 테이블은 별마다 앞 별과의 차이 : 누적해서 별 점수로
		int sum = 0;
		for (int i = 0, max = starScoreList.Count; i < max; ++i)
		{
			sum += starScoreList[i];
			m_starScoreList.Add(sum);
		}
	}

	/// <summary>
	/// 점수로 얻는 별 단계
	/// </summary>
	public Asset_Common.StarSection CheckStarSection(int score)
	{
		Asset_Common.StarSection section = Asset_Common.StarSection.eNone;

		for (int i = 0, max = m_starScoreList.Count; i < max; ++i)
		{
			if (score < m_starScoreList[i])
			{
				break;
			}

			section = (Asset_Common.StarSection)(i + 1);
		}

		return section;
	}

	/// <summary>
	/// 별 게이지 (0 ~ 1) : 마지막 별 점수가 가득
	/// </summary>
	public float GetStarGaugeValue(int score)
	{
		int maxScore = GetLastStarScore();
		if (maxScore <= 0)
		{
			return 0.0f;
		}

		return Mathf.Clamp01((float)score / maxScore);
	}

	/// <summary>
	/// 게이지 위 별 표시 위치
	/// </summary>
	public float GetStarMarkPosX(float gaugeScaleX, Asset_Common.StarSection section)
	{
		return gaugeScaleX * GetStarGaugeValue(GetMaxStarScorePerStarSection(section));
	}

	/// <summary>
	/// 별 단계를 얻는 점수
	/// </summary>
	public int GetMaxStarScorePerStarSection(Asset_Common.StarSection section)
	{
		int index = (int)section - 1;
		if (index < 0 || index >= m_starScoreList.Count)
		{
			return 0;
		}

		return m_starScoreList[index];
	}

	private int GetLastStarScore()
	{
		int count = m_starScoreList.Count;
		return (count == 0) ? 0 : m_starScoreList[count - 1];
	}
}
