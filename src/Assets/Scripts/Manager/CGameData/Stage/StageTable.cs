/*
 * Holds a stage map table and a stage table and uses them to load data, resolve stage names and
 * drive stage block spawning. InitField loads the map table first and then the stage table,
 * skipping either reference that is null. GetStageName follows a DB key to a map entry, then that
 * entry's m_stageTID to a stage entry. The spawning calls do nothing when m_spawnStageType is
 * eNone or the stage table is missing.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class StageTable
{
    public enum StageSpawnType { eNone, eOrder }

    public StageMapXml m_stageMapXml = null;
    public StageXml m_stageXml = null;

    public StageSpawnType m_spawnStageType = StageSpawnType.eOrder;

    public string m_testStageTID;

    /// <summary>
    /// StartStageBlock resets this to 0 each time a stage is loaded.
    /// </summary>
    [NonSerialized]
    public int m_stageBlockCount = 0;

    public void InitField()
    {
        LoadStageMapXmlTable();
        LoadStageXmlTable();
    }

    public void ClearAll()
    {
        if (m_stageXml != null)
        {
            m_stageXml._DestroyAll();
        }
    }

    private void LoadStageMapXmlTable()
    {
        PluginManager.Instance.StatusLog(LocalizeManager.Instance.GetText(17027), 0);

        if (m_stageMapXml != null)
        {
            m_stageMapXml.LoadXML();
        }
    }

    private void LoadStageXmlTable()
    {
        PluginManager.Instance.StatusLog(LocalizeManager.Instance.GetText(17027), 0);

        if (m_stageXml != null)
        {
            m_stageXml.LoadXML();
        }
    }

    /// <summary>
    /// Returns an empty string when either table, the map entry or the stage entry is missing.
    /// </summary>
    public string GetStageName(short stageDBKey)
    {
        if (m_stageMapXml == null)
        {
            return string.Empty;
        }

        if (m_stageXml == null)
        {
            return string.Empty;
        }

        StageMapData stageMapData = m_stageMapXml.GetStageMapData(stageDBKey);
        if (stageMapData == null)
        {
            return string.Empty;
        }

        StageData stageData = m_stageXml.GetStageData(stageMapData.m_stageTID);
        if (stageData == null)
        {
            return string.Empty;
        }

        return stageData.m_stageName;
    }

    public void StartStageBlock(string tid, ref Transform startPointChar, ref float camOffsetY)
    {
        if (m_spawnStageType == StageSpawnType.eNone)
        {
            return;
        }

        if (m_stageXml == null)
        {
            return;
        }

        // The count is zeroed before loading, so every new stage starts counting from zero.
        m_stageBlockCount = 0;
        m_stageXml.LoadStage(tid, ref startPointChar, ref camOffsetY);
    }

    public void ActiveStageBlock(int count)
    {
        if (m_spawnStageType == StageSpawnType.eNone)
        {
            return;
        }

        if (m_stageXml == null)
        {
            return;
        }

        StageHelper stageHelper = m_stageXml.m_stageHelper;
        if (stageHelper == null)
        {
            return;
        }

        StageBlockInfo stageBlockInfo = m_stageXml.m_stageHelper.m_stageBlockInfo;
        // Unity's bool conversion treats a destroyed StageBlockInfo as missing as well as a null
        // one.
        if (stageBlockInfo)
        {
            stageBlockInfo.ActiveStageBlock(count);
        }
    }

    public StageBlockInfo GetStageBlockInfo()
    {
        // Returns null when the stage table has no helper yet.
        return m_stageXml.m_stageHelper != null ? m_stageXml.m_stageHelper.m_stageBlockInfo : null;
    }
}
