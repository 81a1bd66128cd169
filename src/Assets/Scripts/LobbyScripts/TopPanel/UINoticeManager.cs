using System;
using System.Collections.Generic;

/// <summary>
/// 로비 공지 관리
///  - 받은 공지는 로비 상단에 한 번씩 흘려 보낸다 (PopLobbyNotice)
///  - 흘려 보낸 공지는 읽은 공지 목록으로 옮겨 공지 창에서 다시 볼 수 있다 (ReadLobbyNoticeList)
/// </summary>
public class UINoticeManager
{
	private static UINoticeManager m_Instance = null;

	private Queue<LobbyNotice>	m_LobbyNoticeQueue = new Queue<LobbyNotice>();		// 아직 표시하지 않은 공지
	private List<LobbyNotice>	m_ReadLobbyNoticeList = new List<LobbyNotice>();	// 표시한 공지

	public static UINoticeManager Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new UINoticeManager();
			}
			return m_Instance;
		}
	}

	public List<LobbyNotice> ReadLobbyNoticeList
	{
		get { return m_ReadLobbyNoticeList; }
	}

	/// <summary>
	/// 서버 공지 받음
	/// </summary>
	public void AddLobbyNotice(string _Notice)
	{
		if (string.IsNullOrEmpty(_Notice))
		{
			return;
		}

		LobbyNotice notice = new LobbyNotice();
		notice.Notice = _Notice;
		notice.RecvTime = DateTime.Now;
		m_LobbyNoticeQueue.Enqueue(notice);
	}

	/// <summary>
	/// 다음에 표시할 공지 (없으면 null)
	/// </summary>
	public string PopLobbyNotice()
	{
		if (m_LobbyNoticeQueue.Count == 0)
		{
			return null;
		}

		LobbyNotice notice = m_LobbyNoticeQueue.Dequeue();
		m_ReadLobbyNoticeList.Insert(0, notice);
		return notice.Notice;
	}

	/// <summary>
	/// 언어가 바뀌면 이전 언어의 공지는 버린다
	/// </summary>
	public void Reset()
	{
		m_LobbyNoticeQueue.Clear();
		m_ReadLobbyNoticeList.Clear();
	}
}
