using System.Collections.Generic;
using UnityEngine;

using PlayInfo;

/// <summary>
/// 필드 스테이지 정보 (선택한 스테이지와 이번 플레이의 기록)
/// </summary>
[System.Serializable]
public class PlayerDataBase_FieldStage
{
	public FieldStage			m_fieldStage		= new FieldStage();
	public FieldStarScore		m_fieldStarScore	= new FieldStarScore();
	public FieldFriends			m_fieldFriends		= new FieldFriends();
	public FieldZombieFriend	m_fieldZombieFriend	= new FieldZombieFriend();

	// 필드의 스폰 지점 (스폰 트리거가 등록)
	[System.NonSerialized]
	public List<Transform>		m_fieldSpawnPoints	= new List<Transform>();

	private int		m_runDistance;
	private int		m_stageBestScore;
	private int		m_stageBestDistance;
	private int		m_starAchieved;
	private int		m_tryCount;
	private bool	m_isUsedStage;
	private bool	m_isTouchDown;

	/// <summary>
	/// 이번 플레이에서 달린 거리
	/// </summary>
	public int RunDistance
	{
		get { return m_runDistance; }
		set { m_runDistance = value; }
	}

	public int StageBestScore
	{
		get { return m_stageBestScore; }
		set { m_stageBestScore = value; }
	}

	public int StageBestDistance
	{
		get { return m_stageBestDistance; }
		set { m_stageBestDistance = value; }
	}

	/// <summary>
	/// 얻은 별 수 (0 ~ 3)
	/// </summary>
	public int StarAchieved
	{
		get { return m_starAchieved; }
		set { m_starAchieved = value; }
	}

	/// <summary>
	/// 같은 스테이지를 연달아 플레이한 횟수
	/// </summary>
	public int TryCount
	{
		get { return m_tryCount; }
	}

	/// <summary>
	/// 플레이한 적이 있는 스테이지
	/// </summary>
	public bool IsUsedStage
	{
		get { return m_isUsedStage; }
		set { m_isUsedStage = value; }
	}

	/// <summary>
	/// 스테이지 끝에 도착
	/// </summary>
	public bool IsTouchDown
	{
		get { return m_isTouchDown; }
		set { m_isTouchDown = value; }
	}

	// 스테이지 선택
	public void SetFieldStageInfo(int stageDBKey)
	{
		if (m_fieldStage.DpStageDBKey != stageDBKey)
		{
			m_tryCount = 0;
		}

		m_fieldStage.DpStageDBKey = stageDBKey;
		m_fieldStage.m_currStageMapData = null;
		m_fieldStage.m_currStageData = null;

		StageTable stageTable = AssetTable.Instance.m_StageTable;

		if (stageTable.m_stageMapXml != null)
		{
			m_fieldStage.m_currStageMapData = stageTable.m_stageMapXml.GetStageMapData((short)stageDBKey);
		}

		StageMapData stageMapData = m_fieldStage.m_currStageMapData;

		if (stageMapData != null && stageTable.m_stageXml != null)
		{
			m_fieldStage.m_currStageData = stageTable.m_stageXml.GetStageData(stageMapData.m_stageTID);
		}

		m_fieldStarScore.SetStarScore((stageMapData != null) ? stageMapData.m_starScoreList : null);
	}

	// 스테이지 기록 초기화
	public void Init()
	{
		m_isUsedStage = false;
		m_stageBestScore = 0;
		m_stageBestDistance = 0;
		m_starAchieved = 0;
		m_tryCount = 0;
	}

	// 다시 하기
	public void Reload()
	{
		m_fieldStage.Clear();
		m_fieldStarScore.SetStarScore(null);
		m_fieldFriends.Clear();

		Init();
		ClearPlay();
	}

	// 다시 시작 상태로 되돌리기
	public void Reset_StartPlay()
	{
		++m_tryCount;

		ClearPlay();
	}

	// 플레이 끝
	public void Reset_EndPlay()
	{
		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;

		bool isClear = (fieldMissionDB != null && fieldMissionDB.RealMissionCount > 0 && fieldMissionDB.GetTotalMissionComplete());

		m_fieldStage.m_dpMissionState = (byte)(isClear ? Shared.CGameDefine.MissionState.Mission_Clear : Shared.CGameDefine.MissionState.Mission_Fail);

		m_fieldSpawnPoints.Clear();
	}

	public void _Destroy()
	{
		m_fieldSpawnPoints.Clear();
		m_fieldFriends.Clear();
	}

	public int GetCurrentStageDBKey()
	{
		return m_fieldStage.DpStageDBKey;
	}

	public string GetCurrentStageName()
	{
		StageData stageData = m_fieldStage.m_currStageData;

		return (stageData != null) ? stageData.m_stageName : string.Empty;
	}

	// 스테이지 씬 이름
	public string GetCurrentStagePrefabName()
	{
		StageData stageData = m_fieldStage.m_currStageData;

		return (stageData != null) ? stageData.m_stageFileName : string.Empty;
	}

	private void ClearPlay()
	{
		m_runDistance = 0;
		m_isTouchDown = false;

		m_fieldStage.m_dpMissionState = (byte)Shared.CGameDefine.MissionState.Mission_None;
		m_fieldStarScore.m_currStarSection = Asset_Common.StarSection.eNone;
		m_fieldSpawnPoints.Clear();
		m_fieldZombieFriend.Reset();
	}
}
