/*
 * Payload-free packet, AES-encrypted under protocol 4094. Both Read and Write are empty, so
 * nothing but the protocol number travels.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestGameRankRewardList : INetSerialize, INetPacket
    {
        public C2P_RequestGameRankRewardList()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4094;
        }

        public void Read(SNetReader Reader)
        {
        }

        public void Write(SNetWriter Writer)
        {
        }
    };
}
