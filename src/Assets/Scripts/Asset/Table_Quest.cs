/*
 * Loads quest definitions from the patched Tables bundle into a dictionary keyed by the key
 * attribute. Asset_QuestData holds one row: text ids, icon file name, quest and trigger type
 * enums, the exp, cash, gold and level rewards, and an open-ended list of condition values.
 * InitField creates the dictionary and runs LoadQuestXMLTable, which hands the single QuestList
 * element to GetElements. GetData returns null for an unknown key and needs InitField to have run
 * first.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Shared;

#region Asset Class 
/// <summary>
/// <para> 업데이트 날짜 : 2015-02-26 </para>
/// <para> QuestTable.xml 의 내용을 담기 위한 class </para>
/// <para> 임무를 대한 정보를 읽어들인다. </para>
/// </summary>
[System.Serializable]
public class Asset_QuestData
{
    /// <summary>
    /// 파일 키.
    /// </summary>
    public int m_tId;

    /// <summary>
    /// 임무 이름 Tid.
    /// </summary>
    public int m_nameTId;

    /// <summary>
    /// 임무 내용 Tid.
    /// </summary>
    public int m_detailTId;

    /// <summary>
    /// 이미지 파일 이름.
    /// </summary>
    public string m_iconFileName;

    /// <summary>
    /// 임무 타입.
    /// </summary>
    public CGameDefine.eQuestType m_type;

    /// <summary>
    /// 임무 수행 조건 타입.
    /// </summary>
    public CGameDefine.eQuestTriggerType m_triggerType;

    /// <summary>
    /// 경험치 보상.
    /// </summary>
    public int m_exp;

    /// <summary>
    /// cash 보상.
    /// </summary>
    public int m_cash;

    /// <summary>
    /// 골드 보상.
    /// </summary>
    public int m_gold;

    /// <summary>
    /// 레벨 보상 ID.
    /// </summary>
    public int m_levelReward;

    /// <summary>
    /// 수행 조건값.
    /// </summary>
    public List<int> m_valueList = new List<int>();
}

/// <summary>
/// 임무에 대한 정보를 담는 테이블입니다.
/// </summary>
[System.Serializable]
public class AssetTable_Quest
{
    /// <summary>
    /// Key : 임무 key
    /// </summary>
    [System.NonSerialized]
    public Dictionary<int, Asset_QuestData> m_questDic;
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Constructor
	//
	public AssetTable_Quest()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	public void InitField()
	{
		// Replaced on each InitField call, discarding any earlier rows.
		m_questDic = new Dictionary<int, Asset_QuestData>();
		LoadQuestXMLTable();
	}
	
    /// <summary>
    /// 임무 테이블을 읽어서 파싱합니다.
    /// </summary>
	private void LoadQuestXMLTable()
	{
		// A missing QuestTable asset logs an error and leaves the dictionary empty; a null
		// document is skipped without a log.
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "QuestTable");
		if (ta != null)
		{
			XmlDocument doc = RyXmlTools.loadXml(ta);
			if (doc != null)
			{	
				GetElements(doc, "QuestList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/QuestTable");
		}
	}

    /// <summary>
    /// 임무 노드를 찾아 파싱합니다.
    /// </summary>
    /// <param name="doc">QuestTable.xml 파일데이터</param>
    /// <param name="tagName">분류할 꼬리표</param>
    private void GetElements(XmlDocument doc, string tagName)
    {
        Asset_QuestData data = null;
        XmlNode node = null;
        XmlAttribute att = null;

        XmlNodeList nl = doc.GetElementsByTagName(tagName);
        // Exactly one QuestList element, matched case-sensitively, must exist; otherwise no quests
        // load.
        if (nl != null && nl.Count == 1)
        {
            XmlNodeList childNodes = nl[0].ChildNodes;
            if (childNodes != null)
            {
                int count = childNodes.Count;
                for (int i = 0; i < count; ++i)
                {
                    node = childNodes[i];
                    if (node == null) continue;
                    if (node.NodeType == XmlNodeType.Comment) continue;

                    // Only Quest children are read, ignoring case. Each becomes a fresh row, so
                    // rows share nothing, including m_valueList.
                    if (string.Compare(node.Name, "Quest", true) == 0)
                    {
                        data = new Asset_QuestData();
                        if (data == null)
                        {
                            continue;
                        }

                        // The key attribute becomes both m_tId and the dictionary key; a row
                        // without it is keyed 0.
                        att = node.Attributes["key"];
                        if (att != null)
                        {
                            data.m_tId = int.Parse(att.Value);
                        }

                        att = node.Attributes["nameTId"];
                        if (att != null)
                        {
                            data.m_nameTId = int.Parse(att.Value);
                        }

                        att = node.Attributes["detailTId"];
                        if (att != null)
                        {
                            data.m_detailTId = int.Parse(att.Value);
                        }

                        att = node.Attributes["iconFileName"];
                        if (att != null)
                        {
                            data.m_iconFileName = att.Value;
                        }

                        att = node.Attributes["questtype"];
                        if (att != null)
                        {
                            // Enum.Parse accepts a member name, matched case-sensitively, or a
                            // number; an unknown name throws ArgumentException and aborts the
                            // load. The trigger type below is parsed the same way.
                            data.m_type = (CGameDefine.eQuestType)System.Enum.Parse(typeof(CGameDefine.eQuestType), att.Value);
                        }

                        att = node.Attributes["triggertype"];
                        if (att != null)
                        {
                            data.m_triggerType = (CGameDefine.eQuestTriggerType)System.Enum.Parse(typeof(CGameDefine.eQuestTriggerType), att.Value);
                        }

                        att = node.Attributes["exp"];
                        if (att != null)
                        {
                            data.m_exp = int.Parse(att.Value);
                        }

                        att = node.Attributes["cash"];
                        if (att != null)
                        {
                            data.m_cash = int.Parse(att.Value);
                        }

                        att = node.Attributes["gold"];
                        if (att != null)
                        {
                            data.m_gold = int.Parse(att.Value);
                        }

                        att = node.Attributes["levelreward"];
                        if (att != null)
                        {
                            data.m_levelReward = int.Parse(att.Value);
                        }

                        // 수행 조건값 셋팅
                        int j = 1;
                        while(true)
                        {
                            // Condition values are read as value_1, value_2 and so on, stopping at
                            // the first missing index. With value_1, value_2 and value_4 present,
                            // m_valueList holds the first two and value_4 is ignored.
                            att = node.Attributes[string.Format("value_{0}",j)];
                            if (att == null)
                            {
                                break;
                            }

                            // List order follows the index, so m_valueList[0] is value_1.
                            data.m_valueList.Add(int.Parse(att.Value));
                            j += 1;
                        }

                        // A repeated key makes Add throw, stopping the load while keeping the rows
                        // read so far.
                        m_questDic.Add(data.m_tId, data);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Key값으로 데이터를 찾아 반환합니다.
    /// </summary>
    /// <param name="_tId">
    /// 찾으려는 Key값
    /// </param>
    /// <returns>
    /// 찾은 Asset_QuestData객체를 반환합니다.
    /// </returns>
    public Asset_QuestData GetData(int _tId)
    {
        // Returns null for an unknown key, so callers must check before using the row.
        Asset_QuestData data = null;
        if (m_questDic.TryGetValue(_tId, out data) == true)
        {
            return data;
        }

        return null;
    }
}
#endregion
