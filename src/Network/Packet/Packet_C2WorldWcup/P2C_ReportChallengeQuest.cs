/*
 * Packet wrapping one CChallengeQuestData record, XOR-encrypted under protocol 4099. The record is
 * created up front because Read passes it without ref and fills the existing instance rather than
 * replacing it.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ReportChallengeQuest : INetSerialize, INetPacket
    {
        public CChallengeQuestData m_Quest = new CChallengeQuestData();

        public P2C_ReportChallengeQuest()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4099;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(m_Quest)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Quest);
        }
    };
}
