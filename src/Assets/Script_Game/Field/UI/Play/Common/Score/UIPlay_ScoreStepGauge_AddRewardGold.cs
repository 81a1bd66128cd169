/*
 * Shows the end-of-run score reward gold. When the game is online and ScoreManager reports reward
 * gold above zero, Start runs yShow; otherwise the object is hidden. yShow first calls
 * AddRewardGoldCount, which adds the event gold bonus to the result data's total and keeps that
 * total in m_tempResultGoldCount. The gauge label shows the reward count at once. After a fade-in,
 * a sound and a punch, DisplayRewardGoldCount writes the total label, and the object fades out.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_ScoreStepGauge_AddRewardGold : MonoBehaviour
{
	public Vector3	m_punchAmount;
	public float	m_punchTime;
	public UIPanel 	m_panel;
	public UILabel 	m_labelRewardGoldCount;
	public GameObject	m_goRewardGold;
	public GameObject	m_goRewardGoldFx;
	public UILabel 	m_labelScoreGaugeGold;
	public GameObject	m_goScoreGaugeGold;
	public Transform	m_targetPoint;
	public string		m_audioClipName;

	int		m_tempResultGoldCount;
	GameObject	m_gameObject;

	public GameObject cachedGameObject
	{
		get
		{
			if (m_gameObject == null) { m_gameObject = gameObject; }
			return m_gameObject;
		}
	}

	void Destroy()
	{
		StopAllCoroutines();
	}

	void Awake()
	{
		// Starts transparent with the effect off, so the fade-in in yShow is what reveals it.
		m_panel.alpha = 0f;
		m_goRewardGoldFx.SetActive(false);
	}
	
	void Start()
	{
		if (!GameConfig.Instance.m_onNetwork)
		{
			cachedGameObject.SetActive(false);
			return;
		}

		int getScoreGoldCount = ScoreManager.Instance.m_getScoreRewardGoldCount;
		if (getScoreGoldCount > 0)
		{
			StartCoroutine(yShow());
		}
		else
		{
			cachedGameObject.SetActive(false);
		}
	}

	IEnumerator yShow()
	{
		AddRewardGoldCount();
		m_labelScoreGaugeGold.text = string.Format("{0:n0}", ScoreManager.Instance.m_getScoreRewardGoldCount);
		TweenAlpha.Begin(cachedGameObject, 0.2f, 1);

		m_goRewardGoldFx.SetActive(true);

		// audio is the AudioSource component attached to this object.
		AudioManager.Instance.PlayOneShot(audio, m_audioClipName);

		yield return new WaitForSeconds(0.3f);
		// The punch length is scaled by Time.timeScale and the same value is used for the wait:
		// with m_punchTime 0.5 and timeScale 2, both punches and the wait get 1.0.
		float punchTime = m_punchTime * Time.timeScale;
		iTween.PunchScale(m_goRewardGold, m_punchAmount, punchTime);
		iTween.PunchScale(m_goScoreGaugeGold, m_punchAmount, punchTime);

		yield return new WaitForSeconds(punchTime);
		DisplayRewardGoldCount();

		yield return new WaitForSeconds(0.3f);
		TweenAlpha.Begin(cachedGameObject, 0.2f, 0);

		m_goRewardGoldFx.SetActive(false);
	}

	void AddRewardGoldCount()
	{
		GameData_Result result = GameDataBase.Instance.m_resultGameData;
		int myGoldCount = result.m_myTotalGoldCount;
		int addGoldCount = ScoreManager.Instance.m_getScoreRewardGoldCount;
		int plusGoldCount = 0;
		EventManager.GetInstance().GetEventGoldUp(addGoldCount, out plusGoldCount);
		// The total grows by the out value that GetEventGoldUp returns for addGoldCount;
		// addGoldCount itself is not added here.
		myGoldCount +=  plusGoldCount;
		// Kept so DisplayRewardGoldCount can show the new total after the punch, while the result
		// data is already updated now.
		m_tempResultGoldCount = myGoldCount;
		result.m_myTotalGoldCount = myGoldCount;
	}

	void DisplayRewardGoldCount()
	{
		m_labelRewardGoldCount.text = string.Format("{0:n0}", m_tempResultGoldCount);
	}
}
