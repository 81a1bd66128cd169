/// <summary>
/// 필드 미션 (이번 플레이의 진행 정보)
/// </summary>
[System.Serializable]
public class FieldMission : FieldMission_Min
{
	// 현재 달성 수
	public int m_resultCount;
	// 달성 여부
	public bool m_missionComplete;

	public FieldMission(Mission mission)
	{
		m_mission = mission;
	}

	/// <summary>
	/// 미션에 세는 아이템인가 (미션에 아이템이 정해지지 않았으면 모든 아이템)
	/// </summary>
	public bool IsMissionItem(int itemPID)
	{
		if (m_mission.m_itemPID == 0 && m_mission.m_associationItemPIDs == null)
		{
			return true;
		}

		if (m_mission.m_itemPID == itemPID)
		{
			return true;
		}

		return (m_mission.m_associationItemPIDs != null && m_mission.m_associationItemPIDs.Contains(itemPID));
	}

	public void Reset()
	{
		m_resultCount = 0;
		m_missionComplete = false;
	}
}
