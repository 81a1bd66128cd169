/*
 * Keeps the rank rows for the result screen; ClearAll blanks each row's rank, name and score
 * labels.
 */
using UnityEngine;

public class UIPlay_Result_Rank_Control : MonoBehaviour
{
	private void	ClearAll()
	{
		foreach (var r in m_rankList)
		{
            r.m_labelUserRank.text = string.Empty;
			r.m_labelUserName.text = string.Empty;
            r.m_labelUserScore.text = string.Empty;
		}
	}

	public	UIPlay_Result_Rank[]	m_rankList = null;



	// public
	public	void	CalculateRanking()
	{
	}
}
