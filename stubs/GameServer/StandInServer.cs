// Stand-in for the game's gate and play servers, built on the game's own SNetwork session layer and packets.
// The gate server answers C2G_RequestServer with the play server's address; the play server logs users in and
// answers their requests from the request and the users' state (UserStore). Both run on one thread of their own,
// which pumps the SNetServer events. Tests start it in-process with ports 0 and read GatePort / PlayPort.
using System;
using System.Threading;
using SNetwork;
using Packet_C2G;

namespace GameServer
{
	public class StandInServer
	{
		readonly ServerSettings m_settings;
		readonly SNetServer m_gate = new SNetServer();
		readonly SNetServer m_play = new SNetServer();
		readonly UserStore m_users;
		readonly PlayServer m_playServer;
		Thread m_thread;
		volatile bool m_running;

		/// <summary>Where the server writes what it does (nothing when null).</summary>
		public Action<string> Log;

		public StandInServer(ServerSettings settings)
		{
			m_settings = settings;
			m_users = new UserStore(settings.Save);
			m_playServer = new PlayServer(m_play, m_users, new PriceTable(settings.Tables), line => { if (Log != null) Log(line); });
			m_gate.m_AcceptDelegate = key => { };
			m_gate.m_RecvDelegate = OnRecvGate;
			m_play.m_AcceptDelegate = m_playServer.OnAccept;
			m_play.m_RecvDelegate = m_playServer.OnRecv;
			m_play.m_CloseDelegate = m_playServer.OnClose;
		}

		public int GatePort { get { return m_gate.Port; } }
		public int PlayPort { get { return m_play.Port; } }

		/// <summary>The users the server keeps (a test sets up a user's state through it).</summary>
		public UserStore Users { get { return m_users; } }

		/// <summary>Listens on the settings' address and ports and starts the server thread; false if it cannot listen.</summary>
		public bool Start()
		{
			if (!m_gate.Listen(m_settings.Host, m_settings.GatePort) || !m_play.Listen(m_settings.Host, m_settings.PlayPort))
			{
				m_gate.Stop();
				m_play.Stop();
				if (Log != null)
					Log("cannot listen on " + m_settings.Host + ":" + m_settings.GatePort + " / " + m_settings.PlayPort);
				return false;
			}
			m_running = true;
			m_thread = new Thread(Run) { IsBackground = true, Name = "GameServer" };
			m_thread.Start();
			return true;
		}

		/// <summary>Stops listening, closes every session and saves the users.</summary>
		public void Stop()
		{
			if (!m_running)
				return;
			m_running = false;
			if (m_thread != null && m_thread != Thread.CurrentThread)
				m_thread.Join();
			m_gate.Stop();
			m_play.Stop();
			m_users.Save();
		}

		void Run()
		{
			while (m_running)
			{
				m_gate.Update();
				m_play.Update();
				m_users.SaveIfChanged();
				Thread.Sleep(1);
			}
		}

		// The gate server: tells the client where the play server is.
		void OnRecvGate(long key, byte[] packet)
		{
			if (SNetReader.GetProtocol(packet) != (ushort)Packet_C2G.Protocol.C2G_RequestServer)
				return;
			C2G_RequestServer request = new C2G_RequestServer();
			SNetReader.ReadPacket(packet, request);
			G2C_ResultServer result = new G2C_ResultServer();
			if (string.IsNullOrEmpty(request.m_UserID))
				result.m_Result = (ushort)Packet_Result.Result.UserIDError;
			else
			{
				result.m_Result = (ushort)Packet_Result.Result.Success;
				result.m_IP = m_settings.Host;
				result.m_Port = (ushort)m_play.Port;
			}
			if (Log != null)
				Log("gate: " + request.m_UserID + " -> " + (Packet_Result.Result)result.m_Result);
			m_gate.Send(key, result.GetProtocol(), result.GetCrypt(), result);
		}
	}
}
