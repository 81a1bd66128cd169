/*
 * Parses the nation table from the patched Tables bundle into two lookups keyed by tid, one for
 * continents and one for nations. InitField creates both dictionaries and then loads. GetElements
 * walks the single NationList element, passing a ContinentList element's children to
 * GetContinentElements and each Nation element to GetNationElements. A nation links to its
 * continent only through m_continentTId, which is not checked against the continent dictionary.
 * GetContinentData and GetNationData return null for an unknown tid.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Shared;

#region Asset Class 
/// <summary>
/// <para> 업데이트 날짜 : 2015-03-31 </para>
/// <para> NationTable.xml 의 내용을 담기 위한 class </para>
/// <para> 국가 대한 정보를 읽어들인다. </para>
/// </summary>
[System.Serializable]
public class Asset_ContinentData
{
    /// <summary>
    /// 대륙 
    /// </summary>
    public int m_tId;

    /// <summary>
    /// 이름 Tid
    /// </summary>
    public int m_nameTid;

    public Asset_ContinentData()
	{
	}
}

/// <summary>
/// One Nation row; a numeric field stays 0 and m_iconName stays null when its attribute is absent.
/// </summary>
[System.Serializable]
public class Asset_NationData
{
    /// <summary>
    /// 국가 
    /// </summary>
    public int m_tId;

    /// <summary>
    /// 이름 Tid
    /// </summary>
    public int m_nameTId;

    /// <summary>
    /// 대륙
    /// </summary>
    public int m_continentTId;

    /// <summary>
    /// 아이콘이름
    /// </summary>
    public string m_iconName;

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Constructor
	//
	public Asset_NationData()
	{
	}
}

/// <summary>
/// 국가 정보를 담는 테이블입니다.
/// </summary>
[System.Serializable]
public class AssetTable_Nation
{
    /// <summary>
    /// Key : 대륙 tid
    /// </summary>
    [System.NonSerialized]
    public Dictionary<int, Asset_ContinentData> m_continentDic;

    /// <summary>
    /// Key : nation tid, read from the tid attribute of each Nation element.
    /// </summary>
    [System.NonSerialized]
    public Dictionary<int, Asset_NationData> m_nationDic;

	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Constructor
	//
	public AssetTable_Nation()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	public void InitField()
	{
        // Both dictionaries must exist before loading, since the parsers add to them directly;
        // each InitField call replaces them.
        m_continentDic = new Dictionary<int, Asset_ContinentData>();
        m_nationDic = new Dictionary<int, Asset_NationData>();
		LoadNationXMLTable();
	}	

    /// <summary>
    /// 국가 테이블을 불러서 파싱합니다.
    /// </summary>
    private void LoadNationXMLTable()
    {
        // A missing asset only logs an error and leaves both lookups empty.
        TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "NationTable");
        if (ta != null)
        {
            XmlDocument doc = RyXmlTools.loadXml(ta);
            if (doc != null)
            {
                GetElements(doc, "NationList");
            }
        }
        else
        {
            DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/NationTable");
        }
    }
	
    /// <summary>
    /// 국가노드를 파싱합니다.
    /// </summary>
    /// <param name="doc">NationTable.xml 파일데이터</param>
    /// <param name="tagName">분류할 꼬리표</param>
	private void GetElements(XmlDocument doc, string tagName)
	{		
		XmlNode node = null;
        XmlNodeList nl = doc.GetElementsByTagName(tagName);
		// Only exactly one NationList element is accepted, found case-sensitively anywhere in the
		// document; otherwise nothing loads.
		if (nl != null && nl.Count == 1)
		{
            XmlNodeList childNodes = nl[0].ChildNodes;
			if (childNodes != null) 
			{
				int count = childNodes.Count;
				for (int i = 0; i < count; ++i)
				{
					node = childNodes[i];
					if (node == null)				continue;
					if (node.NodeType == XmlNodeType.Comment)	continue;

                    // ContinentList and Nation may appear in any order and any number of times,
                    // compared ignoring case; other children are ignored.
                    if (string.Compare(node.Name, "ContinentList", true) == 0)
                    {
                        GetContinentElements(node.ChildNodes);
                    }
                    else if (string.Compare(node.Name, "Nation", true) == 0)
                    {
                        GetNationElements(node);
                    }
				}
			}
		}
	}

    /// <summary>
    /// 대륙노드를 파싱합니다.
    /// </summary>
    /// <param name="nodeList">대륙노드리스트</param>
    public void GetContinentElements(XmlNodeList nodeList)
    {
        XmlNode node = null;
        XmlAttribute att = null;

        Asset_ContinentData data = null;
        // nodeList must not be null; only children named Continent, in any case, become rows.
        int count = nodeList.Count;
        for(int i = 0; i < count; ++i)
        {
            node = nodeList[i];
            if (node == null) continue;
            if (node.NodeType == XmlNodeType.Comment) continue;

            if (string.Compare(node.Name, "Continent", true) != 0) continue;

            data = new Asset_ContinentData();
            if (data == null) continue;

            att = node.Attributes["tid"];
            if (att != null)
            {
                data.m_tId = int.Parse(att.Value);
            }

            att = node.Attributes["nameTid"];
            if (att != null)
            {
                data.m_nameTid = int.Parse(att.Value);
            }

            // A continent without tid is stored under key 0; a repeated tid makes Add throw, which
            // stops the rest of the load.
            m_continentDic.Add(data.m_tId, data);
        }
    }

    /// <summary>
    /// 국가노드를 파싱합니다.
    /// </summary>
    /// <param name="node">시작 노드</param>
    public void GetNationElements(XmlNode node)
    {
        Asset_NationData data = new Asset_NationData();
        if (data == null) return;

        // Attributes are read from the element itself; a non-numeric value makes int.Parse throw.
        XmlAttribute att = node.Attributes["tid"];
        if (att != null)
        {
            data.m_tId = int.Parse(att.Value);
        }

        att = node.Attributes["nameTid"];
        if (att != null)
        {
            data.m_nameTId = int.Parse(att.Value);
        }

        att = node.Attributes["continentTid"];
        if(att != null)
        {
            data.m_continentTId = int.Parse(att.Value);
        }

        att = node.Attributes["iconName"];
        if(att != null)
        {
            data.m_iconName = att.Value;
        }

        // A repeated nation tid throws here, just as a repeated continent tid does.
        m_nationDic.Add(data.m_tId, data);
    }

    /// <summary>
    /// 해당 tid의 대륙데이터를 가져옵니다
    /// </summary>
    /// <param name="tId"></param>
    /// <returns></returns>
    public Asset_ContinentData GetContinentData(int tId)
    {
        Asset_ContinentData data;
        // Returns null instead of throwing for an unknown tid; GetNationData behaves the same.
        if (m_continentDic.TryGetValue(tId, out data))
        {
            return data;
        }
        return null;
    }

    /// <summary>
    /// 해당 Tid의 국가 데이터를 가져옵니다.
    /// </summary>
    /// <param name="tId">국가 tid</param>
    /// <returns>국가데이터</returns>
    public Asset_NationData GetNationData(int tId)
    {
        Asset_NationData data;
        if(m_nationDic.TryGetValue(tId, out data))
        {
            return data;
        }
        return null;
    }
}
#endregion
