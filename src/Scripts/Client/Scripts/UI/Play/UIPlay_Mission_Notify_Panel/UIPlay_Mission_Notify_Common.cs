/*
 * Inspector colours for the goal and complete labels and their label effects.
 */
using UnityEngine;

public class UIPlay_Mission_Notify_Common : MonoBehaviour
{
	public Color goalLabelColor = Color.red;
	public Color goalLabelEffectColor = Color.white;
	
	public Color completeLabelColor = Color.red;
	public Color completeLabelEffectColor = Color.white;
}
