/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_REVIEW, pairing a UInt16 result code with an
 * Int32 review value.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultReview : INetSerialize, INetPacket
	{
		public UInt16	m_Result;		// 요청 결과(EResult)
		public Int32	m_Review;	// 리뷰
		
		public P2C_ResultReview()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_REVIEW;
		}		

		public void Read( SNetReader Reader )
		{
			// Both directions use the same two-field order: the result code, then the review
			// value.
			if ( Reader.Read( out m_Result ) == false ) { return; }
			if ( Reader.Read( out m_Review ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Result );
			Writer.Write( m_Review );
		}
	}
}
