// Stand-in for the game's link to Google Play Games (Android) / Apple Game Center (iOS), which this machine
// cannot reach: the platform's sign-in always answers "not signed in".
using System;

public class GameCenterManager
{
	private static GameCenterManager m_Instance = null;

	private bool m_IsConnect = false;

	// 로그인 상태가 바뀌면 알린다 (true : 로그인)
	public Action<bool> m_ConnectDelegate;

	public static GameCenterManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new GameCenterManager();
		}
		return m_Instance;
	}

	public bool CheckConnect()
	{
		return m_IsConnect;
	}

	/// <summary>
	/// 플랫폼 로그인 요청 : 이 기계에서는 플랫폼에 닿을 수 없어 로그인되지 않았다고 답한다
	/// </summary>
	public void Connect()
	{
		m_IsConnect = false;
		OnConnect(m_IsConnect);
	}

	public void Disconnect()
	{
		m_IsConnect = false;
		OnConnect(m_IsConnect);
	}

	private void OnConnect(bool _IsConnect)
	{
		if (m_ConnectDelegate != null)
		{
			m_ConnectDelegate(_IsConnect);
		}
	}
}
