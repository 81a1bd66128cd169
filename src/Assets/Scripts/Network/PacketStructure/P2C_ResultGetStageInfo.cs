/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_GET_STAGE_INFO, carrying a UInt16 result code
 * and a list of CStageInfoData sent as an Int32 count followed by the entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultGetStageInfo : INetSerialize, INetPacket
	{
		/// <summary>
		/// Sent as a UInt16 ahead of the list, so it is read even when the list holds nothing.
		/// </summary>
		public UInt16 m_Result;	// 요청 결과(EResult)
		public List<CStageInfoData> m_StageInfoList = new List<CStageInfoData>();	// 스테이지 정보

		public P2C_ResultGetStageInfo()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_GET_STAGE_INFO;
		}		

		public void Read( SNetReader Reader )
		{
			if ( Reader.Read( out m_Result ) == false ) { return; }
			Int32 m_StageInfoListCount = 0;
			if ( Reader.Read( out m_StageInfoListCount ) == false ) { return; }
			for ( int i = 0; i < m_StageInfoListCount; i++ )
			{
				// A new CStageInfoData is created for each entry and filled by the reader before
				// it is appended.
				CStageInfoData m_StageInfoList1 = new CStageInfoData();
				if ( Reader.Read( m_StageInfoList1 ) == false ) { return; }
				m_StageInfoList.Add( m_StageInfoList1 );
			}
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Result );
			Writer.Write( m_StageInfoList.Count );
			foreach ( CStageInfoData stageInfo in m_StageInfoList )
			{
				Writer.Write( stageInfo );
			}
		}
	}
}
