/*
 * Reply packet with an empty payload, XOR-encrypted under protocol 4105. Read and Write do
 * nothing, so the protocol number alone is the message.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultWithdrawalCancle : INetSerialize, INetPacket
    {
        public P2C_ResultWithdrawalCancle()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4105;
        }

        public void Read(SNetReader Reader)
        {
        }

        public void Write(SNetWriter Writer)
        {
        }
    };
}
