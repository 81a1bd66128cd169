/*
 * Packet carrying one Int32 tutorial key, tagged with CryptType.AES and C2P_REPORT_TUTORIAL, and
 * serialized as its only field.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_ReportTutorial : INetSerialize, INetPacket
	{
		public Int32	m_TutorialKey;	// 튜토리얼
		
		public C2P_ReportTutorial()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REPORT_TUTORIAL;
		}		

		public void Read( SNetReader Reader )
		{
			// Both sides must agree on a single Int32 at this position, because Write emits
			// nothing else.
			if ( Reader.Read( out m_TutorialKey ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_TutorialKey );
		}
	}
}
