namespace Shared
{
	public class CMiscDefine
	{
		// 게임 로그 코드 (PluginManager.SendGameLog 의 logID)
		public class LogCode
		{
			public const int LOG_CODE_PLANET_SHARE = 3;		// SNS 공유
		}

		// 공유한 곳
		public enum PlanetCategory
		{
			PLANET_CATEGORY_INGAME = 1,
		}
	}
}
