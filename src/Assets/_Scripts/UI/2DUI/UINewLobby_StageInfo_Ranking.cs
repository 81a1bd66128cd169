/*
 * Fills one row of a stage ranking list and sends a heart to the listed user. SetTexture picks the
 * profile image URL: the signed-in player's own when the key matches, otherwise the buddy list
 * entry, read only when the friend manager also knows that user. With neither, the SNSTexture gets
 * an empty URL. SendHeart looks up m_UserID in the buddy list and, if found, opens the
 * send-present panel with that buddy's key and nickname.
 */
using UnityEngine;
using Shared;

public class UINewLobby_StageInfo_Ranking : MonoBehaviour {

	#region Public Enum
	#endregion

	#region Public Property
	/// <summary>
	/// Hidden in the Inspector; SendHeart uses it as the buddy list key, so tapping a row for
	/// someone not in that list does nothing.
	/// </summary>
	[HideInInspector]
	public string   m_UserID;
	#endregion

	#region Public variable
	public GameObject m_buttonSendHeart;

	public UISprite m_ImgBg;

	// 유저 이미지
	public UISprite m_icon;

	public UILabel m_labelName;
	public UILabel m_labelRank;
	public UILabel m_labelScore;

	public GameObject m_BtnHeart;
	public UISprite m_imgHeart;
	public UISprite m_imgLine;
	#endregion

	#region Private variable
	#endregion

	#region Public Method
	/// <summary>
	/// 유저 이미지
	/// </summary>
	public void SetTexture(string _UserKey)
	{
		if (string.IsNullOrEmpty(_UserKey))
			return;

		// 이미지 세팅
		SNSTexture snsTexture = this.gameObject.GetComponent<SNSTexture>();
		if (snsTexture)
		{
			AccountManager accountManager = AccountManager.Instance;
			string _url = string.Empty;
			if (string.Compare(_UserKey, accountManager.User.userKey) == 0)
			{
				_url = accountManager.User.profileImageUrl;
			}
			else
			{
				FriendInfo friendInfo = FriendManager.GetInstance().GetFriendInfo(_UserKey);
				if (friendInfo != null)
				{
					_url = accountManager.BuddyList[_UserKey].ProfileImageUrl;
				}
			}

			snsTexture.SetActive(true);
			snsTexture.SetTexture(_UserKey, _url);
		}
	}

	public void SetActiveTexture(bool bActive)
	{
		SNSTexture snsTexture = this.gameObject.GetComponent<SNSTexture>();
		if (snsTexture)
		{
			snsTexture.SetActive(bActive);
		}
	}

	/// <summary>
	/// 이미지 초기화
	/// </summary>
	public void InitPhotoIcon()
	{
		if (m_icon == null)
			return;

		m_icon.spriteName = Asset_Common.PhotoSpriteDefault;
	}
	#endregion

	#region Private Method
	#endregion

	#region Protected Method
	#endregion

	#region MonoBehaviour
	#endregion

	/// <summary>
	/// 하트보내기
	/// </summary>
	public void SendHeart()
	{
		BuddyInfo _info = null;
		if (AccountManager.Instance.BuddyList.TryGetValue(m_UserID, out _info))
		{
			UILobbyManager.Instance.OpenPanel_SendPresent();
			UILobbyManager.Instance.m_uiSendPresentHelper.SetFriendID(_info.UserKey, _info.Nickname);
		}
	}
}
