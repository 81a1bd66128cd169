/*
 * Packet that carries one quest ID, encrypted with AES under protocol number 4078. Write sends
 * m_QuestID and Read restores it, so both sides must keep the same single-int layout.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    // 유저의 퀘스트 리워드 요청 
    public class C2P_RequestQuestReward : INetSerialize, INetPacket
    {
        public int m_QuestID = 0;

        public C2P_RequestQuestReward()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4078;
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
