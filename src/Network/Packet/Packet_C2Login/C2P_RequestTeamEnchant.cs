/*
 * Packet carrying one int key, AES-encrypted under protocol 4073. Write puts m_Key on the wire and
 * Read fills it back, leaving it at 0 on a fresh instance if the read fails.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestTeamEnchant : INetSerialize, INetPacket
    {
        public int      m_Key = 0;

        public C2P_RequestTeamEnchant()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4073;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Key)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Key);
        }
    };
}
