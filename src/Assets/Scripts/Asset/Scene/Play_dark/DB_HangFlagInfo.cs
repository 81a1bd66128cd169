/// <summary>
/// 깃발 매달기 공통 정보
/// </summary>
[System.Serializable]
public class DB_HangFlagInfo
{
	// 깃대 꼭대기 공의 높이
	public float m_oxBallSizeY;
	// 퍼펙트 구역 높이
	public float m_perfectZoneSizeY;

	public HangFlagSectorInfo m_flagSectorInfo = new HangFlagSectorInfo();
	// 구역(HangFlagSectorInfo.FlagSector)별 깃발
	public HangFlagObject[] m_hangFlagObjects = new HangFlagObject[0];

	// 구역 사운드 지연 시간 (스토리 / 랭킹 모드)
	public float m_timeDelayFlagSectorSound;
	public float m_timeDelayFlagSectorSoundForRankMode;

	// 깃발을 매달 때 기본 사운드
	public string m_DefaultSoundName;
}
