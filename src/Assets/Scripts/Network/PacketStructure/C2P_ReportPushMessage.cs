/*
 * Packet carrying a single Boolean push-message setting, tagged with CryptType.AES and the
 * C2P_REPORT_PUSH_MESSAGE protocol id.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_ReportPushMessage : INetSerialize, INetPacket
	{
		public Boolean	m_PushMessage;	// 푸시 메시지 허용
	
		public C2P_ReportPushMessage()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REPORT_PUSH_MESSAGE;
		}		

		public void Read( SNetReader Reader )
		{
			// Read mirrors Write exactly; both touch only this one Boolean, so there is no field
			// order to keep in step.
			if ( Reader.Read( out m_PushMessage ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_PushMessage );
		}
	}
}
