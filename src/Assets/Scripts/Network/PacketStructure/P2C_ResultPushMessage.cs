/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_PUSH_MESSAGE that returns a UInt16 result code
 * together with the Boolean push-message setting.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultPushMessage : INetSerialize, INetPacket
	{
		public UInt16	m_Result;		// 요청 결과(EResult)
		public Boolean	m_PushMessage;	// 푸시 메시지 허용
		
		public P2C_ResultPushMessage()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_PUSH_MESSAGE;
		}		

		public void Read( SNetReader Reader )
		{
			// The result code comes first, so the flag is read only after the code has been read
			// successfully.
			if ( Reader.Read( out m_Result ) == false ) { return; }
			if ( Reader.Read( out m_PushMessage ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Result );
			Writer.Write( m_PushMessage );
		}
	}
}
