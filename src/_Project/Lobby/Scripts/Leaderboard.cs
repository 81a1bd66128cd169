// Stand-in for the leaderboard screen of Google Play Games / Apple Game Center, which this machine cannot reach:
// it is only opened when signed in, and nothing is shown.
using UnityEngine;

public class Leaderboard
{
	private static Leaderboard m_Instance = null;

	public static Leaderboard GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new Leaderboard();
		}
		return m_Instance;
	}

	public void Show()
	{
		if (!GameCenterManager.GetInstance().CheckConnect())
		{
			return;
		}

		Debug.Log("Leaderboard.Show");
	}
}
