/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_GET_FRIEND_RANK_LIST, holding a ranking type
 * byte, an end flag and a list of CBaseRankInfo.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultGetFriendRankList : INetSerialize, INetPacket
	{
		public List<CBaseRankInfo> m_WeekFriendRankList = new List<CBaseRankInfo>();
		public Byte	m_Type;					// 랭킹 타입
		public Boolean m_EndFlag;

		public P2C_ResultGetFriendRankList()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_GET_FRIEND_RANK_LIST;
		}		

		public void Read( SNetReader Reader )
		{
			// Wire order differs from declaration order: the type byte, then the end flag, then
			// the Int32 list count and its entries; Write uses the same sequence.
			if ( Reader.Read( out m_Type ) == false ) { return; }
			if ( Reader.Read( out m_EndFlag ) == false ) { return; }
			Int32 m_WeekFriendRankListCount = 0;
			if ( Reader.Read( out m_WeekFriendRankListCount ) == false ) { return; }
			// Each CBaseRankInfo is read in place and appended; if one fails, Read stops and keeps
			// only the entries read before it.
			for ( int i = 0; i < m_WeekFriendRankListCount; i++ )
			{
				CBaseRankInfo m_WeekFriendRankList1 = new CBaseRankInfo();
				if ( Reader.Read( m_WeekFriendRankList1 ) == false ) { return; }
				m_WeekFriendRankList.Add( m_WeekFriendRankList1 );
			}
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Type );
			Writer.Write( m_EndFlag );
			Writer.Write( m_WeekFriendRankList.Count );
			foreach ( CBaseRankInfo weekFriendRankList in m_WeekFriendRankList )
			{
				Writer.Write( weekFriendRankList );
			}
		}
	}
}
