using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CreateItemCoins : MonoBehaviour
{
    public Transform coinDirection;
    public int spawnCoinCount = 8;
    public float minforce = 4.0f;
    public float maxforce = 7.0f;
    public bool bigBox = false;

    [System.NonSerialized]
    public int m_scoreGemItemSpawnCount = 0;
    public int m_scoreGemItemSpawnCountMin = 0;
    public int m_scoreGemItemSpawnCountMax = 0;

    private float m_delayTime = 0.04f;
    public int[] m_inchantIndexList = null;

    private string m_coinPrefabName = null;
    private ItemModel m_itemModel01 = null;
    private ItemModel m_itemModel02 = null;
    private int m_dynamicItemSpawnCount = 0;

    void OnDestroy()
    {
        coinDirection = null;
        m_itemModel01 = null;
        m_itemModel02 = null;
    }

    void OnEnable()
    {
        if (!GameState.IsPlayScene())
        {
            return;
        }

        SelectSpawnItemPrefabs();
    }

    private void SelectSpawnItemPrefabs()
    {
        DecideInchantEffect();
        m_coinPrefabName = AssetTable.Instance.m_ItemTable.GetItemPrefabName("itm_gold");
        if (string.IsNullOrEmpty(m_coinPrefabName))
        {
            Debug.LogWarning("[오류] CreateItemCoins : coinPrefab == null");
        }

        DecideDynamicItem();
        DecideSpawnScoreGemItemCount(m_scoreGemItemSpawnCountMin, m_scoreGemItemSpawnCountMax);
    }

    private void DecideInchantEffect()
    {
        if (gameObject.layer == 23)
        {
            int _Inchant104 = (int)(SkillManager.GetInstance().GetValue(704));
            if (_Inchant104 > 0)
            {
                bigBox = true;
            }
        }
    }

    private void DecideDynamicItem()
    {
        m_dynamicItemSpawnCount = DecideDynamicItemCount();
        DecideDynamicItem(m_dynamicItemSpawnCount);
    }

    private int DecideDynamicItemCount()
    {
        int _spawnDynamicItemCount = 0;
        int _spawnDynamicItemProbModified = 0;
        if (bigBox)
        {
            int _Inchant503 = (int)(SkillManager.GetInstance().GetValue(504));
            if (_Inchant503 > 0)
            {
                _spawnDynamicItemCount = 2;
            }
            else
            {
                _spawnDynamicItemProbModified = ItemManager.Instance.spawnFieldItem.spawnDynamicItemProbabilityFromBigBox;
                int _random = Random.Range(0, 10);
                if (_random < _spawnDynamicItemProbModified)
                {
                    _spawnDynamicItemCount = 1;
                }
                else
                {
                    _spawnDynamicItemCount = 2;
                }
            }
        }
        else
        {
            _spawnDynamicItemProbModified = ItemManager.Instance.spawnFieldItem.spawnDynamicItemProbabilityFromSmallBox;
            int _random = Random.Range(0, 10);
            if (_random < _spawnDynamicItemProbModified)
            {
                _spawnDynamicItemCount = 1;
            }
        }

        return _spawnDynamicItemCount;
    }

    private void DecideDynamicItem(int spawnCount)
    {
        switch (spawnCount)
        {
            case 1:
                DB_ItemProbabilityPool _DB_ItemProbPool = DB_PlayScene.Instance.m_ItemProbPoolDB;
                if (_DB_ItemProbPool.hasFieldGear)
                {
                    m_itemModel01 = AssetTable.Instance.m_ItemTable.GetDynamicItemPrefabForSpawn(-1);
                }
                else
                {
                    m_itemModel01 = AssetTable.Instance.m_ItemTable.GetSubDynamicItemModel(_DB_ItemProbPool.SubDynamicItemProbPool, -1);
                }
                if (m_itemModel01 == null)
                {
                    Debug.Log("m_itemModel01 == null");
                }
                break;
            case 2:
                ItemTable _ItemTable = AssetTable.Instance.m_ItemTable;
                DB_ItemProbabilityPool _DB_ItemProbPool2 = DB_PlayScene.Instance.m_ItemProbPoolDB;

                if (_DB_ItemProbPool2.hasFieldGear)
                {
                    m_itemModel01 = _ItemTable.GetDynamicItemPrefabForSpawn(-1);
                    m_itemModel02 = _ItemTable.GetDynamicItemPrefabForSpawn(m_itemModel01 != null ? m_itemModel01.pid : -1);
                }
                else
                {
                    m_itemModel01 = _ItemTable.GetSubDynamicItemModel(_DB_ItemProbPool2.SubDynamicItemProbPool, -1);
                    m_itemModel02 = _ItemTable.GetSubDynamicItemModel(_DB_ItemProbPool2.SubDynamicItemProbPool, m_itemModel01 != null ? m_itemModel01.pid : -1);
                }
                break;
        }
    }

    private void DecideSpawnScoreGemItemCount(int min, int max)
    {
        m_scoreGemItemSpawnCount = Random.Range(min, max + 1);
    }

    public void Spawn(Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        StartCoroutine(CreateCoinItem(creator, addForce));
        StartCoroutine(CreateScoreGemItem(creator, addForce));
        if (m_dynamicItemSpawnCount > 0)
        {
            CreateDynamicItems(creator, addForce);
        }

        if (creator == Asset_Common.ObjectType.eBox)
        {
            SkillManager _SkillManager = SkillManager.GetInstance();
            int _Inchant104 = (int)(_SkillManager.GetValue(104));
            if (_Inchant104 > 0)
            {
                StartCoroutine(CreatePartsItemForInchant(creator, addForce));
            }

            _Inchant104 = (int)(_SkillManager.GetValue(203));
            if (_Inchant104 > 0)
            {
                StartCoroutine(CreateCoinForInchant(creator, addForce));
            }
        }
    }

    public void SpawnForComboCannon()
    {
        var _pid = AssetTable.Instance.m_comboCannonItemTable.GetRandomItemPID();
        if (_pid == -1)
        {
            return;
        }

        var _item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(_pid);
        if (_item == null)
        {
            return;
        }

        CreateItem(_item.prefab, _item.tid, Asset_Common.ObjectType.eNone);
    }

    IEnumerator CreateCoinItem(Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        SmartBalanceManager _SmartMgr = SmartBalanceManager.GetInstance();
        int _SmartCount = _SmartMgr.GetCount(SmartBalanceManager.SmartType.Coin);
        bool _OddNumber = _SmartCount % 2 == 1;
        int _AddSmartSpawn = _SmartMgr.GetActive(SmartBalanceManager.SmartType.Coin) ? (_OddNumber ? 1 : 2) : 0;

        for (int i = 0; i < spawnCoinCount + _AddSmartSpawn; i++)
        {
            CreateItem(m_coinPrefabName, "itm_gold", creator, addForce);
            yield return new WaitForSeconds(m_delayTime);
        }
    }

    void CreateDynamicItems(Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        switch (m_dynamicItemSpawnCount)
        {
            case 1:
                if (m_itemModel01 != null)
                {
                    CreateItem(m_itemModel01.prefab, m_itemModel01.tid, creator, addForce);
                }
                break;
            case 2:
                if (m_itemModel01 != null && m_itemModel02 != null)
                {
                    StartCoroutine(CreateItem_DynamicItem2(creator, addForce));
                }
                break;
        }
    }

    IEnumerator CreateScoreGemItem(Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        ItemTable _ItemTable = AssetTable.Instance.m_ItemTable;
        ScoreGemItemManager _ScoreGemItemManager = ItemManager.Instance.m_scoreGemItems;
        SmartBalanceManager _SmartMgr = SmartBalanceManager.GetInstance();
        int _AddSmartSpawn = _SmartMgr.GetActive(SmartBalanceManager.SmartType.Parts) ? 1 : 0;

        for (int i = 0; i < m_scoreGemItemSpawnCount + _AddSmartSpawn; ++i)
        {
            string _Tid = null;
            int arrayId = _ScoreGemItemManager.GetScoreGemItemTID(out _Tid);
            if (arrayId != -1)
            {
                CreateItem(_ItemTable.GetItemPrefabName(_Tid), _Tid, creator, addForce);
            }
            yield return new WaitForSeconds(m_delayTime);
        }
    }

    void CreateItem(string prefabName, string tid, Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        ItemHelper _ItemHelper = null;
        Transform _temp = PathologicalGames.PoolManager.Pools["Item"].Spawn(prefabName, coinDirection.position, Quaternion.identity);
        if (_temp)
        {
            _ItemHelper = _temp.GetComponent<ItemHelper>();
            if (_ItemHelper)
            {
                _ItemHelper.Reused(tid, creator, -1);
            }
            else
            {
                Debug.LogError("[Error] ItemHelper 컴포넌트가 없습니다!");
            }

#if UNITY_4_5 || UNITY_4_6
				_temp.rigidbody.velocity = coinDirection.forward * (Random.Range(minforce, maxforce) + addForce);
#else

            _temp.GetComponent<Rigidbody>().velocity = coinDirection.forward * (Random.Range(minforce, maxforce) + addForce);
#endif
        }
    }

    IEnumerator CreateItem_DynamicItem2(Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        CreateItem(m_itemModel01.prefab, m_itemModel01.tid, creator, addForce);
        yield return new WaitForSeconds(m_delayTime);

        CreateItem(m_itemModel02.prefab, m_itemModel02.tid, creator, addForce);
    }

    IEnumerator CreatePartsItemForInchant(Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        yield return new WaitForSeconds(0.2f);

        int _pid = DB_PlayScene.Instance.m_EnchantCommonDB.GetRandomPartsItem();
        ItemModel _item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(_pid);
        if (_item != null)
        {
            CreateItem(_item.prefab, _item.tid, creator, addForce);
        }
    }

    IEnumerator CreateCoinForInchant(Asset_Common.ObjectType creator, float addForce = 0.0f)
    {
        yield return new WaitForSeconds(0.22f);

        int _pid = DB_PlayScene.Instance.m_EnchantCommonDB.GetRandomCoinItem();
        ItemModel _item = AssetTable.Instance.m_ItemTable.GetItemModelForPID(_pid);
        if (_item != null)
        {
            CreateItem(_item.prefab, _item.tid, creator, addForce);
        }
    }
}
