/*
 * Packet carrying an item id string followed by a cash flag, tagged with CryptType.AES and
 * C2P_REPORT_UPGRADE_EQUIP.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_ReportUpgradeEquip : INetSerialize, INetPacket
	{
		public String	m_ItemID;	// 아이템코드
		public bool		m_IsCash;	// 유료여부

		public C2P_ReportUpgradeEquip()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REPORT_UPGRADE_EQUIP;
		}		

		public void Read( SNetReader Reader )
		{
			// Order matters: Read takes the string and then the bool, exactly as Write emits them,
			// and a failed first read skips m_IsCash entirely.
			if ( Reader.Read( out m_ItemID ) == false ) { return; }
			if ( Reader.Read( out m_IsCash ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_ItemID );
			Writer.Write( m_IsCash );
		}
	}
}
