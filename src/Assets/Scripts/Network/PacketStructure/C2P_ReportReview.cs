/*
 * Packet carrying one Int32 review value under CryptType.AES and C2P_REPORT_REVIEW; Read and Write
 * each handle just that field.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_ReportReview : INetSerialize, INetPacket
	{
		public Int32		m_Review;	// 리뷰
		
		public C2P_ReportReview()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REPORT_REVIEW;
		}		

		public void Read( SNetReader Reader )
		{
			// The reader writes m_Review directly through the out argument; the false check only
			// ends Read, which has nothing after it.
			if ( Reader.Read( out m_Review ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Review );
		}
	}
}
