/*
 * Packet carrying one user ID string, AES-encrypted under protocol 4106. With no initializer the
 * field stays null until set, and Read and Write move only it.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestRevivalAccount : INetSerialize, INetPacket
    {
        public string m_UserID;  // 어떤 계정을 찾길 원하는가. 

        public C2P_RequestRevivalAccount()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4106;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_UserID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_UserID);
        }
    };
}
