/*
 * Shows a reward gold mark for the score gauge. Start hides m_rewardGold, and ActiveMark runs
 * yMark, which punches the optional tween, waits 0.1 seconds, then shows the gold and has
 * ScoreManager add the reward gold into m_labelRewardCoin.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_ScoreStepGauge_RewardFx : MonoBehaviour
{
	public	UIPlay_ScoreStepGauge_Helper 		m_helper;
	public	GameObject							m_rewardGold;
	public	UICommon_Tween						m_tweenPunchScale;
	public	UILabel 							m_labelRewardCoin;

	GameObject	m_gameObject;
	Transform	m_transform;
	public GameObject cachedGameObject
	{
		get
		{
			if (m_gameObject == null) { m_gameObject = gameObject; }
			return m_gameObject;
		}
	}
	public Transform cachedTransform
	{
		get
		{
			if (m_transform == null) { m_transform = transform; }
			return m_transform;
		}
	}

	void Destroy()
	{
		m_helper		= null;
		m_rewardGold	= null;
	}

	void Start()
	{
		ActiveRewardGold(false);
	}

	public void ActiveMark()
	{
		StartCoroutine(yMark());
	}

	IEnumerator yMark()
	{
		DoTweenPunchScale();
		yield return new WaitForSeconds(0.1f);
		ActiveRewardGold(true);
	}

	void ActiveRewardGold(bool active)
	{
		m_rewardGold.SetActive(active);
		// Only showing the gold grants reward gold; the hide call from Start adds nothing.
		if (active)
		{
			ScoreManager.Instance.AddScoreRewardGoldInRankingMode(m_labelRewardCoin);
		}
	}

	void DoTweenPunchScale()
	{
		if (m_tweenPunchScale)
		{
			m_tweenPunchScale.DoTweenPunchScale();
		}
	}
}
