/*
 * Reply packet, XOR-encrypted under protocol 4085, returning a ushort result code and an int
 * nation code. Read and Write handle them in that order.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultNation : INetSerialize, INetPacket
    {
        public ushort   m_Result    = 0;    // 0.성공. 1.국가코드 잘못됨
        /// <summary>
        /// Read only after m_Result succeeds, so it stays at 0 on a new instance if the result read
        /// fails.
        /// </summary>
        public int      m_Nation    = 0;

        public P2C_ResultNation()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4085;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_Nation)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_Nation);
        }
    };
}
