/*
 * Fills one ranking row with the score and rank as grouped numbers, a medal sprite for ranks 1 to
 * 3, and a name and photo chosen by whose user key it is.
 */
using UnityEngine;

public class Result_RankSlot : MonoBehaviour
{
	public UILabel		m_LabelName;		// 이름
	public UILabel		m_LabelScore;		// 점수
	public UILabel		m_LabelRank;		// 순위
	public UISprite		m_SpriteMedal;		// 메달
	public UISprite		m_SpritePhoto;		// 캐릭터(기본이미지)
	public SNSTexture	m_TexturePhoto;		// 프로필이미지

	[System.NonSerialized]
	public string	m_UserKey;
	private string[] m_MedalName = new string[] { "UI_Rank_GoldMedal", "UI_Rank_SilverMedal", "UI_Rank_BronzeMedal" };
	
	public void SetData(string _UserKey, string _Name, int _Rank, int _Score, string _SpriteName)
	{
		m_UserKey = _UserKey;
		// The n0 format groups thousands and drops decimals, so 1234567 shows as 1,234,567 under
		// an English culture.
		m_LabelScore.text = string.Format("{0:n0}", _Score);

		if(m_LabelRank)
			m_LabelRank.text = string.Format("{0:n0}", _Rank);

		// Rank 2 picks m_MedalName[1], the silver medal. Rank 0 or any rank above 3 leaves the
		// sprite unchanged.
		if(_Rank > 0 && _Rank <= m_MedalName.Length && m_SpriteMedal)
			m_SpriteMedal.spriteName = m_MedalName[_Rank-1];
		
		string	name = _Name;
		string	imageURL = string.Empty;
		if(string.IsNullOrEmpty(_UserKey) == false)
		{
			// The local user's own row replaces _Name with the account nickname, or with localized
			// text 3121 for non-Facebook accounts. Other keys take their nickname and image from
			// the friend list when found.
			if(string.Compare(_UserKey, NetManager.Instance.UserData.UserID) == 0)
			{
				if(AccountManager.Instance.IsFacebookId)
					name = AccountManager.Instance.User.nickname;
				else
					name = LocalizeManager.Instance.GetText(3121, false);
				imageURL = AccountManager.Instance.User.profileImageUrl;
			}
			else
			{
				//	친구 리스트 닉네임 확인
				FriendInfo friendInfo = FriendManager.GetInstance().GetFriendInfo(_UserKey);
				if(friendInfo != null)
				{
					name = friendInfo.NickName;
					imageURL = friendInfo.ImageURL;
				}
			}
		}
		
		m_LabelName.text = name;
		
		// Without an image URL the sprite named by _SpriteName is shown; otherwise the profile
		// texture is loaded for the key.
		if(string.IsNullOrEmpty(imageURL))
		{
			m_SpritePhoto.gameObject.SetActive(true);
			m_SpritePhoto.spriteName = _SpriteName;
		}
		else
		{
			m_TexturePhoto.SetActive(true);
			m_TexturePhoto.SetTexture(_UserKey, imageURL);
		}
		
		m_LabelName.MakeEllipse();
	}
}
