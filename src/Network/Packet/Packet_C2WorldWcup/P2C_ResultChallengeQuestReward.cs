/*
 * Reply packet, XOR-encrypted under protocol 4101, whose Read and Write move m_Result and then
 * m_QuestID in matching order.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultChallengeQuestReward : INetSerialize, INetPacket
    {
        public ushort   m_Result        = 0;
        public int      m_TypeID        = 0;
        public int      m_QuestID       = 0;

        public P2C_ResultChallengeQuestReward()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4101;
        }

        public void Read(SNetReader Reader)
        {
            // A failed result read returns before m_QuestID, leaving it at 0 on a new instance.
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_QuestID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_QuestID);
        }
    };
}
