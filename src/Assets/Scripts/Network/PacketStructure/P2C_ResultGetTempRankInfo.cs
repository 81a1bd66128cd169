/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_GET_TEMP_RANK_INFO, describing one user's
 * ranking with three nested info objects, id, team and nation strings, a type byte, a rank rate
 * and a season score.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultGetTempRankInfo : INetSerialize, INetPacket
	{
		public String m_UserID;	// 유저ID
		public String m_TeamName;				// 팀명
		public String m_Nation;					// 국가
		public CWeekEquipInfo m_EquipInfo = new CWeekEquipInfo();
		public CWeekRankUserInfo m_WeekRankInfo = new CWeekRankUserInfo();
		public CSeasonRankInfo m_SeasonRankInfo = new CSeasonRankInfo();
		/// <summary>
		/// Starts at -1 and is replaced only if every read before it succeeds.
		/// </summary>
		public float LastSeasonRankRate = -1f;
		public Byte m_Type;					// 대전 / 보스전 종류
		public Int32 LastSeasonScore;		// 시즌 점수

		public P2C_ResultGetTempRankInfo()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_GET_TEMP_RANK_INFO;
		}		

		public void Read( SNetReader Reader )
		{
			// The three nested objects are read first, ahead of the strings that are declared
			// before them; Write follows the same order.
			if ( Reader.Read( m_EquipInfo ) == false ) { return; }
			if ( Reader.Read( m_WeekRankInfo ) == false ) { return; }
			if ( Reader.Read( m_SeasonRankInfo ) == false ) { return; }
			if ( Reader.Read( out m_UserID ) == false ) { return; }
			if ( Reader.Read( out m_TeamName ) == false ) { return; }
			if ( Reader.Read( out m_Nation ) == false ) { return; }
			if ( Reader.Read( out m_Type ) == false ) { return; }
			// Read as a float, with LastSeasonScore read next as an Int32, matching the types
			// Write uses.
			if ( Reader.Read( out LastSeasonRankRate ) == false ) { return; }
			if ( Reader.Read( out LastSeasonScore ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_EquipInfo );
			Writer.Write( m_WeekRankInfo );
			Writer.Write( m_SeasonRankInfo );
			Writer.Write( m_UserID );
			Writer.Write( m_TeamName );
			Writer.Write( m_Nation );
			Writer.Write( m_Type );
			Writer.Write( LastSeasonRankRate );
			Writer.Write( LastSeasonScore );
		}
	}
}
