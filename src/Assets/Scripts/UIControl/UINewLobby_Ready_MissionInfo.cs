/*
 * Fills the mission area of the ready screen. Awake hides all mission labels and result marks.
 * SetMissionText picks one label layout by the number of missions and writes each mission's text.
 * SetMissionTypeMark chooses the sprite and caption from the stage's mission time.
 * Active_MissionResultMark shows the clear mark.
 */
using UnityEngine;
using Shared;

public class UINewLobby_Ready_MissionInfo : MonoBehaviour
{
	public GameObject[] m_missionResultMark = null;
    public UIPlay_MissionLabel[] m_missionLabels = null;
    public UISprite m_missionTypeMark = null;
    public UILabel m_missionTypeComment = null;

    void Awake()
    {
        InactiveAll_MissionLabel();

		InactiveAll_MissionResultMark();
    }

    public void SetMissionText()
    {
        InactiveAll_MissionLabel();

        PlayerDataBase_FieldMission playerDB_FieldMission = PlayerDataBase.Instance.m_fieldMissionDB;
        if (null == playerDB_FieldMission) return;
        // RealMissionCount selects the layout: 1, 2 or 3 missions use label index 0, 1 or 2. With
        // 2 missions, label 1 is shown and its helpers 0 and 1 receive mission indices 0 and 1.
        int iMissionCount = playerDB_FieldMission.RealMissionCount;
        if (0 == iMissionCount)     return;

		int iLabelIndex = 0;
		switch (iMissionCount)
		{
            case 1:
				iLabelIndex = 0;
				Active_MissionLabel(iLabelIndex);
                break;

            case 2:
				iLabelIndex = 1;
				Active_MissionLabel(iLabelIndex);
				break;

            case 3:
				iLabelIndex = 2;
				Active_MissionLabel(iLabelIndex);
				break;

			// Any other count returns with every label hidden.
			default:
				return;
		}

		for (int itor = 0; itor < iMissionCount; ++itor)
		{
			m_missionLabels[iLabelIndex].m_missionHelpers[itor].SetMissionText(itor);
		}
    }

    public void SetMissionTypeMark()
    {
        PlayerDataBase_FieldStage playerDB_FieldStage = PlayerDataBase.Instance.m_fieldStageDB;
        if (null == playerDB_FieldStage)    return;

        // A positive mission time selects the timer sprite and text ID 5060; zero or a negative
        // value selects the flag sprite and text ID 5059.
        if (playerDB_FieldStage.m_fieldStage.m_currStageMapData.m_missionTime > 0)
        {
            // 시간제한
            if (m_missionTypeMark)
            {
                m_missionTypeMark.spriteName = "UI_InGame_Distance_Time";
            }
            if (m_missionTypeComment)
            {
                LocalizeManager localizeMgr = LocalizeManager.Instance;
                localizeMgr.SetLabel(m_missionTypeComment, 5060);
            }
        }
        else
        {
            // 지역토벌
            if (m_missionTypeMark)
            {
                m_missionTypeMark.spriteName = "UI_InGame_Distance_Flag";
            }
            if (m_missionTypeComment)
            {
                LocalizeManager localizeMgr = LocalizeManager.Instance;
                localizeMgr.SetLabel(m_missionTypeComment, 5059);
            }
        }
    }

    void InactiveAll_MissionLabel()
    {
        int iLen = m_missionLabels.Length;
        for (int itor = 0; itor < iLen; ++itor)
        {
            m_missionLabels[itor].m_goMissionLabel.SetActive(false);
        }
    }    

    void Active_MissionLabel(int itor)
    {
        int iLen = m_missionLabels.Length;
        if (iLen <= itor) return;

        m_missionLabels[itor].m_goMissionLabel.SetActive(true);
    }

	void InactiveAll_MissionResultMark()
	{
		foreach (GameObject goObj in m_missionResultMark)
		{
			goObj.SetActive(false);
		}
	}

	/// <summary>
	/// Only the first mark is ever shown, and only for Mission_Clear. Fail and None leave it
	/// hidden, and any other state leaves all marks hidden after the reset.
	/// </summary>
	public void Active_MissionResultMark(CGameDefine.MissionState missionState)
	{
		InactiveAll_MissionResultMark();

		switch (missionState)
		{
            case CGameDefine.MissionState.Mission_Fail:
				if (m_missionResultMark.Length > 0)
					m_missionResultMark[0].SetActive(false);
                break;

            case CGameDefine.MissionState.Mission_Clear:
				if (m_missionResultMark.Length > 0)
					m_missionResultMark[0].SetActive(true);
                break;

            case CGameDefine.MissionState.Mission_None:
				if (m_missionResultMark.Length > 0)
					m_missionResultMark[0].SetActive(false);
                break;
		}
	}
}
