/*
 * Energy check for the blue and red collection missions. Each mission that exists runs CanActive
 * on halved energy counts, and no spawn is requested. GetActive then reports whether the red
 * mission, or the blue one if there is no red mission, is still open while Active holds.
 */
using UnityEngine;

public class SmartBalance_Energy : SmartBalance
{
    public SmartBalance_Energy()
    {
        m_Type = SmartBalanceManager.SmartType.Energy;
    }

    public override void Check(int _BlockIndex)
    {
        // Both checks run in turn and CanActive resets Active first. So when both missions exist,
        // the red result overwrites the blue one.
        _Check_Energy_Blue(_BlockIndex);
        _Check_Energy_Red(_BlockIndex);


    }

    private void _Check_Energy_Blue(int _BlockIndex)
    {
        PlayerDataBase_FieldMission Field_Mission = PlayerDataBase.Instance.m_fieldMissionDB;
        if (Field_Mission == null)
        {
            return;
        }

        FieldMission obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eCollectEnergyB);
        if (obataMission == null)
        {
            return;
        }

        _Check_Energy(_BlockIndex, obataMission);
    }

    private void _Check_Energy_Red(int _BlockIndex)
    {
        PlayerDataBase_FieldMission Field_Mission = PlayerDataBase.Instance.m_fieldMissionDB;
        if (Field_Mission == null)
        {
            return;
        }

        FieldMission obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eCollectEnergyR);
        if (obataMission == null)
        {
            return;
        }

        _Check_Energy(_BlockIndex, obataMission);
    }

    private void _Check_Energy(int _BlockIndex, FieldMission _Mission)
    {
        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();

        // Integer halving happens before CanActive, so odd counts round down; for example, 7
        // remaining of 21 becomes 3 of 10.
        if (!CanActive((Manager.GetEnergyCount(0)/2), 
                        (Manager.GetEnergyCount(_BlockIndex)/2), 
                        _Mission.m_mission.m_count, 
                        _Mission.m_resultCount, 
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

        // Red is looked up first, so when both missions are present the blue mission's completion
        // is ignored here.
        FieldMission obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eCollectEnergyR);
        if (obataMission == null)
        {
            obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eCollectEnergyB);

            if (obataMission == null)
            {
                return false;
            }
        }

        return (!obataMission.m_missionComplete && Active);
    }
}
