/*
 * Reply packet, XOR-encrypted under protocol 4072, that sends a type byte, a week-rank record, a
 * season-rank record and a season count. Read and Write use that fixed order.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    // 유저의 디테일 랭킹 정보 리턴 
    public class P2C_ResultGetDetailRankInfo : INetSerialize, INetPacket
    {
        public byte                 m_Type              = 0;
        /// <summary>
        /// Both nested records are created up front because Read passes them without ref and fills
        /// the existing instances in place.
        /// </summary>
        public Shared.CWeekRankUserInfo   m_WeekRankUserInfo  = new Shared.CWeekRankUserInfo();
        public Shared.CSeasonRankInfo     m_SeasonRankUserInfo = new Shared.CSeasonRankInfo();
        public int                  m_SeasonCount        = 0;

        public P2C_ResultGetDetailRankInfo()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4072;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Type)) return;
            if (!Reader.Read(m_WeekRankUserInfo)) return;
            // A failure in either nested record stops Read before m_SeasonCount is reached.
            if (!Reader.Read(m_SeasonRankUserInfo)) return;
            if (!Reader.Read(ref m_SeasonCount)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Type);
            Writer.Write(m_WeekRankUserInfo);
            Writer.Write(m_SeasonRankUserInfo);
            Writer.Write(m_SeasonCount);
        }
    };
}
