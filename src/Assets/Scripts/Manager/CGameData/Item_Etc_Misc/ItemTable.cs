/*
 * Loads item definitions and bundle price lists from XML text assets, and turns each item's spawn
 * weight into a pool of repeated pids used for cyclic or random drops. InitField has to run first:
 * it reads the ItemTable asset one group at a time (DynamicItem, StaticItem, LobbyItem, EtcItem).
 * Each item goes into m_itemTable by tid and, when it has a pid, into m_itemProbTable by pid; then
 * the ItemBundleTable asset is read. Drop helpers take a pid from a pool and turn it back into an
 * ItemModel through the pid dictionary. The pools, two cursors and a scratch list are state shared
 * across calls, and Reset_StartPlay passes the pools to a shuffle helper before play.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;

using Object = UnityEngine.Object;

[Serializable]
public class ItemTable
{
    /// <summary>
    /// Every item from every group, keyed by tid. GetElements skips a tid that is already present,
    /// so when a tid repeats, the group loaded first wins, in the order Dynamic, Static, Lobby,
    /// Etc.
    /// </summary>
    [NonSerialized]
    public Dictionary<string, ItemModel> m_itemTable = new Dictionary<string, ItemModel>();
    /// <summary>
    /// Holds only items whose pid differs from Asset_Common.InvalidID, keyed by pid. The pools
    /// store pids, so every pool draw is resolved through this dictionary. Dictionary.Add throws on
    /// a repeated key, so pids must be unique across all groups.
    /// </summary>
    [NonSerialized]
    public Dictionary<int, ItemModel> m_itemProbTable = new Dictionary<int, ItemModel>();

    [NonSerialized]
    public List<ItemModel> m_itemTable_Dynamic = new List<ItemModel>();
    [NonSerialized]
    public List<ItemModel> m_itemTable_Static = new List<ItemModel>();
    [NonSerialized]
    public List<ItemModel> m_itemTable_Lobby = new List<ItemModel>();

    /// <summary>
    /// Tids in the order they were read, one list per group. The pool step in GetElements walks the
    /// tail of its list to find the items the current block just added.
    /// </summary>
    [NonSerialized]
    public List<string> m_dynamicItemTidList = new List<string>();
    [NonSerialized]
    public List<string> m_staticItemTidList = new List<string>();
    [NonSerialized]
    public List<string> m_lobbyItemTidList = new List<string>();
    [NonSerialized]
    public List<string> m_etcItemTidList = new List<string>();

    /// <summary>
    /// Cursors for the round-robin walk over the dynamic and static pools. Each is reduced modulo
    /// the pool size before use, so it never runs past the pool.
    /// </summary>
    private int m_itorDynamicItem = 0;
    private int m_itorStaticItem = 0;

    /// <summary>
    /// Each pid appears here once per whole percentage point of its share of its block's total
    /// spawn weight, so a uniform pick over the list follows the weights. The property returns the
    /// live list, and any change a caller makes alters later draws.
    /// </summary>
    private List<int> m_dynamicItemProbabilityPool = new List<int>();
    public List<int> DynamicItemProbabilityPool
    {
        get { return m_dynamicItemProbabilityPool; }
    }
    private List<int> m_staticItemProbabilityPool = new List<int>();
    public List<int> StaticItemProbabilityPool
    {
        get { return m_staticItemProbabilityPool; }
    }

    /// <summary>
    /// Scratch list shared by GetSubDynamicItemProbPool and GetRandomDynamicItemTidForSpawn. It is
    /// cleared at the start of each filtered draw, and only one pid from it leaves either method.
    /// </summary>
    private List<int> m_tempItemProbabilityPool = new List<int>();

    /// <summary>
    /// Item definitions load before bundles, and both assets come from PatchManager's Tables
    /// bundle. If an asset is missing or yields no XmlDocument, its loader returns without error
    /// and leaves its table empty.
    /// </summary>
    public void InitField()
    {
        // 아이템 테이블은 LoadItemTable에서 처리 (xml 변경 관련)
        LoadItemTable();

        LoadItemBundleTable();
    }

    #region Import Page Load Item Table
    /// <summary>
    /// Reads three XML tables through XmlParser in turn, adding to the shared tid and pid
    /// dictionaries. The lobby pass gives a null pool, so CalculateSpawnWeightPool adds nothing for
    /// it.
    /// </summary>
    private void LoadItemTableByXmlParser()
    {
        //클라이언트 로딩
        PluginManager.Instance.StatusLog(LocalizeManager.Instance.GetText(17026), 0);

        // Dynamic Item Table 로드
        LoadItemTableByXmlParser("tables/ItemTable_Dynamic", m_itemTable, m_itemProbTable, m_itemTable_Dynamic, m_dynamicItemProbabilityPool);
        // Static Item Table 로드
        LoadItemTableByXmlParser("tables/ItemTable_Static", m_itemTable, m_itemProbTable, m_itemTable_Static, m_staticItemProbabilityPool);
        // Lobby Item Table 로드
        LoadItemTableByXmlParser("tables/ItemTable_Lobby", m_itemTable, m_itemProbTable, m_itemTable_Lobby, null);
    }

    private void LoadItemTableByXmlParser(string pathName, Dictionary<string, ItemModel> itemTable, Dictionary<int, ItemModel> itemProbTable, List<ItemModel> itemModelList, List<int> probabilityPool)
    {
        itemModelList = XmlParser.Read<ItemModel>(pathName);
        int totalWeight = 0;

        for (int i = 0, max = itemModelList.Count; i < max; ++i)
        {
            ItemModel model = itemModelList[i];
			model.InitExt();

            m_itemTable.Add(model.tid, model);

            // 동적 아이템 일 경우 확률 풀에서 사용할 PID를 키 값으로 item model을 가진 딕셔너리를 별도로 유지
            if (model.pid != Asset_Common.InvalidID)
            {
                m_itemProbTable.Add(model.pid, model);
            }

            // 전체 아이템 가중치 합산
            totalWeight += model.spawnWeight;
        }

        // 가중치를 고려한 아이템 소환 확률
        if (totalWeight > 0)
        {
            CalculateSpawnWeightPool(totalWeight, itemModelList, probabilityPool);
        }
    }

    // 확률 풀에 등록하기
    // 100개 기준의 확률 풀
    private void CalculateSpawnWeightPool(int totalWeight, List<ItemModel> itemModelList, List<int> probabilityPool)
    {
        // A null pool means the group takes no part in weighted spawning.
        if (probabilityPool == null)
        {
            return;
        }

        // 가중치를 고려한 아이템 소환 확률
        for (int i = 0, max = itemModelList.Count; i < max; ++i)
        {
            ItemModel model = itemModelList[i];

            // total weight : 100 = pid weight : x -> x = (pid weight / total weight) * 100
            float result = (float)model.spawnWeight / (float)totalWeight;
            // Rounding up means the pool can exceed 100 entries. Weights 1 and 2 (total 3) give
            // 33.3 and 66.7, which become 34 and 67, so the pool holds 101 entries.
            result *= 100f;

            // 소수점으로 표현되는 결과 값을 
            model.m_weightAfterSpawn = Mathf.CeilToInt(result);

            // 소수점 이하 무조건 올림 한 뒤, 100개의 확률 풀에 적용
            for (int j = 0; j < model.m_weightAfterSpawn; ++j)
            {
                probabilityPool.Add(model.pid);
            }
        }
    }
    #endregion

    /// <summary>
    /// The Lobby and Etc groups pass no pool, so they keep the default eNone probability type and
    /// add nothing to any pool.
    /// </summary>
    private void LoadItemTable()
    {
        TextAsset itemTableAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "ItemTable");

        if (itemTableAsset == null)
        {
            return;
        }

        XmlDocument doc = RyXmlTools.loadXml(itemTableAsset);
        if (doc == null)
        {
            return;
        }

        // Dynamic Item Table 로드 (테이블에 입력된 엘리먼트 갯수로 템플릿 리스트의 갯수는 추후 변경 가능함)
        GetElements(doc, "DynamicItem", m_dynamicItemTidList, m_dynamicItemProbabilityPool, Asset_Common.ItemProbabilityTable.eDynamicProbability);

        // Static Item Table 로드 (테이블에 입력된 엘리먼트 갯수로 템플릿 리스트의 갯수는 추후 변경 가능함)
        GetElements(doc, "StaticItem", m_staticItemTidList, m_staticItemProbabilityPool, Asset_Common.ItemProbabilityTable.eStaticProbability);

        // Lobby Item Table 로드 (테이블에 입력된 엘리먼트 갯수로 템플릿 리스트의 갯수는 추후 변경 가능함)
        GetElements(doc, "LobbyItem", m_lobbyItemTidList, null);

        // Etc Item Table 로드
        GetElements(doc, "EtcItem", m_etcItemTidList, null);
    }

    /// <summary>
    /// Each element named tagName is read as one block. Its child nodes become items, and once the
    /// block is done its items' weights are turned into pool entries. Several blocks with the same
    /// tag therefore get separate percentages appended to the same pool.
    /// </summary>
    private void GetElements(XmlDocument doc, string tagName, List<string> tidList, List<int> probabilityPool, Asset_Common.ItemProbabilityTable probabilityType = Asset_Common.ItemProbabilityTable.eNone)
    {
        // 엘리먼트 (태그) 얻기
        XmlNodeList nodeList = doc.GetElementsByTagName(tagName);
        if (nodeList == null)
        {
            return;
        }

        // 로비 아이템일 경우 AutoItemUsing 저장값을 초기화하기 위함
        bool itemTypeCheck = string.Compare(tagName, "LobbyItem") == 0 ? true : false;

        ItemModel model = null;
        for (int i = 0, maxCount = nodeList.Count; i < maxCount; ++i)
        {
            XmlNodeList itemList = nodeList[i].ChildNodes;
            if (itemList == null)
            {
                continue;
            }

            // Remembers where this block's tids begin, so the weighting below covers only items
            // from this block. With a null tidList the value is 0 and is not used.
            int tidStartIndex = tidList != null ? tidList.Count : 0;

            // 총 가중치 (테이블에 입력된 아이템의 가중치가 다 다를 경우 합산을 위한 변수)
            int totalWeight = 0; 

            for (int j = 0, jmax = itemList.Count; j < jmax; ++j)
            {
                XmlNode listNode = itemList[j];
                // Comment nodes are skipped, and every other child must carry a tid attribute. All
                // other attributes are optional. Numeric ones go through int.Parse, which throws
                // on malformed text and stops the load.
                if (listNode.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }
                string tid = listNode.Attributes["tid"].Value;
                    
                // The check runs against the table shared by all groups, so a tid already loaded
                // by an earlier group or block is logged and the later entry is dropped whole,
                // including its pid and weight.
                if (m_itemTable.ContainsKey(tid))
                {
                    Debug.LogError("[오류] 동일한 tid를 가진 ItemModel이 존재함 (ItemTable): " + tid);
                    continue;
                }

                model = new ItemModel();

                model.tid = tid;

                XmlAttribute attribute = listNode.Attributes["pid"];
                if (attribute != null)
                {
                    model.pid = int.Parse(attribute.Value);
                }

                attribute = listNode.Attributes["name"];
                if (attribute != null)
                {
                    model.nameTextTid = int.Parse(attribute.Value);
                }

                attribute = listNode.Attributes["desc"];
                if (attribute != null)
                { 
                    model.descTextTid = int.Parse(attribute.Value);
                }

                attribute = listNode.Attributes["prefab"];
                if (attribute != null)
                {
                    model.prefab = attribute.Value;
                }

                attribute = listNode.Attributes["partsItem"];
                if (attribute != null)
                {
                    // "None" or an empty value maps to PartsItem.MaxPart. Any other text must name
                    // a PartsItem member exactly, or Enum.Parse throws.
                    if (string.Compare(attribute.Value, "None") == 0 || string.IsNullOrEmpty(attribute.Value) == true)
                        model.partsItem = Shared.CGameDefine.PartsItem.MaxPart;
                    else
                        model.partsItem = (Shared.CGameDefine.PartsItem)Enum.Parse(typeof(Shared.CGameDefine.PartsItem), attribute.Value);
                }

                attribute = listNode.Attributes["icon"];
                if (attribute != null)
                {
                    model.icon = attribute.Value;
                }

                attribute = listNode.Attributes["spawnWeight"];
                if (attribute != null)
                {
                    model.spawnWeight = int.Parse(attribute.Value);
                }

                attribute = listNode.Attributes["comboCannonWeight"];
                if (attribute != null)
                {
                    model.comboCannonWeight = int.Parse(attribute.Value);
                }

                // 골드로 구입할 경우
                attribute = listNode.Attributes["money"];
                // When both money and cash are present, the gold price wins. With neither, an
                // error is only logged, and the item keeps its default price and payment type.
                if (attribute != null)
                {
                    model.price = int.Parse(attribute.Value);
                    model.m_paymentType = Asset_Common.PaymentType.eGold;
                }
                else // 캐쉬로 구입할 경우
                {
                    attribute = listNode.Attributes["cash"];
                    if (attribute != null)
                    {
                        model.price = int.Parse(attribute.Value);
                        model.m_paymentType = Asset_Common.PaymentType.eCash;
                    }
                    else
                    {
                        Debug.LogError("[Error] 돈이 없습니다");
                    }
                }
                
                attribute = listNode.Attributes["bundleTID"];
                if (attribute != null)
                {
                    model.bundleTID = int.Parse(attribute.Value);
                }

                attribute = listNode.Attributes["action"];
                if (attribute != null)
                {
                    model.action = attribute.Value;
                }

                attribute = listNode.Attributes["useGameMode"];
                if (attribute != null)
                {
                    model.useGameMode = int.Parse(attribute.Value);
                }

                model.m_probabilityType = probabilityType;

                m_itemTable.Add(tid, model);

                // 동적 아이템 일 경우 확률 풀에서 사용할 PID를 키 값으로 item model을 가진 딕셔너리를 별도로 유지
                // 정적 아이템 일 경우 상점 혹은 키 값을 이용하여 Tid로 데이터 요청
                if (model.pid != Asset_Common.InvalidID)
                {
                    m_itemProbTable.Add(model.pid, model);
                }

                if (tidList != null)
                {
                    tidList.Add(tid);
                }

                // 전체 아이템 가중치 합산
                if (model.spawnWeight > 0)
                {
                    totalWeight += model.spawnWeight;
                }

                // 로비 아이템이면 AutoItemUsing PlayerPrefs로 초기화
                if (itemTypeCheck == true)
                {
                    // For each lobby item, a saved auto-use value stored under the key built from
                    // Asset_Common.AutoUsingItem and the tid is overwritten with 0 through
                    // CommonUtility.SaveCache on every load. No key is created if none exists.
                    string PlayerPrefsKey = string.Format(Asset_Common.AutoUsingItem, tid);
                    if (PlayerPrefs.HasKey(PlayerPrefsKey) == true)
                        CommonUtility.SaveCache(PlayerPrefsKey, 0);
                }
            }

            // 가중치를 고려한 아이템 소환 확률
            if (probabilityPool != null)
            {
                // Walks only the tids this block added. LoadItemTable passes a non-null tidList
                // with every non-null pool.
                for (int j = tidStartIndex, tidCount = tidList.Count; j < tidCount; ++j)
                {
                    string tid = tidList[j];
                    ItemModel model2 = m_itemTable[tid];
                    if (model2 == null)
                    {
                        continue;
                    }

                    // total weight : 100 = pid weight : x -> x = (pid weight / total weight) * 100
                    float result = (float)model2.spawnWeight / (float)totalWeight;
                    // The cast drops the fraction. Weights 1 and 2 (total 3) give 33.3 and 66.7,
                    // which become 33 and 66, so the block adds 99 entries. Weights 3, 3 and 4
                    // (total 10) give exactly 30, 30 and 40. An item whose share is under 1% gets
                    // no entries.
                    result *= 100f;

                    // 소수점으로 표현되는 결과 값을 
                    model2.m_weightAfterSpawn = (int)result;

                    // 소수점 이하 무조건 버림 한 뒤, 100개의 확률 풀에 적용
                    for (int k = 0; k < model2.m_weightAfterSpawn; ++k)
                    {
                        probabilityPool.Add(model2.pid);
                    }
                }
            }
        }
    }

    #region 잡몹이 드랍하는 복수의 아이템
    // 보스가 아이템을 드랍하는 상황에서도 쓰일 수 있음
    public void SetSubDynamicItemProbPool(List<int> poolList, int ex01 = -1, int ex02 = -1)
    {
        // If the dynamic pool is empty, the method returns before Clear, so poolList keeps
        // whatever it held.
        int poolCount = m_dynamicItemProbabilityPool.Count;
        if (poolCount == 0)
        {
            return;
        }

        poolList.Clear();

        for (int i = 0; i < poolCount; ++i)
        {
            int pid = m_dynamicItemProbabilityPool[i];
            // Drops every copy of ex01 and ex02, and the remaining pids keep their relative
            // weights. For example, a 30/30/40 pool with ex01 set to the first pid leaves 70
            // entries, giving the others 30/70 and 40/70.
            if (pid == ex01 || pid == ex02)
            {
                continue;
            }

            poolList.Add(m_dynamicItemProbabilityPool[i]);
        }        
    }

    // 랜덤으로 생성된 동전통이 필요로 하는 드랍 아이템의 SetSubDynamicItemProbPool
    public int GetSubDynamicItemProbPool(List<int> poolList, int exceptPID = -1)
    {
        // An empty caller list yields Asset_Common.InvalidID.
        int poolCount = poolList.Count;
        if (poolCount == 0)
        {
            return Asset_Common.InvalidID;
        }

        int random = 0;

        // 첫 번째 동전통 이후 중복되는 확률 풀 아이템 탐색
        if (exceptPID == Asset_Common.InvalidID)
        {
            // Random.Range with int bounds excludes the upper bound, so the index runs 0 to
            // poolCount-1. Each pid's chance equals its share of the list's entries.
            random = UnityEngine.Random.Range(0, poolCount);
            return poolList[random];
        }

        // Otherwise every copy of exceptPID is left out of the scratch list before the pick. If
        // nothing else remains, the result is InvalidID.
        m_tempItemProbabilityPool.Clear();

        for (int i = 0; i < poolCount; ++i)
        {
            if (exceptPID == poolList[i])
            {
                continue;
            }

            m_tempItemProbabilityPool.Add(poolList[i]);
        }

        poolCount = m_tempItemProbabilityPool.Count;
        if (poolCount == 0)
        {
            return Asset_Common.InvalidID;
        }

        random = UnityEngine.Random.Range(0, poolCount);
        return m_tempItemProbabilityPool[random];
    }

    /// <summary>
    /// Returns null when the draw yields InvalidID or a pid that is not in m_itemProbTable.
    /// </summary>
    public ItemModel GetSubDynamicItemModel(List<int> poolList, int exceptPID = -1)
    {
        int probabilityItemPID = GetSubDynamicItemProbPool(poolList, exceptPID);
        ItemModel itemModel = GetItemModelForPID(probabilityItemPID);

        return itemModel;
    }
    #endregion

    // 동적 아이템일 경우 확률 풀에 있는 아이템의 pid를 가져옴 (게임 시작 시)
    private int GetRandomDynamicItemTidForSpawn(int exceptPID = -1)
    {
        int poolCount = m_dynamicItemProbabilityPool.Count;
        if (poolCount == 0)
        {
            return Asset_Common.InvalidID;
        }

        int random = 0;

        // 첫 번째 동전통은 확률 풀을 순서대로 순환
        if (exceptPID == Asset_Common.InvalidID)
        {
            // The %= writes the wrapped value back before the increment, so the cursor stays at
            // most poolCount. With 99 entries, a cursor of 99 becomes 0 on the next call. Over one
            // full cycle each pid comes up exactly as often as it has entries, in the pool's
            // current order.
            int index = m_itorDynamicItem %= poolCount;
            m_itorDynamicItem++;

            return m_dynamicItemProbabilityPool[index];
        }


        // 첫 번째 동전통 이후 중복되는 확률 풀 아이템 탐색
        m_tempItemProbabilityPool.Clear();

        // When exceptPID is set, the draw is random rather than cyclic and excludes every copy of
        // exceptPID. m_itorDynamicItem is left untouched.
        for (int i = 0; i < poolCount; ++i)
        {
            if (exceptPID == m_dynamicItemProbabilityPool[i])
            {
                continue;
            }

            m_tempItemProbabilityPool.Add(m_dynamicItemProbabilityPool[i]);
        }

        poolCount = m_tempItemProbabilityPool.Count;
        if (poolCount == 0)
        {
            return Asset_Common.InvalidID;
        }

        random = UnityEngine.Random.Range(0, poolCount);
        return m_tempItemProbabilityPool[random];
    }

    // 정적 아이템일 경우 확률 풀에 있는 아이템의 pid를 가져옴 (게임 시작 시)
    private int GetRandomStaticItemTidForSpawn()
    {
        int poolCount = m_staticItemProbabilityPool.Count;
        if (poolCount == 0)
        {
            return Asset_Common.InvalidID;
        }

        // Same wrapped-cursor scheme as the dynamic pool, with its own counter and no exclusion.
        int index = m_itorStaticItem %= poolCount;
        m_itorStaticItem++;

        return m_staticItemProbabilityPool[index];
    }

    /// <summary>
    /// 순환하는 순서대로
    /// </summary>
    /// <returns></returns>
    public ItemModel GetDynamicItemPrefabForSpawn(int exceptPID = -1)
    {
        // Resolves the next pool pid to its model. The result is null when the pool is empty or
        // the pid is not registered.
        int tid = GetRandomDynamicItemTidForSpawn(exceptPID);
        ItemModel itemModel = GetItemModelForPID(tid);

        return itemModel;
    }

    /// <summary>
    /// Returns the prefab name and, through tid, the item's tid. When no model is found, tid is set
    /// to empty and the result is null.
    /// </summary>
    public string GetStaticItemPrefabForSpawnName(out string tid)
    {
        int pid = GetRandomStaticItemTidForSpawn();
        ItemModel itemModel = GetItemModelForPID(pid);
        if(itemModel == null)
        {
            tid = string.Empty;
            return null;
        }

        tid = itemModel.tid;
        return itemModel.prefab;
    }

    // UI에서 tid로 아이템 프리팹 오브젝트를 얻어갈 수 있음
    public ItemModel GetItemModel(string tid)
    {
        // An empty or unknown tid returns null instead of throwing from the dictionary indexer.
        if (string.IsNullOrEmpty(tid) == true)
        {
            return null;
        }

        if (m_itemTable.ContainsKey(tid) == false)
        {
            return null;
        }

        return m_itemTable[tid];
    }

    // 내부적으로 tid로 프리팹 이름을 얻어오기 위해 사용
    public string GetItemPrefabName(string tid)
    {
        if (string.IsNullOrEmpty(tid) == true)
        {
            return null;
        }

        if (m_itemTable.ContainsKey(tid) == false)
        {
            return null;
        }

        return m_itemTable[tid].prefab;
    }

    // 내부적으로 tid로 pid를 얻어오기 위해 사용
    public int GetItemPID(string tid)
    {
        // An empty or unknown tid yields Asset_Common.InvalidID.
        if (string.IsNullOrEmpty(tid) == true)
        {
            return Asset_Common.InvalidID;
        }

        if (m_itemTable.ContainsKey(tid) == false)
        {
            return Asset_Common.InvalidID;
        }

        return m_itemTable[tid].pid;
    }

    public ItemModel GetItemModelForPID(int pid)
    {
        if (m_itemProbTable.ContainsKey(pid) == false)
        {
            return null;
        }

        return m_itemProbTable[pid];
    }

    /// <summary>
    /// An unregistered pid yields an empty string, not null.
    /// </summary>
    public string GetItemAction(int pid)
    {
        ItemModel tempItem = GetItemModelForPID(pid);
        return tempItem != null ? tempItem.action : string.Empty;
    }

    #region Item Bundle Table
    
    [NonSerialized]
    public Dictionary<int, ItemBundle> m_itemBundleTable = new Dictionary<int, ItemBundle>();

    /// <summary>
    /// Only the first ItemBundleList element is read. Each non-comment child is a bundle whose int
    /// tid attribute is required and must be unique; a repeated tid is logged and skipped.
    /// </summary>
    private void LoadItemBundleTable()
    {
        TextAsset backupTextAsset = Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "ItemBundleTable");
        if (backupTextAsset == null)
        {
            return;
        }

        XmlDocument doc = RyXmlTools.loadXml(backupTextAsset);
        if (doc == null)
        {
            return;
        }

        XmlNodeList nodeList = doc.GetElementsByTagName("ItemBundleList");
        if (nodeList == null)
        {
            return;
        }

        XmlNodeList itemBundleList = nodeList[0].ChildNodes;
        if (itemBundleList == null)
        {
            return;
        }

        ItemBundle tempData;
        XmlAttribute attribute;
        for (int i = 0, max = itemBundleList.Count; i < max; ++i)   // root/ItemBundleList/Bundle
        {
            XmlNode node = itemBundleList[i];
            if (node.NodeType == XmlNodeType.Comment)
            {
                continue;
            }

            attribute = node.Attributes["tid"];
            int key = int.Parse(attribute.Value);
            if (m_itemBundleTable.ContainsKey(key) == true)
            {
                Debug.LogError("[오류] 동일한 tid를 가진 ItemBundle 데이터가 존재함 (ItemBundleTable): " + key);
                continue;
            }

            tempData = new ItemBundle();
            tempData.m_tid = key;

            Bundle tempBundle = null;

            // Each non-comment child becomes one Bundle option, in document order. Attributes that
            // are absent leave the Bundle defaults.
            XmlNodeList childList = node.ChildNodes;
            for (int j = 0, jMax = childList.Count; j < jMax; ++j)   // root/ItemBundleList/Bundle/소모갯수
            {
                XmlNode childNode = childList[j];

                if (childNode.NodeType == XmlNodeType.Comment)
                {
                    continue;
                }

                tempBundle = new Bundle();

                attribute = childNode.Attributes["count"];
                if (attribute != null)
                {
                    // short.Parse limits count and price to -32768..32767, and Byte.Parse limits
                    // dc to 0..255. Values out of range throw.
                    tempBundle.m_count = short.Parse(attribute.Value);
                }

                attribute = childNode.Attributes["money"];
                if (attribute != null)
                {
                    tempBundle.m_price = short.Parse(attribute.Value);
                    tempBundle.m_payType = Asset_Common.PaymentType.eGold;
                }

                // Cash is read after money and overwrites it, so here the cash price wins when
                // both are present, unlike item prices in GetElements.
                attribute = childNode.Attributes["cash"];
                if (attribute != null)
                {
                    tempBundle.m_price = short.Parse(attribute.Value);
                    tempBundle.m_payType = Asset_Common.PaymentType.eCash;
                }

                attribute = childNode.Attributes["dc"];
                if (attribute != null)
                {
                    tempBundle.m_dc = Byte.Parse(attribute.Value);
                }

                tempData.m_bundleList.Add(tempBundle);
            }

            m_itemBundleTable.Add(key, tempData);
        }

    }

    /// <summary>
    /// An unknown key returns null.
    /// </summary>
    public ItemBundle GetItemBundle(int key)
    {
        if (m_itemBundleTable.ContainsKey(key) == false)
        {
            return null;
        }

        return m_itemBundleTable[key];
    }
    #endregion


    /// <summary>
    /// Passes both pools to CommonUtility.ShuffleList at the start of a play. The cursors are not
    /// reset, so the cyclic walk resumes from its previous position within whatever order the pools
    /// then hold.
    /// </summary>
    public void Reset_StartPlay()
    {
        InitShuffle_ProbabilityPool();
    }
    private void InitShuffle_ProbabilityPool()
    {
        CommonUtility.ShuffleList(m_dynamicItemProbabilityPool);
        CommonUtility.ShuffleList(m_staticItemProbabilityPool);
    }
}
