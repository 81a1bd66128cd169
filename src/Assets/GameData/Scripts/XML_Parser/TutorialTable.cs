/*
 * Loads a table of loading-screen tutorial images from the Tables patch bundle and groups it by
 * level, then answers lookups by level and image index. The singleton getter first reuses any
 * component already in the scene. Otherwise it builds a GameObject carrying one, whose Awake
 * parses the XML into m_LoadingTutorialTable. Each level maps to a TutorialLevel holding its
 * TutorialImage entries in document order. Lookups for a missing level or index yield null, an
 * empty string or Asset_Common.InvalidID instead of throwing. OnDestroy empties the table and
 * drops the static reference so the next access starts over.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class TutorialImage
{
    public string m_tutorialfileName = null;
    /// <summary>
    /// Stays Asset_Common.InvalidID until the parser fills it from the image node's "tid"
    /// attribute.
    /// </summary>
    public int m_tid = Asset_Common.InvalidID;
}

[Serializable]
public class TutorialLevel
{
    public List<TutorialImage> m_tutorialImages = new List<TutorialImage>();

    /// <summary>
    /// Called from LoadingTutorialTable.Clear for each stored level before the dictionary itself is
    /// emptied.
    /// </summary>
    public void Clear()
    {
        for (int i = 0, max = m_tutorialImages.Count; i < max; ++i)
        {
            m_tutorialImages[i] = null;
        }
        m_tutorialImages.Clear();
    }
}

public class LoadingTutorialTable : MonoBehaviour
{
    #region 싱글톤
    static private LoadingTutorialTable instance = null;

    static public LoadingTutorialTable Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(LoadingTutorialTable)) as LoadingTutorialTable;
                if (instance == null)
                {
                    // Adding the component runs its Awake right away, so the table is already
                    // parsed by the time the getter returns.
                    instance = new GameObject("LoadingTutorialTable", typeof(LoadingTutorialTable)).GetComponent<LoadingTutorialTable>();
                }
            }
            return instance;
        }
    }
    #endregion

    private void Awake()
    {
        LoadLoadingTutorialTable();
    }

    void OnDestroy()
    {
        Clear();
        // Clearing the static reference makes the next Instance access find or create a fresh
        // component rather than return a destroyed one.
        instance = null;
    }

    public void Clear()
    {
        foreach (TutorialLevel levelData in m_LoadingTutorialTable.Values)
        {
            // Null entries are skipped; the dictionary is emptied afterwards either way.
            if (levelData != null)
            {
                levelData.Clear();
            }
        }

        m_LoadingTutorialTable.Clear();
    }

    #region Image Table
    
    [NonSerialized]
    public Dictionary<int, TutorialLevel> m_LoadingTutorialTable = new Dictionary<int, TutorialLevel>(); // 테이블 정보

    public TutorialLevel GetValue(int level)
    {
        if (m_LoadingTutorialTable.ContainsKey(level) == false)
        {
            return null;
        }
        return m_LoadingTutorialTable[level];
    }

    /// <summary>
    /// Here tid is a position in the level's list, not the image's m_tid attribute. For example, a
    /// level with 3 images answers tid 0 to 2 and returns null for 3 or more.
    /// </summary>
    public TutorialImage GetSubValue(int level, int tid)
    {
        if (m_LoadingTutorialTable.ContainsKey(level) == false)
        {
            return null;
        }

        int maxCount = m_LoadingTutorialTable[level].m_tutorialImages.Count;
        if (maxCount <= tid)
        {
            return null;
        }

        return m_LoadingTutorialTable[level].m_tutorialImages[tid];
    }

    public string GetTutorialImageFileName(int level, int tid)
    {
        TutorialImage levelData = GetSubValue(level, tid);
        if (levelData == null)
        {
            return string.Empty;
        }

        return levelData.m_tutorialfileName;
    }

    /// <summary>
    /// A known level never reports 0, because the parser skips levels that have no image children.
    /// </summary>
    public int GetCountLevelImages(int level)
    {
        TutorialLevel levelData = GetValue(level);
        if (levelData == null)
        {
            return Asset_Common.InvalidID;
        }

        return levelData.m_tutorialImages.Count;
    }
    #endregion

    private void LoadLoadingTutorialTable()
    {
        TextAsset tableAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "LoadingTutorialTable"); 

        if (tableAsset)
        {
            XmlDocument doc = RyXmlTools.loadXml(tableAsset);
            if (doc != null)
            {
                GetElements(doc, "LoadingTutorialList");
            }
        }
        else
        {
            DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] Load Error (AreaTable)");
        }
    }

    private void GetElements(XmlDocument doc, string tagName)
    {
        // Each element with this tag is walked; its children are level nodes and their children
        // are image nodes.
        XmlNodeList nodeList = doc.GetElementsByTagName(tagName);
        if (nodeList == null)
        {
            return;
        }

        XmlNodeList childList = null;
        for (int k = 0, maxCount = nodeList.Count; k < maxCount; ++k)
        {
            childList = nodeList[k].ChildNodes;
            if (childList == null)
            {
                continue;
            }

            XmlNode node = null;
            for (int j = 0, max = childList.Count; j < max; ++j)    // Level
            {
                node = childList[j];

                // int.Parse throws when the "level" attribute is missing or not numeric, and this
                // stops the whole load.
                int level = int.Parse(node.Attributes["level"].Value);
                // When a level repeats, the first one read is kept and later duplicates are only
                // logged.
                if (m_LoadingTutorialTable.ContainsKey(level) == true)
                {
                    DebugLog.GetInstance().Write(DebugLog.Type.Warning, "[오류] 동일한 level를 가진 TutorialLevel이 존재함 : " + level);
                    continue;
                }


                int numChild = node.ChildNodes.Count;
                // A level node without image children is never added, so GetValue returns null for
                // it.
                if (numChild == 0) continue;

                TutorialLevel levelData = new TutorialLevel();

                TutorialImage tutorialImage = null;
                XmlNode childNode = null;
                for (int i = 0; i < numChild; ++i)
                {
                    childNode = node.ChildNodes[i];

                    tutorialImage = new TutorialImage();
                    tutorialImage.m_tid = int.Parse(childNode.Attributes["tid"].Value);
                    tutorialImage.m_tutorialfileName = childNode.Attributes["fileName"].Value;
                    // Images are appended in child order, so list index i matches the i-th child
                    // node.
                    levelData.m_tutorialImages.Add(tutorialImage);
                }

                m_LoadingTutorialTable.Add(level, levelData);
            }
        }
    }
}
