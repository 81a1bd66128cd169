/*
 * Packet with no payload, AES-encrypted under protocol 4098. Read and Write do nothing, so the
 * protocol number alone carries its meaning.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_ReportSendGift : INetSerialize, INetPacket
    {
        public C2P_ReportSendGift()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4098;
        }

        public void Read(SNetReader Reader)
        {
        }

        public void Write(SNetWriter Writer)
        {
        }
    };
}
