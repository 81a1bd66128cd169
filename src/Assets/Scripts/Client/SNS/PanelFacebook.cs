/*
 * Forwards UI button presses to Facebook login and the lobby invite handler.
 */
using UnityEngine;

public class PanelFacebook : MonoBehaviour 
{
	public void FaceBookLogin()
	{
		SNSManager.Instance.FacebookLogin();
	}

	public void FacebookInvite()
	{
		UILobbyManager.Instance.OnInviteButtonClicked();	
	}
}
