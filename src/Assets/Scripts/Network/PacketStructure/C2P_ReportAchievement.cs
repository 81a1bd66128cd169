/*
 * Packet carrying a single achievement string, tagged with CryptType.AES and the
 * C2P_REPORT_ACHIEVEMENT protocol id; Read and Write both handle just that one string in the same
 * position.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_ReportAchievement : INetSerialize, INetPacket
	{
		public String	m_Achievement;	// 도전과제
		
		public C2P_ReportAchievement()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REPORT_ACHIEVEMENT;
		}		

		public void Read( SNetReader Reader )
		{
			if ( Reader.Read( out m_Achievement ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Achievement );
		}
	}
}
