/*
 * Box mission check. It compares the boxes left from the given block with the boxes from block 0,
 * summing both kinds, and on success asks the manager for smart spawn 1.
 */
using UnityEngine;

public class SmartBalance_Box : SmartBalance
{
    public SmartBalance_Box()
    {
        m_Type = SmartBalanceManager.SmartType.Box;
    }

    public override void Check(int _BlockIndex)
    {
        PlayerDataBase_FieldMission Field_Mission = PlayerDataBase.Instance.m_fieldMissionDB;
        if (Field_Mission == null)
        {
            return;
        }

        FieldMission obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eProbeBox);
        if (obataMission == null)
        {
            return;
        }

        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();

        // GetBoxCount(0, …) acts as the stage total and GetBoxCount(_BlockIndex, …) as what
        // remains from this block on; the bool selects one of two box counts, and both are added
        // together.
        if (!CanActive(Manager.GetBoxCount(0, true) + Manager.GetBoxCount(0, false), 
                       Manager.GetBoxCount(_BlockIndex, true) + Manager.GetBoxCount(_BlockIndex, false), 
                       obataMission.m_mission.m_count, 
                       obataMission.m_resultCount, 
                       _BlockIndex))
        {
            return;
        }

        SmartBalanceManager.GetInstance().ActiveSmartSpawn(1, _BlockIndex);
    }
}
