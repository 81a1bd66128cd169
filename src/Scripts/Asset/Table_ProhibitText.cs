/*
 * Loads per-language lists of prohibited words from the patched Tables bundle and checks text
 * against them. Each child of the single ProhibitTextList element must be named after a
 * SystemLanguage member. The text attributes of that element's children are stored lowercased in
 * the list for that language. CompareText lowercases the input and reports a hit when any stored
 * word occurs anywhere inside it.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;
using Shared;

#region Asset Class 
/// <summary>
/// <para> 업데이트 날짜 : 2015-02-17 </para>
/// <para> ProhibitText.xml 의 내용을 담기 위한 class </para>
/// </summary>
[System.Serializable]
public class AssetTable_ProhibitText
{
    /// <summary>
    /// Key : 언어
    /// </summary>
    [System.NonSerialized]
    public Dictionary<SystemLanguage, List<string>> m_dicText;
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Constructor
	//
	public AssetTable_ProhibitText()
	{
	}
	
	///////////////////////////////////////////////////////////////////////////////////////////////////////
	//
	// Methods
	//
	public void InitField()
	{
		// Created before loading because GetElements adds one list per language into it.
		m_dicText = new Dictionary<SystemLanguage, List<string>>();
		LoadQuestXMLTable();
	}
	
	private void LoadQuestXMLTable()
	{
		TextAsset ta = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "ProhibitTextTable");
		if (ta != null)
		{
			XmlDocument doc = RyXmlTools.loadXml(ta);
			if (doc != null)
			{	
				GetElements(doc, "ProhibitTextList");
			}
		}
		else
		{
			DebugLog.GetInstance().Write(DebugLog.Type.Error, "[Error] Load Error (Step XML Table) : + tables/ProhibitTable");
		}
	}

    /// <summary>
    /// 금지 단어 노드를 찾아 파싱합니다.
    /// </summary>
    /// <param name="doc">ProhibitTable.xml 파일데이터</param>
    /// <param name="tagName">분류할 꼬리표</param>
	private void GetElements(XmlDocument doc, string tagName)
	{
        List<string> list = null;
		XmlNode node = null;
        XmlNode childNode = null;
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
                    //언어별로 탐색
					node = childNodes[i];
					if (node == null)				continue;
					if (node.NodeType == XmlNodeType.Comment)	continue;
					
                    // The element name itself is parsed, case-sensitively, as a SystemLanguage, so
                    // a name that is not a member throws ArgumentException and stops the load.
                    SystemLanguage language = (SystemLanguage)System.Enum.Parse(typeof(SystemLanguage), node.Name);
                    list = new List<string>();

                    int listCount = node.ChildNodes.Count;
                    for (int j = 0; j < listCount; ++j)
                    {
						childNode = node.ChildNodes[j];
                        if (childNode == null) continue;
                        if(childNode.NodeType == XmlNodeType.Comment)   continue;

                        att = childNode.Attributes["text"];
                        if (att != null)
                        {
                            // Words are lowercased on load, so CompareText only has to lowercase
                            // the input.
                            list.Add(att.Value.ToLower());
                        }
                    }

                    // A language that appears twice makes Add throw.
                    m_dicText.Add(language, list);
				}
			}
		}
	}

    /// <summary>
    /// 금지단어가 포함되어있는지 확인합니다.
    /// </summary>
    /// <param name="language">언어</param>
    /// <param name="text">텍스트</param>
    /// <returns>포함되어 있으면 true, 아니라면 false</returns>
    public bool CompareText(SystemLanguage language, string text)
    {
        List<string> tempList = null;
        // A language with no list counts as no match.
        if(m_dicText.TryGetValue(language, out tempList) == false)
        {
            return false;
        }

        // text must not be null. Matching is by substring: with the word bad stored, SoBadly
        // lowercases to sobadly and returns true.
        string localText = text.ToLower();
        int count = tempList.Count;
        for(int i = 0; i < count; ++i)
        {
            if(localText.Contains(tempList[i]))
            {
                return true;
            }
        }

        return false;
    }
}
#endregion
