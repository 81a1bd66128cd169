/*
 * Packet carrying only a one-byte ranking type, tagged with CryptType.AES and
 * C2P_REQUEST_GET_FRIEND_RANK_LIST.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_RequestGetFriendRankList : INetSerialize, INetPacket
	{
		public Byte	m_Type;	// 주간/시즌 랭킹
		
		public C2P_RequestGetFriendRankList()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_GET_FRIEND_RANK_LIST;
		}		

		public void Read( SNetReader Reader )
		{
			// This single byte is the whole payload, so Read and Write have no other fields to
			// keep in order.
			if ( Reader.Read( out m_Type ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Type );
		}
	}
}
