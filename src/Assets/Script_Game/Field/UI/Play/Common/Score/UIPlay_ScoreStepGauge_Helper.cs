/*
 * Holds the gauge color table that the score step gauge cycles through, starting at index 0.
 */
using UnityEngine;

public class UIPlay_ScoreStepGauge_Helper : MonoBehaviour
{
	public	Color[]				m_gaugeColorTable;
}
