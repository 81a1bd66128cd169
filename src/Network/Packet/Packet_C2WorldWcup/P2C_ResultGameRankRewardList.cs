/*
 * Reply packet, XOR-encrypted under protocol 4095, carrying a count-prefixed list of
 * CGameRankRewardData records. Write emits the list count as an int and then each record, and Read
 * reads the count and decodes that many records, appending each to the list.
 */
using System;
using System.Collections.Generic;
using Shared;
using SNetwork;

namespace Packet_C2P
{
    public class P2C_ResultGameRankRewardList : INetSerialize, INetPacket
    {
        public List<CGameRankRewardData> m_GameRankRewardList = new List<CGameRankRewardData>();

        public P2C_ResultGameRankRewardList()
        {
        }

        public CryptType GetCrypt()
        {
            return CryptType.XOR;
        }

        public ushort GetProtocol()
        {
            return 4095;
        }

        public void Read(SNetReader Reader)
        {
            Int32 count = 0;
            // A count of zero or less skips the loop. A record that fails to decode ends Read
            // early, dropping that record and any after it.
            if (!Reader.Read(ref count)) return;
            for (int i = 0; i < count; ++i)
            {
                CGameRankRewardData data = new CGameRankRewardData();
                if (!Reader.Read(data)) return;
                m_GameRankRewardList.Add(data);
            }
        }

        public void Write(SNetWriter Writer)
        {
            Writer.Write(m_GameRankRewardList.Count);
            foreach (CGameRankRewardData data in m_GameRankRewardList)
                Writer.Write(data);
        }
    };
}
