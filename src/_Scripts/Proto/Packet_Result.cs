namespace Packet_Result
{
    public enum Result
    {
        Success = 0,	// 성공
        SystemError = 1,	// 시스템 에러
        DataError = 2, // 정보 에러
        DBError = 3, // DB 에러
        PacketError = 4, // 프로토콜 에러
        NotServiceError = 5,// 서비스중이지 않음
        ServerVersionError = 6, // 서버 버전이 다름( 재 접속 요망)
        CertError = 7, // 인증코드 에러(로그인 재요망)
        UserIDError = 8, // 아이디 중복
        PasswordError = 9, // 비밀번호 에러
        BuyError_ShortCash = 10,	// 구매 실패 : 캐쉬 부족	
        BuyError_ShortMoney = 11,	// 구매 실패 : 코인 부족
        SelectError_NotExist = 12,// 항목 선택 실패 : 인벤 아이템 없음
        UseItemError_NotExist = 13,	// 소모성 아이템 사용 실패 :인벤 아이템 없음
        StartGameError_ShortHeart = 14,	// 시작 실패 : 하트 부족
        EndGameError_NotPlayingGame = 15,	// 종료 실패 : 플레이 게임 아님
        ReadMailError_NotExist = 16,// 메일 읽음: 수령 받지 못할 메일
        BoastError_NotFriend = 17,	// 칭찬하기 실패 : 친구 아님
        BoastError_MessageOff = 18,	// 칭찬하기 실패 : 쪽지함 이용 금지
        SendMailError_NotFriend = 19,// 쪽지 보내기 실패 : 친구 아님
        SendError_MessageOff = 20,	// 쪽지 보내기 실패 : 쪽지함 이용 금지
        SendError_AlreadyRequest = 21,	// 쪽지 보내기 실패 : 이미 요청받은 대상
        SendError_AlreadySend = 22,	// 쪽지 보내기 실패 : 이미 요청한 대상
        SendError_AlreadySendGatewayKey = 23, // 열쇠 요청 실패 : 이미 요청한  대상  
        BillingError = 24,	//빌링 결과 오류.
        BillingDuplicate = 25,	//결제 중복.
        BuyError_AlreadyExist = 26,	// 구매 실패 :이미 보유한 항목입니다.
        StartGameError_UnknownStage = 27,	// 시작 실패 : 아직 개방하지 않은 관문입니다.
        StartGameError_NotGatewayStage = 28,	// 시작 실패 : 해당 거점은 관문 스테이지가 없습니다.	(쓰지 않음)
        StartGameError_NotBonusStage = 29,	// 시작 실패 : 해당 이벤트는 보너스 스테이지가 없습니다.
        ReadMailError_MaxHeartCount = 30,	//메일을 읽을 수 없습니다. (하트가 최대임.)
        StartGameError_ShortPetCard = 31,	// 펫카드 부족.
        Notice_TemporaryCheck01 = 32,	// 임시 점검 알림.(점검 준비 01)
        Notice_TemporaryCheck02 = 33,	// 임시 점검 알림.(점검 준비 02)
        RouletteEvent_AlreadyReward = 34,	// 이미 보상을 받음.
        SendError_LackOfLevel = 35,	// 레벨이 낮아 최대 하트 도달할 수 없음
        BlockUser = 36,	// Block User.
        WeekRankItem_AlreadyReward = 37,	// 주간 랭킹 아이템 이미 수령함.
        NotVip = 38,	// VIP가 아님.
        UseTeamName = 39,	// 중복된 팀명.
        AskGift_OverMaxCount = 40, //친구에게 선물 요청 / 최대 선물 갯수가 가득참
        PassMinorError = 41,
    }
}
