using System;
using System.Collections.Generic;
using UnityEngine;
using Shared;

/// <summary>
/// 서버에서 내려오는 케릭터의 데이터 정보중 정적(static) 정보를 가지고 있음
/// (실제 작성었는 static 정보는 XLS에 정의))
/// </summary>
[Serializable]
public class Asset_CharacterData
{
    public string                   m_tid;              // TID
    public CGameDefine.ClassType m_classType = CGameDefine.ClassType.Max;     // 케릭터의 종류 
    public int                      m_nameTid;          // 가려졌을때 보여지는 명칭
    public int                      m_money;            // 가격
    public int                      m_cash;             // 가격
    public byte                     m_lifeCount;        // 몇대 맞으면 죽는지

    public string                   m_prefabName;       // 어떤 3d모델을 가지는지
    public string                   m_buffTID;          // 보유한 스킬들

    public string m_mainIconName;
    public string                   m_iconName;         // 케릭터 프로 필아이콘 명칭
    public string                   m_topIconName;      // 케릭터 탑 아이콘 명칭

    public int                      m_textTID;          // 설명  TID
    public int                      m_textLoadingTID;   // 로딩바텍스트 TID
    public Dictionary<CGameDefine.LockType,int> m_unlockDic = new Dictionary<Shared.CGameDefine.LockType, int>();
    public byte m_slot;
}
