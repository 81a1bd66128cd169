/// <summary>
/// 게임 로그 (PluginManager.SendGameLog) 의 분류
/// </summary>
public class CLogData
{
	public enum LogEvent
	{
		Shopping = 2,			// 상점 / 패키지
	}

	public enum LogType
	{
		FirstShopping = 1,		// 상점을 처음 열었음
	}
}
