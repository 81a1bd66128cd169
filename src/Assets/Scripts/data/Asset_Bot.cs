using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using Shared;

// 봇(펫) 테이블 : PetTable.xml
[Serializable]
public class Asset_Bot
{
	// Table data
	[NonSerialized]
	public Dictionary<string, Asset_BotData> m_botDic;
	// key : 등급(Asset_Common.BotGrade), value : (key : 레벨)
	[NonSerialized]
	public Dictionary<int, Dictionary<int, Asset_BotLevelData>> m_levelDic;

	// Runtime data
	[NonSerialized]
	public Dictionary<byte, string> m_IndexDic = new Dictionary<byte, string>();


	public void InitField()
	{
		m_botDic = new Dictionary<string, Asset_BotData>();
		m_levelDic = new Dictionary<int, Dictionary<int, Asset_BotLevelData>>();
		m_IndexDic.Clear();
		LoadBotXMLTable();
	}

	private void LoadBotXMLTable()
	{
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "PetTable");
		if (ta)
		{
			XmlDocument doc = RyXmlTools.loadXml(ta);
			if (doc != null)
			{
				GetElements(doc, "PetList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/PetTable");
		}
	}

	private void GetElements(XmlDocument doc, string tagName)
	{
		XmlNodeList nl_mainTag = doc.GetElementsByTagName(tagName);
		if (nl_mainTag != null && nl_mainTag.Count == 1)
		{
			XmlNodeList nl = nl_mainTag[0].ChildNodes;
			for (int i = 0, max = nl.Count; i < max; ++i)
			{
				XmlNode childNode = nl[i];
				if (childNode.NodeType == XmlNodeType.Comment)
					continue;

				if (childNode.Name == "Pet")
					GetElementBot(childNode);
				else if (childNode.Name == "Level")
					GetElementLevel(childNode);
			}
		}
	}

	private void GetElementBot(XmlNode node)
	{
		Asset_BotData data = new Asset_BotData();

		data.m_tid = node.Attributes["tid"].Value;
		data.m_nameTid = int.Parse(node.Attributes["name"].Value);

		XmlAttribute attr;
		attr = node.Attributes["nid"];				if (attr != null)	data.m_nid = int.Parse(attr.Value);
		attr = node.Attributes["core"];				if (attr != null)	data.m_core = bool.Parse(attr.Value);
		attr = node.Attributes["class"];			if (attr != null)	data.m_class = (Asset_Common.Class)Enum.Parse(typeof(Asset_Common.Class), "e" + attr.Value, true);
		attr = node.Attributes["grade"];			if (attr != null)	data.m_gradeType = (int)(Asset_Common.BotGrade)Enum.Parse(typeof(Asset_Common.BotGrade), attr.Value, true);
		attr = node.Attributes["money"];			if (attr != null)	data.m_money = int.Parse(attr.Value);
		attr = node.Attributes["cash"];				if (attr != null)	data.m_cash = int.Parse(attr.Value);
		attr = node.Attributes["buff_tid"];			if (attr != null)	data.m_buffTID = attr.Value;
		attr = node.Attributes["prefab"];			if (attr != null)	data.m_prefabName = attr.Value.ToLower();
		attr = node.Attributes["icon_name"];		if (attr != null)	data.m_iconName = attr.Value;
		attr = node.Attributes["text_tid"];			if (attr != null)	data.m_textTID = int.Parse(attr.Value);
		attr = node.Attributes["textLoading_tid"];	if (attr != null)	data.m_textLoadingTID = int.Parse(attr.Value);
		attr = node.Attributes["slot"];				if (attr != null)	data.m_slot = byte.Parse(attr.Value);
		attr = node.Attributes["bundleTID"];		if (attr != null)	data.m_bundleTID = int.Parse(attr.Value);

		data.m_unlockDic.Clear();
		for (int i = 0; i < 7; ++i)
		{
			attr = node.Attributes[string.Format("locktype_{0}", i + 1)];
			XmlAttribute valueAttr = node.Attributes[string.Format("lockvalue_{0}", i + 1)];
			if (attr == null || valueAttr == null)
				break;

			if (!string.IsNullOrEmpty(attr.Value) && string.Compare("None", attr.Value) != 0)
			{
				data.m_unlockDic.Add((CGameDefine.LockType)Enum.Parse(typeof(CGameDefine.LockType), attr.Value), int.Parse(valueAttr.Value));
			}
		}

		m_botDic.Add(data.m_tid, data);
		m_IndexDic.Add(data.m_slot, data.m_tid);
	}

	private void GetElementLevel(XmlNode node)
	{
		Asset_BotLevelData data = new Asset_BotLevelData();

		int grade = (int)(Asset_Common.BotGrade)Enum.Parse(typeof(Asset_Common.BotGrade), node.Attributes["grade"].Value, true);
		data.m_tid = int.Parse(node.Attributes["level"].Value);

		XmlAttribute attr;
		attr = node.Attributes["normal_tid1"];	if (attr != null)	data.m_normalTid1 = attr.Value;
		attr = node.Attributes["normal_tid2"];	if (attr != null)	data.m_normalTid2 = attr.Value;
		attr = node.Attributes["low_count"];	if (attr != null)	data.m_lowCount = int.Parse(attr.Value);
		attr = node.Attributes["high_tid"];		if (attr != null)	data.m_highTid = attr.Value;
		attr = node.Attributes["high_count"];	if (attr != null)	data.m_highCount = int.Parse(attr.Value);
		attr = node.Attributes["best_tid"];		if (attr != null)	data.m_bestTid = attr.Value;
		attr = node.Attributes["best_count"];	if (attr != null)	data.m_bestCount = int.Parse(attr.Value);
		attr = node.Attributes["gold"];			if (attr != null)	data.m_gold = int.Parse(attr.Value);

		Dictionary<int, Asset_BotLevelData> gradeDic;
		if (!m_levelDic.TryGetValue(grade, out gradeDic))
		{
			gradeDic = new Dictionary<int, Asset_BotLevelData>();
			m_levelDic.Add(grade, gradeDic);
		}
		gradeDic.Add(data.m_tid, data);
	}

	public Asset_BotData GetAssetData(string tid)
	{
		if (string.IsNullOrEmpty(tid))
			return null;

		return m_botDic.ContainsKey(tid) ? m_botDic[tid] : null;
	}

	public Asset_BotData GetAssetDataByID(byte id)
	{
		return m_IndexDic.ContainsKey(id) ? GetAssetData(m_IndexDic[id]) : null;
	}

	public Asset_BotLevelData GetAssetLevelData(int gradeType, int level)
	{
		Dictionary<int, Asset_BotLevelData> gradeDic;
		if (!m_levelDic.TryGetValue(gradeType, out gradeDic))
			return null;

		return gradeDic.ContainsKey(level) ? gradeDic[level] : null;
	}

	// 봇의 최대 레벨 (등급별 레벨 테이블의 개수)
	public int GetLevelDataCount(string tid)
	{
		Asset_BotData data = GetAssetData(tid);
		if (data == null)
			return 0;

		Dictionary<int, Asset_BotLevelData> gradeDic;
		return m_levelDic.TryGetValue(data.m_gradeType, out gradeDic) ? gradeDic.Count : 0;
	}
}
