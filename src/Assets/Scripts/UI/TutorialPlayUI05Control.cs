/*
 * Hides both indicator objects on Awake, and keeps the button and label fields only as references
 * for other code.
 */
using UnityEngine;

public class TutorialPlayUI05Control : MonoBehaviour {

#region PUBLIC
	public UIButtonMessage m_buttonMessage = null;
	public UILabel m_labelDescription = null;
	public GameObject m_indicator = null;
	public GameObject m_indicator2 = null;
#endregion
	
#region UNITY EVENT
	private void Awake() {
		m_indicator.SetActive(false);
		m_indicator2.SetActive(false);
	}
#endregion

}
