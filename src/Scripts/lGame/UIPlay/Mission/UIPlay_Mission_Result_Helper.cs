using UnityEngine;

/// <summary>
/// 인게임 미션 결과창에서 미션 종류마다 달라지는 부분 처리 헬퍼
/// </summary>
public class UIPlay_Mission_Result_Helper : MonoBehaviour 
{
    public GameObject   m_MissionResultEffect;
    public GameObject   m_imgMissionResultFailed;
    public UILabel      m_labelMissionCount;
    public UISprite     m_spriteMissionBg;
    public UISprite     m_spriteMissionTypeMark;
    public UISprite     m_imgMissionColor;

    public UILabel      m_labelResultText;  ///< 플레이 후 결과에 따른 텍스트(-n/+n 또는 0/n "실패" "성공")

    public Color m_colorFail = Color.white;
    public Color m_colorClear = Color.white;


    /// <summary>
    /// @Method: SetResultText
    /// @Description: 결과 텍스트 표시 처리
    /// @Param: string missinResult - 미션 클리어&실패 결과에 따른 텍스트
    /// @Param: int resultCount - 미션 클리어&실패 해야할 수치
    /// @Param: int goalCount - 미션 클리어&실패 했을 때 플레이어가 달성한 수치
    /// @Param: string missionMarkName - 미션 종류를 나타내는 마크(이미지)
    /// @Return: void
    /// </summary>
    public void SetResultText(string missinResult, bool result, int resultCount, int goalCount, string missionMarkName)
    {
        if (m_labelResultText == null) return;

        m_labelResultText.text = missinResult;

        // 미션 마크
        if (m_spriteMissionTypeMark)
        {
            m_spriteMissionTypeMark.spriteName = missionMarkName;
        }

        // 결과 텍스트 칼라 처리
        if (m_labelResultText != null)
        {
            m_labelResultText.color = ((result == true) ? m_colorClear : m_colorFail);
        }

        // 미션 실패에 따른 연출 ON/OFF
        if (m_imgMissionResultFailed != null)
        {
            m_imgMissionResultFailed.SetActive(result != true);
        }
        if (m_MissionResultEffect != null)
        {
            m_MissionResultEffect.SetActive(result == true);
        }
    }

    /// <summary> 미션 결과를 세팅. </summary>
    public void SetResultText(int iIndex, bool result, int resultCount, int goalCount, string missionMarkName)
    {
        PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
        if (fieldMissionDB == null)
        {
            return;
        }

        // 미션이 서바이벌인 경우 return
        Asset_Common.MissionType missionType = fieldMissionDB.GetMissionType(iIndex);
        if (Asset_Common.MissionType.eSurvival == missionType)
        {
            return;
        }

        // 미션 실패에 따른 연출 ON/OFF
        if (m_imgMissionResultFailed != null)
        {
            m_imgMissionResultFailed.SetActive(false == result);
        }
        if (m_MissionResultEffect != null)
        {
            m_MissionResultEffect.SetActive(true == result);
        }


        fieldMissionDB.GetMissionText2(iIndex, true, m_labelMissionCount);

        // 결과 텍스트 칼라 처리
        if (m_labelResultText != null)
        {
            m_labelResultText.text = fieldMissionDB.GetMissionResultCountText(iIndex);
            m_labelResultText.color = ((result == true) ? m_colorClear : m_colorFail);
        }

        if(result == true)
        {
            // 메션 바 칼라 처리
            if(m_imgMissionColor != null)
            {
                m_imgMissionColor.color = AssetTable.Instance.m_MissionCommonDB.m_missionColorTable[(int)missionType].m_color;
            }

            // 미션 종류 아이콘
            if (m_spriteMissionTypeMark != null)
            {
                m_spriteMissionTypeMark.spriteName = missionMarkName;
                m_spriteMissionTypeMark.MakePixelPerfect();
            }
        }
        else
        {
            // Bg
            if (m_spriteMissionBg != null)
            {
                m_spriteMissionBg.spriteName = "NewUI01_InGame_Start_Mission_List_Bg_Off";
            }
            Asset_Common.SetActivityUI(m_labelMissionCount.gameObject, false);
            // 미션 종류 아이콘
            if (m_spriteMissionTypeMark != null)
            {
                if (string.Compare(missionMarkName, "mSBE") == 0) //!< 베스트 기록 노드라면...
                {
                    missionMarkName = "mSRE"; //!< 랭킹 mSRE 노드로 통일...
                }

                m_spriteMissionTypeMark.spriteName = string.Format("{0}_gray", missionMarkName);
                m_spriteMissionTypeMark.MakePixelPerfect();
            }

            // 메션 바 칼라(회색만 있으면 되므로 표시하지 않습니다)
            if (m_imgMissionColor != null)
            {
                m_imgMissionColor.gameObject.SetActive(false);
            }
        }
    }
}
