/*
 * Packet carrying four strings, verify type, store type, user type and a purchase receipt JSON
 * string, tagged with CryptType.AES and C2P_REQUEST_VERIFY_BILLING_FENRETO.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_RequestVerifyBillingFenreto : INetSerialize, INetPacket
	{
		public String	m_VerifyType;	// 검증 종류
		public String	m_StoreType;	// 스토어 종류
		public String	m_UserType;		// 유저 타입
		/// <summary>
		/// Held and sent as one raw string; nothing here parses the JSON.
		/// </summary>
		public String	m_Purchases;	// 구매 영수증 정보 JSON

		public C2P_RequestVerifyBillingFenreto()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_VERIFY_BILLING_FENRETO;
		}		

		public void Read( SNetReader Reader )
		{
			// Read returns at the first failed string, so a payload that is cut short leaves the
			// later fields unread.
			if ( Reader.Read( out m_VerifyType ) == false ) { return; }
			if ( Reader.Read( out m_StoreType ) == false ) { return; }
			if ( Reader.Read( out m_UserType ) == false ) { return; }
			if ( Reader.Read( out m_Purchases ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_VerifyType );
			Writer.Write( m_StoreType );
			Writer.Write( m_UserType );
			Writer.Write( m_Purchases );
		}
	}
}
