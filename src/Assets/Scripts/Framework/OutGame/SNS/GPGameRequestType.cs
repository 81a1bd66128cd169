/// <summary>
/// Google Play 게임 요청의 종류 (선물 / 소원)
/// </summary>
public enum GPGameRequestType
{
	TYPE_GIFT = 1,
	TYPE_WISH = 2,
}
