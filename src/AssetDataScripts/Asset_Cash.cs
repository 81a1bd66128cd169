using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using Shared;

// 캐시 상점 테이블 : CashTable.xml (캐시 상품, 패키지, VIP)
[Serializable]
public class Asset_Cash
{
	[NonSerialized]
	public Dictionary<string, Asset_CashData> m_cashDic;
	[NonSerialized]
	public Dictionary<string, Asset_PackageData> m_packageDic;
	[NonSerialized]
	public Dictionary<string, Asset_VipData> m_vipDic;


	public void InitField()
	{
		m_cashDic = new Dictionary<string, Asset_CashData>();
		m_packageDic = new Dictionary<string, Asset_PackageData>();
		m_vipDic = new Dictionary<string, Asset_VipData>();
		LoadCashXMLTable();
	}

	private void LoadCashXMLTable()
	{
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "CashTable");
		if (ta)
		{
			XmlDocument doc = RyXmlTools.loadXml(ta);
			if (doc != null)
			{
				GetElements(doc, "CashList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/CashTable");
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

				if (childNode.Name == "Cash")
					GetElementCash(childNode);
				else if (childNode.Name == "Package")
					GetElementPackage(childNode);
				else if (childNode.Name == "Vip")
					GetElementVip(childNode);
			}
		}
	}

	private void GetElementCash(XmlNode node)
	{
		Asset_CashData data = new Asset_CashData();
		data.m_tid = node.Attributes["tid"].Value;

		XmlAttribute attr;
		attr = node.Attributes["name"];		if (attr != null)	data.m_nameTId = int.Parse(attr.Value);
		attr = node.Attributes["dollar"];	if (attr != null)	data.m_dollar = float.Parse(attr.Value, CultureInfo.InvariantCulture);
		attr = node.Attributes["won"];		if (attr != null)	data.m_won = int.Parse(attr.Value);
		attr = node.Attributes["cash"];		if (attr != null)	data.m_cashAmount = int.Parse(attr.Value);
		attr = node.Attributes["bonus"];	if (attr != null)	data.m_bonus = float.Parse(attr.Value, CultureInfo.InvariantCulture);

		m_cashDic.Add(data.m_tid, data);
	}

	private void GetElementPackage(XmlNode node)
	{
		Asset_PackageData data = new Asset_PackageData();
		data.m_tid = node.Attributes["tid"].Value;

		XmlAttribute attr;
		attr = node.Attributes["type"];			if (attr != null)	data.m_packageType = (CGameDefine.ePackageType)Enum.Parse(typeof(CGameDefine.ePackageType), attr.Value);
		attr = node.Attributes["count"];		if (attr != null)	data.m_packageCount = int.Parse(attr.Value);
		attr = node.Attributes["buyCount"];		if (attr != null)	data.m_packageBuyCount = int.Parse(attr.Value);
		attr = node.Attributes["name"];			if (attr != null)	data.m_nameTId = int.Parse(attr.Value);
		attr = node.Attributes["originDollar"];	if (attr != null)	data.m_originDollar = float.Parse(attr.Value, CultureInfo.InvariantCulture);
		attr = node.Attributes["dollar"];		if (attr != null)	data.m_dollar = float.Parse(attr.Value, CultureInfo.InvariantCulture);
		attr = node.Attributes["won"];			if (attr != null)	data.m_won = int.Parse(attr.Value);
		attr = node.Attributes["cash"];			if (attr != null)	data.m_cashAmount = int.Parse(attr.Value);
		attr = node.Attributes["open"];			if (attr != null)	data.m_openState = bool.Parse(attr.Value);
		attr = node.Attributes["icon1"];		if (attr != null)	data.m_icon1 = attr.Value;
		attr = node.Attributes["icon2"];		if (attr != null)	data.m_icon2 = attr.Value;
		attr = node.Attributes["itemName"];		if (attr != null)	data.m_textItemName = int.Parse(attr.Value);
		attr = node.Attributes["itemCount1"];	if (attr != null)	data.m_textItemCount1 = int.Parse(attr.Value);
		attr = node.Attributes["itemCount2"];	if (attr != null)	data.m_textItemCount2 = int.Parse(attr.Value);
		attr = node.Attributes["gameCount"];	if (attr != null)	data.m_gameCount = int.Parse(attr.Value);

		for (int i = 0, max = node.ChildNodes.Count; i < max; ++i)
		{
			XmlElement itemNode = node.ChildNodes[i] as XmlElement;
			if (itemNode == null)
				continue;

			CAssetData item = new CAssetData();
			item.Load(itemNode);
			data.m_itemList.Add(item);
		}

		m_packageDic.Add(data.m_tid, data);
	}

	private void GetElementVip(XmlNode node)
	{
		Asset_VipData data = new Asset_VipData();
		data.m_tid = node.Attributes["tid"].Value;

		XmlAttribute attr;
		attr = node.Attributes["name"];			if (attr != null)	data.m_nameTId = int.Parse(attr.Value);
		attr = node.Attributes["dollar"];		if (attr != null)	data.m_doller = float.Parse(attr.Value, CultureInfo.InvariantCulture);
		attr = node.Attributes["won"];			if (attr != null)	data.m_won = int.Parse(attr.Value);
		attr = node.Attributes["amount"];		if (attr != null)	data.m_amount = int.Parse(attr.Value);
		attr = node.Attributes["bonus"];		if (attr != null)	data.m_bonus = int.Parse(attr.Value);
		attr = node.Attributes["cashCount"];	if (attr != null)	data.m_cashCount = int.Parse(attr.Value);
		attr = node.Attributes["expCount"];		if (attr != null)	data.m_expCount = float.Parse(attr.Value, CultureInfo.InvariantCulture);
		attr = node.Attributes["days"];			if (attr != null)	data.m_days = int.Parse(attr.Value);
		attr = node.Attributes["gameCount"];	if (attr != null)	data.m_gameCount = int.Parse(attr.Value);
		attr = node.Attributes["autoOpenHour"];	if (attr != null)	data.m_autoOpenHour = int.Parse(attr.Value);
		attr = node.Attributes["autoStage"];	if (attr != null)	data.m_autoStage = int.Parse(attr.Value);

		m_vipDic.Add(data.m_tid, data);
	}

	public Asset_CashData GetAssetData(string tid)
	{
		if (string.IsNullOrEmpty(tid))
			return null;

		return m_cashDic.ContainsKey(tid) ? m_cashDic[tid] : null;
	}

	public Asset_PackageData GetAssetPackageData(string tid)
	{
		if (string.IsNullOrEmpty(tid))
			return null;

		return m_packageDic.ContainsKey(tid) ? m_packageDic[tid] : null;
	}

	public Asset_VipData GetAssetVipData(string tid)
	{
		if (string.IsNullOrEmpty(tid))
			return null;

		return m_vipDic.ContainsKey(tid) ? m_vipDic[tid] : null;
	}
}
