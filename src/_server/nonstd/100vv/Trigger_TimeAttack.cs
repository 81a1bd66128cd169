/*
 * When the hero enters and m_checkBegin is true, calls the basic control's time-attack start
 * callback. With m_checkBegin false, entering does nothing.
 */
using UnityEngine;

public class Trigger_TimeAttack : MonoBehaviour
{
	public bool		m_checkBegin = true;

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("YE_HERO") == false) return;

		if (m_checkBegin == true)
		{
			PlayerDataBase_FieldChar fieldCharDataDB = PlayerDataBase.Instance.m_fieldCharDB;
			
			if (fieldCharDataDB != null)
			{
				Player_BasicControl playerBasicControl = fieldCharDataDB.m_fieldChar.m_components.m_myBasicControl;

				// The callback is invoked only when assigned, which avoids calling a null
				// delegate.
				if (playerBasicControl != null && playerBasicControl.callback_TimeAttackStart != null)
				{
					playerBasicControl.callback_TimeAttackStart();
				}
			}
		}
	}

}
