/*
 * A lazily created singleton that records, per stage block, the spawn triggers, coin boxes,
 * zombies and energy registered for it, and combines those counts with coefficients parsed from an
 * XML table. Callers set the current block with SetBlockIndex and then register spawns through
 * AddSpawn, AddSpawnZombie and AddSpawnEnergy. Registrations are dropped while the index is -1.
 * Check runs each per-type SmartBalance object in SmartType order, and those objects read counts
 * and coefficients back through GetInstance. ReleaseSpawn clears all per-block data but keeps the
 * loaded table and the balance objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

public class SmartBalanceManager {

    /// <summary>
    /// Values double as table keys, because LoadTable casts each row's integer Type attribute to
    /// this enum. Check loops from 0 up to MAX, so MAX must stay last.
    /// </summary>
    public enum SmartType
    {
        Life,
        Coin,
        Parts,
        Box,
        Combo,
        Energy,
        MAX
    }

    // AddSpawn 의 스폰 종류
    public static class SMART_BALANCE_SPAWN_WISE
    {
        /// <summary>
        /// AddSpawn compares the kind against the literal 0 rather than this constant. Any other
        /// value is treated as a smart spawn and cast to Trigger_Spawn_Smart.
        /// </summary>
        public const int eCoinBox = 0;      // Trigger_SpawnItem
        public const int SMART_SPAWN = 1;   // Trigger_Spawn_Smart
    }

    // AddSpawnZombie 의 좀비 수
    public static class SMART_BALANCE_SPAWN_ZOMBIE_WISE
    {
        public const int NORMAL_SPAWN = 1;
    }

    /// <summary>
    /// Per-block record. BigBox and SmallBox count only item triggers whose result kind is a big or
    /// small coin box, while ListSpawn holds every item trigger of the block.
    /// </summary>
    public class Spawn
    {
        public BetterList<Trigger_SpawnItem> ListSpawn;
        public BetterList<Trigger_Spawn_Smart> ListSpawn_Smart;

        public int BigBox;
        public int SmallBox;
    }

    public class Spawn_Etc
    {
        public int Count;
    }

    /// <summary>
    /// One row of the balance table. BotList maps a bot nid to a coefficient that _GetBotCoef
    /// multiplies by that bot's level.
    /// </summary>
    public struct SmartData
    {
        public float Base_Coef;
        public float Stage_Coef;
        public float Distance_Coef;
        public float TeamLevel_Coef;
        public float StagePer_Coef;

        public Dictionary<int, float> BotList;
    }
    private static SmartBalanceManager m_Instance;

    private int m_LifeCount;

    private Dictionary<SmartType, SmartData> m_DicSmartData = new Dictionary<SmartType, SmartData>();

    private Dictionary<SmartType, SmartBalance> m_DicSmart = new Dictionary<SmartType, SmartBalance>();
    private Dictionary<int, Spawn> m_DicSpawn = new Dictionary<int, Spawn>();

    private Dictionary<int, int> m_DicZombie = new Dictionary<int, int>();
    private Dictionary<int, int> m_DicEnergy = new Dictionary<int, int>();

    /// <summary>
    /// -1 means no block is current, and every Add method returns without recording while it holds
    /// this value.
    /// </summary>
    private int m_BlockIndex = -1;

    private SmartBalanceManager()
    {
        Init();
		LoadTable();
    }

    public static SmartBalanceManager GetInstance()
    {
        if( m_Instance == null )
        {
            m_Instance = new SmartBalanceManager();
        }

        return m_Instance;
    }

    /// <summary>
    /// Uses Dictionary.Add, so a second call on the same instance throws on the duplicate keys.
    /// </summary>
    public void Init()
    {
        m_DicSmart.Add(SmartType.Life,      new SmartBalance_Life());
        m_DicSmart.Add(SmartType.Coin,      new SmartBalance_Coin());
        m_DicSmart.Add(SmartType.Parts,     new SmartBalance_Parts());
        m_DicSmart.Add(SmartType.Box,       new SmartBalance_Box());
        m_DicSmart.Add(SmartType.Combo,     new SmartBalance_Combo());
        m_DicSmart.Add(SmartType.Energy,    new SmartBalance_Energy());
    }

    public void LoadTable()
    {
		// A missing attribute makes the indexer return null, and the .Value access then throws.
		// Numbers are parsed with the invariant culture, so the table must write "1.5", not "1,5".
		XmlDocument xmldoc = RyXmlTools.loadXml( Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "SmartbalanceTable"));
		if(xmldoc == null)
			return;

		XmlNode node = xmldoc["SmartBalanceList"];
		if(node == null)
			return;

		for (int i = 0; i < node.ChildNodes.Count; ++i)
		{
			XmlNode child = node.ChildNodes[i];

			SmartData tabledata;
			tabledata = new SmartData();

			tabledata.BotList = new Dictionary<int, float>();
			tabledata.Base_Coef = float.Parse(child.Attributes["coef"].Value, CultureInfo.InvariantCulture);
			tabledata.Stage_Coef = float.Parse(child.Attributes["stage_coef"].Value, CultureInfo.InvariantCulture);
			tabledata.Distance_Coef = float.Parse(child.Attributes["distance_coef"].Value, CultureInfo.InvariantCulture);
			tabledata.TeamLevel_Coef = float.Parse(child.Attributes["team_level_coef"].Value, CultureInfo.InvariantCulture);
			tabledata.StagePer_Coef = float.Parse(child.Attributes["stage_per_coef"].Value, CultureInfo.InvariantCulture);
			
			for (int j = 0; j < child.ChildNodes.Count; ++j)
			{
				XmlNode childbot = child.ChildNodes[j];
				
				// A nid repeated within one row throws from Add and stops the rest of the load.
				tabledata.BotList.Add(int.Parse(childbot.Attributes["nid"].Value), float.Parse(childbot.Attributes["coef"].Value, CultureInfo.InvariantCulture));
			}

			// Each Type may appear only once, since a repeated row throws here.
			m_DicSmartData.Add((SmartBalanceManager.SmartType)(int.Parse(child.Attributes["Type"].Value)), tabledata);
		}
    }
    
    public void SetBlockIndex(int _Index)
    {
        m_BlockIndex = _Index;
    }

    public void AddSpawn(int _SpawnType, Trigger_Spawn_Base _Spawn)
    {
        if (m_BlockIndex == -1)
        {
            return;
        }

        // A block's record is created on its first registration, so keys exist only for blocks
        // that registered at least one spawn.
        if (!m_DicSpawn.ContainsKey(m_BlockIndex))
        {
            Spawn spawn = new Spawn();
            spawn.ListSpawn = new BetterList<Trigger_SpawnItem>();
            spawn.ListSpawn_Smart = new BetterList<Trigger_Spawn_Smart>();

            m_DicSpawn.Add(m_BlockIndex, spawn);
        }

        // Kind 0 is the item path: it tallies big and small coin boxes before storing the trigger.
        if (_SpawnType == 0)
        {
            if (((Trigger_SpawnItem)_Spawn).m_resultSpawnType == Trigger_SpawnItem.SPAWN_ITEM_KIND.eBigCoinBox)
            {
                m_DicSpawn[m_BlockIndex].BigBox++;
            }
            else if (((Trigger_SpawnItem)_Spawn).m_resultSpawnType == Trigger_SpawnItem.SPAWN_ITEM_KIND.eSmallCoinBox)
            {
                m_DicSpawn[m_BlockIndex].SmallBox++;
            }

            m_DicSpawn[m_BlockIndex].ListSpawn.Add((Trigger_SpawnItem)_Spawn);
        }
        else
        {
            m_DicSpawn[m_BlockIndex].ListSpawn_Smart.Add((Trigger_Spawn_Smart)_Spawn);
        }
    }

    public void AddSpawnZombie(int _Count)
    {
        if (m_BlockIndex == -1)
        {
            return;
        }

        // Counts accumulate per block, e.g. two calls with 3 and 2 for the same block store 5.
        if (!m_DicZombie.ContainsKey(m_BlockIndex))
        {
            m_DicZombie.Add(m_BlockIndex, _Count);
        }
        else
        {
            m_DicZombie[m_BlockIndex] += _Count;
        }
    }

    public void AddSpawnEnergy(int _Count)
    {
        if (m_BlockIndex == -1)
        {
            return;
        }

        if (!m_DicEnergy.ContainsKey(m_BlockIndex))
        {
            m_DicEnergy.Add(m_BlockIndex, _Count);
        }
        else
        {
            m_DicEnergy[m_BlockIndex] += _Count;
        }
    }

    public void ReleaseSpawn()
    {
        m_BlockIndex = -1;
        m_LifeCount = 0;

        m_DicSpawn.Clear();
        m_DicZombie.Clear();
        m_DicEnergy.Clear();
    }

    /// <summary>
    /// Returns early unless _BlockIndex is below the number of recorded blocks; with 3 blocks
    /// recorded, index 3 or higher does nothing. Each balance type runs its Check only if its
    /// BeforeCheck accepts the block.
    /// </summary>
    public void Check(int _BlockIndex)
    {
        if (m_DicSpawn.Count <= _BlockIndex)
        {
            return;
        }

        for (int i = 0; i < (int)SmartType.MAX; i++)
        {
            if (m_DicSmart.ContainsKey((SmartType)i))
            {
                if (m_DicSmart[(SmartType)i].BeforeCheck(_BlockIndex))
                {
                    m_DicSmart[(SmartType)i].Check(_BlockIndex);
                }
            }
        }
    }
    
    public void ActiveSmartSpawn(int _Type, int _BlockIndex)
    {
        // Throws KeyNotFoundException if the block has no record.
        BetterList<Trigger_Spawn_Smart> list = m_DicSpawn[_BlockIndex].ListSpawn_Smart;

        if( list.size == 0 )
        {
            return;
        }

        // Type 0 fills only the first smart trigger. Any other type fills every trigger whose TID
        // is still empty, leaving triggers already assigned untouched.
        if (_Type == 0)
        {
            list[0].m_SpawnTID = "itm_halfLife";
            list[0].m_PoolType = _Type;
            list[0].ActiveSmartSpawn();
        }
        else
        {
            for (int i = 0; i < list.size; i++)
            {
                if (!string.IsNullOrEmpty(list[i].m_SpawnTID))
                {
                    continue;
                }

                list[i].m_SpawnTID = "Object_CoinBox_S";

                list[i].m_PoolType = _Type;
                list[i].ActiveSmartSpawn();
            }
        }
    }

    /// <summary>
    /// Throws for a type that Init did not register.
    /// </summary>
    public bool GetActive(SmartType _Type)
    {
        return m_DicSmart[_Type].GetActive();
    }

    public int GetCount(SmartType _Type)
    {
        return m_DicSmart[_Type].GetCount();
    }

    public int GetBoxCount(int _BlockIndex, bool _BigBox)
    {
        int Count = 0;

        // Walks keys from _BlockIndex up to the record count minus one, so it relies on keys being
        // contiguous from 0. With keys {0,1,5}, Max is 3 and block 5 is never summed.
        for (int i = _BlockIndex, Max = m_DicSpawn.Count; i < Max; i++)
        {
            if (!m_DicSpawn.ContainsKey(i))
            {
                continue;
            }

            if (_BigBox)
            {
                Count += m_DicSpawn[i].BigBox;
            }
            else
            {
                Count += m_DicSpawn[i].SmallBox;
            }
        }

        return Count;
    }

    /// <summary>
    /// Unlike the overload above, counts only the one block.
    /// </summary>
    public int GetBoxCount(int _BlockIndex)
    {
        if (!m_DicSpawn.ContainsKey(_BlockIndex))
        {
            return 0;
        }

        return m_DicSpawn[_BlockIndex].BigBox + m_DicSpawn[_BlockIndex].SmallBox;
    }

    public int GetBlockCount()
    {
        return m_DicSpawn.Count;
    }

    public int GetCoinCount(int _BlockIndex)
    {
        int BigBox = GetBoxCount(_BlockIndex, true);
        int SmallBox = GetBoxCount(_BlockIndex, false);

        // A big box is worth 5 and a small box 2: two big and three small boxes from the block
        // onward give 10 + 6 = 16.
        return (BigBox * 5) + (SmallBox * 2);
    }

    public int GetPartsCount(int _BlockIndex)
    {
        int BigBox = GetBoxCount(_BlockIndex, true);
        int SmallBox = GetBoxCount(_BlockIndex, false);

        // A big box is worth 3 parts and a small box 1, so two big and three small give 9.
        return (BigBox * 3) + (SmallBox * 1);
    }

    public int GetZombieCount(int _BlockIndex)
    {
        int Count = 0;
        // The bound is this dictionary's own count, which can differ from the spawn record count.
        for (int i = _BlockIndex; i < m_DicZombie.Count; i++)
        {
            if (m_DicZombie.ContainsKey(i))
            {
                Count += m_DicZombie[i];
            }
        }

        return Count;
    }

    public int GetEnergyCount(int _BlockIndex)
    {
        int Count = 0;
        for (int i = _BlockIndex; i < m_DicEnergy.Count; i++)
        {
            if (m_DicEnergy.ContainsKey(i))
            {
                Count += m_DicEnergy[i];
            }
        }

        return Count;
    }

    public float GetCoef(SmartType _Type)
    {
        float Coef = 0.0f;

        // Life is fixed at 1. Every other listed type is its base coefficient minus both field
        // bots' coefficients plus the stage coefficient, clamped at 0. With base 1.0, bots 0.2 and
        // 0.3, and stage 0.1, the result is 0.6; if the bots sum to 1.5 instead, the result is 0.
        // MAX matches no case and yields 0.
        switch (_Type)
        {
            case SmartType.Life:
                {                   
                    Coef = 1.0f;
                }
                break;
            case SmartType.Coin:
            case SmartType.Parts:
            case SmartType.Box:
            case SmartType.Combo:
            case SmartType.Energy:
                {
                    Coef = _GetCoef(_Type) - (_GetBotCoef(_Type, CommonEnum.FIELDBOT_ORDER.eFieldBot1) + _GetBotCoef(_Type, CommonEnum.FIELDBOT_ORDER.eFieldBot2)) + GetStageCoef(_Type);
                }
                break;
        }

        return Mathf.Max(0,Coef);
    }

    private float _GetCoef(SmartType _Type)
    {
        if (!m_DicSmartData.ContainsKey(_Type))
        {
            return 0.0f;
        }

        return m_DicSmartData[_Type].Base_Coef;
    }

    public float GetStageCoef(SmartType _Type)
    {
        if (!m_DicSmartData.ContainsKey(_Type))
        {
            return 0.0f;
        }

        // Scales the row's stage coefficient by the current field stage's DpStageDBKey.
        PlayerDataBase_FieldStage pDataBase_FieldStage = PlayerDataBase.Instance.m_fieldStageDB;
        return (m_DicSmartData[_Type].Stage_Coef*pDataBase_FieldStage.m_fieldStage.DpStageDBKey);
    }

    /// <summary>
    /// Returns 0 when the type has no row, there is no bot database, the slot is empty, or the
    /// bot's nid is not listed. Otherwise it returns coefficient × level, e.g. 0.05 × level 4 =
    /// 0.2.
    /// </summary>
    private float _GetBotCoef(SmartType _Type, CommonEnum.FIELDBOT_ORDER _OrderType)
    {
        if (!m_DicSmartData.ContainsKey(_Type))
        {
            return 0.0f;
        }

        PlayerDataBase_FieldBots pDataBase_Bots = PlayerDataBase.Instance.m_fieldBotDB;

        if(pDataBase_Bots == null)
        {
            return 0.0f;
        }

        FieldBot pFieldBot = pDataBase_Bots.GetFieldBot(_OrderType);
        if(pFieldBot == null)
        {
            return 0.0f;
        }

        if (!m_DicSmartData[_Type].BotList.ContainsKey(pFieldBot.m_dpBotData.m_nid))
        {
            return 0.0f;
        }

        return m_DicSmartData[_Type].BotList[pFieldBot.m_dpBotData.m_nid] * pFieldBot.m_dpBotLevel;
    }

    public float GetDistanceCoef(SmartType _Type)
    {
        if (!m_DicSmartData.ContainsKey(_Type))
        {
            return 0.0f;
        }

        return m_DicSmartData[_Type].Distance_Coef;
    }

    public float GetTeamLevelCoef(SmartType _Type)
    {
        if (!m_DicSmartData.ContainsKey(_Type))
        {
            return 0.0f;
        }

        return m_DicSmartData[_Type].TeamLevel_Coef;
    }

    /// <summary>
    /// Returns 1.0 when the type has no row, where the other getters return 0.
    /// </summary>
    public float GetStagePerCoef(SmartType _Type)
    {
        if (!m_DicSmartData.ContainsKey(_Type))
        {
            return 1.0f;
        }

        return m_DicSmartData[_Type].StagePer_Coef;
    }
}
