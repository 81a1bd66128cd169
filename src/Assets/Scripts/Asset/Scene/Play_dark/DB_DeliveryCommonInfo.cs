/// <summary>
/// 배달 공통 정보
/// </summary>
[System.Serializable]
public class DB_DeliveryCommonInfo
{
	// 현재 배달 구간의 NPC 수
	[System.NonSerialized]
	public int m_deliveryNpcCount;

	// 현재 배달 구간에서 배달에 성공한 NPC 수
	[System.NonSerialized]
	public int m_deliverySuccessCount;

	// 현재 배달 구간에서 던진 수
	[System.NonSerialized]
	public int m_deliveryThrowCount;

	// 배달 미션 목표 수
	[System.NonSerialized]
	public int m_deliveryMissionGoalCount;

	// 지나온 배달 구간 수 (주간 랭킹)
	[System.NonSerialized]
	public int m_deliveryAreaPassCount;

	public void Start()
	{
		InitRepeat();

		m_deliveryMissionGoalCount = 0;
		m_deliveryAreaPassCount = 0;
	}

	/// <summary>
	/// 배달 구간 하나가 끝남 : 구간 정보 초기화
	/// </summary>
	public void InitRepeat()
	{
		m_deliveryNpcCount = 0;
		m_deliverySuccessCount = 0;
		m_deliveryThrowCount = 0;
	}

	/// <summary>
	/// 배달 성공 (NPC 가 받음)
	/// </summary>
	public void AddDeliverySuccess()
	{
		++m_deliverySuccessCount;
	}

	/// <summary>
	/// 구간의 NPC 모두에게 배달했는가
	/// </summary>
	public bool IsDeliveryPerfect()
	{
		if (m_deliveryNpcCount <= 0)
		{
			return false;
		}

		return m_deliverySuccessCount >= m_deliveryNpcCount;
	}

	/// <summary>
	/// 퍼펙트 보너스 : NPC 수만큼 배달 점수
	/// </summary>
	public int GetBonusScoreByDeliveryPerfect(int baseScore)
	{
		return baseScore * m_deliveryNpcCount;
	}
}
