using UnityEngine;

/// <summary>
/// 기어 공통 정보
/// </summary>
[System.Serializable]
public class DB_GearCommonInfo
{
	// 자석 FX 프리팹 (FX 풀에서 이름으로 스폰)
	public GameObject m_prefabMagnetFX;

	// 기어 종류(CommonEnum.GEAR_TYPE)별 아이콘 이름
	public string[] m_gearIconNameList = new string[0];

	// 필드에 나온 기어의 이펙트
	private GearEffectControl m_gearEffect;

	/// <summary>
	/// 필드에 나온 기어 등록 (오리지널 셰이더 설정 후)
	/// </summary>
	public void SetupMaterial(GearEffectControl gearEffect)
	{
		m_gearEffect = gearEffect;
	}

	/// <summary>
	/// 에너지 팩이 찼을 때 : 기어 충전 FX 켜기
	/// </summary>
	public void BeginEffects()
	{
		if (m_gearEffect == null)
		{
			return;
		}

		m_gearEffect.ShowChargeFx(true);
	}

	/// <summary>
	/// 에너지 팩 사용 : 기어 충전 FX 끄기
	/// </summary>
	public void EndEffects()
	{
		if (m_gearEffect == null)
		{
			return;
		}

		m_gearEffect.ShowChargeFx(false);
	}

	/// <summary>
	/// 에너지 팩을 한 번에 채움
	/// </summary>
	public void DirectEffect(int chargePackCapacity)
	{
		if (chargePackCapacity <= 0)
		{
			return;
		}

		BeginEffects();
	}
}
