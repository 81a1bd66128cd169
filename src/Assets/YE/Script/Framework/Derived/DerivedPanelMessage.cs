/*
 * Button handler that, when clicked, opens or closes the panel registered for m_PanelType through
 * PanelManager.
 */
using UnityEngine;

public class DerivedPanelMessage : MonoBehaviour
{
    public enum MessageType
    {
        Open,
        Close
    }

    public PanelManager.PanelType m_PanelType;
    public DerivedPanelMessage.MessageType m_MessageType;

    private void OnClick()
    {
        PanelManager.GetInstance().Active(this.m_PanelType, (this.m_MessageType != DerivedPanelMessage.MessageType.Open) ? false : true);
    }
}
