/*
 * Builds a per-level experience table from the XML text asset "UserExpTable", which is fetched
 * from the patch manager's table bundle. InitField must run first because it creates the
 * dictionary and then fills it. GetAssetData reads the dictionary by level TID and returns null
 * for levels that are not present. The dictionary is skipped by serialization, so a deserialized
 * instance has no dictionary until InitField runs.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Collections.Generic;


[Serializable]
public class Asset_UserExpData
{
	public byte 	m_tid;				//TID(레벨)
	public int 		m_Exp;				//경험치
	public int 		m_rewardMoney;		//레벨업시 보상 코인
	public int 		m_rewardHeart;		//레벨업시 보상 하트
}

[Serializable]
public class AssetTable_UserExp
{
	[NonSerialized] public Dictionary<byte, Asset_UserExpData> m_ExpDic;

	public void InitField()
	{
		m_ExpDic						= new Dictionary<byte, Asset_UserExpData>();
		
		LoadExpXMLTable();
	}

	private void LoadExpXMLTable()
	{
		TextAsset textAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "UserExpTable");
		
		if(textAsset)
		{
			XmlDocument document = RyXmlTools.loadXml(textAsset);
			
			if(null != document)
				GetElements(document, "ExpList");
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/UserExpTable");
		}
	}
	
	private void GetElements(XmlDocument doc, string tagName)
	{
		XmlNodeList xnl = doc.GetElementsByTagName(tagName);
		// Only a single ExpList element is accepted; zero or several matches leave the table
		// empty.
		if (null != xnl && 1 == xnl.Count)
		{
			XmlNodeList xnlChild = xnl[0].ChildNodes;
			if (xnlChild != null)
			{
				for (int i = 0, iMax = xnlChild.Count; i < iMax; ++i)
				{
					XmlNode node = xnlChild[i];

					Asset_UserExpData assetData		= new Asset_UserExpData();
					XmlAttribute xmlAttributeTID	= node.Attributes["tid"];					
					XmlAttribute xmlAttributeExp	= node.Attributes["value"];
					XmlAttribute xmlAttributeReward	= node.Attributes["rewardMoney"];
					XmlAttribute xmlAttributeHeart  = node.Attributes["rewardHeart"];
					
					// A missing attribute leaves that field at its default of zero, so a row
					// without a tid is keyed as level 0.
					if(null != xmlAttributeTID)
						assetData.m_tid = byte.Parse(xmlAttributeTID.Value);
					if(null != xmlAttributeExp)
						assetData.m_Exp = int.Parse(xmlAttributeExp.Value);
					if(null != xmlAttributeReward)
						assetData.m_rewardMoney = int.Parse(xmlAttributeReward.Value);
					if(null != xmlAttributeHeart)
						assetData.m_rewardHeart = int.Parse(xmlAttributeHeart.Value);

					// Add throws on a repeated TID, which stops the load partway.
					m_ExpDic.Add(assetData.m_tid, assetData);
				}
			}
		}
	}
	
	public Asset_UserExpData GetAssetData(byte tid)
	{
		return m_ExpDic.ContainsKey(tid)
		? m_ExpDic[tid]
		: null;
	}
}
