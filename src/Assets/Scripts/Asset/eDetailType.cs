// 로딩 팁에 함께 보여주는 상세 정보 종류 (TipTable.xml 의 Detail type)
public enum eDetailType
{
	Character = 0,
	Jetpack,
	Bot,
	BotTwo,
}
