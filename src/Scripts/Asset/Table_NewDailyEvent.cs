/*
 * Loads daily event rewards from the patched Tables bundle into a dictionary keyed by rewardid and
 * records the day count from a Maxday element. InitField creates the dictionary and parses the
 * single RewardList element, whose Reward children become Asset_NewDailyEventData rows. GetData
 * returns null for an unknown id, and GetCount returns 0 before InitField has run.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Shared;

#region Asset Class 
/// <summary>
/// <para> 업데이트 날짜 : 2015-02-26 </para>
/// <para> NewDailyEventTable.xml 의 내용을 담기 위한 class </para>
/// <para> 뉴 일일 이벤트 보상 정보를 읽어들인다. </para>
/// </summary>
[System.Serializable]
public class Asset_NewDailyEventData
{
    public int m_tId;
    /// <summary>
    /// The day value as written in the table; it is not checked against m_maxDays.
    /// </summary>
    public int m_days;
    public string m_ItemID;
    /// <summary>
    /// Parsed from the type attribute by member name or number with Enum.Parse.
    /// </summary>
    public Shared.CGameDefine.ITEMTYPE m_type;
    public int m_amount;

    ///////////////////////////////////////////////////////////////////////////////////////////////////////
    //
    // Constructor
    //
    public Asset_NewDailyEventData()
    {
    }
}

/// <summary>
/// 뉴 일일 이벤트를 위한 테이블입니다.
/// </summary>
[System.Serializable]
public class AssetTable_NewDailyEvent
{
    /// <summary>
    /// Key : rewardid
    /// </summary>
    [System.NonSerialized]
    public Dictionary<int, Asset_NewDailyEventData> m_newDailyEventDic;

    /// <summary>
    /// Set from the day attribute of a Maxday child. It stays 0 without one, a later Maxday
    /// overwrites an earlier one, and InitField does not reset it.
    /// </summary>
    [System.NonSerialized]
    public int m_maxDays;
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Constructor
	//
	public AssetTable_NewDailyEvent()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	public void InitField()
	{
		// Recreated on every call; parsing adds straight into it.
		m_newDailyEventDic = new Dictionary<int, Asset_NewDailyEventData>();
		LoadDailyEventXMLTable();
	}

    /// <summary>
    /// 뉴 일일 이벤트 테이블을 불러와 파싱합니다.
    /// </summary>
    private void LoadDailyEventXMLTable()
    {
        TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "NewDailyEventTable");
        if (ta != null)
        {
            XmlDocument doc = RyXmlTools.loadXml(ta);
            if (doc != null)
            {
                GetElements(doc, "RewardList");
            }
        }
        else
        {
            DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/NewDailyEventTable");
        }
    }

    /// <summary>
    /// 노드를 찾아 파싱합니다.
    /// </summary>
    /// <param name="doc">NewDailyEventTable.xml 파일데이터</param>
    /// <param name="tagName">분류할 꼬리표</param>
	private void GetElements(XmlDocument doc, string tagName)
	{
		Asset_NewDailyEventData data = null;
		XmlNode node = null;
		XmlAttribute att = null;
		
		XmlNodeList nl = doc.GetElementsByTagName(tagName);
		// Needs exactly one RewardList element, matched case-sensitively.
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
					
					// Reward and Maxday children are matched ignoring case, and rows and the day
					// limit may appear in any order.
					if (string.Compare(node.Name, "Reward", true) == 0)
					{
						data = new Asset_NewDailyEventData();
						if (data == null)
						{
							continue;
						}
						
						att = node.Attributes["rewardid"];
						if (att != null)
						{
							data.m_tId = int.Parse(att.Value);
						}
						
						att = node.Attributes["days"];
						if (att != null)
						{
                            data.m_days = int.Parse(att.Value);
						}
						
                        att = node.Attributes["itemid"];
						if (att != null)
						{
                            data.m_ItemID = att.Value;
						}

                        att = node.Attributes["type"];
                        if (att != null)
                        {
                            // An unknown type name throws ArgumentException and stops the load.
                            data.m_type = (CGameDefine.ITEMTYPE)System.Enum.Parse(typeof(CGameDefine.ITEMTYPE), att.Value);
                        }

                        att = node.Attributes["amount"];
						if (att != null)
						{
                            data.m_amount = int.Parse(att.Value);
						}	

						// A repeated rewardid throws; a Reward without rewardid is keyed 0.
						m_newDailyEventDic.Add(data.m_tId, data);
					}
					else if(string.Compare(node.Name, "Maxday", true)==0)
                    {
                        att = node.Attributes["day"];
                        if(att != null)
                        {
                            m_maxDays = int.Parse(att.Value);
                        }
                    }
				}
			}
		}
	}

    /// <summary>
    /// key을 확인해 데이터를 반환합니다.
    /// </summary>
    /// <param name="_tId"></param>
    /// <returns></returns>
    public Asset_NewDailyEventData GetData(int _tId)
    {
        Asset_NewDailyEventData data = null;
        if (m_newDailyEventDic.TryGetValue(_tId, out data) == true)
        {
            return data;
        }
        return null;
    }

    /// <summary>
    /// 데이터의 개수를 반환합니다.
    /// </summary>
    /// <returns></returns>
    public int GetCount()
    {
        // Guards against a call made before InitField, which GetData does not.
        if (m_newDailyEventDic == null)
        {
            return 0;
        }

        return m_newDailyEventDic.Count;
    }
}
#endregion
