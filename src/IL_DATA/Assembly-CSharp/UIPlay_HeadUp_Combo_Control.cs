/*
 * Holds the label, fade tween and display time for a head-up combo counter.
 */
using UnityEngine;

public class UIPlay_HeadUp_Combo_Control : MonoBehaviour
{
    public UILabel m_labelComboCount;
    public TweenAlpha m_tweenAlpha;
    public float m_displayTime = 1.2f;
}
