/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_GET_RANK_LIST. It carries two CBaseRankInfo
 * lists, each sent as an Int32 count followed by its entries, then a reward flag, a type byte and
 * three Int32 values. Read and Write walk the fields in the same order, which is not the order
 * they are declared in.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultGetRankList : INetSerialize, INetPacket
	{
		public Boolean m_WeekRankRewardFlag;
		public List<CBaseRankInfo> m_TotalWeekRankList = new List<CBaseRankInfo>();
		public List<CBaseRankInfo> m_MyWeekRankList = new List<CBaseRankInfo>();
		public Byte m_Type;
		public Int32 m_RewardCash;
		public Int32 m_RewardTrophy;
		public Int32 m_TotalWeekUserCount;

		public P2C_ResultGetRankList()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_GET_RANK_LIST;
		}		

		public void Read( SNetReader Reader )
		{
			// The first list's count and entries come first; a failure inside that list returns
			// before the second list or any trailing scalar is read, leaving those at their
			// defaults on a fresh instance.
			Int32 m_TotalWeekRankListCount = 0;
			if ( Reader.Read( out m_TotalWeekRankListCount ) == false ) { return; }
			for ( int i = 0; i < m_TotalWeekRankListCount; i++ )
			{
				CBaseRankInfo m_TotalWeekRankList1 = new CBaseRankInfo();
				if ( Reader.Read( m_TotalWeekRankList1 ) == false ) { return; }
				m_TotalWeekRankList.Add( m_TotalWeekRankList1 );
			}
			Int32 m_MyWeekRankListCount = 0;
			if ( Reader.Read( out m_MyWeekRankListCount ) == false ) { return; }
			for ( int i = 0; i < m_MyWeekRankListCount; i++ )
			{
				CBaseRankInfo m_MyWeekRankList1 = new CBaseRankInfo();
				if ( Reader.Read( m_MyWeekRankList1 ) == false ) { return; }
				m_MyWeekRankList.Add( m_MyWeekRankList1 );
			}
			// The scalars start only after both lists; with counts of 2 and 1, for example, they
			// follow three CBaseRankInfo records.
			if ( Reader.Read( out m_WeekRankRewardFlag ) == false ) { return; }
			if ( Reader.Read( out m_Type ) == false ) { return; }
			if ( Reader.Read( out m_RewardCash ) == false ) { return; }
			if ( Reader.Read( out m_RewardTrophy ) == false ) { return; }
			if ( Reader.Read( out m_TotalWeekUserCount ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_TotalWeekRankList.Count );
			foreach ( CBaseRankInfo totalWeekRankList in m_TotalWeekRankList )
			{
				Writer.Write( totalWeekRankList );
			}
			Writer.Write( m_MyWeekRankList.Count );
			foreach ( CBaseRankInfo myWeekRankList in m_MyWeekRankList )
			{
				Writer.Write( myWeekRankList );
			}
			Writer.Write( m_WeekRankRewardFlag );
			Writer.Write( m_Type );
			Writer.Write( m_RewardCash );
			Writer.Write( m_RewardTrophy );
			Writer.Write( m_TotalWeekUserCount );
		}
	}
}
