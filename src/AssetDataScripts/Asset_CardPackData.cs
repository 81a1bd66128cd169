using System;
using UnityEngine;

/// <summary>
/// 서버에서 내려오는 cardpack data 구조 정의 , 수동으로 게임 정보 작성은 .csv> .xlsx model셀을 활용
/// </summary>
[Serializable]
public class Asset_CardPackData
{
    public string               m_tid; // tid
    public int                  m_nameTextTID; // 이름 텍스트 
    public Asset_Common.PaymentType m_paymentType; // 결재 타입
    public int                  m_price; // 가격
    public int                  m_amount; // 보상 수량
    public string               m_itemTid; //뽑기권의 tid to 아이템 정보
}        
