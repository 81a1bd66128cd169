/*
 * Holds the inspector-assigned life info entries and has no behaviour of its own.
 */
using UnityEngine;

using PlayInfo;

public class UIPlay_Life_Control : MonoBehaviour 
{
	public UIPlay_Life_Info[] m_lifeList;
}
