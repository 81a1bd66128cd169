using System;
using System.Collections.Generic;
using UnityEngine;

using Shared;

/// <summary>
/// 서버에서 내려오는 Package data 구조 정의 , 수동으로 게임 정보 작성은 .xlxs> PackageData model셀을 활용
/// </summary>
[Serializable]
public class Asset_PackageData
{
    public string       m_tid; // 프레임웤에서 제공하는 서버 QA값이 제대로 올바르게 매칭 되는지 확인하기 쉽게
    public CGameDefine.ePackageType     m_packageType; // 패키지 타입으로 구분을 한다
    public int          m_packageCount; // 특정 카운트 적용
    public int          m_packageBuyCount; // 패키지 최대 구매 수 입력 신버전 상점에서 적용
    public int          m_nameTId; // 현재 ItemName 대체 되는 부분
    public float        m_originDollar; // 패키지 원화 -> 일본화 할인 적용전 환산 가격
    public float        m_dollar; // 일본화 가격
    public int          m_won;  // 원화 가격
    public int          m_cashAmount; // 패키지의 기본 구매 가격
    public bool         m_openState; // 패키지 구매 가능별 오픈 상태
    public string       m_icon1; // 아이템 혹은 캐시(캐시특일떈 캐시 아이템명 출력) 아이콘 입력
    public string       m_icon2; // m_icon1에서 할인시에 m_cashAmount이 할인전 가격으로 갱신 되고 이쪽은 할인 중인 가격이 들어있다 , 같은 명칭을 쓰도록 하자
    public int          m_textItemName ; // 아이템 명칭 출력에 쓰임 아이템이 없을시 캐시로 명칭 출력 실제 입력은 필요
    public int          m_textItemCount1 ; // m_icon1에 지급될 아이템 개수 총량 입력
    public int          m_textItemCount2 ;// m_icon2에 지급될 아이템 개수 총량 입력
    public int          m_gameCount; // 뽑기권에 대한 지급 개수 입력
    public List<CAssetData> m_itemList =new List<CAssetData>(); // 만약 아이템을 한개 이상 받을 경우 사용 할수 있게 아이템 리스트

}        
