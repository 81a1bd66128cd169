/// <summary>
/// Combo mission check. The achievable amount is every box plus every zombie, counted from block 0
/// for the total and from the given block for what remains, each doubled. On success, smart spawn 1
/// is requested.
/// </summary>
public class SmartBalance_Combo : SmartBalance
{
    public SmartBalance_Combo()
    {
        m_Type = SmartBalanceManager.SmartType.Combo;
    }

    public override void Check(int _BlockIndex)
    {
        PlayerDataBase_FieldMission Field_Mission = PlayerDataBase.Instance.m_fieldMissionDB;
        if (Field_Mission == null)
        {
            return;
        }

        FieldMission obataMission = Field_Mission.GetFieldMission(Asset_Common.MissionType.eAchieveCombo);
        if (obataMission == null)
        {
            return;
        }

        SmartBalanceManager Manager = SmartBalanceManager.GetInstance();

		// Doubling both totals cancels out in CanActive's remaining/total ratio. For example, 30
		// of 60 and 60 of 120 both give 0.5.
		int TotalAchieveCount = (Manager.GetBoxCount(0, true) + Manager.GetBoxCount(0, false) + Manager.GetZombieCount(0))*2;
		int RemainAchieveCount = (Manager.GetBoxCount(_BlockIndex, true) + Manager.GetBoxCount(_BlockIndex, false) + Manager.GetZombieCount(_BlockIndex))*2;

		if (!CanActive(TotalAchieveCount,
                       RemainAchieveCount,
                       obataMission.m_mission.m_count, 
                       obataMission.m_resultCount, 
                       _BlockIndex))
        {
            return;
        }

		SmartBalanceManager.GetInstance().ActiveSmartSpawn(1, _BlockIndex);
    }
}
