using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;


namespace SNetwork
{
	// What SNetClient and SNetServer share: their sessions, and the events their threads queue, which Update()
	// hands to the delegates on the owner's (main) thread.
	public abstract class SNetHost
	{
		public RecvSessionDelegate		m_RecvDelegate;
		public CloseSessionDelegate		m_CloseDelegate;
		public ExceptionSessionDelegate	m_ExceptionDelegate;
		public int						m_Timeout	= 0;		// ms without data before a session closes with TIMEOUT; 0: never

		private ConcurrentQueue<SNetEvent>		m_Events	= new ConcurrentQueue<SNetEvent>();
		protected Dictionary<long, SNetSession>	m_Sessions	= new Dictionary<long, SNetSession>();

		public void Update()
		{
			SNetEvent e;
			for (int count = m_Events.Count; count > 0 && m_Events.TryDequeue(out e); count--)
			{
				Dispatch(e);
			}
		}

		protected virtual void Dispatch(SNetEvent e)
		{
			switch (e.GetEventType())
			{
				case EventType.RECV:
					if (m_RecvDelegate != null) m_RecvDelegate(e.m_SessionKey, e.m_Packet);
					break;
				case EventType.CLOSE:
					if (m_CloseDelegate != null) m_CloseDelegate(e.m_SessionKey, e.m_CloseType);
					break;
				case EventType.EXCEPTION:
					if (m_ExceptionDelegate != null) m_ExceptionDelegate(e.m_SessionKey, e.m_Exception);
					break;
			}
		}

		public bool Send(long SessionKey, INetPacket Packet)
		{
			return Send(SessionKey, Packet.GetProtocol(), Packet.GetCrypt(), Packet);
		}

		public bool Send(long SessionKey, ushort Protocol, CryptType Crypt, INetSerialize Body)
		{
			SNetSession session = GetSession(SessionKey);
			return session != null && session.Send(Protocol, Crypt, Body);
		}

		public void Close(long SessionKey)
		{
			SNetSession session = GetSession(SessionKey);
			if (session != null) session.Close();
		}

		public SNetSession GetSession(long SessionKey)
		{
			lock (m_Sessions)
			{
				SNetSession session;
				m_Sessions.TryGetValue(SessionKey, out session);
				return session;
			}
		}

		protected internal void Push(SNetEvent e)
		{
			m_Events.Enqueue(e);
		}

		// A connected socket becomes a session: Type (ACCEPT or CONNECT) is queued, then its packets.
		protected void Open(SNetSession Session, Socket Socket, EventType Type)
		{
			lock (m_Sessions)
			{
				if (Session.Attach(Socket) == false) return;

				m_Sessions[Session.SessionKey] = Session;
				Push(new SNetEvent(Type, Session.SessionKey) { m_Result = true });
			}

			Session.StartReceive();
		}

		// Called by a session that closed.
		internal void Remove(SNetSession Session, CloseType Type)
		{
			lock (m_Sessions)
			{
				if (m_Sessions.Remove(Session.SessionKey) == false) return;

				Push(new SNetEvent(EventType.CLOSE, Session.SessionKey) { m_CloseType = Type });
			}
		}
	}
}
