/*
 * Reply packet with an empty payload, XOR-encrypted under protocol 4104. Read and Write do
 * nothing, so the protocol number alone is the message.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultWithdrawalForever : INetSerialize, INetPacket
    {
        public P2C_ResultWithdrawalForever()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4104;
        }

        public void Read(SNetReader Reader)
        {
        }

        public void Write(SNetWriter Writer)
        {
        }
    };
}
