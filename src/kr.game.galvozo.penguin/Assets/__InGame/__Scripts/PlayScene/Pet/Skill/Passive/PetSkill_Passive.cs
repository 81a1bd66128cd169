/*
 * Passive pet skill that looks up its owning Pet on the parent object at Awake and, when given a
 * field-bot order, records that order in the pet info and spawns the pet effect if the bot has
 * buff data.
 */
using UnityEngine;
using static Asset_Common;

public class PetSkill_Passive : MonoBehaviour
{
	public PetSkillHelper_PetInfo	m_petInfo;
	public PetFX					m_petFx;

	private Pet m_refPet = null;
	private Transform m_transformParent = null;

	void Awake()
	{
		if (m_transformParent == null)
		{
			m_transformParent = transform.parent;
			m_refPet = (m_transformParent).GetComponent<Pet>();
			
			if (m_refPet == null)
			{
				DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] 할당되지 않은 참조객체임 (PetSkill_Passive / Awake / m_refPet)");
			}
		}
	}

	public void SetFieldBotOrder(CommonEnum.FIELDBOT_ORDER order)
	{
		FieldBot field_bot = PlayerDataBase.Instance.m_fieldBotDB.GetFieldBot(order);

		if (field_bot == null)
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] 참조된 필드봇 정보를 가져올 수 없음 (PetSkill_Passive / SetFieldBotOrder)");
			return;
		}

		// The order is stored before the buff check, so a bot without buff data still updates the
		// pet info but shows no effect.
		m_petInfo.m_fieldBotOrder = order;

		Buff buff = field_bot.m_dpBotBuffData;

		if (buff == null)
		{
			return;
		}

		m_petFx.SpawnFX();
	}
}
