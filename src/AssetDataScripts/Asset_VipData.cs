using System;
using UnityEngine;

/// <summary>
/// 서버에서 내려오는 Vip data 구조 정의 , 수동으로 게임 정보 작성은 .xlxs> VipData model셀을 활용
/// </summary>
[Serializable]
public class Asset_VipData
{
    public string       m_tid; // 프레임웤에서 제공하는 서버 QA값이 제대로 올바르게 매칭 되는지 확인하기 쉽게
    public int          m_nameTId; // 현재 ItemName 대체 되는 부분
    public float           m_doller; // Vip 패키지 구매시 日本 円 환산 가격
    public int          m_won;  // Vip 패키지 구매시 한국 원 환산 가격
    public int          m_amount;
    public int          m_bonus;
    public int          m_cashCount;
    public float        m_expCount;
    public int          m_days;
    public int          m_gameCount;
    public int          m_autoOpenHour;
    public int          m_autoStage;
}
