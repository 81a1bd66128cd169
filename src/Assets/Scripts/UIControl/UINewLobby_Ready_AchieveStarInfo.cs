/*
 * Shows achievement stars on the ready screen. Awake hides every mark and the object itself.
 * ActiveAll_AchieveStarMark later shows the object with only the first starCount marks lit.
 */
using UnityEngine;

public class UINewLobby_Ready_AchieveStarInfo : MonoBehaviour
{
//  // ===============================================================
//  //  Declare Region
//  // ===============================================================

    public GameObject[] m_goAchieveStarMarks = null;

//  // ===============================================================
//  //  Awake Region
//  // ===============================================================

	void Awake()
	{
		InactiveAll_AchieveStarMark();
		InactiveSelf();
	}

//  // ===============================================================
//  //  Function Region
//  // ===============================================================

	void InactiveSelf()
	{
		this.gameObject.SetActive(false);
	}

	void ActiveSelf()
	{
		this.gameObject.SetActive(true);
	}

	/**
	2013.11.22
	업적 별 마크들을 비활성화 하는 함수
	**/
	void InactiveAll_AchieveStarMark()
	{
		foreach (GameObject goObj in m_goAchieveStarMarks)
		{
			goObj.SetActive(false);
		}
	}

	/**
	2013.11.22
	업적 별 마크들을 활성화 하는 함수
	**/
	public void ActiveAll_AchieveStarMark(byte starCount)
	{
		// A count above the number of marks returns before anything changes. With three marks, a
		// count of 2 lights marks 0 and 1, and a count of 0 shows the object with none lit.
		if (m_goAchieveStarMarks.Length < starCount)
		{
			return;
		}

		ActiveSelf();
		InactiveAll_AchieveStarMark();

		for (byte ix = (byte)0; ix < starCount; ++ix)
		{
			m_goAchieveStarMarks[ix].SetActive(true);
		}
	}
}
