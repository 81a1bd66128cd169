/*
 * Serializable holder that exposes only the combo display control to the inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UIPlay_HeadUp
{
    public UIPlay_HeadUp_Combo_Control m_headupComboControl;
}
