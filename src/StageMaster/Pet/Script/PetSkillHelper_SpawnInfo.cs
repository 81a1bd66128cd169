/*
 * Groups settings for a pet skill that spawns items: a spawn point, delay times and a min/max
 * launch power set in the inspector, plus item ids, count, prefab names, the byInchant variants
 * and random flags filled in at runtime.
 */
using UnityEngine;

[System.Serializable]
public class PetSkillHelper_SpawnInfo
{
    public Transform m_itemSpawnPoint;

    public float m_createItemDelayTime = 0.4f;
    public float m_spawnDelayTime = 0.04f;
    public float m_spawnMinPower = 12.0f;
    public float m_spawnMaxPower = 16.0f;

    /// <summary>
    /// NonSerialized fields are not saved by Unity, so they start at their initializers and must be
    /// filled by code at runtime.
    /// </summary>
    [System.NonSerialized]
    public string m_spawnItemTID;
    [System.NonSerialized]
    public int m_spawnItemPID;
    [System.NonSerialized]
    public BetterList<int> m_spawnItemPIDs = null;
    [System.NonSerialized]
    public int m_spawnItemCount = 1;
    [System.NonSerialized]
    public string m_itemPrefabName;

    [System.NonSerialized]
    public string m_spawnItemTIDbyInchant;
    [System.NonSerialized]
    public int m_spawnItemPIDbyInchant;
    [System.NonSerialized]
    public string m_itemPrefabNameByInchant;

    [System.NonSerialized]
    public bool m_isRandomAll = false;
    [System.NonSerialized]
    public bool m_isRandom = false;
    [System.NonSerialized]
    public int m_inchantValue = 0;
}
