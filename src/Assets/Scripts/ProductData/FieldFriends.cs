using System.Collections.Generic;

/// <summary>
/// 현재 스테이지의 친구 랭킹
/// </summary>
[System.Serializable]
public class FieldFriends
{
	private List<_Ranker> m_friendList = new List<_Ranker>();

	public List<_Ranker> FriendList
	{
		get { return m_friendList; }
	}

	public void Clear()
	{
		m_friendList.Clear();
	}
}
