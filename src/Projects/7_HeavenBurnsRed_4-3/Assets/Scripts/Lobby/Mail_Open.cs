/*
 * A click handler that opens the lobby mail UI for the mail type set on this component.
 */
using UnityEngine;

public class Mail_Open : MonoBehaviour 
{
    public UIMailType m_MailType;

    private void OnClick()
    {
        UILobbyManager.Instance.m_uiMailHelper.Open(m_MailType);
    }
}
