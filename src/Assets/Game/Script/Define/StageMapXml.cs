/*
 * Loads the stage-map table from the patched "StageMapTable" text asset and indexes each entry by
 * its orderTID. LoadXML reads two sibling lists, StageMapList and RankStageList, through the same
 * GetElements parser. Both lists feed one shared dictionary. While parsing, the loader also
 * appends orderTIDs to the bonus, gateway and tutorial lists. It counts entries per game mode into
 * GetStageMapCount and GetRankStageCount. Nested EquipmentTip nodes are handed to
 * GetElementsEquipmentTip, which fills that entry's equipment tip. The lookup methods only read
 * what LoadXML built, so they return nothing useful before it runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

[System.Serializable]
public class StageMapXml
{
	[HideInInspector]
	public Dictionary<Int16, StageMapData> m_stageMapDic = new Dictionary<short, StageMapData>();
	/// <summary>
	/// Gets the orderTIDs of entries whose type is Gateway, in document order.
	/// </summary>
	public List<Int16> m_GateWayList = new List<short>();
	/// <summary>
	/// Gets the orderTIDs of entries whose type is Bonus, in document order.
	/// </summary>
	private List<Int16> m_bounsStageList = new List<short>();
	/// <summary>
	/// Gets the orderTIDs of entries whose hasTutorial is true, in document order.
	/// </summary>
	private List<Int16> m_tutorialStageList = new List<short>();


	public List<Int16> BonusStageList { get { return m_bounsStageList; } }
	public List<Int16>  TutorialStageList { get { return m_tutorialStageList;  } }

	/// <summary>
	/// Counts the entries whose useGameMode is 1. It is incremented while parsing and is not reset
	/// by LoadXML.
	/// </summary>
	public int GetStageMapCount { get; set; }               // 일반 스테이지맵 마지막
	/// <summary>
	/// Counts the entries whose useGameMode is 2, 3 or 4. Other mode values are not counted in
	/// either property.
	/// </summary>
	public int GetRankStageCount { get; set; }              // 랭크 스테이지맵 마지막

	//============================================================================================//
	//public Functions
	//============================================================================================//
	public void InitField()
	{

	}

	public bool IsExistStageMapData(Int16 tid)
	{
		if (m_stageMapDic.ContainsKey(tid) == false)
			return false;

		return true;
	}

	/// <summary>
	/// Returns null rather than throwing when the orderTID was not loaded.
	/// </summary>
	public StageMapData GetStageMapData(Int16 tid)
	{
		if (m_stageMapDic.ContainsKey(tid) == false)
			return null;

		return m_stageMapDic[tid];
	}

	/// <summary>
	/// Returns null for an unknown orderTID. Otherwise it returns whatever tip object the entry
	/// holds.
	/// </summary>
	public StageEquipmentTipData GetStageEquipmentTipData(Int16 tid)
	{
		if (m_stageMapDic.ContainsKey(tid) == false)
			return null;

		return m_stageMapDic[tid].m_equipmentTip;
	}

	public int GetStageMapDicCount()
	{
		return m_stageMapDic.Count;
	}

	/// <summary>
	/// Does a linear scan of the tutorial list, so the cost grows with the number of tutorial
	/// stages.
	/// </summary>
	public bool IsExistTutorialStageList(Int16 tid)
	{
		return m_tutorialStageList.Exists(e => e == tid);
	}

	/// <summary>
	/// Call it once per instance. A repeated orderTID makes the dictionary Add throw, and the lists
	/// and counters here are only appended to, never cleared.
	/// </summary>
	public void LoadXML()
	{
		var textAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "StageMapTable");
		if (textAsset)
		{
			var doc = RyXmlTools.loadXml(textAsset);
			if (doc != null)
			{
				// Normal and rank entries are parsed the same way; only their useGameMode decides
				// which counter they raise.
				GetElements(doc, "StageMapList");
				GetElements(doc, "RankStageList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (StageMap XML Table) : tables/StageMapTable", null);
		}
	}

	/// <summary>
	/// 메인 스테이지맵 테이블을 읽는다.
	/// </summary>
	/// <param name="doc">Document.</param>
	private void GetElements(XmlDocument doc, string tagName)
	{
		//-------------------------------------------------------------
		//StageList
		XmlNodeList nodes = doc.GetElementsByTagName(tagName);

		// Parses only when exactly one element carries the tag. A missing or duplicated list
		// element is skipped silently.
		if (nodes != null && nodes.Count == 1)
		{
			XmlAttribute attr;
			XmlNodeList mainChildnodes = nodes[0].ChildNodes;
			if (mainChildnodes != null)
			{
				int mainChildCnt = mainChildnodes.Count;
				for (int i = 0; i < mainChildCnt; i++)
				{
					//StageList Child
					XmlNode childnode = mainChildnodes[i];
					// Every direct child of the list element becomes one entry, whatever its
					// element name.
					StageMapData stageMapData = new StageMapData();
					attr = childnode.Attributes["orderTID"];
					if (null != attr)
						stageMapData.m_orderTID = Int16.Parse(attr.Value);
					attr = childnode.Attributes["logTID"];
					if (null != attr)
						stageMapData.m_logTID = Int16.Parse(attr.Value);
					attr = childnode.Attributes["stageTID"];
					if (null != attr)
						stageMapData.m_stageTID = attr.Value;

					attr = childnode.Attributes["type"];
					if (null != attr)
					{
						// The type match ignores case, so "bonus" and "BONUS" both count. When the
						// attribute is absent, the entry keeps StageMapData's default type and
						// joins no list.
						if (string.Compare("Bonus", attr.Value, true) == 0)
						{
							stageMapData.m_stageType = Asset_Common.StageType.Stage_Bonus;
							m_bounsStageList.Add(stageMapData.m_orderTID);
						}
						else if (string.Compare("Gateway", attr.Value, true) == 0)
						{
							stageMapData.m_stageType = Asset_Common.StageType.Stage_Gateway;
							m_GateWayList.Add(stageMapData.m_orderTID);
						}
						else
						{
							// Any other type value, including an empty one, becomes a normal
							// stage.
							stageMapData.m_stageType = Asset_Common.StageType.Stage_Normal;
						}
					}

					attr = childnode.Attributes["needFriendCount"];
					if (null != attr)
						stageMapData.m_needFriendCount = Int16.Parse(attr.Value);

					attr = childnode.Attributes["needStarCount"];
					if (null != attr)
						stageMapData.m_needStar_TotalCount = Int16.Parse(attr.Value);

					attr = childnode.Attributes["mission"];
					if (null != attr)
					{
						var threeMissionIds = attr.Value;
						// Here the "none" check is case-sensitive, so "None" reaches Int32.Parse
						// and throws.
						if (!string.IsNullOrEmpty(threeMissionIds) && string.Compare(threeMissionIds, "none") != 0)
						{
							string[] splitMissions = Regex.Split(threeMissionIds, ",");
							int size = splitMissions.Length;
							if (size > 0)
							{
								stageMapData.m_missionList = new List<Int32>();
								for (int j = 0; j < size; j++)
								{
									// Trimming lets the table write "101, 102, 103" with spaces
									// after the commas.
									splitMissions[j] = splitMissions[j].Trim();
									stageMapData.m_missionList.Add(Int32.Parse(splitMissions[j]));
								}
							}
						}
					}

					attr = childnode.Attributes["missionTime"];
					if (null != attr)
						stageMapData.m_missionTime = Int32.Parse(attr.Value);

					attr = childnode.Attributes["starScore"];
					if (null != attr)
					{
						var starsScore = attr.Value;
						if (!string.IsNullOrEmpty(starsScore) && string.Compare(starsScore, "none") != 0)
						{
							string[] splitStarsScore = Regex.Split(starsScore, ",");
							int size = splitStarsScore.Length;
							if (size > 0)
							{
								stageMapData.m_starScoreList = new List<Int32>();
								for (int j = 0; j < size; j++)
								{
									splitStarsScore[j] = splitStarsScore[j].Trim();
									Int32 val = Int32.Parse(splitStarsScore[j]);

									// The table stores cumulative star thresholds, and this step
									// turns them into per-star increments. For example,
									// "100,250,400" gives 100, then 250-100=150, then 400-250=150.
									if (j > 0)
									{
										Int32 prev = Int32.Parse(splitStarsScore[j - 1]);
										val -= prev;
									}

									stageMapData.m_starScoreList.Add(val);
								}
							}
						}
					}

					attr = childnode.Attributes["rewardCrystal"];
					if (null != attr)
						stageMapData.m_rewardCrystal = Int16.Parse(attr.Value);

					attr = childnode.Attributes["dialog_s"];
					if (null != attr)
						stageMapData.m_dialogSName = attr.Value;

					attr = childnode.Attributes["dialog_e"];
					if (null != attr)
						stageMapData.m_dialogEName = attr.Value;

					attr = childnode.Attributes["startOrderTID"];
					if (null != attr)
						stageMapData.m_startOrderTID = attr.Value;

					attr = childnode.Attributes["tipTID"];
					if (null != attr)
						stageMapData.m_tipTID = Int32.Parse(attr.Value);

					attr = childnode.Attributes["bgmTID"];
					if (null != attr)
						stageMapData.m_bgmTID = Int32.Parse(attr.Value);
					else
						stageMapData.m_bgmTID = 1;

					attr = childnode.Attributes["areaTextTid"];
					if (null != attr)
						stageMapData.m_areaTextTID = Int32.Parse(attr.Value);

					attr = childnode.Attributes["areaCommentTextTid"];
					if (null != attr)
						stageMapData.m_areaCommentTextTid = Int32.Parse(attr.Value);

					attr = childnode.Attributes["areaImage"];
					if (null != attr)
						stageMapData.m_AreaImage = attr.Value;

					attr = childnode.Attributes["hasTutorial"];
					if (null != attr)
					{
						// Boolean.Parse accepts "true" or "false" in any case and throws on
						// anything else, such as "1".
						stageMapData.m_hasTutorial = Boolean.Parse(attr.Value);
						if (stageMapData.m_hasTutorial == true)
							m_tutorialStageList.Add(stageMapData.m_orderTID);
					}

					attr = childnode.Attributes["reviewOpen"];
					if (null != attr)
						stageMapData.m_reviewOpen = byte.Parse(attr.Value) == 1;

					attr = childnode.Attributes["useGameMode"];
					if (null != attr)
						stageMapData.m_useGameMode = int.Parse(attr.Value);

					// Mode 1 counts as a normal stage and modes 2 to 4 as rank stages.
					if (stageMapData.m_useGameMode == 1)
						GetStageMapCount++;
					else if (stageMapData.m_useGameMode == 2 || stageMapData.m_useGameMode == 3 || stageMapData.m_useGameMode == 4)
						GetRankStageCount++;

					int grandChildCnt = childnode.ChildNodes.Count;
					for (int j = 0; j < grandChildCnt; j++)
					{
						if (null == childnode.ChildNodes[j])
							continue;

						// Only child elements named exactly "EquipmentTip" are read; other nested
						// elements are ignored.
						if (string.Compare(childnode.ChildNodes[j].Name, "EquipmentTip") == 0)
						{
							GetElementsEquipmentTip(childnode.ChildNodes[j], stageMapData);
						}
					}

					// Adding after all parsing means a parse exception leaves this entry out
					// entirely. Dictionary.Add throws on a repeated orderTID.
					m_stageMapDic.Add(stageMapData.m_orderTID, stageMapData);
				}
			}
		}
	}

	/// <summary>
	/// Several EquipmentTip nodes under one stage merge into the same tip object. The last textTid
	/// wins and equipment items are appended in order.
	/// </summary>
	private void GetElementsEquipmentTip(XmlNode node, StageMapData mapData)
	{
		if (mapData == null)
			return;

		if (mapData.m_equipmentTip == null)
			mapData.m_equipmentTip = new StageEquipmentTipData();

		XmlAttribute attr;


		attr = node.Attributes["textTid"];
		if (null != attr)
			mapData.m_equipmentTip.m_textTid = Int32.Parse(attr.Value);

		StageEquipmentTipData.EquipmentData equipData = null;
		int grandChildCnt = node.ChildNodes.Count;
		for (int j = 0; j < grandChildCnt; j++)
		{
			// Each child of the tip node becomes one equipment item with a string type, a string
			// tid and a byte level.
			equipData = new StageEquipmentTipData.EquipmentData();
			// Node
			XmlNode childnode = node.ChildNodes[j];

			if (equipData == null || node == null)
				continue;

			attr = childnode.Attributes["type"];
			if (null != attr)
				equipData.m_type = attr.Value;

			attr = childnode.Attributes["tid"];
			if (null != attr)
				equipData.m_tId = attr.Value;

			attr = childnode.Attributes["level"];
			if (null != attr)
				equipData.m_level = byte.Parse(attr.Value);


			mapData.m_equipmentTip.m_listTipEquipment.Add(equipData);
		}
	}
}
