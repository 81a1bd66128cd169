/*
 * Hides its indicator object on Awake; the button and label fields are only references for other
 * code to use.
 */
using UnityEngine;

public class TutorialPlayUI02Control : MonoBehaviour {

#region PUBLIC
	public UIButtonMessage m_buttonMessage = null;
	public UILabel m_labelDescription = null;
	public GameObject m_indicator = null;
#endregion
	
#region UNITY EVENT
	private void Awake() {
		m_indicator.SetActive(false);
	}
#endregion
}
