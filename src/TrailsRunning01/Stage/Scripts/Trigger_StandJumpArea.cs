/*
 * While the hero is inside and not moving, sets isInStandJumpArea and copies m_isStandJump into
 * isStandJumpArea, and clears both flags on exit. OnEnable turns this collider off when
 * m_isStandJump is true, so in that case it reacts only after something else re-enables it.
 */
using UnityEngine;

public class Trigger_StandJumpArea : MonoBehaviour
{
	public bool				m_isStandJump = true;

	private void OnEnable()
	{
		if (m_isStandJump == true)
		{
			collider.enabled = false;
		}
		else
		{
			collider.enabled = true;
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO"))		return;
		DoTriggerEvent();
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

		Player_Controller playerController = fieldCharDataDB.m_fieldChar.m_components.m_myController;
		playerController.jump.isInStandJumpArea = false;
		playerController.jump.isStandJumpArea = false;
	}

	private void DoTriggerEvent()
	{
		PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
		
		if (fieldCharDataDB == null)
			return;
		
		Player_Controller playerController = fieldCharDataDB.m_fieldChar.m_components.m_myController;
		
		// A moving hero leaves the flags unchanged. Stay events repeat this check each physics
		// step, so the flags are set once the hero stops inside.
		if (playerController.IsMoving())
			return;

		playerController.jump.isInStandJumpArea = true;
		playerController.jump.isStandJumpArea = m_isStandJump;
	}
}
