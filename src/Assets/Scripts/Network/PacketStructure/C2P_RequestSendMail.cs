/*
 * Packet carrying four strings in a fixed order, mail type, user id, title and message, tagged
 * with CryptType.AES and C2P_REQUEST_SEND_MAIL.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_RequestSendMail : INetSerialize, INetPacket
	{
		public String	m_Type;		// 메일 타입
		public String	m_UserID;	// 유저ID
		public String	m_Title;	// 제목
		public String	m_Msg;		// 내용
		
		public C2P_RequestSendMail()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_SEND_MAIL;
		}		

		public void Read( SNetReader Reader )
		{
			// Reads must follow Write's sequence exactly; if two of these were swapped, the
			// payload would still decode but each value would land in the wrong field, because all
			// four share one type.
			if ( Reader.Read( out m_Type ) == false ) { return; }
			if ( Reader.Read( out m_UserID ) == false ) { return; }
			if ( Reader.Read( out m_Title ) == false ) { return; }
			if ( Reader.Read( out m_Msg ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Type );
			Writer.Write( m_UserID );
			Writer.Write( m_Title );
			Writer.Write( m_Msg );
		}
	}
}
