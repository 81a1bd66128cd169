/*
 * Holds shared enchant data: item-id lists to pick from at random, and effect names to spawn from
 * the "FX" pool. Awake initialises the SState this object owns, and Destroy re-initialises it and
 * then drops it. SpawnEnchantFX plays the first listed effect only when SkillManager reports a
 * positive value for the given key.
 */
using UnityEngine;

using Enchant;
using PathologicalGames;

[System.Serializable]
public class DB_EnchantCommonInfo
{
	public int[] m_partsItemList = null;
	public int[] m_coinItemList = null;
	
	public string[] m_enchantFxNameList = null;

	public DB_EnchantCommonInfo()
	{

	}
	
	public SState EnchantState
	{
		get { return m_enchantState; }
	}
	
	public void Awake()
	{
		EnchantState.Init();
	}
	
	public void Start()
	{
		
	}
	
	public void Destroy()
	{
		m_enchantState.Init();
		m_enchantState = null;
	}
	
    public int GetRandomPartsItem()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length-1. An empty list leaves no valid index, and a null list fails on Length, so the
        // list must hold at least one id.
        int index = Random.Range(0, m_partsItemList.Length);
        return m_partsItemList[index];
    }

    public int GetRandomCoinItem()
    {
        int index = Random.Range(0, m_coinItemList.Length);
        return m_coinItemList[index];
    }

    public void SpawnEnchantFX(int enchantKey, Transform spawnPoint)
    {
        float matchedValue = SkillManager.GetInstance().GetValue(enchantKey);
        // A zero or negative value means the enchant has no effect, so nothing is spawned.
        if (matchedValue > 0)
        {
            string fxName = DB_PlayScene.Instance.m_EnchantCommonDB.m_enchantFxNameList[0];
            SpawnFX(fxName, spawnPoint);
        }
    }
	
	private void SpawnFX(string fxName, Transform spawnPoint)
	{
		SpawnPool pool = PoolManager.Pools["FX"];
		if (pool == null) return;

        Transform spawnObject = pool.Spawn(fxName, spawnPoint.position, Quaternion.identity);
        if (spawnObject)
        {
            // animation
            PackedSprite packedFx = spawnObject.GetComponent<PackedSprite>();
            if (packedFx)
            {
                packedFx.Hide(false);
                packedFx.DoAnim(0);
            }

            // despawn
            FxHelper fxHelper = spawnObject.GetComponent<FxHelper>();
            // The spawned effect goes back to the pool after FxHelper's delay when it has that
            // component, or after one second when it has none.
            if (fxHelper)
            {
                pool.Despawn(spawnObject, fxHelper.despawnDelayTime);
            }
            else
            {
                pool.Despawn(spawnObject, 1f);
            }
        }
    }

	/// <summary>
	/// State
	/// </summary>
				
	private SState m_enchantState = new SState();
	
}
