/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_ROULETTE_EVENT, carrying a UInt16 result code, a
 * CAssetData list sent as an Int32 count plus its entries, and a trailing Int32 roulette index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultRouletteEvent : INetSerialize, INetPacket
	{
		public UInt16 m_Result;	// 요청 결과(EResult)
		public List<CAssetData> m_AssetList = new List<CAssetData>();	// 자산 목록
		public Int32 m_RouletteIndex;

		public P2C_ResultRouletteEvent()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_ROULETTE_EVENT;
		}		

		public void Read( SNetReader Reader )
		{
			if ( Reader.Read( out m_Result ) == false ) { return; }
			Int32 m_AssetListCount = 0;
			if ( Reader.Read( out m_AssetListCount ) == false ) { return; }
			for ( int i = 0; i < m_AssetListCount; i++ )
			{
				CAssetData m_AssetList1 = new CAssetData();
				if ( Reader.Read( m_AssetList1 ) == false ) { return; }
				m_AssetList.Add( m_AssetList1 );
			}
			// The index sits after the list, so its position depends on the count; with a count of
			// 2 it follows two CAssetData records, and a failed list read leaves it unread.
			if ( Reader.Read( out m_RouletteIndex ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Result );
			Writer.Write( m_AssetList.Count );
			foreach ( CAssetData assetList in m_AssetList )
			{
				Writer.Write( assetList );
			}
			Writer.Write( m_RouletteIndex );
		}
	}
}
