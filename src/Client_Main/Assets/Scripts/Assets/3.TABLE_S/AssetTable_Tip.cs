/*
 * Loads the "TipTable" text asset from the tables bundle, parses it as XML and fills three
 * dictionaries of tip data keyed by tid, one each for the story, world challenge and common
 * sections. InitField must run first, because it creates the dictionaries that the lookup methods
 * read without null checks. Parsing goes from the single TipList root through the section elements
 * to the tip nodes. Each tip's Text, Texture and Detail children fill lists on its Asset_TipData.
 * GetTipData searches the sections in a fixed order and returns the first match.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

[Serializable]
public class AssetTable_Tip
{
	/// <summary>
	/// These are NonSerialized, so they are not restored with the object and only InitField fills
	/// them.
	/// </summary>
	[NonSerialized] public Dictionary<int, Asset_TipData> m_tipStoryDic;
	[NonSerialized] public Dictionary<int, Asset_TipData> m_tipWorldChallengeDic;
	[NonSerialized] public Dictionary<int, Asset_TipData> m_tipCommonDic;

	/// <summary>
	/// Each call makes new, empty dictionaries and then loads the table, so calling it again
	/// reloads from scratch.
	/// </summary>
	public void InitField()
	{
		m_tipStoryDic			= new Dictionary<int, Asset_TipData>();
		m_tipWorldChallengeDic	= new Dictionary<int, Asset_TipData>();
		m_tipCommonDic			= new Dictionary<int, Asset_TipData>();

		LoadXMLTable();
	}

	private void LoadXMLTable()
	{
		TextAsset textAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "TipTable");

		// This uses UnityEngine.Object's bool conversion, so a missing or destroyed asset takes
		// the error branch and leaves all three dictionaries empty.
		if(textAsset)
		{
			XmlDocument document = RyXmlTools.loadXml(textAsset);

			if(null != document)
				GetElements(document, "TipList");
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/TipTable");
		}
	}

	private void GetElements(XmlDocument doc, string tagName)
	{
		XmlNodeList xnl = doc.GetElementsByTagName(tagName);
		// Parsing goes on only when exactly one TipList element exists; with zero or several, the
		// dictionaries stay empty and nothing is logged.
		if (null != xnl && 1 == xnl.Count)
		{
			XmlNodeList xnlChild = xnl[0].ChildNodes;
			if (xnlChild != null)
			{
				for (int i = 0, iMax = xnlChild.Count; i < iMax; ++i)
				{
					if ((null == xnlChild[i]) || XmlNodeType.Comment == xnlChild[i].NodeType)
						continue;

					// Section names match case-insensitively because the third argument is true,
					// and children with any other name are skipped.
					if(0 == string.Compare(xnlChild[i].Name, "StoryTipList", true))
						GetElementsTip(xnlChild[i].ChildNodes, ref m_tipStoryDic);
					else if(0 == string.Compare(xnlChild[i].Name, "WorldChallengeList", true))
						GetElementsTip(xnlChild[i].ChildNodes, ref m_tipWorldChallengeDic);
					else if(0 == string.Compare(xnlChild[i].Name, "CommonList", true))
						GetElementsTip(xnlChild[i].ChildNodes, ref m_tipCommonDic);
				}
			}
		}
	}

	private void GetElementsTip(XmlNodeList nodeList, ref Dictionary<int, Asset_TipData> dic)
	{
		if(null == nodeList)
			return;

		Asset_TipData	assetTipData	= null;
		XmlAttribute	xmlAttribute	= null;

		for (int i = 0, max = nodeList.Count; i < max; ++i)
		{
			XmlNode node = nodeList[i];

			if ((null == node) || XmlNodeType.Comment == node.NodeType)
				continue;

			// Every child that is not a comment becomes one entry. Attributes that are absent
			// leave the defaults of Asset_TipData in place.
			assetTipData	= new Asset_TipData();

			xmlAttribute	= node.Attributes["tid"];				if(null != xmlAttribute)	assetTipData.m_tid				= int.Parse(xmlAttribute.Value);
			// textureRatio parses with InvariantCulture, so "1.5" reads the same under any locale.
			// A malformed numeric or bool value throws and stops the load.
			xmlAttribute	= node.Attributes["textureRatio"];		if(null != xmlAttribute)	assetTipData.m_textureRatio		= float.Parse(xmlAttribute.Value, System.Globalization.CultureInfo.InvariantCulture);
			xmlAttribute	= node.Attributes["distanceMin"];		if(null != xmlAttribute)	assetTipData.m_distanceMin		= int.Parse(xmlAttribute.Value);
			xmlAttribute	= node.Attributes["distanceMax"];		if(null != xmlAttribute)	assetTipData.m_distanceMax		= int.Parse(xmlAttribute.Value);
			xmlAttribute	= node.Attributes["missionFail"];		if(null != xmlAttribute)	assetTipData.m_missionFail		= bool.Parse(xmlAttribute.Value.ToLower());
			// Enum.Parse is case-sensitive here, so the value must match an eTipType member name
			// exactly.
			xmlAttribute	= node.Attributes["type"];				if(null != xmlAttribute)	assetTipData.m_type				= (eTipType)Enum.Parse(typeof(eTipType), xmlAttribute.Value);

			for (int j = 0, jMax = node.ChildNodes.Count; j < jMax; ++j)
			{
				if ((null == node.ChildNodes[j]) || XmlNodeType.Comment == node.ChildNodes[j].NodeType)
					continue;

				if		(0 == string.Compare(node.ChildNodes[j].Name, "Text"	, true))	GetElementsText(node.ChildNodes[j], assetTipData);
				else if	(0 == string.Compare(node.ChildNodes[j].Name, "Texture"	, true))	GetElementsTexture(node.ChildNodes[j], assetTipData);
				else if	(0 == string.Compare(node.ChildNodes[j].Name, "Detail"	, true))	GetElementsDetail(node.ChildNodes[j], assetTipData);
			}

			// Dictionary.Add throws ArgumentException on a repeated tid, which abandons the rest
			// of the nodes.
			dic.Add(assetTipData.m_tid, assetTipData);
		}
	}

	private void GetElementsText(XmlNode node, Asset_TipData tipData)
	{
		if(null == node)
			return;

		XmlAttribute xmlAttribute = null;

		// The loop reads tid1, tid2 and so on until the first missing number. For example,
		// tid1="5" tid2="7" tid4="9" adds 5 and 7 and never reaches tid4.
		var k = 1;
		while(true)
		{
			xmlAttribute = node.Attributes[string.Format("tid{0}", k++)];

			if(null == xmlAttribute)
				break;

			tipData.m_listTextTid.Add(int.Parse(xmlAttribute.Value));
		}
	}

	private void GetElementsTexture(XmlNode node, Asset_TipData tipData)
	{
		if(null == node)
			return;

		TextureData	textureData		= null;
		XmlAttribute xmlAttributeName	= null;
		XmlAttribute xmlAttributeIndex	= null;

		var k = 1;
		while(true)
		{
			xmlAttributeName	= node.Attributes[string.Format("name{0}"	, k)];
			// k is incremented only on this line, so nameN and indexN in one pass share the same
			// N.
			xmlAttributeIndex	= node.Attributes[string.Format("index{0}"	, k++)];

			// The loop ends at the first missing nameN. A missing indexN gives index 0, so
			// name1="a" index1="2" name2="b" yields (a,2) then (b,0).
			if (null == xmlAttributeName)
				break;

			textureData				= new TextureData();
			textureData.m_fileName	= xmlAttributeName.Value;

			if(null != xmlAttributeIndex)
				textureData.m_index		= byte.Parse(xmlAttributeIndex.Value);
			else
				textureData.m_index		= 0;

			tipData.m_listTextureData.Add(textureData);
		}
	}

	private void GetElementsDetail(XmlNode node, Asset_TipData tipData)
	{
		if(null == node)
			return;

		DetailData	detailData		= new DetailData();
		XmlAttribute xmlAttribute	= null;

		xmlAttribute = node.Attributes["type"];
		if(null != xmlAttribute)
			detailData.m_type = (eDetailType)Enum.Parse(typeof(eDetailType), xmlAttribute.Value);

		// A plain tid attribute takes precedence and tid1 and tid2 are then ignored. Without it,
		// tid1 fills m_tid and tid2 fills m_tid2, both as strings.
		xmlAttribute = node.Attributes["tid"];
		if(null != xmlAttribute)
		{
			detailData.m_tid = xmlAttribute.Value;
		}
		else
		{
			xmlAttribute = node.Attributes["tid1"];
			if(null != xmlAttribute)
				detailData.m_tid = xmlAttribute.Value;

			xmlAttribute = node.Attributes["tid2"];
			if(null != xmlAttribute)
				detailData.m_tid2 = xmlAttribute.Value;
		}

		// One entry is added per Detail element, so a tip can hold several.
		tipData.m_listDetailData.Add(detailData);
	}

	/// <summary>
	/// A tid found in more than one section resolves in the order story, world challenge, common.
	/// The result is null when no section has it.
	/// </summary>
	public Asset_TipData GetTipData(int tid)
	{
		Asset_TipData tipData = GetStoryTipData(tid);

		if(null == tipData)
			tipData = GetWorldChallengeTipData(tid);

		if(null == tipData)
			tipData = GetCommonTipData(tid);

		return tipData;
	}

	/// <summary>
	/// Returns null for an unknown tid, and throws NullReferenceException if InitField has not run.
	/// </summary>
	public Asset_TipData GetStoryTipData(int tid)
	{
		Asset_TipData assetTipData = null;

		if (!m_tipStoryDic.TryGetValue(tid, out assetTipData))
			return null;

		return assetTipData;
	}

	public Asset_TipData GetWorldChallengeTipData(int tid)
	{
		Asset_TipData assetTipData = null;

		if (!m_tipWorldChallengeDic.TryGetValue(tid, out assetTipData))
			return null;

		return assetTipData;
	}

	public Asset_TipData GetCommonTipData(int tid)
	{
		Asset_TipData assetTipData = null;

		if (!m_tipCommonDic.TryGetValue(tid, out assetTipData))
			return null;

		return assetTipData;
	}
}
