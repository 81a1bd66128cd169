/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_SEND_MAIL, carrying a UInt16 result code
 * followed by user id and mail type strings.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultSendMail : INetSerialize, INetPacket
	{
		public UInt16			m_Result;	// 요청 결과(EResult)
		public String			m_UserID;	// 유저ID
		public String			m_MailType;	// 메일 타입
		
		public P2C_ResultSendMail()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_SEND_MAIL;
		}		

		public void Read( SNetReader Reader )
		{
			// The result code is read first, and each later string is read only if every earlier
			// read succeeded.
			if ( Reader.Read( out m_Result ) == false ) { return; }
			if ( Reader.Read( out m_UserID ) == false ) { return; }
			if ( Reader.Read( out m_MailType ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Result );
			Writer.Write( m_UserID );
			Writer.Write( m_MailType );
		}
	}
}
