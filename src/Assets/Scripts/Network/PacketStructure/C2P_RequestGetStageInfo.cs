/*
 * Packet carrying one Int32 stage number, tagged with CryptType.AES and
 * C2P_REQUEST_GET_STAGE_INFO.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;


namespace Packet_C2P
{
	public class C2P_RequestGetStageInfo : INetSerialize, INetPacket
	{
		public Int32 m_Stage;	// 스테이지

		public C2P_RequestGetStageInfo()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_GET_STAGE_INFO;
		}		

		public void Read( SNetReader Reader )
		{
			// The stage is the only field, and it is read and written as a full Int32.
			if ( Reader.Read( out m_Stage ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_Stage );
		}
	}
}
