/*
 * Packet carrying one int nation code, AES-encrypted under protocol 4084. Write sends it and Read
 * restores it, and a new instance defaults to 0.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestNation : INetSerialize, INetPacket
    {
        public int m_Nation = 0;       // 0.한국, 1.베트남, 2.인도네시아

        public C2P_RequestNation()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4084;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Nation)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Nation);
        }
    };
}
