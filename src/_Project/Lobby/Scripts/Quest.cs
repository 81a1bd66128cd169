// Stand-in for the quests screen of Google Play Games / Apple Game Center, which this machine cannot reach:
// it is only opened when signed in, and nothing is shown.
using UnityEngine;

public class Quest
{
	private static Quest m_Instance = null;

	public static Quest GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new Quest();
		}
		return m_Instance;
	}

	public void Show()
	{
		if (!GameCenterManager.GetInstance().CheckConnect())
		{
			return;
		}

		Debug.Log("Quest.Show");
	}
}
