/*
 * Packet tagged with CryptType.XOR and P2C_RESULT_GET_MAIL_LIST, carrying a CMailboxData object
 * followed by two bool flags.
 */
using UnityEngine;
using System;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ResultGetMailList : INetSerialize, INetPacket
	{
		public CMailboxData m_MailboxData = new CMailboxData();
		/// <summary>
		/// Starts true, and Read replaces it only after the mailbox data has been read
		/// successfully.
		/// </summary>
		public bool			bStart = true;
		public bool 		bEnd;

		public P2C_ResultGetMailList()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_RESULT_GET_MAIL_LIST;
		}		

		public void Read( SNetReader Reader )
		{
			if ( Reader.Read( m_MailboxData ) == false ) { return; }
			if ( Reader.Read( out bStart ) == false ) { return; }
			if ( Reader.Read( out bEnd ) == false ) { return; }
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_MailboxData );
			Writer.Write( bStart );
			Writer.Write( bEnd );
		}
	}
}
