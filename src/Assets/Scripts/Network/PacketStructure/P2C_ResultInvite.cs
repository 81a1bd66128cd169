/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_INVITE, carrying a UInt16 result code and a list
 * of friend id strings sent as an Int32 count followed by each string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultInvite : INetSerialize, INetPacket
	{
		public UInt16	m_Result;	// 요청 결과(EResult)
		public List<String> m_FriendIDList = new List<String>();	// 해당 친구ID

		public P2C_ResultInvite()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_INVITE;
		}		

		public void Read( SNetReader Reader )
		{
			if ( Reader.Read( out m_Result ) == false ) { return; }
			Int32 friendIDListCount = 0;
			if ( Reader.Read( out friendIDListCount ) == false ) { return; }
			for ( int i = 0; i < friendIDListCount; i++ )
			{
				// Each id is read into a local and then appended; a failed string read ends Read,
				// keeping only the ids added before it.
				String m_Result1 = String.Empty;
				if ( Reader.Read( out m_Result1 ) == false ) { return; }
				m_FriendIDList.Add( m_Result1 );
			}
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Result );
			Writer.Write( m_FriendIDList.Count );
			foreach ( String friendID in m_FriendIDList )
			{
				Writer.Write( friendID );
			}
		}
	}
}
