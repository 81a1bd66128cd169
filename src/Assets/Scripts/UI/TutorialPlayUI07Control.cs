/*
 * Hides the indicator group and the jump indicator on Awake, and offers one call that shows the
 * gear indicator; the buttons, label and collider are plain references.
 */
using UnityEngine;

public class TutorialPlayUI07Control : MonoBehaviour {
	
#region PUBLIC
	public UIButtonMessage m_buttonMessage = null;
	public UIButtonMessage m_buttonMessageRight = null;
	public UILabel m_labelDescription = null;
	public Collider m_backgroundCollider = null;
	public GameObject m_indicators = null;
	public GameObject m_indicatorJump = null;
	public GameObject m_indicatorGear = null;
#endregion
	
#region UNITY EVENT
	private void Awake() {
		m_indicators.SetActive(false);
		m_indicatorJump.SetActive(false);
	}
#endregion
	
#region PUBLIC METHOD
	/// <summary>
	/// The gear indicator is not touched in Awake, so until this runs its state comes from the
	/// scene.
	/// </summary>
	public void ActiveIndicatorGear() {
		m_indicatorGear.SetActive(true);
	}
#endregion
}
