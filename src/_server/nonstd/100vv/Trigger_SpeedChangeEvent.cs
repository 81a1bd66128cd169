/*
 * On hero entry, passes the speed bonus and revert time to the player controller and disables its
 * collider. OnDisable re-enables the collider, so the object can fire again after being disabled
 * and re-enabled.
 */
using UnityEngine;

public class Trigger_SpeedChangeEvent : MonoBehaviour
{
	public float		addRunAnimationSpeed = 0.05f;
	public float		addRunSpeed = 1.5f;
	public float		revertTime = 3.0f;

	private void OnDisable()
	{
		collider.enabled = true;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("YE_HERO") == false) return;

		Player_Controller		hPC = PlayerDataBase.Instance.m_fieldCharDB.m_fieldChar.m_components.m_myController;
		if (hPC == null) return;

		hPC.Do_AddSpeedChangeValue(revertTime, addRunSpeed, addRunAnimationSpeed);

		collider.enabled = false;
	}
}
