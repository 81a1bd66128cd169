/// <summary>
/// 필드 펫 정보 : 펫 종류(Asset_BotData.m_nid)
/// </summary>
public static class FieldBotsData
{
	public static class KIND
	{
		// 파이어 부츠
		public const int FIRE = 3;
	}
}
