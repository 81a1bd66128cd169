/*
 * Packet carrying a type ID and a quest ID, AES-encrypted under protocol 4100. Write sends
 * m_TypeID then m_QuestID, and Read must take them back in that order, stopping at the first
 * failure.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestChallengeQuestReward : INetSerialize, INetPacket
    {
        public int m_TypeID     = 0;
        public int m_QuestID    = 0;

        public C2P_RequestChallengeQuestReward()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4100;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_TypeID)) return;
            if (!Reader.Read(ref m_QuestID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_TypeID);
            Writer.Write(m_QuestID);
        }
    };
}
