using UnityEngine;
using System.Collections;

public class UIPlay_Result_Star_Control : MonoBehaviour {

    public GameObject[] m_goStarResultMarks;
    public UIPlay_Result_Step02_Control m_resultStep02;

    public float m_starMarkIntervalTime = 0.1f;
    /// <summary>
    /// Pause after the last mark before control passes to step two; it is private, so the inspector
    /// cannot change it.
    /// </summary>
    float m_waitTime = 0.5f;

    void OnDestroy()
    {
        for (int i = 0, max = m_goStarResultMarks.Length; i < max; ++i)
        {
            m_goStarResultMarks[i] = null;
        }
        m_resultStep02 = null;
    }

    void Awake()
    {
        DeactivateAll_StarResultMarks();
        DeactivateSelf();
    }

    void Start()
    {
        ActiveAll_StarResultMarks();
    }

    // SELF

    void DeactivateSelf()
    {
        this.gameObject.SetActive(false);
    }

    void ActiveSelf()
    {
        this.gameObject.SetActive(true);
    }

    // STAR

    void DeactivateAll_StarResultMarks()
    {
        int max = m_goStarResultMarks.Length;

        for (int i = 0; i < max; ++i)
        {
            m_goStarResultMarks[i].SetActive(false);
        }
    }

    public void ActiveAll_StarResultMarks()
    {
        PlayerDataBase playerDataBase = PlayerDataBase.Instance;
        if (playerDataBase == null)
            return;

        if(playerDataBase.m_fieldStageDB == null)
            return;

        FieldStarScore fieldStarScore = playerDataBase.m_fieldStageDB.m_fieldStarScore;
        if (fieldStarScore == null)
            return;

        // The section is written back so other readers of FieldStarScore see the section for this
        // run's total score.
        fieldStarScore.m_currStarSection = fieldStarScore.CheckStarSection(GameDataBase.Instance.m_resultGameData.m_myTotalScore);

        switch (fieldStarScore.m_currStarSection)
        {
            case Asset_Common.StarSection.eS1:
                {
                    if (m_goStarResultMarks.Length == 0)
                        break;

                    StartCoroutine(yActiveStar1());
                }
                break;
            case Asset_Common.StarSection.eS2:
                {
                    if (m_goStarResultMarks.Length <= 1)
                        break;

                    StartCoroutine(yActiveStar2());
                }
                break;
            case Asset_Common.StarSection.eS3:
                {
                    if (m_goStarResultMarks.Length <= 2)
                        break;

                    StartCoroutine(yActiveStar3());
                }
                break;
        }
    }

    IEnumerator yActiveStar1()
    {
        m_goStarResultMarks[0].SetActive(true);
        // Multiplying by Time.timeScale keeps the real delay steady: WaitForSeconds counts scaled
        // time, so at timeScale 2 it waits 1.0 scaled second, which passes in 0.5 real seconds.
        yield return new WaitForSeconds(m_waitTime * Time.timeScale);

        ToDoAfter();
    }

    IEnumerator yActiveStar2()
    {
        m_goStarResultMarks[0].SetActive(true);
        yield return new WaitForSeconds(m_starMarkIntervalTime * Time.timeScale);

        m_goStarResultMarks[1].SetActive(true);
        yield return new WaitForSeconds(m_waitTime * Time.timeScale);

        ToDoAfter();
    }

    IEnumerator yActiveStar3()
    {
        m_goStarResultMarks[0].SetActive(true);
        yield return new WaitForSeconds(m_starMarkIntervalTime * Time.timeScale);

        m_goStarResultMarks[1].SetActive(true);
        yield return new WaitForSeconds(m_starMarkIntervalTime * Time.timeScale);

        m_goStarResultMarks[2].SetActive(true);
        yield return new WaitForSeconds(0.1f * Time.timeScale);

        ActiveRewardCrystal();
        yield return new WaitForSeconds(m_waitTime * Time.timeScale);

        ToDoAfter();
    }

    // ETC

    void ToDoAfter()
    {
        m_resultStep02.ToDoAfter();
    }

    void ActiveRewardCrystal()
    {
        m_resultStep02.GetIn_RewardCrystal3Star();
    }
}
