using System.Collections.Generic;

/// <summary>
/// 게임 정보 : 열린 보너스 스테이지
/// </summary>
[System.Serializable]
public class PlayerDataBase_Stage
{
	// 접속 후 처음 스테이지 맵을 여는가
	[System.NonSerialized]
	public bool m_bIsFstConnect = true;

	private List<short> m_openBonusStageList = new List<short>();

	public bool Exist_OpenBonusStage(short stageDBKey)
	{
		return m_openBonusStageList.Contains(stageDBKey);
	}

	public void Add_OpenBonusStage(short stageDBKey)
	{
		m_openBonusStageList.Add(stageDBKey);
	}

	// 다시 하기
	public void Reload()
	{
		m_openBonusStageList.Clear();
		m_bIsFstConnect = true;
	}
}
