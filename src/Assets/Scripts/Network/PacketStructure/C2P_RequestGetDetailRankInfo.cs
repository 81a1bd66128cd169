/*
 * Packet pairing a user id string with a one-byte type, sent under CryptType.AES as
 * C2P_REQUEST_GET_DETAIL_RANK_INFO.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_RequestGetDetailRankInfo : INetSerialize, INetPacket
	{
		public String m_UserID;	// 유저ID
		public Byte m_Type;		// 대전 / 보스전 타입

		public C2P_RequestGetDetailRankInfo()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_GET_DETAIL_RANK_INFO;
		}		

		public void Read( SNetReader Reader )
		{
			if ( Reader.Read( out m_UserID ) == false ) { return; }
			// m_Type is a single Byte on the wire, so only values 0 to 255 fit; it follows the
			// string in both Read and Write.
			if ( Reader.Read( out m_Type ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_UserID );
			Writer.Write( m_Type );
		}
	}
}
