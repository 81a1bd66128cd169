using Shared;
using SNetwork;

namespace Packet_C2P
{
    /// <summary>
    /// Reply packet, XOR-encrypted under protocol 4080, returning a result, a team name and a check
    /// flag. Its field order differs from the request packet's, with the name before the flag, so
    /// each class must keep its own Read and Write in step.
    /// </summary>
    public class P2C_ResultTeamName : INetSerialize, INetPacket
    {
        public ushort   m_Result;
        public string   m_TeamName;
        public bool     m_Check;

        public P2C_ResultTeamName()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4080;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_TeamName)) return;
            if (!Reader.Read(ref m_Check)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_TeamName);
            Writer.Write(m_Check);
        }
    };
}
