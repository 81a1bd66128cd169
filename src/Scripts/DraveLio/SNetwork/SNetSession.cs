using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Threading;


namespace SNetwork
{
	// One TCP connection of an SNetClient or SNetServer, known by its SessionKey.
	// On the wire a packet is: Int32 length of what follows, UInt16 protocol, Byte CryptType, body (crypted).
	// A background thread reads whole packets however TCP splits or joins them and queues them to the owner.
	public class SNetSession
	{
		public const int HEADER_SIZE		= 7;
		public const int MAX_PACKET_SIZE	= 4 * 1024 * 1024;

		private static long m_LastSessionKey = 0;

		private SNetHost		m_Owner;
		private long			m_SessionKey;
		private Socket			m_Socket	= null;
		private NetworkStream	m_Stream	= null;
		private object			m_Lock		= new object();
		private object			m_SendLock	= new object();
		private bool			m_Closed	= false;

		public SNetSession(SNetHost Owner)
		{
			m_Owner			= Owner;
			m_SessionKey	= Interlocked.Increment(ref m_LastSessionKey);
		}

		public long SessionKey
		{
			get { return m_SessionKey; }
		}

		public bool IsConnected
		{
			get { return m_Socket != null && m_Closed == false; }
		}

		// The bytes of one packet on the wire.
		public static byte[] Pack(ushort Protocol, CryptType Crypt, INetSerialize Body)
		{
			SNetWriter writer = new SNetWriter();
			Body.Write(writer);
			byte[] data = SNetCrypt.Encrypt(Crypt, writer.ToArray());

			byte[] frame = new byte[HEADER_SIZE + data.Length];
			BinaryPrimitives.WriteInt32LittleEndian(frame, HEADER_SIZE - 4 + data.Length);
			BinaryPrimitives.WriteUInt16LittleEndian(new Span<byte>(frame, 4, 2), Protocol);
			frame[6] = (byte)Crypt;
			data.CopyTo(frame, HEADER_SIZE);
			return frame;
		}

		// Takes a connected socket; false (and the socket closed) if the session was closed meanwhile.
		internal bool Attach(Socket Socket)
		{
			lock (m_Lock)
			{
				if (m_Closed)
				{
					Socket.Close();
					return false;
				}

				Socket.NoDelay			= true;
				Socket.ReceiveTimeout	= m_Owner.m_Timeout;
				m_Socket				= Socket;
				m_Stream				= new NetworkStream(Socket, true);
				return true;
			}
		}

		internal void StartReceive()
		{
			Thread thread = new Thread(ReceiveLoop);
			thread.IsBackground	= true;
			thread.Name			= "SNetSession " + m_SessionKey;
			thread.Start();
		}

		public bool Send(ushort Protocol, CryptType Crypt, INetSerialize Body)
		{
			if (IsConnected == false) return false;

			byte[] frame = Pack(Protocol, Crypt, Body);
			try
			{
				lock (m_SendLock)
				{
					m_Stream.Write(frame, 0, frame.Length);
				}
				return true;
			}
			catch (Exception e)
			{
				Close(CloseType.NORMAL, e);
				return false;
			}
		}

		public void Close()
		{
			Close(CloseType.NORMAL, null);
		}

		private void Close(CloseType Type, Exception e)
		{
			lock (m_Lock)
			{
				if (m_Closed) return;
				m_Closed = true;

				if (m_Socket != null)
				{
					try { m_Socket.Shutdown(SocketShutdown.Both); } catch (Exception) { }
					m_Socket.Close();
				}
			}

			if (e != null) m_Owner.Push(new SNetEvent(EventType.EXCEPTION, m_SessionKey) { m_Exception = e });
			m_Owner.Remove(this, Type);
		}

		private void ReceiveLoop()
		{
			try
			{
				byte[] size = new byte[4];
				while (m_Stream.ReadAtLeast(size, 4, false) == 4)
				{
					int length = BinaryPrimitives.ReadInt32LittleEndian(size);
					if (length < HEADER_SIZE - 4 || length > MAX_PACKET_SIZE) throw new InvalidDataException("SNetSession: bad packet length " + length);

					byte[] frame = new byte[length];
					if (m_Stream.ReadAtLeast(frame, length, false) < length) break;

					// what the owner gets: protocol and plain body
					byte[] body = SNetCrypt.Decrypt((CryptType)frame[2], frame.AsSpan(3).ToArray());
					byte[] packet = new byte[SNetReader.PROTOCOL_SIZE + body.Length];
					packet[0] = frame[0];
					packet[1] = frame[1];
					body.CopyTo(packet, SNetReader.PROTOCOL_SIZE);

					m_Owner.Push(new SNetEvent(EventType.RECV, m_SessionKey) { m_Packet = packet });
				}
				Close(CloseType.NORMAL, null);
			}
			catch (IOException e) when (e.InnerException is SocketException && ((SocketException)e.InnerException).SocketErrorCode == SocketError.TimedOut)
			{
				Close(CloseType.TIMEOUT, null);
			}
			catch (Exception e)
			{
				Close(CloseType.NORMAL, e);	// after our own Close() this does nothing
			}
		}
	}
}
