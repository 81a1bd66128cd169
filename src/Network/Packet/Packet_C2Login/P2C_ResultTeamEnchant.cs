using Shared;
using SNetwork;

namespace Packet_C2P
{
    /// <summary>
    /// Reply packet, XOR-encrypted under protocol 4074, that returns a ushort result plus a key and
    /// a level as ints. Read stops at the first failed field, and Write emits all three in the same
    /// order.
    /// </summary>
    public class P2C_ResultTeamEnchant : INetSerialize, INetPacket
    {
        public ushort   m_Result;
        public int      m_Key;
        public int      m_Level;

        public P2C_ResultTeamEnchant()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4074;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_Key)) return;
            if (!Reader.Read(ref m_Level)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_Key);
            Writer.Write(m_Level);
        }
    };
}
