/*
 * Reply packet, XOR-encrypted under protocol 4083, describing a found account through seven
 * fields: result, team name, character ID, level, experience, season rank rate and season score.
 * Read and Write walk them in the same order, and Read stops at the first field that fails.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultFindAccount : INetSerialize, INetPacket
    {
        /// <summary>
        /// These fields have no initializers, so the numbers start at 0 and the two strings at null
        /// until assigned or read.
        /// </summary>
        public ushort   m_Result;       // 0.성공. 1.찾는 계정이 존재하지 않음
        public string   m_TeamName;     // 유저팀 이름
        public string   m_CharID;       // 대표캐릭
        public int      m_Level;        // 대표캐릭 레벨
        public int      m_Exp;          // 대표캐릭 Exp
        public float    m_SeasonRankRate;   // 시즌 1등 유저 대비 점수 보유 비율
        public int      m_SeasonRankScore;  // 시즌 포인트 

        public P2C_ResultFindAccount()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4083;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_TeamName)) return;
            if (!Reader.Read(ref m_CharID)) return;
            if (!Reader.Read(ref m_Level)) return;
            if (!Reader.Read(ref m_Exp)) return;
            // This is the only float in the layout, so changing its type on either side would
            // shift every field after it.
            if (!Reader.Read(ref m_SeasonRankRate)) return;
            if (!Reader.Read(ref m_SeasonRankScore)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_TeamName);
            Writer.Write(m_CharID);
            Writer.Write(m_Level);
            Writer.Write(m_Exp);
            Writer.Write(m_SeasonRankRate);
            Writer.Write(m_SeasonRankScore);
        }
    };
}
