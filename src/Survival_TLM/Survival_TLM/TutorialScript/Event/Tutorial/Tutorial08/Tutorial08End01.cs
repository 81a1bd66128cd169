/*
 * When the hero enters this trigger while the tutorial check flag is on, it calls the
 * prepare-throw callback that Tutorial08Control assigned, and does nothing if none is set.
 */
using UnityEngine;

public class Tutorial08End01 : MonoBehaviour
{
	public Callback_Tutorial_PrepareThrowDelivery Callback_PrepareThrowDelivery;
	
	private void OnTriggerEnter(Collider other)
	{
		if (!other.CompareTag("YE_HERO")) { return; }
		
		if (!DB_PlayScene.Instance.m_TutorialDB.IsCheck) { return; }
		
		if (Callback_PrepareThrowDelivery != null)
		{
			Callback_PrepareThrowDelivery();
		}
	}
}
