/*
 * Packet carrying a quest ID and a value, AES-encrypted under protocol 4075. Write emits the two
 * ints in order, and Read takes them back in that same order.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    // 유저의 업데이트 갱신 요청
    public class C2P_RequestQuestUpdate : INetSerialize, INetPacket
    {
        public int m_QuestID = 0;
        public int m_Value = 0;

        public C2P_RequestQuestUpdate()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4075;
        }

        public void Read(SNetReader Reader)
        {
            // A failed read here returns early, so m_Value keeps its prior value, which is 0 on a
            // new instance.
            if (!Reader.Read(ref m_QuestID)) return;
            if (!Reader.Read(ref m_Value)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_QuestID);
            Writer.Write(m_Value);
        }
    };
}
