/*
 * Packet carrying one gift asset ID string, AES-encrypted under protocol 4090. The string starts
 * as null, and Read and Write move only that field, so nothing else reaches the wire.
 */
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class C2P_RequestAskGift : INetSerialize, INetPacket
    {
        public string m_GiftAssetID = null;

        public C2P_RequestAskGift()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.AES;
        }

        public ushort GetProtocol()
        {
            return 4090;
        }

        public void Read(SNetReader Reader)
        {
            if (!Reader.Read(ref m_GiftAssetID)) return;
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_GiftAssetID);
        }
    };
}
