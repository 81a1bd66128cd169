// 문자열 테이블 ID
public enum GAME_STRING
{
	STR_SETTING_POP_CHANGE = 1013,	// 변경
	STR_EQUIP_EQUIPTEXT = 1014,		// 장착
}
