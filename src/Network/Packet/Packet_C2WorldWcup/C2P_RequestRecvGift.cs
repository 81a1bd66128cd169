/*
 * Packet carrying one gift ID string, AES-encrypted under protocol 4092. The ID starts as null and
 * is the only field Read and Write touch.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestRecvGift : INetSerialize, INetPacket
    {
        public string m_GiftID = null;

        public C2P_RequestRecvGift()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4092;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_GiftID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_GiftID);
        }
    };
}
