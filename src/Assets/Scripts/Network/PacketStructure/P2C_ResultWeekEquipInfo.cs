/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_WEEK_EQUIP_INFO, carrying a CWeekEquipInfo
 * object followed by a one-byte type.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultWeekEquipInfo : INetSerialize, INetPacket
	{
		public CWeekEquipInfo m_Info = new CWeekEquipInfo();
		public Byte m_Type;		// 대전 / 보스전 종류

		public P2C_ResultWeekEquipInfo()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_WEEK_EQUIP_INFO;
		}		

		public void Read( SNetReader Reader )
		{
			// m_Info is filled in place by the reader, so the instance created at field
			// initialization is reused rather than replaced.
			if ( Reader.Read( m_Info ) == false ) { return; }
			if ( Reader.Read( out m_Type ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Info );
			Writer.Write( m_Type );
		}
	}
}
