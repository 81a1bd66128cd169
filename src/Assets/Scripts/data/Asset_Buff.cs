using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

// 버프 테이블 : BuffTable.xml (캐릭터, 제트팩, 봇의 버프와 로비 아이템 버프)
[Serializable]
public class Asset_Buff
{
	[NonSerialized]
	public Dictionary<string, Buff> m_buffDic;
	[NonSerialized]
	public Dictionary<string, LobbyBuff> m_buffLobbyDic;


	public void InitField()
	{
		m_buffDic = new Dictionary<string, Buff>();
		m_buffLobbyDic = new Dictionary<string, LobbyBuff>();
		LoadBuffXMLTable();
	}

	private void LoadBuffXMLTable()
	{
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "BuffTable");
		if (ta)
		{
			XmlDocument doc = RyXmlTools.loadXml(ta);
			if (doc != null)
			{
				GetElements(doc, "BuffList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/BuffTable");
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

				if (childNode.Name == "Buff")
					GetElementBuff(childNode);
				else if (childNode.Name == "LobbyBuff")
					GetElementLobbyBuff(childNode);
			}
		}
	}

	private void GetElementBuff(XmlNode node)
	{
		Buff buff = new Buff();
		buff.m_tid = node.Attributes["tid"].Value;

		XmlAttribute attr;
		attr = node.Attributes["text_tid"];				if (attr != null)	buff.m_textTID = int.Parse(attr.Value);
		attr = node.Attributes["text_tid2"];			if (attr != null)	buff.m_textTID2 = int.Parse(attr.Value);
		attr = node.Attributes["type"];					if (attr != null)	buff.m_type = Asset_Common.GetBuffType(attr.Value);
		attr = node.Attributes["final"];				if (attr != null)	buff.m_final = bool.Parse(attr.Value);
		attr = node.Attributes["add_value"];			if (attr != null)	{ buff.m_addValueF = float.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture); buff.m_addValueI = (int)buff.m_addValueF; }
		attr = node.Attributes["per_level"];			if (attr != null)	buff.m_perLevelF = float.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
		attr = node.Attributes["cooltime"];				if (attr != null)	buff.m_coolTime = float.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
		attr = node.Attributes["active_time"];			if (attr != null)	buff.m_activeTime = float.Parse(attr.Value, System.Globalization.CultureInfo.InvariantCulture);
		attr = node.Attributes["item_tid"];				if (attr != null)	buff.m_itemTID = attr.Value;
		attr = node.Attributes["item_count"];			if (attr != null)	buff.m_itemCount = int.Parse(attr.Value);
		attr = node.Attributes["gear_tid"];				if (attr != null)	buff.m_gearTID = attr.Value;
		attr = node.Attributes["action"];				if (attr != null)	buff.m_actionType = Asset_Common.GetActionType(attr.Value);
		attr = node.Attributes["object"];				if (attr != null)	buff.m_objectType = Asset_Common.GetObjectType(attr.Value);
		attr = node.Attributes["input_control_block"];	if (attr != null)	buff.m_inputControlBlock = bool.Parse(attr.Value);
		attr = node.Attributes["keep_life"];			if (attr != null)	buff.m_keepLife = bool.Parse(attr.Value);
		attr = node.Attributes["apply"];				if (attr != null)	buff.m_applyType = Asset_Common.GetBuff_ApplyType(attr.Value);
		attr = node.Attributes["inchant_cooltime"];		if (attr != null)	buff.m_inchantTID_coolTime = int.Parse(attr.Value);
		attr = node.Attributes["inchant_itemcount"];	if (attr != null)	buff.m_inchantTID_itemCount = int.Parse(attr.Value);

		attr = node.Attributes["item_pids"];
		if (attr != null && !string.IsNullOrEmpty(attr.Value))
		{
			buff.m_itemPIDs = new BetterList<int>();
			string[] pids = attr.Value.Split(',');
			for (int i = 0; i < pids.Length; ++i)
			{
				buff.m_itemPIDs.Add(int.Parse(pids[i].Trim()));
			}
		}

		m_buffDic.Add(buff.m_tid, buff);
	}

	private void GetElementLobbyBuff(XmlNode node)
	{
		LobbyBuff lobbyBuff = new LobbyBuff();
		lobbyBuff.m_tid = node.Attributes["tid"].Value;
		lobbyBuff.m_type = Asset_Common.GetLobbyBuffType(node.Attributes["type"].Value);
		lobbyBuff.m_value = float.Parse(node.Attributes["value"].Value, System.Globalization.CultureInfo.InvariantCulture);

		m_buffLobbyDic.Add(lobbyBuff.m_tid, lobbyBuff);
	}

	public Buff GetBuff(int level, string tid)
	{
		if (string.IsNullOrEmpty(tid) || !m_buffDic.ContainsKey(tid))
			return null;

		return m_buffDic[tid];
	}

	// 레벨이 적용된 버프 수치 (1레벨이 기본값, 레벨당 per_level 만큼 증가)
	public float GetBuffDeltaValue(Buff buff, int level)
	{
		return Asset_Common.GetBufffValue_Positive(buff.m_addValueF, level - 1, buff.m_perLevelF);
	}

	// 버프 설명 : 문구의 [num]을 레벨의 수치로 바꾼다
	public string GetBuffDesc(int level, string tid)
	{
		Buff buff = GetBuff(level, tid);
		if (buff == null)
			return string.Empty;

		string text = LocalizeManager.Instance.GetText(buff.m_textTID);
		return text.Replace("[num]", GetBuffDeltaValue(buff, level).ToString());
	}

	// 제트팩 버프 설명 : 문구의 [sec]를 버프가 적용된 기어 지속시간으로 바꾼다
	public void GetBuffDescForGear(float gearTime, int level, string tid, ref string desc)
	{
		Buff buff = GetBuff(level, tid);
		if (buff == null)
			return;

		float delta = GetBuffDeltaValue(buff, level);
		float time = gearTime;
		if (buff.m_type == Asset_Common.BuffType.eAddPercentGearTime)
			time += gearTime * (delta * 0.01f);
		else if (buff.m_type == Asset_Common.BuffType.eAddGearTime)
			time += delta;

		string text = LocalizeManager.Instance.GetText(buff.m_textTID);
		desc = text.Replace("[sec]", time.ToString()).Replace("[num]", delta.ToString());
	}

	// 제트팩 tid로 버프 설명을 얻는다
	public void GetBuffDescForGear2(string gearTid, int level, ref string desc)
	{
		Asset_GearData gearData = AssetTable.Instance.m_gearTable.GetAssetData(gearTid);
		if (gearData == null)
			return;

		GetBuffDescForGear(gearData.m_gearTime, level, gearData.m_buffTID, ref desc);
	}
}
