/*
 * Hides the indicator group on Awake; the button and label fields are plain references.
 */
using UnityEngine;

public class TutorialPlayUI09Control : MonoBehaviour {

#region PUBLIC
	public UIButtonMessage m_buttonMessage = null;
	public UILabel m_labelDescription = null;
	public GameObject m_indicators = null;
#endregion
	
#region UNITY EVENT
	private void Awake() {
		m_indicators.SetActive(false);
	}
#endregion
}
