/*
 * When the hero enters while the tutorial check flag is on, it calls the delivery-done callback
 * that Tutorial08Control assigned, and does nothing if none is set.
 */
using UnityEngine;

public class Tutorial08End02 : MonoBehaviour
{
	public Callback_Tutorial_DeliveryDone Callback_DeliveryDone;

	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO")) { return; }
		
		if (!DB_PlayScene.Instance.m_TutorialDB.IsCheck) { return; }
		
		if (Callback_DeliveryDone != null)
		{
			Callback_DeliveryDone();
		}
	}
}
