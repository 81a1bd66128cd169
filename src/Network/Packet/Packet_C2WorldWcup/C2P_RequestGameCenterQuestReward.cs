/*
 * Packet carrying a quest ID as a string rather than an int, AES-encrypted under protocol 4096.
 * Read and Write move only that one field, which starts as null.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestGameCenterQuestReward : INetSerialize, INetPacket
    {
        public string m_QuestID = null;

        public C2P_RequestGameCenterQuestReward()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4096;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_QuestID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_QuestID);
        }
    };
}
