/*
 * Only holds a description label assigned in the Inspector, with no behaviour.
 */
using UnityEngine;

public class TutorialPlayUI10Control : MonoBehaviour {

#region PUBLIC
	public UILabel m_labelDescription = null;
#endregion
}
