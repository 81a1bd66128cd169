/*
 * Packet carrying a single cheat string, AES-encrypted under protocol 4103. It starts as null, and
 * Read and Write handle just that one string.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_ResultCheat : INetSerialize, INetPacket
    {
        public string m_Cheat = null;

        public C2P_ResultCheat()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4103;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Cheat)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Cheat);
        }
    };
}
