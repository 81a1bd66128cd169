/*
 * Drives the first result page: the mission label group and per-mission texts, the character icon,
 * a clear or fail sound and a delayed Next button. Awake hides all marks, labels and the button.
 * Start fills the texts, which also sets m_testTotalMissionComplete, then schedules the sound and
 * the button by Invoke with method names. That flag later picks the fail variant (index 0) or the
 * clear variant (index 1) in the public Active_MissionMark, Active_CharacterMark and
 * SoundPlay_MissionResult, so those must run after Start. CheckInvokeCancel drops the pending Next
 * button if it is called within the first second.
 */
using UnityEngine;

/// <summary>
/// One label layout per mission count; m_missionResultHelpers holds one helper per mission line.
/// </summary>
[System.Serializable]
public class UIPlay_Result_MissionLabel
{
    public GameObject m_goMissionLabel;
    public UIPlay_Mission_Result_Helper[] m_missionResultHelpers;
}

public class UIPlay_Result_Step01_Control : MonoBehaviour {

    public GameObject[] m_missionCharMarks;
    public GameObject[] m_missionResultMarks;
    public UIPlay_Result_MissionLabel[] m_missionLabels;
    public GameObject m_goButtonNext;

    /// <summary>
    /// All-missions-complete result; it is written in SetMissionResultText and otherwise keeps its
    /// serialized value.
    /// </summary>
    public bool m_testTotalMissionComplete;

    public string m_MissionClearSound;
    public string m_MissionFailSound;

    public float m_delayTimeSoundPlay = 0.1f;

    public UITexture m_uiCharIconTex;
    public GameObject m_BackWood;

    void OnDestroy()
    {
        for (int i = 0, max = m_missionCharMarks.Length; i < max; ++i)
        {
            m_missionCharMarks[i] = null;
        }
        for (int i = 0, max = m_missionResultMarks.Length; i < max; ++i)
        {
            m_missionResultMarks[i] = null;
        }
        for (int i = 0, max = m_missionLabels.Length; i < max; ++i)
        {
            m_missionLabels[i] = null;
        }
        m_goButtonNext = null;

        if(m_uiCharIconTex != null)
        {
            // Clears the texture off the material before dropping the reference.
            m_uiCharIconTex.material.mainTexture = null;
            m_uiCharIconTex = null;
        }
    }

    void Awake()
    {
        DeactivateAll_CharacterMark();
        DeactivateAll_MissionMark();
        DeactivateAll_MissionLabel();

        m_goButtonNext.SetActive(false);
    }

    void Start()
    {
        SetMissionResultText();
        SetCharacterIcon();

        // Both delays go through Invoke by name, so renaming SoundPlay_MissionResult or
        // ActiveButtonNext makes them stop without any error.
        Invoke("SoundPlay_MissionResult", m_delayTimeSoundPlay);

        Invoke("ActiveButtonNext", 1.0f);
    }

    public void CheckInvokeCancel()
    {
        CancelInvoke("ActiveButtonNext");
    }

    void SetMissionResultText()
    {
        PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
        if (fieldMissionDB == null)
            return;

        int currMissionCount = fieldMissionDB.RealMissionCount;
        if (currMissionCount == 0)
            return;

        // The label group index is the mission count minus one; counts outside 1 to 3 return
        // before any text or the completion flag is set.
        int itor = 0;

        switch (currMissionCount)
        {
            case 1:
                {
                    itor = 0;
                    Active_MissionLabel(itor);
                }
                break;
            case 2:
                {
                    itor = 1;
                    Active_MissionLabel(itor);
                }
                break;
            case 3:
                {
                    itor = 2;
                    Active_MissionLabel(itor);
                }
                break;

            default:
                return;
        }

        // Example: with two missions, group 1 is shown and its helpers 0 and 1 receive missions 0
        // and 1. Each group must therefore hold at least as many helpers as its mission count, and
        // m_missionLabels must reach index itor, because this loop indexes without a length check.
        for (int i = 0; i < currMissionCount; ++i)
        {
            FieldMission fieldMission = fieldMissionDB.MissionList[i];

            m_missionLabels[itor].m_missionResultHelpers[i]
                .SetResultText(i, 
                                fieldMission.m_missionComplete,
                                fieldMission.m_resultCount, fieldMission.m_mission.m_count,
                                fieldMission.m_mission.m_markName);
        }

        m_testTotalMissionComplete = fieldMissionDB.GetTotalMissionComplete();
    }

    void SetCharacterIcon()
    {
        if (m_uiCharIconTex == null)
            return;

        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB == null)
            return;

        Asset_CharacterData charData = fieldCharDB.m_fieldChar.m_dpAssetData;
        if (charData == null)
            return;

        // The texture is fetched from the patch bundles by the character's main icon name.
        m_uiCharIconTex.material.mainTexture = Singleton<PatchManager>.GetInstance().GetObject<Texture>(PatchManager.BundleType.Texture, charData.m_mainIconName);
        // Sizes the icon to the texture's pixel size first, then the scale is cut to 80% of that.
        m_uiCharIconTex.MakePixelPerfect();
        m_uiCharIconTex.transform.localScale *= 0.8f;
    }

    void DeactivateAll_MissionLabel()
    {
        int max = m_missionLabels.Length;

        for (int i = 0; i < max; ++i)
        {
            m_missionLabels[i].m_goMissionLabel.SetActive(false);
        }
    }

    void Active_MissionLabel(int itor)
    {
        int max = m_missionLabels.Length;

        // An out-of-range group leaves all labels hidden.
        if (max <= itor)
            return;

        m_missionLabels[itor].m_goMissionLabel.SetActive(true);
    }

    void DeactivateAll_MissionMark()
    {
        for (int i = 0, max = m_missionResultMarks.Length; i < max; ++i)
        {
            m_missionResultMarks[i].SetActive(false);
        }
    }

    public void Active_MissionMark()
    {
        // Index 1 is the all-complete mark and index 0 the fail mark, so both mark arrays need two
        // entries.
        if (m_testTotalMissionComplete)
        {
            m_missionResultMarks[1].SetActive(true);
        }
        else
        {
            m_missionResultMarks[0].SetActive(true);
        }
    }

    void DeactivateAll_CharacterMark()
    {
        for (int i = 0, max = m_missionCharMarks.Length; i < max; ++i)
        {
            m_missionCharMarks[i].SetActive(false);
        }
    }

    public void Active_CharacterMark()
    {
        if (m_testTotalMissionComplete)
        {
            m_missionCharMarks[1].SetActive(true);
        }
        else
        {
            m_missionCharMarks[0].SetActive(true);
        }
    }

    public void SoundPlay_MissionResult()
    {
        // `audio` is the AudioSource on this GameObject; without one, no sound plays.
        if (audio == null)
            return;

        if (m_testTotalMissionComplete)
        {
            AudioManager.Instance.PlayOneShot(audio, m_MissionClearSound);
        }
        else
        {
            AudioManager.Instance.PlayOneShot(audio, m_MissionFailSound);
        }
    }

    public void DisableBackWood()
    {
        if (m_BackWood != null) m_BackWood.SetActive(false);
    }

    void ActiveButtonNext()
    {
        m_goButtonNext.SetActive(true);
    }
}
