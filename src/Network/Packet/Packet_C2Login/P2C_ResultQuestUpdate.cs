/*
 * Reply packet, XOR-encrypted under protocol 4076, carrying a result code, quest ID, step, value
 * and a state string. Read and Write handle the five fields in the same order.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    // 유저의 해당 퀘스트 업데이트 결과 
    public class P2C_ResultQuestUpdate : INetSerialize, INetPacket
    {
        /// <summary>
        /// These fields have no initializers, so the numbers start at 0 and m_State at null until
        /// they are set or read.
        /// </summary>
        public ushort   m_Result;
        public int      m_QuestID;
        public int      m_Step;
        public int      m_Value;
        public string   m_State;

        public P2C_ResultQuestUpdate()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4076;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_QuestID)) return;
            if (!Reader.Read(ref m_Step)) return;
            if (!Reader.Read(ref m_Value)) return;
            // The string comes last, so any earlier failure leaves m_State unread.
            if (!Reader.Read(ref m_State)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_QuestID);
            Writer.Write(m_Step);
            Writer.Write(m_Value);
            Writer.Write(m_State);
        }
    };
}
