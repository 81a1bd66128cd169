/*
 * Defines a team skill's table values and its current level, plus a SkillSet that groups skills
 * under a step. The SkillSet's OpenCount is the star total that SkillGroup compares against.
 */
using UnityEngine;
using Shared;
using System.Collections.Generic;

public class Skill
{
	public int Key;											// 10101

	public string ID;										// TSF10101
	public CGameDefine.eTeamGroupType Type;					// eTeamGroupType
	public int MaxLevel;									// 5
	public int Gold;										// 100
	public int Cash;										// 100
	public int LevelMoney;									// 100

	public string Icon;										// 이미지
	public string IconInGame;								// 인게임 워닝버튼의 이미지

	/// <summary>
	/// 인게임 워닝메시지, 팀스킬프로세서 ShowMirakleCard
	/// </summary>
	public string FxInGame;									// 프리팹
	public float KeepTime;									// 지속시간

	public int NameTid;										// 100018
	public int DescTid;										// 100029
	public float LevelValue;								// 60
	/// <summary>
	/// MasterSkillSlot treats -1 as locked and 0 as not yet bought.
	/// </summary>
	public int CurrentLevel;

	public System.Action<bool> UpdateDelegate;

	// 스킬 키
	public static class IDS
	{
		public const int ALWAYS_FEVER = 803;	// 기어 달리기 중 점수
	}

	#region Methods

	/// <summary>
	/// Scales the per-level value by the current level and clamps it at zero. For example, level 3
	/// with LevelValue 60 gives 180, and level -1 gives -60, which is clamped to 0.
	/// </summary>
	public float GetValue()
	{
		return Mathf.Max(CurrentLevel * LevelValue, 0f);
	}


	#endregion
}

public class SkillSet
{
	public int Step;
	/// <summary>
	/// SkillGroup hides the group's child UI while the player's total achieved stars are below this
	/// count.
	/// </summary>
	public int OpenCount;
	public List<Skill> SkillList;
}
