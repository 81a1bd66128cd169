/*
 * Holds serializable spawn settings and picks a random score gem item ID from a configured list,
 * returning its index, or -1 with an empty ID when the list is empty.
 */
using UnityEngine;

[System.Serializable]
public class SpawnFieldItemInfo
{
    public int[] spawnWeights;
    public string spawnedBigCoinBox;
    public string spawnedSmallCoinBox;
    public bool spawnedStaticItemTidList = true;
    public int spawnDynamicItemProbabilityFromBigBox = 8;
    public int spawnDynamicItemProbabilityFromSmallBox = 2;
}

[System.Serializable]
public class ScoreGemItemManager
{
    public string[] m_scoreGemItemTidList;

    public int GetScoreGemItemTID(out string tid)
    {
        int count = m_scoreGemItemTidList.Length;

        if (count == 0)
        {
            tid = string.Empty;
            return -1;
        }

        // Unity's integer Random.Range excludes the upper bound, so with 3 entries the index is 0,
        // 1 or 2.
        int iRandomItem = Random.Range(0, count);
        tid = m_scoreGemItemTidList[iRandomItem];

        return iRandomItem;
    }
}
