/*
 * Reply packet, XOR-encrypted under protocol 4070, carrying a result, cash and trophy reward
 * amounts, and a week-rank user record. Read and Write serialize them in that order.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    // 주간 랭킹 별 보상 리턴
    public class P2C_ResultRewardRank : INetSerialize, INetPacket
    {
        /// <summary>
        /// This result is an int, unlike the ushort result fields of the other reply packets here,
        /// so the peer must read it as an int.
        /// </summary>
        public int                  m_Result;
        public int                  m_RewardCash;
        public int                  m_RewardTrophy;
        /// <summary>
        /// Created up front because Read fills this record in place.
        /// </summary>
        public Shared.CWeekRankUserInfo  m_UserInfo         = new Shared.CWeekRankUserInfo();


        public P2C_ResultRewardRank()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4070;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_RewardCash)) return;
            if (!Reader.Read(ref m_RewardTrophy)) return;
            if (!Reader.Read(m_UserInfo)) return;
            
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_RewardCash);
            Writer.Write(m_RewardTrophy);
            Writer.Write(m_UserInfo);
        }
    };
}
