using Shared;
using SNetwork;

namespace Packet_C2P
{
    /// <summary>
    /// Packet carrying a check flag and a team name, AES-encrypted under protocol 4079. The bool
    /// goes first and the string second on both Read and Write, and m_TeamName stays null until
    /// set.
    /// </summary>
    public class C2P_RequestTeamName : INetSerialize, INetPacket
    {
        public bool     m_Check         = false;
        public string   m_TeamName      = null;

        public C2P_RequestTeamName()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4079;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Check)) return;
            if (!Reader.Read(ref m_TeamName)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Check);
            Writer.Write(m_TeamName);
        }
    };
}
