/*
 * Places the reward anchor by the player's mission count when the object wakes. One mission uses
 * the first offset in m_relativeOffsetArray and two missions use the second. Any other count, or a
 * missing mission DB, leaves the anchor's offset unchanged.
 */
using UnityEngine;

public class UIPlay_Result_RewardDest_Control : MonoBehaviour
{
    public UIAnchor m_anchor                    = null;
    public Vector2[] m_relativeOffsetArray      = null;

    void OnDestroy()
    {
        m_anchor = null;
    }

    void Awake()
    {
        SetRelativeOffsetByMissionCount();       
    }

    // 미션 개수에 따라 상대위치 설정
    void SetRelativeOffsetByMissionCount()
    {
        PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
        if (fieldMissionDB == null)
        {
            return;
        }

        int myMissionCount = fieldMissionDB.RealMissionCount;
        switch (myMissionCount)
        {
            case 1: m_anchor.relativeOffset = m_relativeOffsetArray[0]; break;
            case 2: m_anchor.relativeOffset = m_relativeOffsetArray[1]; break;
        }
    }
}
