/*
 * Packet carrying a single item id string under CryptType.AES and C2P_REPORT_UPGRADE_PET; its
 * layout matches C2P_ReportUpgradeEquip without the cash flag.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_ReportUpgradePet : INetSerialize, INetPacket
	{
		public String	m_ItemID;	// 아이템코드

		public C2P_ReportUpgradePet()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REPORT_UPGRADE_PET;
		}		

		public void Read( SNetReader Reader )
		{
			// The whole payload is this one string, with nothing read after it.
			if ( Reader.Read( out m_ItemID ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_ItemID );
		}
	}
}
