using System;
using System.Collections.Generic;

// 맵의 스테이지마다 미션이 달라지도록 하는 데이터
public class StageEquipmentTipData
{
	[Serializable]
	public class EquipmentData
	{

		public string m_type;
		public string m_tId; // item Number
		public byte m_level; // level 1 2 3 
	}
	
	public int m_textTid; // Tip textId
	public List<EquipmentData> m_listTipEquipment = new List<EquipmentData>();
}

[Serializable]
public class StageMapData
{
    public short m_orderTID;// 몇번째인지
    public short m_logTID;// 로그TID

    public string m_stageTID; // 스테이지테이블 TID
    public Asset_Common.StageType m_stageType;// 스테이지형태
    public short m_needFriendCount; // 구조요청필요 친구수
    public short m_needStar_TotalCount; // 별갯수
    public List<int> m_missionList = null; // 미션리스트
    public int m_missionTime; // 스테이지미션시간 (초)
    public List<int> m_starScoreList; // 스타 획득을 위한 점수 리스트
    public short m_rewardCrystal; // 보상할수정
    public string m_dialogSName; // 대화카메라?S
    public string m_dialogEName; // 대화카메라?E
    public string m_startOrderTID; // 미션시작대사
    public int m_tipTID; // 게임팁
    public int m_bgmTID; // 스테이지별 BgmTableID
    public int m_areaTextTID; // 지역명?(로딩시)
    public int m_areaCommentTextTid; // 지역명?(로딩시)comment
    public string m_AreaImage; // 인트로 사용 맵나이스 파일 명
    public bool m_hasTutorial; // 튜토리얼 여부
    public bool m_reviewOpen;// 리뷰등록 여부 ( true : 오픈 . false : 클로즈 )
    public int m_useGameMode; //사용 게임 모드
	
	public StageEquipmentTipData m_equipmentTip; // equipment 게임팁 시스템 (숫자데이터)
}
