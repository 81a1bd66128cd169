/*
 * Hides the best-score object in Awake and shows it m_delay seconds after Start through Invoke by
 * name; a missing object is skipped both times.
 */
using UnityEngine;

public class UIPlay_Result_TotalScore_Helper : MonoBehaviour
{
    public GameObject m_goBestScore;

    public float m_delay = 0.12f;

    void Awake()
    {
        if(m_goBestScore)
            m_goBestScore.SetActive(false);
    }

	void Start ()
    {
        Invoke("Active_BestScoreGameObject", m_delay);
    }
	
    void Active_BestScoreGameObject()
    {
        if (m_goBestScore)
            m_goBestScore.SetActive(true);
    }
}
