/*
 * Reply packet, XOR-encrypted under protocol 4081, returning a result code and a daily event key
 * in that order on both Read and Write.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultDailyEvent : INetSerialize, INetPacket
    {
        public ushort m_Result = 0;          // 0.성공.  1.이벤트 시간이 지났음.  2. 이벤트가 존재하지 않음
        public int    m_DailyEventKey = 0;   // 성공 시 넘어온 이벤트키

        public P2C_ResultDailyEvent()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4081;
        }

        public void Read(SNetReader Reader)
        {
            // If the result read fails, m_DailyEventKey is never read and keeps its prior value.
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_DailyEventKey)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_DailyEventKey);
        }
    };
}
