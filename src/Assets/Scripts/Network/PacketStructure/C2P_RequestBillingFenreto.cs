/*
 * Packet carrying three strings, store type, item id and user type, tagged with CryptType.AES and
 * C2P_REQUEST_BILLING_FENRETO.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_RequestBillingFenreto : INetSerialize, INetPacket
	{
		public String	m_StoreType;	// 스토어 종류
		public String	m_ItemID;		// 아이템 코드
		public String	m_UserType;		// 유저 타입
		
		public C2P_RequestBillingFenreto()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_BILLING_FENRETO;
		}		

		public void Read( SNetReader Reader )
		{
			// The three reads follow Write's order, and a failure at any step returns at once, so
			// the later fields are not read at all.
			if ( Reader.Read( out m_StoreType ) == false ) { return; }
			if ( Reader.Read( out m_ItemID ) == false ) { return; }
			if ( Reader.Read( out m_UserType ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_StoreType );
			Writer.Write( m_ItemID );
			Writer.Write( m_UserType );
		}
	}
}
