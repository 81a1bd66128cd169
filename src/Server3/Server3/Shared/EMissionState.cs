namespace Shared
{
	// 스테이지 미션 상태 (CStageData.MissionState)
	public enum EMissionState
	{
		eNone = 0,
		eFail,
		eClear,
	}
}
