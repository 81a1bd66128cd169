/*
 * Keeps the lobby's quest list as a dictionary keyed by quest id, and a table of challenge quests
 * loaded from XML when the singleton is first created. UpdateQuest rebuilds the list from the
 * user's quest data and the quest asset table, or refreshes a single quest. Game events pass
 * trigger values to ValueCollect, which sends an update request to the server for each matching
 * quest whose type fits the current game mode. A reward request stamps the quest with a UTC time,
 * which blocks further requests for it until RequestTimeCheck, InitRequestTime or UpdateQuest
 * resets the stamp.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;
using Shared;

/// <summary>
/// Runtime state of one quest: current progress, the target for its current step, and the time of a
/// pending reward request, which is DateTime.MinValue when none is pending.
/// </summary>
public class QuestInfo
{
	public int						m_value;
	public int						m_maxValue;
	public CGameDefine.eQuestType	m_type;
	public CGameDefine.eQuestTriggerType	m_triggerType;
	public CGameDefine.eQuestState	m_state;
	public DateTime					m_requestRewardTime;
}

/// <summary>
/// One row of the challenge quest table; receive_reward is set to false whenever a row is loaded.
/// </summary>
public class Challenge_Quest
{
	public int id;
	public int name_id;
	public string reward_id;
	public int reward_value;
	public int complete_count;
	public bool receive_reward;
}
public class QuestManager
{
	public Dictionary<int, QuestInfo>			m_dicQuest = new Dictionary<int, QuestInfo>();

	static QuestManager							m_Instance = null;

	/// <summary>
	/// Challenge quests grouped by the id attribute of their parent XML node.
	/// </summary>
	private Dictionary<int, List<Challenge_Quest>> m_ChallengeQuest = new Dictionary<int, List<Challenge_Quest>>();

	public QuestManager()
	{
	}

	/// <summary>
	/// The challenge table is loaded only here, on first access; an instance made with new
	/// QuestManager() has an empty challenge table.
	/// </summary>
	public static QuestManager GetInstance()
	{
		if(m_Instance == null)
		{
			m_Instance = new QuestManager();
			m_Instance.Load_ChallengeQuestTable();

		}
		return m_Instance;
    }

	public void Clear()
	{
		if(m_dicQuest != null)
			m_dicQuest.Clear();
	}

	/// <summary>
	/// Returns null when the id has no entry.
	/// </summary>
	public QuestInfo GetInfo(int questId)
	{
		QuestInfo info = null;
		this.m_dicQuest.TryGetValue(questId, out info);
		return info;
	}

	/// <summary>
	/// Clears each reward stamp that is at least one second old, so RequestQuestReward accepts that
	/// quest again; for example, a stamp of 10:00:00.2 checked at 10:00:01.3 gives an end of
	/// 10:00:01.2, which is not later than now, so it is cleared. Does nothing while the lobby
	/// quest helper is absent.
	/// </summary>
	public void RequestTimeCheck()
	{
		UINewLobby_Quest_Helper helper = UILobbyManager.Instance.m_uiQuestHelper;
		if(helper == null) 
			return;

		QuestInfo info = null;
		DateTime st = DateTime.UtcNow;
		Dictionary<int, QuestInfo>.Enumerator em = m_dicQuest.GetEnumerator();
		// Only fields of the stored QuestInfo objects change, not the dictionary itself, so the
		// enumerator stays valid.
		for(int i = 0, icount = m_dicQuest.Count; i < icount; ++i)
		{
			em.MoveNext();
			info = em.Current.Value;

			if(info.m_requestRewardTime == DateTime.MinValue) continue;

			DateTime end = info.m_requestRewardTime.AddSeconds(1);
			if(end <= st)
			{
				info.m_requestRewardTime = DateTime.MinValue;
			}
		}
	}

	/// <summary>
	/// Clears every pending reward stamp, whatever its age.
	/// </summary>
	public void InitRequestTime()
	{
		QuestInfo info = null;
		Dictionary<int, QuestInfo>.Enumerator em = m_dicQuest.GetEnumerator();
		for(int i = 0, icount = m_dicQuest.Count; i < icount; ++i)
		{
			em.MoveNext();
			info = em.Current.Value;

			if(info.m_requestRewardTime == DateTime.MinValue) continue;
			info.m_requestRewardTime = DateTime.MinValue;
		}
	}

	/// <summary>
	/// Full rebuild: the list is cleared first, so a missing user, table or quest list leaves it
	/// empty.
	/// </summary>
	public void UpdateQuest()
	{
		if(this.m_dicQuest == null) return;

		this.m_dicQuest.Clear();

		AssetTable_Quest table = AssetTable.Instance.m_QuestTable;
		Shared.CUserData user = NetManager.Instance.UserData;

		if(user == null || table == null) return;

		List<Shared.CQuestData> temp = user.QuestList;
		if(temp == null || temp.Count <= 0) return;

		Shared.CQuestData saveData = null;
		Asset_QuestData tableData = null;
		QuestInfo pushData = null;
		for(int i = 0, icount = temp.Count; i < icount; ++i)
		{
			saveData = temp[i];
			if(temp[i] == null) continue;
			
			tableData = table.GetData(saveData.QuestID);
			if(tableData == null) continue;

			// Step indexes m_valueList, so for example a list of 3 targets with Step 3 skips the
			// quest.
			if(tableData.m_valueList == null || tableData.m_valueList.Count <= saveData.Step) continue;

			pushData = new QuestInfo();
			pushData.m_value = saveData.Value;
			pushData.m_maxValue = tableData.m_valueList[saveData.Step];
			pushData.m_type = tableData.m_type;
			pushData.m_triggerType = tableData.m_triggerType;

			// The state string must match an enum member name; otherwise Enum.Parse throws
			// ArgumentException.
			pushData.m_state = (CGameDefine.eQuestState) Enum.Parse(typeof(CGameDefine.eQuestState), saveData.State);
			pushData.m_requestRewardTime = DateTime.MinValue;
			
			// If QuestID repeats in the user data, the first entry wins.
			if(!this.m_dicQuest.ContainsKey(saveData.QuestID))
			{
				this.m_dicQuest.Add(saveData.QuestID, pushData);
			}
		}
	}

	/// <summary>
	/// Updates one quest in place, or adds it if it is missing; the reward stamp is reset in both
	/// cases. A quest that is not in the asset table is ignored.
	/// </summary>
	public void UpdateQuest(Shared.CQuestData questData)
	{
		if(this.m_dicQuest == null) return;

		Asset_QuestData pData = AssetTable.Instance.m_QuestTable.GetData(questData.QuestID);
		if(pData == null) return;

		QuestInfo pInfo = null;
		if(this.m_dicQuest.TryGetValue(questData.QuestID, out pInfo))
		{
			pInfo.m_value = questData.Value;
			pInfo.m_maxValue = pData.m_valueList[questData.Step];
			pInfo.m_type = pData.m_type;
			pInfo.m_triggerType = pData.m_triggerType;

			pInfo.m_state = (CGameDefine.eQuestState) System.Enum.Parse(typeof(CGameDefine.eQuestState), questData.State);

			pInfo.m_requestRewardTime = DateTime.MinValue;
		}
		else
		{
			pInfo = new QuestInfo();
			pInfo.m_value = questData.Value;
			pInfo.m_maxValue = pData.m_valueList[questData.Step];
			pInfo.m_type = pData.m_type;
			pInfo.m_triggerType = pData.m_triggerType;
			
			pInfo.m_state = (CGameDefine.eQuestState) System.Enum.Parse(typeof(CGameDefine.eQuestState), questData.State);

			pInfo.m_requestRewardTime = DateTime.MinValue;
			
			this.m_dicQuest.Add(questData.QuestID, pInfo);
		}
	}

	/// <summary>
	/// For each quest whose trigger type is a key in dic and whose state is QuestIssue, sends that
	/// key's value to the server if it is positive and the quest type fits the mode. Story quests
	/// count only in story mode, and Ranking quests only in daily or weekly ranking. m_value is not
	/// changed here.
	/// </summary>
	public void ValueCollect(Dictionary<CGameDefine.eQuestTriggerType, int> dic)
	{
		if(this.m_dicQuest == null || this.m_dicQuest.Count <= 0 ) return;
		if(dic == null || dic.Count <= 0) return;

		// 지금 적용되는 퀘스트는 스토리와 랭킹전에만 있다.
		bool bStory = GameState.IsGameMode_Story();
		bool bRank = GameState.IsGameMode_DailyRanking() || GameState.IsGameMode_WeekRanking();


		Dictionary<int, QuestInfo>.Enumerator em = this.m_dicQuest.GetEnumerator();
		for(int i = 0, icount = this.m_dicQuest.Count; i < icount; ++i)
		{
			em.MoveNext();
			QuestInfo v = em.Current.Value;

			int getValue = 0;
			if(dic.TryGetValue(v.m_triggerType, out getValue))
			{
				if(v.m_state != CGameDefine.eQuestState.QuestIssue) continue;


				if( (v.m_type == CGameDefine.eQuestType.QuestEvent_Story && bStory) 
					|| (v.m_type == CGameDefine.eQuestType.QuestEvent_Ranking && bRank) )
				{
					if(getValue > 0)
					{
						NetManager.Instance.C2P_RequestQuestUpdate(em.Current.Key, getValue);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same matching as the dictionary overload, but without the QuestIssue state check, so a quest
	/// in any state gets the request if its trigger and type match.
	/// </summary>
	public void ValueCollect(CGameDefine.eQuestTriggerType triggerType, int value)
	{
		if(this.m_dicQuest == null || this.m_dicQuest.Count <= 0 ) return;

		// 지금 적용되는 퀘스트는 스토리와 랭킹전에만 있다.
		bool bStory = GameState.IsGameMode_Story();
		bool bRank = GameState.IsGameMode_DailyRanking() || GameState.IsGameMode_WeekRanking();


		Dictionary<int, QuestInfo>.Enumerator em = this.m_dicQuest.GetEnumerator();
		for(int i = 0, icount = this.m_dicQuest.Count; i < icount; ++i)
		{
			em.MoveNext();
			QuestInfo v = em.Current.Value;

			if(v.m_triggerType != triggerType)  continue;

			if( (v.m_type == CGameDefine.eQuestType.QuestEvent_Story && bStory) 
				|| (v.m_type == CGameDefine.eQuestType.QuestEvent_Ranking && bRank) )
			{
				if(value > 0)
				{
					NetManager.Instance.C2P_RequestQuestUpdate(em.Current.Key, value);
				}
			}
		}
	}
	
	/// <summary>
	/// Sends a reward request only when the quest is in QuestReward state, has no pending request,
	/// and its progress has reached its target. For example, value 5 with max 5 sends; value 4
	/// returns silently.
	/// </summary>
	public void RequestQuestReward(int questTId)
	{
		if(this.m_dicQuest == null || this.m_dicQuest.Count <= 0)  return;

		UINewLobby_Quest_Helper helper = UILobbyManager.Instance.m_uiQuestHelper;
		if(helper == null) return;

		QuestInfo info = null;
		if(m_dicQuest.TryGetValue(questTId, out info))
		{
			if(info.m_state != CGameDefine.eQuestState.QuestReward) return;
			if(info.m_requestRewardTime != DateTime.MinValue) return;
			if(info.m_value >= info.m_maxValue)
			{
				NetManager.Instance.C2P_RequestQuestReward(questTId);

				// Stamped after sending, so repeated clicks are ignored until the stamp is
				// cleared.
				info.m_requestRewardTime = DateTime.UtcNow;
			}
		}
	}

	/// <summary>
	/// True as soon as any quest is found in QuestReward state.
	/// </summary>
	public bool IsQuestStateReward()
	{
		if(this.m_dicQuest == null || this.m_dicQuest.Count <= 0)  return false;

		QuestInfo info = null;
		Dictionary<int, QuestInfo>.Enumerator em = m_dicQuest.GetEnumerator();
		for(int i = 0, icount = m_dicQuest.Count; i < icount; ++i)
		{
			em.MoveNext();
			info = em.Current.Value;

			if(info.m_state == CGameDefine.eQuestState.QuestReward) 
				return true;
		}
		return false;
	}

	/// <summary>
	/// True if any quest is issued or waiting for its reward.
	/// </summary>
	public bool IsHasQuest()
	{
		if(this.m_dicQuest == null || this.m_dicQuest.Count <= 0)  return false;

		QuestInfo info = null;
		Dictionary<int, QuestInfo>.Enumerator em = m_dicQuest.GetEnumerator();
		for(int i = 0, icount = m_dicQuest.Count; i < icount; ++i)
		{
			em.MoveNext();
			info = em.Current.Value;

			if(info.m_state == CGameDefine.eQuestState.QuestIssue) 
				return true;
			if(info.m_state == CGameDefine.eQuestState.QuestReward) 
				return true;
		}
		return false;
	}

	/// <summary>
	/// Each child of QuestList becomes a group keyed by its id attribute, and that child's own
	/// children become its quests. A missing document or root leaves the table empty. A missing
	/// attribute or a non-numeric value throws, and a repeated group id makes Dictionary.Add throw.
	/// </summary>
	private void Load_ChallengeQuestTable()
	{
		XmlDocument	xmlDoc = RyXmlTools.loadXml(Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "ChallengeQuestTable"));

		if(xmlDoc == null)
			return;
		
		XmlNode table = xmlDoc["QuestList"];
		if(table == null)
			return;
		
		for(int i = 0; i < table.ChildNodes.Count; ++i)
		{
			XmlNode node = table.ChildNodes[i];
			int QuestTypeID = int.Parse(node.Attributes["id"].Value);

			List<Challenge_Quest> lst_Quest = new List<Challenge_Quest>();

			for( int j = 0; j < node.ChildNodes.Count; ++ j)
			{
				XmlNode questData = node.ChildNodes[j];
				Challenge_Quest cQuest = new Challenge_Quest();
				cQuest.id = int.Parse(questData.Attributes["id"].Value);
				cQuest.name_id = int.Parse(questData.Attributes["name_id"].Value);
				cQuest.reward_id = questData.Attributes["reward_id"].Value;
				cQuest.reward_value = int.Parse(questData.Attributes["reward_value"].Value);
				cQuest.complete_count = int.Parse(questData.Attributes["complete_count"].Value);
				cQuest.receive_reward = false;
				lst_Quest.Add(cQuest);
			}
			m_ChallengeQuest.Add(QuestTypeID, lst_Quest);
		}
	}

	/// <summary>
	/// Returns null when the type or the quest id is not found; if ids repeat, the first match is
	/// returned.
	/// </summary>
	public Challenge_Quest GetChallengeQuest(int _TypeID, int _QuestID)
	{
		if(!m_ChallengeQuest.ContainsKey(_TypeID))
		{
			return null;
		}
		
		if(!m_ChallengeQuest[_TypeID].Exists(e=>e.id ==_QuestID))
		{
			return null;
		}
		
		return m_ChallengeQuest[_TypeID].Find(e=>e.id ==_QuestID);
	}
}
