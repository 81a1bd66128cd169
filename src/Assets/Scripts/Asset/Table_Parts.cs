/*
 * Loads the GachaPointTable text asset from the patch manager's table bundle, parses it as XML,
 * and fills a dictionary of records keyed by tid. InitField has to run first, since it creates the
 * dictionary and then loads it. GetAssetData reads that dictionary afterwards and returns null for
 * unknown ids. A missing asset only logs an error and leaves the dictionary empty.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Shared;

#region Asset Class 
/// <summary>
/// One table entry. Each numeric field stays 0 when its attribute is absent from the element.
/// </summary>
[System.Serializable]
public class Asset_PartsData
{
    public string m_tid;
    public string m_name;
    public int m_goldValue;
    public int m_partsAmount;
    public int m_addGiftPoint;
    public float m_bonus;
}

/// <summary>
/// <para> GachaPointTable.xml 의 내용을 담기 위한 class </para>
/// <para> 가챠 포인트 정보를 읽어들인다. </para>
/// </summary>
[System.Serializable]
public class Asset_Parts
{
    /// <summary>
    /// Excluded from serialization, so it is null until InitField runs, and GetAssetData would
    /// throw on it before then.
    /// </summary>
    [System.NonSerialized]
    public Dictionary<string, Asset_PartsData> m_partsDic;

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    //
    // Methods
    //
    public void InitField()
    {
        // A new dictionary is made on each call, so calling InitField again drops earlier entries
        // before reloading.
        m_partsDic = new Dictionary<string, Asset_PartsData>();
        LoadPartsXMLTable();
    }

    private void LoadPartsXMLTable()
    {
        UnityEngine.TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<UnityEngine.TextAsset>(PatchManager.BundleType.Tables, "GachaPointTable");
        if (ta != null)
        {
            // If parsing returns null, nothing is loaded and no error is logged.
            System.Xml.XmlDocument doc = RyXmlTools.loadXml(ta);
            if (doc != null)
            {
                GetElements(doc, "GachaPointList");
            }
        }
        else
        {
            DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : tables/GachaPointTable");
        }
    }

    /// <summary>
    /// 테이블의 데이타를 분류하는 함수. tagname에 해당하는 항목들을 찾아서 항목별로 데이타를 분류하는 함수.
    /// </summary>
    /// <param name="doc">xml테이블을 읽은 문서를 의미</param>
    /// <param name="tagName">분류할 항목을 구분지을 수 있는 이름</param>
    private void GetElements(System.Xml.XmlDocument doc, string tagName)
    {
        System.Xml.XmlNodeList nlist = doc.GetElementsByTagName(tagName);

        // Entries are read only when exactly one GachaPointList element exists; with zero or
        // several, the dictionary stays empty.
        if (nlist != null && nlist.Count == 1)
        {
            System.Xml.XmlNodeList childNodes = nlist[0].ChildNodes;

            if (childNodes != null)
            {
                int count = childNodes.Count;

                for (int i = 0; i < count; ++i)
                {
                    System.Xml.XmlNode node = childNodes[i];
                    // Every child that is not a comment is treated as an entry and needs tid and
                    // name attributes, or reading them throws.
                    if (node == null || node.NodeType == XmlNodeType.Comment) continue;

                    Asset_PartsData data = new Asset_PartsData();
                    data.m_tid = node.Attributes["tid"].Value;
                    data.m_name = node.Attributes["name"].Value;

                    System.Xml.XmlAttribute goldAtt = node.Attributes["money"];
                    if (goldAtt != null)
                    {
                        data.m_goldValue = int.Parse(goldAtt.Value);
                    }

                    System.Xml.XmlAttribute partsAmountAtt = node.Attributes["amount"];
                    if (partsAmountAtt != null)
                    {
                        data.m_partsAmount = int.Parse(partsAmountAtt.Value);
                    }

                    System.Xml.XmlAttribute addGiftAtt = node.Attributes["giftpoint"];
                    if(addGiftAtt != null)
                    {
                        data.m_addGiftPoint = int.Parse(addGiftAtt.Value);
                    }

                    System.Xml.XmlAttribute bonusAtt = node.Attributes["bonus"];
                    if(bonusAtt != null)
                    {
                        // Invariant culture makes a value like "1.5" parse the same on any device
                        // locale.
                        data.m_bonus = float.Parse(bonusAtt.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    
                    // Add throws on a repeated tid, which ends the load with only the entries
                    // before it kept.
                    m_partsDic.Add(data.m_tid, data);
                }
            }
        }
    }

    public Asset_PartsData GetAssetData(string tid)
    {
        return m_partsDic.ContainsKey(tid) ? m_partsDic[tid] : null;
    }
}
#endregion
