/*
 * Packet holding one language code string, tagged with CryptType.AES and the
 * C2P_REPORT_LANGUAGE_CODE protocol id.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_ReportLanguageCode : INetSerialize, INetPacket
	{
		public String	m_LanguageCode;	// 언어 코드
		
		public C2P_ReportLanguageCode()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REPORT_LANGUAGE_CODE;
		}		

		public void Read( SNetReader Reader )
		{
			// The field itself is the out argument, so the reader's assignment lands directly in
			// m_LanguageCode whether or not it reports success.
			if ( Reader.Read( out m_LanguageCode ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_LanguageCode );
		}
	}
}
