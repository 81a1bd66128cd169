/*
 * Hides the delivery-button indicator on Awake when one is assigned; every other field is only a
 * reference.
 */
using UnityEngine;

public class TutorialPlayUI08Control : MonoBehaviour {

#region PUBLIC
	public UIButtonMessage m_buttonMessage = null;
	public UILabel m_labelDescription = null;
	public Collider m_backgroundCollider = null;
	public GameObject m_indicatorDeliveryButton = null;
#endregion
	
#region UNITY EVENT
	private void Awake() {
		// Unity's object null check lets this field be left unassigned without an error.
		if (m_indicatorDeliveryButton)
			m_indicatorDeliveryButton.SetActive(false);
	}
#endregion
}
