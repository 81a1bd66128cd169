/*
 * Loads a table of team skills from XML into sets keyed by step, then tracks each skill's current
 * level and answers lookups by a combined key. A single lazily created instance loads the table on
 * first access. SetSkillList resets every level before applying team data, and SetLevel notifies a
 * skill's UpdateDelegate. Lookups split a key into a set step and a one-based position within that
 * set's list.
 */
using UnityEngine;
using Shared;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System;

public class SkillManager
{
	#region Init
	private static SkillManager m_Instance = null;
	/// <summary>
	/// The first call builds the instance and loads the table, so every later caller shares the
	/// same filled dictionary.
	/// </summary>
	public static SkillManager GetInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new SkillManager();
			m_Instance.LoadTable();
		}
		return m_Instance;
	}
	#endregion

	/// <summary>
	/// Keyed by each set's index attribute; a repeated index makes Dictionary.Add throw during
	/// LoadTable.
	/// </summary>
	private Dictionary<int, SkillSet> m_SkillSet = new Dictionary<int, SkillSet>();

	public void LoadTable()
	{
		XmlDocument _Xml = RyXmlTools.loadXml(Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "TeamSkillTable"));

		// With no XML or no SkillList root the dictionary stays empty, and later key lookups throw
		// KeyNotFoundException.
		if (_Xml == null)
		{
			return;
		}

		XmlNode _ListNode = _Xml["SkillList"];
		if (_ListNode == null)
		{
			return;
		}

		int _Size = _ListNode.ChildNodes.Count;

		for (int i = 0; i < _Size; i++)
		{
			XmlNode _NodeSet = _ListNode.ChildNodes[i];
			if (_NodeSet == null)
			{
				continue;
			}

			SkillSet _Set = new SkillSet();
			// A missing attribute or a non-numeric value throws here and stops loading the
			// remaining sets.
			_Set.Step = int.Parse(_NodeSet.Attributes["index"].Value);
			_Set.OpenCount = int.Parse(_NodeSet.Attributes["opencount"].Value);
			_Set.SkillList = new List<Skill>();

			int _NodeSetChildCount = _NodeSet.ChildNodes.Count;
			for (int j = 0; j < _NodeSetChildCount; j++)
			{
				XmlNode _NodeSkill = _NodeSet.ChildNodes[j];
				if (_NodeSkill == null)
				{
					continue;
				}

				// Skills are appended in node order, and that list position is what the last two
				// digits of a key select.
				Skill _Sk = new Skill();

				XmlNode _Node = _NodeSkill["Common"];
				if (_Node != null)
				{
					_Sk.Key = int.Parse(_Node.Attributes["key"].Value);							// 10101
					_Sk.ID = _Node.Attributes["id"].Value;                                      // TSF10101    
					_Sk.Type = (CGameDefine.eTeamGroupType)int.Parse(_Node.Attributes["type"].Value);                             // eTeamGroupType
					_Sk.MaxLevel = int.Parse(_Node.Attributes["maxlevel"].Value);                                  // 5
					_Sk.Gold = int.Parse(_Node.Attributes["gold"].Value);                                      // 100
					_Sk.Cash = int.Parse(_Node.Attributes["cash"].Value);                                      // 100
					_Sk.LevelMoney = int.Parse(_Node.Attributes["levelmoney"].Value);                             // 100
				}

				_Node = _NodeSkill["Client"];
				if (_Node != null)
				{
					_Sk.Icon = _Node.Attributes["icon"].Value;
					_Sk.NameTid = int.Parse(_Node.Attributes["nametid"].Value);
					_Sk.DescTid = int.Parse(_Node.Attributes["desctid"].Value);
					XmlAttribute _NodeAttr = _Node.Attributes["levelvalue"];
					if (_NodeAttr != null)
					{
						// Invariant culture makes the decimal point parse the same way under any
						// device locale.
						_Sk.LevelValue = float.Parse(_NodeAttr.Value, System.Globalization.CultureInfo.InvariantCulture);
					}
					_NodeAttr = _Node.Attributes["iconInGame"];
					if (_NodeAttr != null)
					{
						_Sk.IconInGame = _NodeAttr.Value;
					}
					_NodeAttr = _Node.Attributes["fxInGame"];
					if (_NodeAttr != null)
					{
						_Sk.FxInGame = _NodeAttr.Value;
					}
					_NodeAttr = _Node.Attributes["time"];
					if (_NodeAttr != null)
					{
						_Sk.KeepTime = float.Parse(_NodeAttr.Value, System.Globalization.CultureInfo.InvariantCulture);
					}

					// -1 marks a skill with no level yet; PlayLog skips skills at -1.
					_Sk.CurrentLevel = -1;
				}

				_Set.SkillList.Add(_Sk);
			}

			m_SkillSet.Add(_Set.Step, _Set);
		}
	}

	/// <summary>
	/// 리셋
	/// </summary>
	private void _ResetLevel()
	{
		// Each set's enumerator is advanced once per counted entry, so every set is visited
		// exactly once.
		var _Iter = m_SkillSet.GetEnumerator();
		int _Count = m_SkillSet.Count;
		for (int i = 0; i < _Count; i++)
		{
			_Iter.MoveNext();
			List<Skill> _Skill = _Iter.Current.Value.SkillList;
			int _SkillCount = _Skill.Count;
			for (int j = 0; j < _SkillCount; j++)
			{
				_Skill[j].CurrentLevel = -1;
			}
		}
	}

	public void SetSkillList(List<CTeamData> _List)
	{
		// Resetting first means skills absent from the incoming list fall back to -1 instead of
		// keeping stale levels.
		_ResetLevel();

		int _Count = _List.Count;
		for (int i = 0; i < _Count; i++)
		{
			SetLevel(_List[i].Key, _List[i].Level);
		}
	}

	public Dictionary<int, SkillSet> GetSkillSet()
	{
		return m_SkillSet;
	}

	public int GetSizeSkillSet()
	{
		return m_SkillSet.Count;
	}

	public void SetLevel(int _Key, int _Level)
	{
		// For example, key 10203 gives part 102 and index 3 - 1 = 2, the third skill of set 102; a
		// key ending in 00 gives index -1 and throws.
		int _Part = _Key / 100;
		int _Index = _Key % 100 - 1;
		m_SkillSet[_Part].SkillList[_Index].CurrentLevel = _Level;

		// Listeners are told only after the new level is stored, so they read the updated value.
		if (m_SkillSet[_Part].SkillList[_Index].UpdateDelegate != null)
			m_SkillSet[_Part].SkillList[_Index].UpdateDelegate(true);
	}

	public Skill GetSkill(int _Key)
	{
		int _Part = _Key / 100;
		int _Index = _Key % 100 - 1;
		return m_SkillSet[_Part].SkillList[_Index];
	}

	public Skill GetValidSkill(int _Key)
	{
		int _Part = _Key / 100;
		int _Index = _Key % 100 - 1;
		Skill _Sk = m_SkillSet[_Part].SkillList[_Index];
		// A skill whose GetValue is zero is reported as null.
		return _Sk.GetValue() != 0f ? _Sk : null;
	}

	public SkillSet GetSet(int _Index)
	{
		return m_SkillSet[_Index];
	}

	public float GetValue(int _Key)
	{
		Skill _Sk = GetSkill(_Key);
		return _Sk.GetValue();
	}

	public void PlayLog(Dictionary<string, object> _LogData, StringBuilder _SB1, StringBuilder _SB2)
	{
		var _Iter = m_SkillSet.GetEnumerator();
		int _SkillSetCount = m_SkillSet.Count;
		for (int i = 0; i < _SkillSetCount; i++)
		{
			_Iter.MoveNext();
			SkillSet _Set = _Iter.Current.Value;
			// Both builders are cleared and reused for each set, and each set adds one entry keyed
			// by its step, so _LogData must not already hold those keys.
			_SB1.Remove(0, _SB1.Length);
			_SB1.AppendFormat("TeamUpgrade{0}", _Set.Step);
			_SB2.Remove(0, _SB2.Length);
			int _SkillCount = _Set.SkillList.Count;
			for (int j = 0; j < _SkillCount; j++)
			{
				Skill _Sk = _Set.SkillList[j];
				if (_Sk.CurrentLevel == -1)
				{
					continue;
				}
				// Position and level are joined with no separator, so position 0 at level 3
				// appends "[03], ".
				_SB2.AppendFormat("[{0}{1}], ", j, _Set.SkillList[j].CurrentLevel);
			}
			_LogData.Add(_SB1.ToString(), _SB2.ToString());
		}
	}


	/// <summary>
	/// 로그인시 저장된 시간으로 스킬에 강화가 생겨났는지를 체크. 
	/// 하단 메뉴의 알림 상에 사용.
	/// </summary>
	/// <returns><c>true</c>, if enchant skill was ised, <c>false</c> otherwise.</returns>
	public bool IsEnchantSkill()
	{
		CUserData _Ud = NetManager.Instance.UserData;
		if (_Ud == null)
		{
			return false;
		}

		// A missing stored time stays at MinValue; if both are missing, open is not later than
		// last and the method returns false.
		DateTime _Last = DateTime.MinValue;
		DateTime _Open = DateTime.MinValue;
		string _LastString = PlayerPrefs.GetString(Asset_Common.LastEnchantTime);

		if (!string.IsNullOrEmpty(_LastString))
		{
			_Last = DateTime.Parse(_LastString);
		}

		string _OpenString = PlayerPrefs.GetString(Asset_Common.OpenEnchantTime);
		if (!string.IsNullOrEmpty(_OpenString))
		{
			_Open = DateTime.Parse(_OpenString);
		}

		if (_Open <= _Last)
		{
			return false;
		}

		//최근팀강화시간보다 오픈팀강화시간이 이후면,
		int _Sum = 0;
		List<CStageData> _StageList = _Ud.StageList;
		for (int i = 0; i < _StageList.Count; i++)
		{
			_Sum += _StageList[i].AchieveStar;
		}

		// Returns true as soon as any set's OpenCount is at or below the total stars earned across
		// all stages.
		var _Iter = m_SkillSet.GetEnumerator();
		for (int i = 0; i < m_SkillSet.Count; i++)
		{
			_Iter.MoveNext();
			int _Open2 = _Iter.Current.Value.OpenCount;
			if (_Open2 <= _Sum)
			{
				return true;
			}
		}
		return false;
	}
}
