/*
 * Packet holding a single reward-type byte, AES-encrypted under protocol 4069, whose Read and
 * Write mirror each other.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    // 주간 랭킹 결과 요청 
    public class C2P_RequestRewardRank : INetSerialize, INetPacket
    {
        /// <summary>
        /// Declared as byte, so only values 0 to 255 fit, and the reader and writer must both treat
        /// it as one byte.
        /// </summary>
        public byte   m_RewardType = 0;

        public C2P_RequestRewardRank()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4069;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_RewardType)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_RewardType);
        }
    };
}
