/*
 * Packet with no payload: Read and Write do nothing, so the packet amounts to its CryptType.AES
 * tag and the C2P_REQUEST_GET_MAIL_LIST protocol id.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class C2P_RequestGetMailList : INetSerialize, INetPacket
	{		
		public C2P_RequestGetMailList()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.AES;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.C2P_REQUEST_GET_MAIL_LIST;
		}		

		public void Read( SNetReader Reader )
		{
		}

		public void Write( SNetWriter Writer )
		{
		}
	}
}
