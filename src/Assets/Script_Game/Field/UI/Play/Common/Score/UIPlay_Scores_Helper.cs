/*
 * Holds references to the play screen's score, distance, gold and combo cannon labels and the
 * combo add count control.
 */
using UnityEngine;

public class UIPlay_Scores_Helper : MonoBehaviour
{
	public UILabel	m_labelScoreValue;
	public UILabel	m_labelDistanceValue;
	public UILabel	m_labelGoldCount;
	public UILabel	m_labelComboCannonCount;
	public UIPlay_Combo_AddCount_Control	m_comboAddCountControl;
}
