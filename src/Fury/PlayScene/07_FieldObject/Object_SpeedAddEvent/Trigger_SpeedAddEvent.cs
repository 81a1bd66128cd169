/*
 * Adds m_addRunSpeed and m_addRunAnimSpeed to the player controller when the hero enters, then
 * turns its collider off; OnDisable turns it back on so the boost works again after re-enabling.
 */
using UnityEngine;

public class Trigger_SpeedAddEvent : MonoBehaviour
{
	public float m_addRunSpeed = 0.0f;
	public float m_addRunAnimSpeed = 0.0f;



	private void OnDisable()
	{
		collider.enabled = true;
	}



	private void OnTriggerEnter(Collider other)
	{
		// 주인공만 다듬
		if(!other.CompareTag("YE_HERO"))
			return;

		Player_Controller ctrl = PlayerDataBase.Instance.m_fieldCharDB.m_fieldChar.m_components.m_myController;
		if(ctrl == null)
			return;

		ctrl.Do_AddRunSpeed(m_addRunSpeed, m_addRunAnimSpeed);
		
		collider.enabled = false;
	}
}
