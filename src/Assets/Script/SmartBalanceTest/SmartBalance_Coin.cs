/*
 * Coin mission check. CanActive compares the coins from the given block against block 0 and no
 * spawn is requested. GetActive then works as a counter that grants at most m_LimitCount true
 * results after each Check.
 */
using UnityEngine;

public class SmartBalance_Coin : SmartBalance
{
    private int m_Count;

    public SmartBalance_Coin()
    {
        m_Type = SmartBalanceManager.SmartType.Coin;
    }

    public override void Check(int _BlockIndex)
    {
        PlayerDataBase_FieldMission Field_Mission = PlayerDataBase.Instance.m_fieldMissionDB;
        if (Field_Mission == null)
        {
            return;
        }

        FieldMission obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eCollectCoin);
        if (obataMission == null)
        {
            return;
        }

        // Resets the grant counter so each Check starts a fresh allowance, even when CanActive
        // then fails.
        m_Count = 0;

        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();

        if (!CanActive(Manager.GetCoinCount(0), 
                       Manager.GetCoinCount(_BlockIndex), 
                       obataMission.m_mission.m_count, 
                       obataMission.m_resultCount, 
                       _BlockIndex))
        {
            return;
        }
    }

    public override bool GetActive()
    {
        PlayerDataBase_FieldMission Field_Mission = PlayerDataBase.Instance.m_fieldMissionDB;
        if (Field_Mission == null)
        {
            return false;
        }

        FieldMission obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eCollectCoin);
        if (obataMission == null)
        {
            return false;
        }

        // Because of short-circuiting, m_Count only increments when the mission is open and
        // Active. With m_LimitCount 3, the first three calls return true and the fourth returns
        // false, leaving m_Count at 4.
        return (!obataMission.m_missionComplete && Active && m_Count++ < m_LimitCount);
    }

    public override int GetCount()
    {
        return m_Count;
    }
}
