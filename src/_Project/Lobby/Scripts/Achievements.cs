// Stand-in for the achievements screen of Google Play Games / Apple Game Center, which this machine cannot reach:
// it is only opened when signed in, and nothing is shown.
using UnityEngine;

public class Achievements
{
	private static Achievements m_Instance = null;

	public static Achievements GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new Achievements();
		}
		return m_Instance;
	}

	public void Show()
	{
		if (!GameCenterManager.GetInstance().CheckConnect())
		{
			return;
		}

		Debug.Log("Achievements.Show");
	}
}
