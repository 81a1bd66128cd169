/*
 * Packet pairing a user id string with a one-byte type under CryptType.AES and
 * C2P_REQUEST_WEEK_EQUIP_INFO; its layout matches C2P_RequestGetDetailRankInfo and differs only in
 * protocol id.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_RequestWeekEquipInfo : INetSerialize, INetPacket
	{
		public String m_UserID;
		public Byte m_Type;		// 대전 / 보스전 종류

		public C2P_RequestWeekEquipInfo()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_WEEK_EQUIP_INFO;
		}		

		public void Read( SNetReader Reader )
		{
			// The string comes first and the byte second, in both directions.
			if ( Reader.Read( out m_UserID ) == false ) { return; }
			if ( Reader.Read( out m_Type ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_UserID );
			Writer.Write( m_Type );
		}
	}
}
