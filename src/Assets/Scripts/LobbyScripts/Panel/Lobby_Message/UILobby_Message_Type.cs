/*
 * Runs one popup message window. Opening sets the text and localized font, wires the yes and no
 * buttons to a target object and method name, then fades the panel in and scales the window up.
 * Closing clears the button wiring before fading and shrinking, so the next opening does not
 * inherit old handlers. Each reference is optional and is skipped when unassigned.
 */
using UnityEngine;

[System.Serializable]
public class UILobby_Message_Type
{
	public UIPanel m_panelPopup;
	public GameObject m_popupWindow;
	public UILabel m_labelMessage;
	public UIButtonMessage m_messageYes;
	public UIButtonMessage m_messageNo;

	public float m_tweenDuration = 0.1f;


	public void ClearMessageText()
	{
		if( m_labelMessage )	m_labelMessage.text = string.Empty;
	}
	public void ClearMessages()
	{
		if( m_messageYes ) {
			m_messageYes.target = null;
			m_messageYes.functionName = string.Empty;
		}
		if( m_messageNo ) {
			m_messageNo.target = null;
			m_messageNo.functionName = string.Empty;
		}
	}
	public void OpenMessagePanel( string message, GameObject goYes, string funcNameYes, GameObject goNo, string funcNameNo )
	{
		if( m_labelMessage ) {
			m_labelMessage.text = message;
			m_labelMessage.font = LocalizeManager.Instance.GetFont();
		}

		if( m_messageYes ) {
			m_messageYes.target = goYes;
			m_messageYes.functionName = funcNameYes;
		}

		if( m_messageNo ) {
			m_messageNo.target = goNo;
			m_messageNo.functionName = funcNameNo;
		}

		if( m_panelPopup )			TweenAlpha.Begin( m_panelPopup.gameObject, m_tweenDuration, 1f );
		if( m_popupWindow )			TweenScale.Begin( m_popupWindow, m_tweenDuration, Vector3.one );
	}
	/// <summary>
	/// This text-only form leaves the button targets as they are, so it relies on an earlier
	/// CloseMessagePanel or ClearMessages to have cleared them.
	/// </summary>
	public void OpenMessagePanel( string message )
	{
		if( m_labelMessage ) {
			m_labelMessage.text = message;
			m_labelMessage.font = LocalizeManager.Instance.GetFont();
		}

		if( m_panelPopup )			TweenAlpha.Begin( m_panelPopup.gameObject, m_tweenDuration, 1f );
		if( m_popupWindow )			TweenScale.Begin( m_popupWindow, m_tweenDuration, Vector3.one );
	}
	public void CloseMessagePanel()
	{
		ClearMessages();
		if( m_panelPopup )			TweenAlpha.Begin( m_panelPopup.gameObject, m_tweenDuration, 0f );
		if( m_popupWindow )			TweenScale.Begin( m_popupWindow, m_tweenDuration, Vector3.zero );
	}
}
