/// <summary>
/// 서버 요청을 보내고 응답을 기다리는 동안 터치를 잠근다 (어떤 패킷 때문에 잠갔는지 기억)
/// </summary>
public class TouchLockManager
{
	private static TouchLockManager m_Instance = null;

	private string	m_PrevLockPacketName = string.Empty;	// 마지막으로 잠근 패킷

	public static TouchLockManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new TouchLockManager();
		}
		return m_Instance;
	}

	public void Lock(string _PacketName)
	{
		m_PrevLockPacketName = _PacketName;
	}

	public bool SamePrevLockPacketName(string _PacketName)
	{
		return string.Equals(m_PrevLockPacketName, _PacketName);
	}
}
