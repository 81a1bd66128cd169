/*
 * Serializable per-level bot record pairing item TIDs with counts, plus a gold amount; data only.
 */
using System;

[Serializable]
public class Asset_BotLevelData
{
    public int m_tid;                     // 테이블 TID

    public string m_normalTid1;
    public string m_normalTid2;
    public int m_lowCount;
    public string m_highTid;
    public int m_highCount;
    public string m_bestTid;
    public int m_bestCount;

    public int m_gold;
}
