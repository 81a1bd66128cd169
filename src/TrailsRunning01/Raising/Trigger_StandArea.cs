/*
 * Sets the jump component's isInStandArea while the hero is inside this trigger, on both enter and
 * stay, and clears it on exit. Each entry resets the trigger priority to eNone. It also counts
 * entries since the last OnEnable.
 */
using UnityEngine;

public class Trigger_StandArea : MonoBehaviour
{
	public TriggerPriority		triggerPriority;
	public Collider				m_horizontalCol;
	public Collider				m_endCol;

	public int					m_timingCount = 0;


	private void OnEnable()
	{
		collider.enabled = true;
		m_timingCount = 0;
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO"))		return;

		DoTriggerEvent();

		// On the first entry after enabling, the count is 0 and the extra colliders are left as
		// they are. From the second entry onward, both are enabled.
		if (m_timingCount > 0)
		{
			m_horizontalCol.enabled = true;
			m_endCol.enabled = true;
		}

		triggerPriority.Priority = TriggerPriority.PriorityTrigger.eNone;

		++m_timingCount;
	}

	private void OnTriggerStay(Collider other)
	{
		if (!other.CompareTag("YE_HERO"))		return;

		DoTriggerEvent();
	}

	private void OnTriggerExit(Collider other)
	{
		if (!other.CompareTag("YE_HERO"))		return;

		PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if (fieldCharDataDB == null)
			return;
		
		Player_Controller	playerController = fieldCharDataDB.m_fieldChar.m_components.m_myController;

		if (playerController == null)
			return;

		playerController.jump.isInStandArea			= false;
	}

	private void DoTriggerEvent()
	{
		PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if (fieldCharDataDB == null)
			return;
		
		Player_Controller	playerController = fieldCharDataDB.m_fieldChar.m_components.m_myController;

		if (playerController == null)
			return;

		playerController.jump.isInStandArea			= true;
	}
}
