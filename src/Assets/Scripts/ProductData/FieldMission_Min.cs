/// <summary>
/// 필드 미션 (미션 테이블 정보)
/// </summary>
[System.Serializable]
public class FieldMission_Min
{
	public Mission m_mission;
}
