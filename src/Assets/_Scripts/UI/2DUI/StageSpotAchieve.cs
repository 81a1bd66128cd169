/*
 * Shows a stage spot's earned stars, either at once with their scale tweens switched off, or one
 * by one as a coroutine that waits m_starOnIntervalTime between stars. Both paths turn on the
 * parent background and light stars from index 0 up to m_dpAchieveStarCount minus one. The
 * coroutine also moves the lobby's ruby reward image to this spot, using the key from
 * SetStageDBKey, so that key should be set first or -1 is passed.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class StageSpotAchieve
{
	#region public
	public GameObject m_parentBG;
	public GameObject m_spotBG;
	public GameObject[] m_starList;
	public float m_starOnIntervalTime;
	public float m_BgOnIntervalTime = 0.2f;

	public byte m_dpAchieveStarCount;	// 기존 플레이어가 스테이지 성공한 수
	#endregion

	#region private
	private short m_stageDBKey = -1;
	#endregion

	#region extern
	public void ActiveSpotAchievementImmediately()
	{
		if (m_parentBG)
			m_parentBG.SetActive(true);

		if (m_spotBG)
			DisableTweenEffect(m_spotBG);

		int i = 0;
		if (m_starList == null || m_starList.Length == 0)
			return;

		for (; i < m_dpAchieveStarCount; ++i)
		{
			m_starList[i].SetActive(true);
			DisableTweenEffect(m_starList[i]);
		}
	}

	public IEnumerator ActiveSpotAchievement()
	{
		m_parentBG.SetActive(true);

		int itor = 0;
		while (itor < m_dpAchieveStarCount)
		{
			m_starList[itor].SetActive(true);

			// 루비 이미지 스팟으로 이동
			if (itor == 2)
			{
				// Index 2 is the third star: it waits one interval before the ruby moves and
				// another after, so with an interval of 0.5 the fourth star appears one second
				// after the third.
				yield return new WaitForSeconds(m_starOnIntervalTime);
				UILobbyManager.Instance.m_uiRewardRuby.SetPosRuby(m_stageDBKey);
			}

			++itor;

			yield return new WaitForSeconds(m_starOnIntervalTime);
		}
	}

	private void DisableTweenEffect(GameObject go)
	{
		TweenScale ts = go.GetComponent<TweenScale>();
		if (ts != null)
			ts.enabled = false;

		UICommon_Tween uiCommonCtw = go.GetComponent<UICommon_Tween>();
		if (uiCommonCtw != null)
			uiCommonCtw.enabled = false;
	}

	public void SetStageDBKey(short stageDBKey)
	{
		m_stageDBKey = stageDBKey;
	}
	#endregion
}
