using System;

// 내가 가지고 들어가는 로비 아이템 (tid는 ItemTable의 LobbyItem 키)
[Serializable]
public struct MyLobbyItem
{
	public string	m_tid;
	public bool		m_isUse;
}
