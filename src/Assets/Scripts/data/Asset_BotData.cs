/*
 * Serializable data record for one bot: its table and net IDs, class, money, buff, unlock
 * requirements and display assets, with no logic of its own.
 */
using System;
using System.Collections.Generic;
using Shared;

[Serializable]
public class Asset_BotData
{
    public string m_tid;                     // 테이블 TID
    public int m_nid;                       // Net ID
    public int m_nameTid;
    public bool m_core;
    public Asset_Common.Class m_class;
    public int m_money; 
    public int m_cash;                      // 캐쉬
    public string m_buffTID;
    /// <summary>
    /// Starts as an empty dictionary, so it is not null before any data is loaded.
    /// </summary>
    public Dictionary<CGameDefine.LockType, int> m_unlockDic = new Dictionary<CGameDefine.LockType, int>();            // 잠금
    public string m_prefabName;             // 프리팹

    public string m_iconName;               // 아이콘
    public int m_textTID;                   // 텍스트 지역화 테이블 ID

    public int m_textLoadingTID; 
    public byte m_slot;

    public int m_bundleTID = -1;            // 번들 TID
    /// <summary>
    /// Skipped by serialization, so its value is not carried through a save and load.
    /// </summary>
    [NonSerialized]
    public int m_gradeType = 0;             // Grade
}
