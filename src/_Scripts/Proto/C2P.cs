using System;
using SNetwork;

namespace Packet_C2P
{
    public enum Protocol
    {
        P2C_ReportServerNotice = 4000,	// 서버->클라이언트:서버공지사항 알림
        C2P_RequestLogin = 4001,	// 클라이언트->서버 : 로그인요청
        C2P_RequestLoginFenreto = 4002,	// 클라이언트->서버 : 플랫폼 로그인요청
        P2C_ResultLogin = 4003,	// 서버->클라이언트:서버로그인결과
        C2P_RequestLoginVerify = 4004,	// 클라이언트->서버:로그인검증요청
        P2C_ResultLoginVerify = 4005,	// 서버->클라이언트:로그인검증 결과
        C2P_RequestWithdrawal = 4006,	// 클라이언트->서버 : 회원 탈퇴요청
        P2C_ResultWithdrawal = 4007,	// 서버->클라이언트 : 탈퇴결과
        C2P_RequestUserData = 4008,	// 클라이언트->서버 : 사용자정보 요청
        P2C_ResultUserData = 4009,	// 서버->클라이언트 : 사용자 정보결과
        P2C_ReportValue = 4010,	// 서버->클라이언트:사용자 정보의 값변화
        C2P_RequestBuy = 4011,	// 클라이언트->서버:구매 요청
        P2C_ResultBuy = 4012,	// 서버->클라이언트:구매 결과
        C2P_RequestSelect = 4013,	// 클라이언트->서버:항목선택 요청
        P2C_ResultSelect = 4014,	// 서버->클라이언트:항목선택 결과
        C2P_RequestUseItem = 4015,	// 클라이언트->서버:소모성아이템사용 요청
        P2C_ResultUseItem = 4016,	// 서버->클라이언트:소모성아이템사용 결과
        C2P_ReportScene = 4017,	// 클라이언트->서버:씬 보고
        C2P_RequestStartGame = 4019,	// 클라이언트->서버:시작 요청
        P2C_ResultStartGame = 4020,	// 서버->클라이언트:시작 결과
        C2P_RequestEndGame = 4021,	// 클라이언트->서버:종료 요청
        P2C_ResultEndGame = 4022,	// 서버->클라이언트:종료 결과
        P2C_ReportAddMail = 4023,	// 서버->클라이언트:메일 도착 보고
        C2P_RequestReadMail = 4024,	// 클라이언트->서버:메일 읽음 요청
        P2C_ResultReadMail = 4025,	// 서버->클라이언트:메일 읽음 결과
        C2P_RequestFriendList = 4026,	// 클라이언트->서버:친구목록 요청
        P2C_ResultFriendList = 4027,	// 서버->클라이언트:친구목록 결과
        C2P_RequestInvite = 4028,	// 클라이언트->서버:초대 요청
        P2C_ResultInvite = 4029,	// 서버->클라이언트:초대 결과
        C2P_RequestSendMail = 4032,	// 클라이언트->서버:친구로부터 받은 메일 확인 요청
        P2C_ResultSendMail = 4033,	// 서버->클라이언트:친구로부터 받은 메일 확인  리턴값
        C2P_RequestGetStageInfo = 4036,	// 클라이언트->서버:미션정보요청
        P2C_ResultGetStageInfo = 4037,	// 서버->클라이언트:미션정보리턴값
        C2P_RequestBillingFenreto = 4038,	// 클라이언트->서버:플랫폼 빌링 요청
        P2C_ResultBillingFenreto = 4039,	// 서버->클라이언트:플랫폼 빌링 리턴값
        C2P_RequestVerifyBillingFenreto = 4040,	// 클라이언트->서버:플랫폼 빌링 검증 요청
        P2C_ResultVerifyBillingFenreto = 4041,	// 서버->클라이언트:플랫폼 빌링 검증 리턴값
        C2P_RequestGetMailList = 4044,	// 클라이언트->서버:메일리스트 요청
        P2C_ResultGetMailList = 4045,	// 서버->클라이언트:메일리스트 리턴값
        C2P_RequestRouletteEvent = 4046,	// 클라이언트->서버:룰렛 이벤트
        P2C_ResultRouletteEvent = 4047,	// 서버->클라이언트:룰렛 이벤트 리턴값
        C2P_ReportUpgradeEquip = 4048,	// 클라이언트->서버:장비 강화
        P2C_ResultUpgradeEquip = 4049,	// 서버->클라이언트:장비 강화
        C2P_ReportUpgradePet = 4050,	// 클라이언트->서버:펫 강화
        P2C_ResultUpgradePet = 4051,	// 서버->클라이언트:펫 강화
        C2P_ReportPushMessage = 4052,	// 클라이언트->서버:푸쉬 동의
        P2C_ResultPushMessage = 4053,	// 서버->클라이언트:푸쉬
        C2P_ReportAchievement = 4054,	// 클라이언트->서버:업적
        C2P_RequestReadMailAll = 4056,	// 클라이언트->서버:메일 일괄수령
        P2C_ResultReadMailAll = 4057,	// 서버->클라이언트:메일 일괄수령
        C2P_ReportReview = 4058,	// 클라이언트->서버:리뷰
        P2C_ResultReview = 4059,	// 서버->클라이언트:리뷰
        C2P_ReportTutorial = 4060,	// 클라이언트->서버:튜토리얼
        P2C_ResultTutorial = 4061,	// 서버->클라이언트:튜토리얼
        P2C_ReportEventList = 4062,	// 서버->클라이언트:이벤트 목록
        P2C_ReportSaleList = 4063,	// 서버->클라이언트:할인 목록
        C2P_ReportLanguageCode = 4064,	// 클라이언트->서버:언어코드
        C2P_RequestGetRankList = 4065,	// 클라이언트->서버:랭킹 리스트 요청
        P2C_ResultGetRankList = 4066,	// 서버->클라이언트:랭킹 리스트 요청 결과
        C2P_RequestGetFriendRankList = 4067,	// 클라이언트->서버:친구 랭킹 리스트 요청
        P2C_ResultGetFriendRankList = 4068,	// 서버->클라이언트:친구 랭킹 리스트 요청 결과
        C2P_RequestRewardRank = 4069,	// 클라이언트->서버:랭킹 보상
        P2C_ResultRewardRank = 4070,	// 서버->클라이언트:랭킹 보상 결과
        C2P_RequestGetDetailRankInfo = 4071,	// 클라이언트->서버:상세 랭킹 요청
        P2C_ResultGetDetailRankInfo = 4072,	// 서버->클라이언트:상세 랭킹 요청 결과
        C2P_RequestTeamEnchant = 4073,	// 클라이언트->서버:팀 강화 요청 
        P2C_ResultTeamEnchant = 4074,	// 서버->클라이언트:팀 강화 결과
        C2P_RequestQuestUpdate = 4075,	// 클라이언트->서버:퀘스트 갱신 요청
        P2C_ResultQuestUpdate = 4076,	// 서버->클라이언트:퀘스트 갱신 결과
        P2C_ReportQuestList = 4077,	// 서버->클라이언트:퀘스트 목록
        C2P_RequestQuestReward = 4078,	// 클라이언트->서버:퀘스트 보상 요청
        C2P_RequestTeamName = 4079,	// 클라이언트->서버:팀명 요청
        P2C_ResultTeamName = 4080,	// 서버->클라이언트:팀명 결과
        P2C_ResultDailyEvent = 4081,	// 서버->클라이언트:데일리 이벤트 보상
        C2P_RequestFindAccount = 4082,	// 클라이언트->서버:계정 찾기 요청
        P2C_ResultFindAccount = 4083,	// 서버->클라이언트:계정 찾기 결과
        C2P_RequestNation = 4084,   // 클라이언트->서버:국가설정 요청
        P2C_ResultNation = 4085,    // 서버->클라이언트:국가설정 결과
        C2P_RequestWeekEquipInfo = 4086,    // 클라이언트->서버:주간 장비 정보 요청
        P2C_ResultWeekEquipInfo = 4087,	// 서버->클라이언트:주간 장비 정보 결과
        C2P_RequestGetTempRankInfo = 4088,   // 클라이언트->서버:특별단체전 정보 요청
        P2C_ResultGetTempRankInfo = 4089,    // 서버->클라이언트:특별단체전 정보 결과
        C2P_RequestAskGift = 4090,    // 클라이언트->서버:선물 요청
        P2C_ResultAskGift = 4091,    // 서버->클라이언트:선물 요청 결과
        C2P_RequestRecvGift = 4092,    // 클라이언트->서버:선물 받기 요청
        P2C_ResultRecvGift = 4093,    // 서버->클라이언트:선물 받기 요청 결과
        C2P_RequestGameRankRewardList = 4094,   // 클라이언트->서버:게임센터 보상 목록 요청
        P2C_ResultGameRankRewardList = 4095,    // 서버->클라이언트:게임센터 보상 목록 요청 결과
        C2P_RequestGameCenterQuestReward = 4096,    // 클라이언트->서버:게임센터 퀘스트 보상 받기 요청
        P2C_ResultGameCenterQuestReward = 4097,    // 서버->클라이언트:게임센터 퀘스트 보상 받기 요청 결과
        C2P_ReportSendGift = 4098,    // 클라이언트->서버:보낸 선물 보고
        P2C_ReportChallengeQuest = 4099,    // 서버->클라이언트:도전 과제 보고
        C2P_RequestChallengeQuestReward = 4100,     // 클라이언트-> 서버:도전 과제 보상 요청
        P2C_ResultChallengeQuestReward = 4101,      // 서버->클라이언트:도전 과제 보상 결과
        P2C_ResultNewDailyEvent = 4102,			// 서버->클라이언트: 데일리 이벤트 결과
        C2P_ResultCheat = 4103,	// 클라이언트->서버: 치팅
        P2C_ResultWithdrawalForever = 4104,  // 서버->클라이언트 : 계정 영구 탈퇴 결과 
        P2C_ResultWithdrawalCancle = 4105,  // 서버->클라이언트 : 영구 탈퇴 취소 결과
        C2P_RequestRevivalAccount = 4106,	// 클라이언트->서버: 계정 복구 요청
        P2C_ResultRevivalAccount = 4107,	// 서버->클라이언트: 계정 복구 결과
    }
    public enum ValueType
    {
        SumMoney = 0,// 누적재화 획득
        SumDelivery = 1,// 누적배달량
        Money = 2,// 재화 획득
        Cash = 3,// 캐시재화 획득
        Heart = 4,// 하트 획득
        HeartRefillTime = 5,// 하트회복시간
        MainCharID = 6,// 주요 캐릭터
        MainEquipID = 7,// 주요 장비
        MainPetID1 = 8,// 주요 펫1
        MainPetID2 = 9,// 주요 펫2
        ItemCount = 10,		// 소모성 아이템
        PetUpdate = 11, // 펫 강화 레벨
        StageMissionState = 12,		// 미션상태
        StageAcheiveStar = 13,		// 미션달성별
        StageScore = 14, // 미션점수
        RecvGateway = 15,		// 매주 관문 보상 수령
        SendHeartFriendID = 16,// 하트 보낼 친구
        PetNewFlag = 17,// 펫 등장
        SumFailCount = 18,	// 따긴 실패 횟수
        IncreaseMaxHeartFlag = 19,	// 최대하트 증가
        AskHeartFriendID = 20,// 하트 요청할 친구
        Char = 21,	//캐릭터보유
        Equip = 22,	//장비보유
        RouletteCount = 23,   // 룰렛 이벤트 당첨 횟수
        AskGiftCount = 24,
        PartsItemCount = 25,   // 펫 부속품(부품) 갯수
        UserExp = 26,   // 사용자 경험치
        UserLevel = 27,   // 사용자 레벨
        Combo = 28,  //연속 하기 
        NovicePackageCount = 29,//초보자 패키지 구매 갯수
        StageClearEventDate = 30,//스테이지 클리어 보상 받은 날.
        BuyItemEventDate = 31,//아이템 구매 보상 받은  날.
        ShopDiscountDate = 32,//상점 할인 사용한 날.
        LevelUpDate = 33,//레벨업 보상 사용한 날.
        HeartMessage = 34,//하트 메세지.
        HaveTrophy = 35,// 트로피 보유..
        Vip = 36,
        WeekSpecialReward = 37,	 //겨울 특별단체전 주특기기 보상.
        SurvivalPackageCount = 38,    // 생존 패키지 구매 횟수.
        RankFreeCount = 39, //통짜 단체전 참가 횟수
        TotalTrophy = 40, //단체전 총 트로피
        LoginEventDate = 41,
        SeasonNumber = 42, //시즌 순위 정보 시즙 숫자. 20150301
        SeasonRankRate = 43, //통합 순위 % 7/31 진행률에 추가. 
        LastSeasonRankRate = 44, //시즌 순위 상위 (0.30%면 30으로 되는 정보 셋팅= 통합 소속 30% 이내 셋팅 );
    }
    public enum SelectType
    {
        MainChar = 0,	// 주요캐릭터
        MainEquip = 1,	// 주요장비
        MainPet1 = 2,	// 주요펫1
        MainPet2 = 3,  // 주요펫2
    }
    public enum BuyType
    {
        Money = 0,// 돈 구매
        Heart = 1,// 하트 구매
        Char = 2,   // 캐릭터 구매
        Equip = 3,  // 장비 구매
        Item = 4,  // 아이템 구매
        GateWay = 5,// 관문 구매
        PetCard = 6,// 펫카드 구매
        IncreaseMaxHeart = 7, //하트 최대 증가
        RefillMaxHeart = 8, //하트 최대 충전
        Parts = 9, //펫 부속품(부품)
    }
}
