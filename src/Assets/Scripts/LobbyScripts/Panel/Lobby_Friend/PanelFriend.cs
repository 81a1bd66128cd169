/*
 * Drives the friend panel in one of two heart modes, asking or sending. OpenSendHeart and
 * OpenAskHeart activate the panel through PanelManager, fade the drag panel in and then pick a
 * mode. Picking a mode lights its tab button and sets the localized title. Only when the mode
 * differs from the last one applied does it tell the grid to switch every slot's buttons. Close
 * fades the panel out, deactivates it and turns both tab buttons off.
 */
using UnityEngine;

public class PanelFriend : MonoBehaviour
{
	public enum HEARTPANELSTATE : int
	{
		eAsk,
		eSend,
		eMAX,
	}

	public GameObject m_DragPanel;
	public UILabel m_TextTitle;
	public GridFriend m_Grid;
	public GameObject m_BtnOnSend;
	public GameObject m_BtnOnAsk;

	/// <summary>
	/// eMAX means unset, so the first mode chosen always differs from m_BeforeState and reaches the
	/// grid.
	/// </summary>
	private HEARTPANELSTATE m_CurrentState = HEARTPANELSTATE.eMAX;
	private HEARTPANELSTATE m_BeforeState = HEARTPANELSTATE.eMAX;



	private void Open()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_Friend, true );
		TweenAlpha.Begin( m_DragPanel, PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_Friend).fadeTime, 1f );
	}
	private void Close()
	{
		TweenAlpha.Begin( m_DragPanel, PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_Friend).fadeTime, 0f );
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_Friend, false );
		if( m_BtnOnSend != null )
			m_BtnOnSend.SetActive( false );
		if( m_BtnOnAsk != null )
			m_BtnOnAsk.SetActive( false );
	}
	private void OnBackButton()
	{
		Close();
	}

	private void SetAskHeart()
	{
		LocalizeManager localize = LocalizeManager.Instance;
		m_TextTitle.text = localize.GetText( 3037, false ).ToUpper();
		m_TextTitle.font = localize.GetFont();
		m_CurrentState = HEARTPANELSTATE.eAsk;
		if( m_CurrentState != m_BeforeState ) {
			m_BeforeState = m_CurrentState;
			m_Grid.ActiveButton( m_CurrentState );
		}
	}
	private void SetSendHeart()
	{
		LocalizeManager localize = LocalizeManager.Instance;
		m_TextTitle.text = localize.GetText( 3010011, false ).ToUpper();
		m_TextTitle.font = localize.GetFont();
		m_CurrentState = HEARTPANELSTATE.eSend;
		if( m_CurrentState != m_BeforeState ) {
			m_BeforeState = m_CurrentState;
			m_Grid.ActiveButton( m_CurrentState );
		}
	}

	/// <summary>
	/// Fills the invite text with the user's nickname and hands it to the plugin's Facebook invite.
	/// </summary>
	public void BtnInviteFriend()
	{
		LocalizeManager localize = LocalizeManager.Instance;
		string message = string.Format( localize.GetText( 5118, false ), AccountManager.Instance.User.nickname );
		PluginManager.Instance.InviteFacebookFriend( localize.GetText( 5117, false ), message	);
	}

	public void BtnSendHeart()
	{
		if( m_BtnOnSend == null && m_BtnOnAsk == null )
			return;
		// If the tab is already on, that mode is showing. Close turns both tabs off, so reopening
		// the panel applies the mode again.
		if( m_BtnOnSend.activeSelf )
			return;
		m_BtnOnSend.SetActive( true );
		m_BtnOnAsk.SetActive( false );			
		SetSendHeart();
	}
	public void BtnAskHeart()
	{
		if( m_BtnOnSend == null && m_BtnOnAsk == null )
			return;
		if( m_BtnOnAsk.activeSelf )
			return;
		m_BtnOnSend.SetActive( false );			
		m_BtnOnAsk.SetActive( true );
		SetAskHeart();
	}

	public void OpenSendHeart()
	{
		Open();
		BtnSendHeart();
	}
	public void OpenAskHeart()
	{
		Open();
		BtnAskHeart();
	}
}
