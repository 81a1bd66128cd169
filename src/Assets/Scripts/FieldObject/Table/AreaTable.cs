/*
 * Loads the area table from the patched Tables bundle as XML and keeps one Area per tid. Each Area
 * holds its title text id, arrival voice name and clip, and arrival comment id. InitField must run
 * before GetValue, which returns null for tids that were not loaded.
 */
using System.Collections.Generic;
using System.Xml;
using System;
using System.Text;
using UnityEngine;
using PathologicalGames;
using static Asset_Common;

[System.Serializable]
public class Area
{
    public int m_tid = -1;
    public int m_titleTid = 0;
    

    /// <summary>
    /// Voice resource name under Sounds/Voices/ in Resources; the clip itself is loaded into the
    /// non-serialized field below.
    /// </summary>
    public string m_destinationNoticeVoice = null;				// =============도착 안내 음성
    [NonSerialized]
    public AudioClip m_audioClipDestNoticeVoice = null; 

    public int m_destinationCommentTid = 0;						// =============도착 안내 멘트
    
}

[System.Serializable]
public class AreaTable
{
    [NonSerialized]
    public Dictionary<int, Area> m_AreaTable = new Dictionary<int, Area>();

    public void InitField()
    {
        LoadAreaTable();
    }

    private void LoadAreaTable()
    {
        TextAsset txtAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "AreaTable");
        if (txtAsset)
        {
            XmlDocument xmlDoc = RyXmlTools.loadXml(txtAsset);
            if (xmlDoc != null)
            {
                // Each AreaList element's child nodes become Area entries; if loadXml returns
                // null, nothing is added and nothing is logged.
                GetElements(xmlDoc, "AreaList");
            }
        }
        else
        {
            DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[실패] Load Error (AreaTable)");
        }
    }

    private void GetElements(XmlDocument doc, string tagName)
    {
        StringBuilder _strBuilder = new StringBuilder(64);
        Area _data = null;

        XmlNodeList xmlNodeList = doc.GetElementsByTagName(tagName);
        if (xmlNodeList != null)
        {
            for (int j = 0, jmax = xmlNodeList.Count; j < jmax; ++j)
            {
                XmlNodeList chList = xmlNodeList[j].ChildNodes;
                if (chList == null)
                {
                    continue;
                }

                XmlAttribute att;
                for (int i = 0, imax = chList.Count; i < imax; ++i)
                {
                    XmlNode node = chList[i];
                    // tid is required and parsed as an int; a repeated tid is logged and skipped,
                    // so the first row for it wins.
                    int tid = int.Parse(node.Attributes["tid"].Value);
                    if (m_AreaTable.ContainsKey(tid) == true)
                    {
                        DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[에러] 동일한 tid를 가진 Area 객체가 있을시 : " + tid);
                        continue;
                    }

                    // 값셋팅.
                    _data = new Area();
                    _data.m_tid = tid;
                    
                    // Optional attributes keep their defaults when absent: title tid 0, voice
                    // null, comment tid 0.
                    att = node.Attributes["name"];
                    if (att != null)
                    {
                        _data.m_titleTid = int.Parse(att.Value);
                    }

                    att = node.Attributes["destinationNoticeVoice"];
                    if (att != null)
                    {
                        _data.m_destinationNoticeVoice = att.Value;
                    }

                    att = node.Attributes["destinationCommentTid"];
                    if (att != null)
                    {
                        _data.m_destinationCommentTid = int.Parse(att.Value);
                    }
                    

                    // The builder is cleared and reused for each row. When the voice attribute is
                    // absent, Append(null) adds nothing and the path is just the folder prefix.
                    _strBuilder.Remove(0, _strBuilder.Length);
                    _strBuilder.Append("Sounds/Voices/");
                    _strBuilder.Append(_data.m_destinationNoticeVoice);
                    AudioClip voice = Resources.Load(_strBuilder.ToString()) as AudioClip;
                    // A clip that fails to load leaves the field null rather than stopping the
                    // load.
                    if (voice)
                    {
                        _data.m_audioClipDestNoticeVoice = voice;
                    }
                    
                    m_AreaTable.Add(tid, _data);
                }
            }
        }
    }

    public Area GetValue(int key)
    {
        // ContainsKey avoids the KeyNotFoundException that an indexer lookup would throw.
        if (m_AreaTable.ContainsKey(key) == false)
        {
            return null;
        }

        return m_AreaTable[key];
    }
}
