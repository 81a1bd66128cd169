/*
 * Reply packet, XOR-encrypted under protocol 4077, that sends a ushort result followed by a
 * count-prefixed list of CQuestData records. Write emits the result, the list count and then each
 * record, and Read walks the same order, appending each decoded record to m_QuestList.
 */
using System;
using System.Collections.Generic;
using Shared;
using SNetwork;

namespace Packet_C2P
{
    // 유저 퀘스트 리스트 보고 
    public class P2C_ReportQuestList : INetSerialize, INetPacket
    {
        public ushort               m_Result            = 0;
        public List<CQuestData>     m_QuestList         = new List<CQuestData>();

        public P2C_ReportQuestList()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4077;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            // The count arrives as a 32-bit int, so zero or a negative value skips the loop
            // entirely.
            Int32 count = 0;
            if (!Reader.Read(ref count)) return;
            for (int i = 0; i < count; ++i)
            {
                CQuestData quest = new CQuestData();
                // A record that fails to read is dropped and the rest are skipped, so the list can
                // end shorter than count.
                if (!Reader.Read(quest)) return;
                m_QuestList.Add(quest);
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_QuestList.Count);
            foreach (var quest in m_QuestList)
                Writer.Write(quest);
        }
    };
}
