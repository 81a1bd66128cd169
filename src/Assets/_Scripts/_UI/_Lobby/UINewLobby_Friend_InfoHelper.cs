/*
 * Stores a friend's key and display name, then has SNSManager attach the image at the given URL to
 * this object.
 */
using UnityEngine;

public class UINewLobby_Friend_InfoHelper : MonoBehaviour 
{
	[System.NonSerialized]
	public string m_userID;
	[System.NonSerialized]
	public string m_nickName;

	public void SetTexture(string _UserKey, string _UserName, string _URL)
	{
		m_userID = _UserKey;
		m_nickName = _UserName;

		SNSManager.Instance.AttachTexture(this.gameObject, _UserKey, _URL);
	}
}
