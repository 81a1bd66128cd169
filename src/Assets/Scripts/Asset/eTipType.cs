// 팁 종류 (TipTable.xml 의 type)
public enum eTipType
{
	None = 0,
	Mission,		// 미션 실패 원인에 따른 팁
	Facebook,
	Google,
	GameCenter,
}
