using System;
using System.Net.Sockets;
using System.Threading;


namespace SNetwork
{
	// The client side: one session to a server at host:port.
	// Connect() returns at once; the result reaches m_ConnectDelegate in a later Update().
	public class SNetClient : SNetHost
	{
		public ConnectSessionDelegate	m_ConnectDelegate;

		private SNetSession				m_Session	= null;

		public long SessionKey
		{
			get { return m_Session == null ? 0 : m_Session.SessionKey; }
		}

		public bool IsConnected
		{
			get { return m_Session != null && m_Session.IsConnected; }
		}

		// Closes the session it had, and connects on a background thread. Returns the new session's key.
		public long Connect(string Host, int Port)
		{
			Close();

			SNetSession session = new SNetSession(this);
			m_Session = session;

			Thread thread = new Thread(() =>
			{
				Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp);
				try
				{
					socket.Connect(Host, Port);
				}
				catch (Exception e)
				{
					socket.Close();
					Push(new SNetEvent(EventType.EXCEPTION, session.SessionKey) { m_Exception = e });
					Push(new SNetEvent(EventType.CONNECT, session.SessionKey) { m_Result = false });
					return;
				}
				Open(session, socket, EventType.CONNECT);
			});
			thread.IsBackground = true;
			thread.Start();

			return session.SessionKey;
		}

		public bool Send(INetPacket Packet)
		{
			return Send(Packet.GetProtocol(), Packet.GetCrypt(), Packet);
		}

		public bool Send(ushort Protocol, CryptType Crypt, INetSerialize Body)
		{
			return m_Session != null && m_Session.Send(Protocol, Crypt, Body);
		}

		public void Close()
		{
			if (m_Session != null) m_Session.Close();
		}

		protected override void Dispatch(SNetEvent e)
		{
			if (e.GetEventType() == EventType.CONNECT)
			{
				if (m_ConnectDelegate != null) m_ConnectDelegate(e.m_SessionKey, e.m_Result);
				return;
			}
			base.Dispatch(e);
		}
	}
}
