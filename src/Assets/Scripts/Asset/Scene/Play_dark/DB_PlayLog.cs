/*
 * Collects per-run play statistics in two stores. Type indexes a flat list of integer counters,
 * and TypeInt indexes lists of integer samples taken at crash events. Start must run before any
 * logging, because it sizes the counter list to Type.eLog_Max zeros and creates one empty list per
 * TypeInt slot; Destroy clears both stores and sets them to null. The static GetTypeForSpawnItem
 * and GetTypeForGetItem methods turn an object id and the kind of object that produced it into a
 * Type counter index, whose result suits PlayLog, or return eLog_Max when no counter matches.
 */
using UnityEngine;

using System.Collections.Generic;


[System.Serializable]
public class DB_PlayLog
{
	#region LogData

    /// <summary>
    /// Counter indices start at 0 and follow declaration order, so inserting a member shifts every
    /// later index, and eLog_Max always equals the number of counters.
    /// </summary>
    public enum Type
    {
        eLog_CountBreakBox = 0,
        eLog_CountSpawnZombie,
        eLog_CountKillZombie,
        eLog_CountConsumeLife,
        eLog_CountJump,
        eLog_CountSliding,
		
		eLog_ScoreFlag,
		eLog_ScoreBonus,

        eLog_CauseMissionFail,

		eLog_SpawnNpcCount_DeliveryNpc,

		eLog_SpawnRedEnergyBall,
		eLog_SpawnBlueEnergyBall,
		eLog_SpawnShieldItem,
		eLog_SpawnMagnetItem,
        eLog_SpawnLifeItem,
		eLog_SpawnScoreXItem,
		eLog_SpawnBatteryFullItem,
		eLog_SpawnBoxBatterySomeRedItem,
		eLog_SpawnBoxBatterySomeBlueItem,

		eLog_GetRedEnergyBall,
		eLog_GetBlueEnergyBall,
		eLog_GetShieldItem,
		eLog_GetMagnetItem,
        eLog_GetLifeItem,
		eLog_GetScoreXItem,
		eLog_GetBatteryFullItem,
		eLog_GetBoxBatterySomeRedItem,
		eLog_GetBoxBatterySomeBlueItem,
		
		eLog_StageDistance,
		
		eLog_SpawnTotalFieldCoin,
        eLog_GetTotalFieldCoin,

		eLog_SpawnBox,

		eLog_SpawnBoxLowParts,
		eLog_GetBoxLowParts,
		eLog_SpawnBoxHighParts,
		eLog_GetBoxHighParts,
		eLog_SpawnBoxBestParts,
		eLog_GetBoxBestParts,

		eLog_SpawnBoxCoin,
		eLog_GetBoxCoin,
		eLog_SpawnBotCoin,
		eLog_GetBotCoin,
        eLog_SpawnKingGoldCoin,
        eLog_GetKingGoldCoin,

        eLog_SpawnBotLowParts,
        eLog_GetBotLowParts,
        eLog_SpawnBotHighParts,
        eLog_GetBotHighParts,

		eLog_SpawnBotLifeItem,
		eLog_GetBotLifeItem,
		eLog_SpawnBotMagnetItem,
		eLog_GetBotMagnetItem,
		eLog_SpawnBotShieldItem,
		eLog_GetBotShieldItem,
		eLog_SpawnBotScoreXItem,
		eLog_GetBotScoreXItem,
		eLog_SpawnBotBatteryFullItem,
		eLog_GetBotBatteryFullItem,
		eLog_SpawnBotBatterySomeRedItem,
		eLog_GetBotBatterySomeRedItem,
		eLog_SpawnBotBatterySomeBlueItem,
        eLog_GetBotBatterySomeBlueItem,

        eLog_SpawnBotKingGoldItem,
        eLog_GetBotKingGoldItem,

        eLog_SpawnBoxKingGoldItem,
        eLog_GetBoxKingGoldItem,

        eLog_SpawnBoxShiningGemItem,
        eLog_GetBoxShiningGemItem,

        eLog_GetScoreRewardCoinInWeekRankMode,

		eLog_GetRewardCoin_MissionClear,
        eLog_GetRewardCoin_ReachTheEndReward,

		eLog_Max
    }
	
	#endregion
	
	#region Log Data(int)

    /// <summary>
    /// Each CrashDistance member is directly followed by its LandSetID partner. CheckLogInt relies
    /// on this order by writing to type and type+1.
    /// </summary>
    public enum TypeInt
    {
        eLog_Obstacle_CrashDistance = 0,
        eLog_Obstacle_LandSetID,

        eLog_Zombie_CrashDistance,
        eLog_Zombie_LandSetID,

        eLog_HazardPool_CrashDistance,
        eLog_HazardPool_LandSetID,

        eLog_DeathZone_CrashDistance,
        eLog_DeathZone_LandSetID,

        eLog_Max
    }
	
	#endregion

    ///////////////////////////////////
	// Log
	///////////////////////////////////
	private BetterList<int> m_logList = new BetterList<int>();

    ///////////////////////////////////
	// Log(List<int>)
	///////////////////////////////////
	private Dictionary<int, BetterList<int>>	m_logIntList = new Dictionary<int, BetterList<int>>();
	
	public DB_PlayLog()
	{
		
	}
	
	public void Awake()
	{
		
	}
	
	public void Start()
	{
        // Clearing first lets Start run again for a new run without growing the list past eLog_Max
        // slots.
        m_logList.Clear();

        for (int i = 0, iMax = (int)DB_PlayLog.Type.eLog_Max; i < iMax; i++)
        {
            // One zeroed slot per Type member, so PlayLog can add to any valid index without
            // checking whether the slot exists.
            m_logList.Add(0);
        }

        for (int i = 0, iMax = (int)DB_PlayLog.TypeInt.eLog_Max; i < iMax; i++)
        {
            // Assigning by key replaces any earlier list, so calling Start again also resets the
            // samples.
            m_logIntList[i] = new BetterList<int>();
        }
	}
	
	public void Destroy()
	{
        // After Destroy both stores are null, so this object cannot log again; even Start would
        // dereference the null list.
        m_logList.Clear();
        m_logList = null;

        //////////////////////////////////////////////
		
        for (int i = 0, iMax = (int)DB_PlayLog.TypeInt.eLog_Max; i < iMax; i++)
        {
            // Only keys 0 to TypeInt.eLog_Max-1 are visited, which matches exactly the keys Start
            // created.
            m_logIntList[i].Clear();
            m_logIntList[i] = null;
        }

        m_logIntList.Clear();
        m_logIntList = null;
	}
	
    /// <summary>
    /// 로깅 알리기.
    /// </summary>
    public void PlayLog(int type, int val = 1)
    {
        // Adds val, 1 by default, to the counter. For example, two calls with eLog_CountJump leave
        // slot 4 at 2. type must lie in 0 to eLog_Max-1, so an eLog_Max result from the GetTypeFor
        // methods has no slot here.
        m_logList[type] += val;
    }
	
	/// <summary>
	/// 로깅 가져오기.
	/// </summary>
	public int GetPlayLog(int type)
	{
		// Returns the running total, which is 0 for a counter not touched since Start.
		return (m_logList[type]);
	}

	/// <summary>
	/// 로깅 알리기. - add int
	/// </summary>
	public void PlayLogInt(int type, int val)
	{
		// For the four CrashDistance types val is ignored: CheckLogInt records the current run
		// distance and the stage block count instead. Every other type, including the LandSetID
		// ones, appends val to its own list.
		switch(type)
		{
			case (int)DB_PlayLog.TypeInt.eLog_Obstacle_CrashDistance :
			case (int)DB_PlayLog.TypeInt.eLog_Zombie_CrashDistance :
			case (int)DB_PlayLog.TypeInt.eLog_HazardPool_CrashDistance :
			case (int)DB_PlayLog.TypeInt.eLog_DeathZone_CrashDistance :
				{
                    CheckLogInt(type);
					break;
				}
			default :
				{
					m_logIntList[type].Add(val);
					break;
				}
		}
	}
	
    /// <summary>
    /// 로깅 가져오기. - get int
    /// </summary>
    public BetterList<int> GetPlayLogInt(int type)
    {
        // Reads the dictionary directly, so type must be one of the keys Start created.
        return (m_logIntList[type]);
    }

    private void CheckLogInt(int type)
    {
        int targetType = type;

        // The run distance goes into the CrashDistance list named by type itself.
        int distance = PlayerDataBase.Instance.m_fieldStageDB.RunDistance;
        m_logIntList[targetType].Add(distance);
        // Example: eLog_Zombie_CrashDistance is 2, so the distance lands in list 2 and the block
        // count in list 3, which is eLog_Zombie_LandSetID.
        targetType += 1;

        // The stage table's block count is what gets stored as the LandSetID sample.
        int setID = AssetTable.Instance.m_StageTable.m_stageBlockCount;
        m_logIntList[targetType].Add(setID);
    }


    //////////////////////////////////////////////
    #region TypeToLog

    public static int GetTypeForSpawnItem(int pid, Asset_Common.ObjectType creator)
    {
        // Each case picks a Spawn counter, and most also branch on creator so that box and bot
        // sources land in separate counters. A creator with no branch in its case breaks out of
        // the switch and ends at eLog_Max.
        switch(pid)
        {
            // Energy balls use one counter each, whatever created them.
            case (int)ObjectTable.Type.eSPEED_ITEM:     // 1000
                {
                    return (int)DB_PlayLog.Type.eLog_SpawnRedEnergyBall;
                }

            case (int)ObjectTable.Type.eSCORE_ITEM:     // 1001
                {
                    return (int)DB_PlayLog.Type.eLog_SpawnBlueEnergyBall;
                }

			case (int)ObjectTable.Type.eFieldHelper_D:
	            {
	                // Only box and bot creators are mapped for this id; any other creator gets
	                // eLog_Max.
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxBatterySomeRedItem;	
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotBatterySomeRedItem;	
					}
	            }
	            break;
				
            case (int)ObjectTable.Type.eFieldHelper_E:
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxBatterySomeBlueItem;	
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotBatterySomeBlueItem;	
					}
	            }
	            break;
				
            case (int)ObjectTable.Type.eSHIELD_ITEM:    // 1002
            // Two ids share the same battery-full counters.
            case (int)ObjectTable.Type.eFieldHelper_F:  // 1009
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBatteryFullItem;	
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotBatteryFullItem;	
					}
	            }
	            break;

            case (int)ObjectTable.Type.eMAGNET_ITEM:    // 1003
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						// As written, a box-made eMAGNET_ITEM is tallied in eLog_SpawnLifeItem,
						// and a bot-made one in eLog_SpawnBotLifeItem.
						return (int)DB_PlayLog.Type.eLog_SpawnLifeItem;	
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotLifeItem;	
					}
	            }
	            break;

            case (int)ObjectTable.Type.eLIFE_ITEM:      // 1004
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						// As written, a box-made eLIFE_ITEM is tallied in eLog_SpawnMagnetItem.
						return (int)DB_PlayLog.Type.eLog_SpawnMagnetItem;	
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotMagnetItem;	
					}
	            }
	            break;

            case (int)ObjectTable.Type.eSCORE_X_ITEM:   // 1006
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						// As written, a box-made eSCORE_X_ITEM is tallied in eLog_SpawnShieldItem.
						return (int)DB_PlayLog.Type.eLog_SpawnShieldItem;	
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotShieldItem;	
					}
	            }
	            break;

            case (int)ObjectTable.Type.eENERGE:			// 1007
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						// As written, a box-made eENERGE is tallied in eLog_SpawnScoreXItem.
						return (int)DB_PlayLog.Type.eLog_SpawnScoreXItem;		
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotScoreXItem;	
					}
	            }
	            break;

            case (int)ObjectTable.Type.eCoin1:			// 6
            case (int)ObjectTable.Type.eCoin2:			// 7
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxLowParts;	
					}
	                // An eDNpc creator shares the box counter, so these two sources cannot be told
	                // apart in the log.
	                if (creator == Asset_Common.ObjectType.eDNpc)   
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxLowParts;	
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotLowParts;	
					}
	            }
	            break;

            case (int)ObjectTable.Type.eCoin3:		    // 1
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxHighParts;		
					}
	                if (creator == Asset_Common.ObjectType.eDNpc)   
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxHighParts;		
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotHighParts;		
					}
	            }
	            break;

            case (int)ObjectTable.Type.eFieldCoin:      // 8
	            {
					// This id returns the box best-parts counter for every creator, including bots
					// and eDNpc.
					return (int)DB_PlayLog.Type.eLog_SpawnBoxBestParts;	
	            }

            case (int)ObjectTable.Type.eFieldCoin2:		// 0  
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxCoin;		
					}
	                if (creator == Asset_Common.ObjectType.eDNpc)   
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxCoin;		
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotCoin;		
					}
	            }
	            break;

			// Only box and bot creators are mapped here; an eDNpc creator falls through to
			// eLog_Max.
			case (int)ObjectTable.Type.eCount:			// 4
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBoxKingGoldItem;		
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_SpawnBotKingGoldItem;	
					}
	            }
	            break;
        }

        // Reached for ids with no case and for creators with no branch. eLog_Max is one past the
        // last counter, marking that no counter matches.
        return (int)DB_PlayLog.Type.eLog_Max;
    }
	
    public static int GetTypeForGetItem(int pid, Asset_Common.ObjectType creator)
    {
        // Follows GetTypeForSpawnItem case by case but returns the Get counters, and it adds an
        // eShiningGem case that the spawn mapping has no entry for.
        switch(pid)
        {
            case (int)ObjectTable.Type.eSPEED_ITEM:     // 1000
                {
                    return (int)DB_PlayLog.Type.eLog_GetRedEnergyBall;
                }

            case (int)ObjectTable.Type.eSCORE_ITEM:     // 1001
                {
                    return (int)DB_PlayLog.Type.eLog_GetBlueEnergyBall;
                }

            case (int)ObjectTable.Type.eFieldHelper_D:
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxBatterySomeRedItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotBatterySomeRedItem;	
						}
	            }
	            break;
				
            case (int)ObjectTable.Type.eFieldHelper_E:
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxBatterySomeBlueItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotBatterySomeBlueItem;	
						}
	            }
	            break;
				
            case (int)ObjectTable.Type.eSHIELD_ITEM:    // 1002
			case (int)ObjectTable.Type.eFieldHelper_F:  // 1009
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBatteryFullItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotBatteryFullItem;	
						}
	            }
	            break;

            case (int)ObjectTable.Type.eMAGNET_ITEM:    // 1003
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							// As in the spawn mapping, a box-made eMAGNET_ITEM is tallied in the
							// life-item counter.
							return (int)DB_PlayLog.Type.eLog_GetLifeItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotLifeItem;	
						}
	            }
	            break;

            case (int)ObjectTable.Type.eLIFE_ITEM:      // 1004
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetMagnetItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotMagnetItem;	
						}
	            }
	            break;

            case (int)ObjectTable.Type.eSCORE_X_ITEM:   // 1006
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetShieldItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotShieldItem;
						}
	            }
	            break;
				
            case (int)ObjectTable.Type.eENERGE:			// 1007
	            {
	                if (creator == Asset_Common.ObjectType.eBox)    
					{		
						return (int)DB_PlayLog.Type.eLog_GetScoreXItem;		
					}
                    if (creator == Asset_Common.ObjectType.eBot)	
					{		
						return (int)DB_PlayLog.Type.eLog_GetBotScoreXItem;	
					}
	            }
	            break;
				
            case (int)ObjectTable.Type.eCoin1:			// 6
			case (int)ObjectTable.Type.eCoin2:			// 7
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxLowParts;	
						}
	                    // An eDNpc creator again shares the box counter.
	                    if (creator == Asset_Common.ObjectType.eDNpc)   
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxLowParts;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotLowParts;	
						}
	            }
	            break;
				
            case (int)ObjectTable.Type.eCoin3:		    // 1
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxHighParts;	
						}
	                    if (creator == Asset_Common.ObjectType.eDNpc)   
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxHighParts;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotHighParts;		
						}
	            }
	            break;

            case (int)ObjectTable.Type.eFieldCoin:      // 8
	            {
						// Every creator maps to the box best-parts counter for this id.
						return (int)DB_PlayLog.Type.eLog_GetBoxBestParts;	
	            }
				
            case (int)ObjectTable.Type.eFieldCoin2:		// 0
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxCoin;	
						}
	                    if (creator == Asset_Common.ObjectType.eDNpc)   
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxCoin;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotCoin;		
						}
	            }
	            break;
				
			case (int)ObjectTable.Type.eCount:			// 4
	            {
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxKingGoldItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBotKingGoldItem;	
						}
	            }
	            break;

			case (int)ObjectTable.Type.eShiningGem:		// 3
	            {
	                    // Box, eDNpc and bot sources all map to the same single counter for this
	                    // id.
	                    if (creator == Asset_Common.ObjectType.eBox)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxShiningGemItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eDNpc)   
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxShiningGemItem;	
						}
	                    if (creator == Asset_Common.ObjectType.eBot)    
						{		
							return (int)DB_PlayLog.Type.eLog_GetBoxShiningGemItem;	
						}
	            }
	            break;
        }

        // Any id or creator not matched above ends here, and eLog_Max signals that no counter
        // applies.
        return (int)DB_PlayLog.Type.eLog_Max;
    }
	
	#endregion
	
}
