/*
 * Packet tagged with CryptType.XOR and P2C_REPORT_EVENT_LIST that carries a list of CEventData,
 * written as an Int32 count followed by each element in list order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SNetwork;

using Shared;

namespace Packet_C2P
{
	public class P2C_ReportEventList : INetSerialize, INetPacket
	{
		public List<CEventData> m_EventList = new List<CEventData>();	// 이벤트 정보

		public P2C_ReportEventList()
		{
		}

		public CryptType GetCrypt()
		{
			return CryptType.XOR;
		}		

		public UInt16 GetProtocol()
		{
			return (UInt16) EPacketProtocol.P2C_REPORT_EVENT_LIST;
		}		

		public void Read( SNetReader Reader )
		{
			// With a count of zero or a negative count the loop never runs and the list stays
			// empty.
			Int32 m_EventListCount = 0;
			if ( Reader.Read( out m_EventListCount ) == false ) { return; }
			for ( int i = 0; i < m_EventListCount; i++ )
			{
				CEventData m_EventList1 = new CEventData();
				// Each element is filled in place by the reader and then appended to the existing
				// list, which Read never clears.
				if ( Reader.Read( m_EventList1 ) == false ) { return; }
				m_EventList.Add( m_EventList1 );
			}
		}

		public void Write( SNetWriter Writer )
		{
			Writer.Write( m_EventList.Count );
			foreach ( CEventData eventList in m_EventList )
			{
				Writer.Write( eventList );
			}
		}
	}
}
