/*
 * Reply packet, XOR-encrypted under protocol 4107, whose whole payload is one ushort result code,
 * written by Write and read back by Read.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultRevivalAccount : INetSerialize, INetPacket
    {
        public ushort m_Result = 0;          // 0.성공. 1.계정 없음

        public P2C_ResultRevivalAccount()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4107;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
        }
    };
}
