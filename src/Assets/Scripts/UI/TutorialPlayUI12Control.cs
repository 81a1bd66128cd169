/*
 * Hides the left and right indicators on Awake; both buttons and the label are plain references
 * for other code.
 */
using UnityEngine;

public class TutorialPlayUI12Control : MonoBehaviour {

#region PUBLIC
	public UIButtonMessage m_buttonMessageLeft = null, m_buttonMessageRight = null;
	public UILabel m_labelDescription = null;
	public GameObject m_indicatorLeft = null, m_indicatorRight = null;
#endregion
	
#region UNITY EVENT
	private void Awake() {
		m_indicatorLeft.SetActive(false);
		m_indicatorRight.SetActive(false);
	}
#endregion
}
