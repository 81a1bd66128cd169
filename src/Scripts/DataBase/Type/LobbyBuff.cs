using System;

// 로비 아이템 버프 (BuffTable.xml 의 LobbyBuff)
[Serializable]
public class LobbyBuff
{
	public string						m_tid;
	public Asset_Common.LobbyBuffType	m_type;
	public float						m_value;
}
