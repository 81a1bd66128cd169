// Stand-in for the game's gate and play servers: the server side of the project's SNetwork (the game itself only connects).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace SNetwork
{
	// The server side: listens on host:port and makes a session of every connection, reported to m_AcceptDelegate.
	public class SNetServer : SNetHost
	{
		public AcceptSessionDelegate	m_AcceptDelegate;

		private TcpListener				m_Listener	= null;

		// The port listened on (the one the system chose when Listen was given 0).
		public int Port
		{
			get { return m_Listener == null ? 0 : ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
		}

		public bool Listen(string Host, int Port)
		{
			Stop();

			try
			{
				IPAddress address;
				if (IPAddress.TryParse(Host, out address) == false) address = Dns.GetHostAddresses(Host)[0];

				m_Listener = new TcpListener(address, Port);
				m_Listener.Start();
			}
			catch (Exception e)
			{
				m_Listener = null;
				Push(new SNetEvent(EventType.EXCEPTION, 0) { m_Exception = e });
				return false;
			}

			Thread thread = new Thread(AcceptLoop);
			thread.IsBackground = true;
			thread.Start(m_Listener);
			return true;
		}

		// Stops listening and closes every session.
		public void Stop()
		{
			if (m_Listener != null)
			{
				m_Listener.Stop();
				m_Listener = null;
			}
			CloseAll();
		}

		public void CloseAll()
		{
			List<SNetSession> sessions;
			lock (m_Sessions)
			{
				sessions = new List<SNetSession>(m_Sessions.Values);
			}

			foreach (SNetSession session in sessions)
			{
				session.Close();
			}
		}

		private void AcceptLoop(object Listener)
		{
			TcpListener listener = (TcpListener)Listener;
			try
			{
				while (true)
				{
					Socket socket = listener.AcceptSocket();
					Open(new SNetSession(this), socket, EventType.ACCEPT);
				}
			}
			catch (Exception)
			{
				// Stop() ends the loop
			}
		}

		protected override void Dispatch(SNetEvent e)
		{
			if (e.GetEventType() == EventType.ACCEPT)
			{
				if (m_AcceptDelegate != null) m_AcceptDelegate(e.m_SessionKey);
				return;
			}
			base.Dispatch(e);
		}
	}
}
