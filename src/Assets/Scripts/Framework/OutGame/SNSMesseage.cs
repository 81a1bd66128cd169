/// <summary>
/// 친구에게 보내는 푸시 메시지 문구 (텍스트 테이블 tid 구간 : Start 이상 End 미만 중 하나를 고른다)
/// </summary>
public enum SNSMesseage
{
	ePushStoryStart		= 3301,		// 스테이지 모드
	ePushStoryEnd		= 3306,
	ePushWorldStart		= 3311,		// 월드챌린지
	ePushWorldEnd		= 3316,
}
