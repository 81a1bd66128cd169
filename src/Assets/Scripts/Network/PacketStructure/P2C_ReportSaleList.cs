/*
 * Packet tagged with CryptType.XOR and P2C_REPORT_SALE_LIST that carries a CSaleData list as an
 * Int32 count followed by each item.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ReportSaleList : INetSerialize, INetPacket
	{
		public List<CSaleData> m_SaleList = new List<CSaleData>();	// 할인 정보

		public P2C_ReportSaleList()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_REPORT_SALE_LIST;
		}		

		public void Read( SNetReader Reader )
		{
			// A count of 3 reads three CSaleData objects in turn; a count of zero or less reads
			// none.
			Int32 m_SaleListCount = 0;
			if ( Reader.Read( out m_SaleListCount ) == false ) { return; }
			for ( int i = 0; i < m_SaleListCount; i++ )
			{
				CSaleData m_SaleList1 = new CSaleData();
				// Items are appended to m_SaleList without clearing it first, and an item whose
				// read fails is not added.
				if ( Reader.Read( m_SaleList1 ) == false ) { return; }
				m_SaleList.Add( m_SaleList1 );
			}
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_SaleList.Count );
			foreach ( CSaleData saleList in m_SaleList )
			{
				Writer.Write( saleList );
			}
		}
	}
}
