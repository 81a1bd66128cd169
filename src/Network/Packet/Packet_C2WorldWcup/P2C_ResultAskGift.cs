/*
 * Reply packet, XOR-encrypted under protocol 4091, returning a ushort result and a gift ID string,
 * read and written in that order. On a new instance the gift ID stays null if the result read
 * fails.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultAskGift : INetSerialize, INetPacket
    {
        public ushort   m_Result    = 0;
        public string   m_GiftID    = null;

        public P2C_ResultAskGift()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4091;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_Result)) return;
            if (!Reader.Read(ref m_GiftID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_Result);
            Writer.Write(m_GiftID);
        }
    };
}
