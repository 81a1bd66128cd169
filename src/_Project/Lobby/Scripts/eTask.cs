/// <summary>
/// 씬에 들어갔을 때 처리할 일 (TaskManager 에 씬별로 쌓아 둔다)
/// </summary>
public enum eTask
{
	AutoOpenUIDailyEvent,		// 출석 이벤트 UI 자동 열기
	AutoOpenUINewDailyEvent,	// 새 출석 이벤트 UI 자동 열기
	AutoOpenUILevelUp,			// 레벨업 UI 자동 열기
	AutoOpenUIRanking,			// 랭킹 변동 UI 자동 열기
}
