/*
 * Holds the three message popup variants: notify, OK and yes/no. Init does nothing.
 */
using UnityEngine;

[System.Serializable]
public class UILobby_Message
{
	public UILobby_Message_Type m_messageNotify;
	public UILobby_Message_Type m_messageOK;
	public UILobby_Message_Type m_messageYesNo;



	public void Init()
	{
	}
}
