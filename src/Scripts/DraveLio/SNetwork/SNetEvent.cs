using System;


namespace SNetwork
{
	// What a session's threads queue for their owner's Update() to hand to the delegates.
	public class SNetEvent : INetEvent
	{
		public EventType	m_Type;
		public long			m_SessionKey;
		public bool			m_Result;		// CONNECT
		public byte[]		m_Packet;		// RECV: protocol number and body, see SNetReader.GetProtocol / ReadPacket
		public CloseType	m_CloseType;	// CLOSE
		public Exception	m_Exception;	// EXCEPTION

		public SNetEvent(EventType Type, long SessionKey)
		{
			m_Type			= Type;
			m_SessionKey	= SessionKey;
		}

		public EventType GetEventType()
		{
			return m_Type;
		}
	}
}
