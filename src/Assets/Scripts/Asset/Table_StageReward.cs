/*
 * Loads stage reward rows from the patched Tables bundle and looks them up by their stageTid
 * attribute. InitField creates m_rewardDic and parses the single stageRewardList element, turning
 * each stageReward child into an Asset_StageRewardData. GetData returns null when no row has the
 * given key.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Shared;

/// <summary>
/// <para> 업데이트 날짜 : 2015-08-26 </para>
/// <para> StageRewardTable.xml 의 내용을 담기 위한 class </para>
/// <para> 스테이지 보상 정보를 읽어들인다. </para>
/// </summary>
[System.Serializable]
public class Asset_StageRewardData
{   
    /// <summary>
    /// Read from stageTid and used as the dictionary key; short.Parse throws OverflowException
    /// outside -32768 to 32767, and the same range applies to m_stage.
    /// </summary>
    public short m_tid;
    public short m_stage;
    /// <summary>
    /// Kept as the raw attribute text; null when the attribute is absent.
    /// </summary>
    public string m_rewardItem;
    public int m_rewardCount;
}

/// <summary>
/// 스테이지 보상 정보를 담는 테이블입니다.
/// </summary>
[System.Serializable]
public class StageRewardTable
{
    /// <summary>
    /// Key : stageTid
    /// </summary>
    [System.NonSerialized]
    public Dictionary<short, Asset_StageRewardData> m_rewardDic;

	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Constructor
	//
	public StageRewardTable()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	public void InitField()
	{
        m_rewardDic = new Dictionary<short, Asset_StageRewardData>();
	    LoadXMLTable();
	}

    /// <summary>
    /// 스테이지 보상 테이블을 읽어서 파싱합니다.
    /// </summary>
    private void LoadXMLTable()
    {
        TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "StageRewardTable");
        if (ta != null)
        {
            XmlDocument doc = RyXmlTools.loadXml(ta);
            if (doc != null)
            {
                // The root tag starts lowercase and GetElementsByTagName is case-sensitive, so the
                // file must use stageRewardList exactly.
                GetElements(doc, "stageRewardList");
            }
        }
        else
        {
            DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/ModeTable");
        }
    }
	
    /// <summary>
    /// 보상 노드를 찾아 파싱합니다.
    /// </summary>
    /// <param name="doc">StageReward.xml 파일데이터</param>
    /// <param name="tagName">분류할 꼬리표</param>
	private void GetElements(XmlDocument doc, string tagName)
	{
        Asset_StageRewardData stageReward = null;
		XmlNode node = null;
		XmlAttribute att = null;
		
		XmlNodeList nl = doc.GetElementsByTagName(tagName);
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
					
					// Child names are matched ignoring case.
					if (string.Compare(node.Name, "stageReward", true) == 0)
					{
						stageReward = new Asset_StageRewardData();
						if (stageReward == null)
						{
							continue;
						}
						
						att = node.Attributes["stageTid"];
						if (att != null)
						{
							stageReward.m_tid =  short.Parse(att.Value);
						}
						
						att = node.Attributes["stage"];
						if (att != null)
						{
                            stageReward.m_stage = short.Parse(att.Value);
						}							

						att = node.Attributes["rewardItem"];
						if (att != null)
						{
                            stageReward.m_rewardItem = att.Value;
						}

						att = node.Attributes["rewardCount"];
						if (att != null)
						{
                            stageReward.m_rewardCount = int.Parse(att.Value);
						}
						
						// Rows are keyed by stageTid, not by stage, so two rows for the same stage
						// with different stageTid values both load, while a repeated stageTid
						// throws.
						m_rewardDic.Add(stageReward.m_tid, stageReward);
					}
				}
			}
		}
	}

    /// <summary>
    /// 스테이지의 보상아템을 가져옵니다.
    /// </summary>
    /// <param name="stage">스테이지</param>
    /// <returns>스테이지의 보상아이템</returns>
    public Asset_StageRewardData GetData(short stage)
    {
        Asset_StageRewardData data = null;
        // The argument is compared with stageTid keys, not with m_stage.
        if(m_rewardDic.TryGetValue(stage, out data) == true)
        {
            return data;
        }

        return null;
    }
}
