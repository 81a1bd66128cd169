using System.Collections.Generic;
using UnityEngine;

using Shared;

/// <summary>
/// 필드 미션 정보 (선택한 스테이지의 미션과 이번 플레이의 달성 상태)
/// </summary>
[System.Serializable]
public class PlayerDataBase_FieldMission
{
	private List<FieldMission> m_missionList = new List<FieldMission>();

	private CGameDefine.MissionFailCause m_causeMissionFail = CGameDefine.MissionFailCause.eNone;

	public List<FieldMission> MissionList
	{
		get { return m_missionList; }
	}

	/// <summary>
	/// 스테이지에 설정된 미션 수
	/// </summary>
	public int RealMissionCount
	{
		get { return m_missionList.Count; }
	}

	/// <summary>
	/// 미션 실패 원인 (사망 / 나가기)
	/// </summary>
	public CGameDefine.MissionFailCause CauseMissionFail
	{
		get { return m_causeMissionFail; }
		set { m_causeMissionFail = value; }
	}

	public bool IsTotalMissionComplete
	{
		get { return GetTotalMissionComplete(); }
	}

	public void _Awake()
	{
		m_missionList.Clear();
	}

	public void _Destroy()
	{
		m_missionList.Clear();
	}

	// 스테이지 미션 설정 (미션 TID 목록)
	public void SetupMissions(List<int> missionTIDs)
	{
		m_missionList.Clear();

		Asset_Mission missionTable = AssetTable.Instance.m_missionTable;

		for (int i = 0, max = missionTIDs.Count; i < max; ++i)
		{
			Mission mission = new Mission();
			if (missionTable.GetMission(missionTIDs[i], ref mission) == false)
			{
				continue;
			}

			m_missionList.Add(new FieldMission(mission));
		}
	}

	// 다시 시작 상태로 되돌리기
	public void Reset_StartPlay()
	{
		for (int i = 0, max = m_missionList.Count; i < max; ++i)
		{
			m_missionList[i].Reset();
		}

		m_causeMissionFail = CGameDefine.MissionFailCause.eShort;
	}

	/// <summary>
	/// 미션 평가 : value 는 아이템 PID, isSetCount 이면 달성 수(점수, 콤보)
	/// </summary>
	public void CheckMission(Asset_Common.MissionType type, int value = Asset_Common.InvalidID, bool isSetCount = false)
	{
		for (int i = 0, max = m_missionList.Count; i < max; ++i)
		{
			FieldMission fieldMission = m_missionList[i];

			if (fieldMission.m_mission.m_type != type)
			{
				continue;
			}

			if (fieldMission.m_missionComplete)
			{
				continue;
			}

			if (isSetCount)
			{
				if (value <= fieldMission.m_resultCount)
				{
					continue;
				}

				fieldMission.m_resultCount = value;
			}
			else
			{
				if (value != Asset_Common.InvalidID && fieldMission.IsMissionItem(value) == false)
				{
					continue;
				}

				++fieldMission.m_resultCount;
			}

			fieldMission.m_missionComplete = (fieldMission.m_resultCount >= fieldMission.m_mission.m_count);

			NotifyMission(i, fieldMission.m_missionComplete);
		}
	}

	public bool GetTotalMissionComplete()
	{
		for (int i = 0, max = m_missionList.Count; i < max; ++i)
		{
			if (m_missionList[i].m_missionComplete == false)
			{
				return false;
			}
		}

		return true;
	}

	public FieldMission GetFieldMission(Asset_Common.MissionType type)
	{
		for (int i = 0, max = m_missionList.Count; i < max; ++i)
		{
			if (m_missionList[i].m_mission.m_type == type)
			{
				return m_missionList[i];
			}
		}

		return null;
	}

	// 미션 목표 수
	public int GetGoalMissionCount(Asset_Common.MissionType type)
	{
		FieldMission fieldMission = GetFieldMission(type);

		return (fieldMission != null) ? fieldMission.m_mission.m_count : 0;
	}

	public Asset_Common.MissionType GetMissionType(int index)
	{
		return m_missionList[index].m_mission.m_type;
	}

	public string GetMissionMarkName(int index)
	{
		return m_missionList[index].m_mission.m_markName;
	}

	/// <summary>
	/// 미션 설명과 목표 수
	/// </summary>
	public void GetMissionText2(int index, bool isNumberFormat, UILabel labelCount, UILabel labelText = null)
	{
		Mission mission = m_missionList[index].m_mission;
		string count = GetCountText(mission.m_count, isNumberFormat);

		if (labelCount != null)
		{
			labelCount.text = count;
		}

		if (labelText != null)
		{
			string text = LocalizeManager.Instance.GetText(mission.m_textTID);
			labelText.text = (text != null && text.Contains("[num]")) ? Asset_Common.GetReplaceTextNum(text, count) : text;
		}
	}

	/// <summary>
	/// 진행 중 달성 수 "현재/목표" (달성하면 목표 수)
	/// </summary>
	public string GetMissionCheckCountText(int index, bool missionComplete, bool isNumberFormat)
	{
		FieldMission fieldMission = m_missionList[index];
		int goalCount = fieldMission.m_mission.m_count;
		int resultCount = (missionComplete) ? goalCount : Mathf.Min(fieldMission.m_resultCount, goalCount);

		return string.Format("{0}/{1}", GetCountText(resultCount, isNumberFormat), GetCountText(goalCount, isNumberFormat));
	}

	/// <summary>
	/// 결과 화면의 달성 수
	/// </summary>
	public string GetMissionResultCountText(int index)
	{
		return GetCountText(m_missionList[index].m_resultCount, true);
	}

	private string GetCountText(int count, bool isNumberFormat)
	{
		return (isNumberFormat) ? string.Format("{0:n0}", count) : count.ToString();
	}

	// 플레이 화면의 미션 알림 갱신
	private void NotifyMission(int index, bool missionComplete)
	{
		if (GameState.IsPlayScene() == false)
		{
			return;
		}

		UIPlay_Mission uiMission = UIPlayManager.Instance.m_uiMission;
		if (uiMission == null)
		{
			return;
		}

		uiMission.UpdateMissionNotifyText(this, index, missionComplete);
	}
}
