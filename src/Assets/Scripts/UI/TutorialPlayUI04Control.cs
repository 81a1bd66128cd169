/*
 * Only holds a description label assigned in the Inspector and has no behaviour of its own.
 */
using UnityEngine;

public class TutorialPlayUI04Control : MonoBehaviour {
	
#region PUBLIC
	public UILabel m_labelDescription = null;
#endregion
}
