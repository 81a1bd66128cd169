// 로비 모드 (서버의 CGameDefine.eModeType 과 순서가 같다)
public enum eModeType
{
	GameMode = 0,
	SelectMode = GameMode,
	GameStage,
	GameWeekRanking,
	GameMissionRanking,
	UIDressShop,
	UIEnchant,
	DailyQuest,
	Roulette,
	Mail,
	UIMail = Mail,
	Max,
}
