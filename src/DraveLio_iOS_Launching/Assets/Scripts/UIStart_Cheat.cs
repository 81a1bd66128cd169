/*
 * Sends typed cheat text to the server, except in the real zone or when the input is empty.
 */
using UnityEngine;
using Shared;

public class UIStart_Cheat : MonoBehaviour 
{
    public UIInput m_input;

    public void ButtonCheat()
    {
        if (PluginManager.Instance.IsRealZone()) return;

        if (string.IsNullOrEmpty(m_input.text))
            return;

		NetManager.Instance.C2P_ResultCheat(m_input.text);
    }
}
