/*
 * Packet carrying one account ID string, AES-encrypted under protocol 4082. The field has no
 * initializer, so it stays null until assigned or read.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestFindAccount : INetSerialize, INetPacket
    {
        public string m_UserAccountID;  // 어떤 계정을 찾길 원하는가. 

        public C2P_RequestFindAccount()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4082;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_UserAccountID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_UserAccountID);
        }
    };
}
