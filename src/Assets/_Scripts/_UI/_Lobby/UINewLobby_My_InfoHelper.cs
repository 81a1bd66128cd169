/*
 * Shows the player's icon: a Facebook account gets its profile picture through SNSManager, and any
 * other account gets its main character's sprite from the character table.
 */
using UnityEngine;

public class UINewLobby_My_InfoHelper : MonoBehaviour 
{
	public UISprite m_imgIcon;
	// Use this for initialization
	void Start () 
	{
		if (AccountManager.Instance.IsFacebookId)
		{
			UserInfo userInfo = AccountManager.Instance.User;
			SNSManager.Instance.AttachTexture(this.gameObject, userInfo.userKey, userInfo.profileImageUrl);
			return;
		}

		UpdateSelectPlayer();
	}

	public void UpdateSelectPlayer()
	{
		if (m_imgIcon == null)
			return;

		// Facebook users keep the profile picture attached in Start, so the sprite is left alone.
		if (AccountManager.Instance.IsFacebookId)
			return;

		Shared.CUserData ud = NetManager.Instance.UserData;
		if ( ud == null ) return;

		Asset_CharacterData assetData = AssetTable.Instance.m_charTable.GetAssetData( ud.MainCharID );
		if ( assetData == null ) return;

		m_imgIcon.spriteName = assetData.m_iconName;
	}
}
