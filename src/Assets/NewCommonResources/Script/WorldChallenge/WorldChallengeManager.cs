/*
 * Holds the world challenge tables in memory for the UI. The first GetInstance creates the single
 * instance and reads the achievement and rank reward tables from patch bundle XML, so it must come
 * before any query. Achievements are keyed by type*1000+id, and SetList or SetComplete set their
 * Complete flags from server data. A separate list, m_GameRewardList, collects the rank reward
 * records the server pushes through AddRewardData; UseRewardData and IsReward search it and Clear
 * empties it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using UnityEngine;

using Shared;

public class WorldChallengeManager
{
    //업적 타입
    public enum AchievementType
    {
        /// <summary>
        /// The table's integer Type attribute is cast to this enum, so the declaration order sets
        /// the mapping: Delivery is 0, Jetpack 1 and Score 2. Reordering the values changes which
        /// group is parsed as which.
        /// </summary>
        Delivery,
        Jetpack,
        Score,
    }

    //리스트 테이블
    private Dictionary<int, WorldChallenge_Achievement> m_AchievementList = new Dictionary<int, WorldChallenge_Achievement>();

    //보상 리스트 테이블 (순위)
    private List<WorldChallenge_RankReward> m_RankRewardList = new List<WorldChallenge_RankReward>();

    //게임 서버에서 사용할 리스트
    public List<CGameRankRewardData> m_GameRewardList = new List<CGameRankRewardData>(); 

    #region < static >
    /// <summary>
    /// Stays null until the first GetInstance call, and no member of this class sets it back to
    /// null, so the tables are loaded only once.
    /// </summary>
    static WorldChallengeManager m_Instance = null;

    public static WorldChallengeManager GetInstance()
    {
        // The loaders run only inside this check. LoadTable is public, but a second call would use
        // Dictionary.Add with keys that already exist and throw.
        if(m_Instance == null)
        {
            m_Instance = new WorldChallengeManager();

            //최초 클라이언트 대결 게임 업적 테이블 로드
            m_Instance.LoadTable();

            //최초 클라이언트 순위 퀘스트 table 로드 (순위) 
            m_Instance.LoadTable_Reward();

            //최초 클라이언트 자기 기록 경신 퀘스트 table 로드 (기량)
            m_Instance.LoadTable_Quest();
        } 

        return m_Instance;
    }
    #endregion


    #region < 대결 게임 업적 > 

    //월드 챌린지(대결게임) 업적 table 로드
    public void LoadTable() 
    {
        // If the SpecialRewardTable asset or its ChallengeList root is missing, the method returns
        // early and the achievement list stays empty.
        XmlDocument xml = RyXmlTools.loadXml(Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "SpecialRewardTable"));
        if (null == xml)
            return;

        XmlNode xmlNode = xml["ChallengeList"];
        if (null == xmlNode)
            return;

        // Each child of ChallengeList is a group with a Type attribute, and each group's children
        // are achievement entries. A missing attribute throws a null reference error, and a value
        // that is not an integer throws a FormatException.
        for (int group = 0; group < xmlNode.ChildNodes.Count; group++)
        {
            XmlNode xmlGroup = xmlNode.ChildNodes[group];
            if (null == xmlGroup)
                continue;

            int type = int.Parse(xmlGroup.Attributes["Type"].Value);

            for (int child = 0; child < xmlGroup.ChildNodes.Count; child++)
            {
                XmlNode xmlChild = xmlGroup.ChildNodes[child];
                if (null == xmlChild)
                    continue;

                // Every type uses id and desctid; the attributes read below depend on the type.
                int id = int.Parse(xmlChild.Attributes["id"].Value);
                int desctid = int.Parse(xmlChild.Attributes["desctid"].Value);

                switch ((AchievementType)type)
                {
                    case AchievementType.Jetpack:
                        {
                            WorldChallenge_Achievement_Jetpack _Challenge = new WorldChallenge_Achievement_Jetpack();
                            _Challenge.ID = id;
                            _Challenge.Type = type;
                            _Challenge.Desctid = desctid;

                            // The gear id is kept as a string, unlike the numeric ids of the other
                            // types.
                            _Challenge.JetpackID = xmlChild.Attributes["gearId"].Value;
                            _Challenge.Cash = int.Parse(xmlChild.Attributes["rewardCash"].Value);
                            _Challenge.Trophy = int.Parse(xmlChild.Attributes["rewardTrophy"].Value);

                            // Key example: Jetpack (1) with id 5 gives 1005. An id of 1000 or more
                            // would run into the next type's key range, and Add throws on a
                            // duplicate key.
                            m_AchievementList.Add(type * 1000 + id , _Challenge);
                        }
                        break;

                    case AchievementType.Delivery:
                        {
                            WorldChallenge_Achievement_Delivery _Challenge = new WorldChallenge_Achievement_Delivery(); 
                            _Challenge.ID = id;
                            _Challenge.Type = type;
                            _Challenge.Desctid = desctid;

                            _Challenge.ArriveID = int.Parse(xmlChild.Attributes["arriveId"].Value);
                            _Challenge.Cash = int.Parse(xmlChild.Attributes["rewardCash"].Value);
                            _Challenge.Trophy = int.Parse(xmlChild.Attributes["rewardTrophy"].Value);
                            m_AchievementList.Add(type * 1000 + id, _Challenge);
                        }
                        break;

                    case AchievementType.Score:
                        {
                            WorldChallenge_Achievement_Score _Challenge = new WorldChallenge_Achievement_Score();
                            _Challenge.ID = id;
                            _Challenge.Type = type;
                            _Challenge.Desctid = desctid;

                            _Challenge.Score = int.Parse(xmlChild.Attributes["score"].Value);
                            // Score entries carry a money reward and no cash or trophy.
                            _Challenge.Money = int.Parse(xmlChild.Attributes["rewardMoney"].Value);
                            m_AchievementList.Add(type * 1000 + id, _Challenge); 
                        }
                        break;

                    default:
                        // Here continue moves the inner loop to the next entry, so entries of an
                        // unknown type are skipped without error.
                        continue; 
                }
            }
        }
    }

    //업적 리스트 반환
    public Dictionary<int, WorldChallenge_Achievement> GetList()
    {
        // Returns the live dictionary, so callers see later Complete changes and any change they
        // make affects the manager.
        return m_AchievementList; 
    } 
    #endregion


    #region < 이달의 챌린저 순위 보상 >
    //월드 챌린지(대결게임) 순위보상 리스트 테이블 load
    public void LoadTable_Reward()
    {
        // Each child of RankList is one reward band. Bands are appended in file order, and that
        // order decides which label row each band fills in the rank reward screen.
        XmlDocument xml = RyXmlTools.loadXml(Singleton<PatchManager>.GetInstance().GetObject<TextAsset>(PatchManager.BundleType.Tables, "RankWeekRewardTable"));
        if (null == xml)
            return;

        XmlNode xmlNode = xml["RankList"];
        if (null == xmlNode)
            return;

        // Unlike LoadTable, there is no null check on the children, so every child must carry all
        // five attributes.
        for (int _Child = 0; _Child < xmlNode.ChildNodes.Count; _Child++)
        {
            XmlNode xmlChild = xmlNode.ChildNodes[_Child];
            WorldChallenge_RankReward _RewardData; 

            {
                _RewardData = new WorldChallenge_RankReward();

                _RewardData.BeginRank = int.Parse(xmlChild.Attributes["beginRank"].Value);
                _RewardData.EndRank = int.Parse(xmlChild.Attributes["endRank"].Value);
                _RewardData.BeginPercent = int.Parse(xmlChild.Attributes["beginPercent"].Value);
                _RewardData.EndPercent = int.Parse(xmlChild.Attributes["endPercent"].Value);
                // The rewardCash attribute is stored as RewardAmount.
                _RewardData.RewardAmount = int.Parse(xmlChild.Attributes["rewardCash"].Value);
            }

            m_RankRewardList.Add(_RewardData);
        }
    }

    // (미사용) 월드 챌린지(대결게임) 플레이어 퀘스트 리스트 load
    // 현재는 서버에 데이터가 저장되어있으므로 클라에서 읽지 않음
    public void LoadTable_Quest()
    {
    }

    //월드 챌린지(대결게임) 순위 보상 리스트 반환
    public List<WorldChallenge_RankReward> GetRewardList_Rank()
    { 
        // Returns the live list in table order.
        return m_RankRewardList; 
    }
    #endregion


    #region < 업적 > 
    
    //리스트 갱신
    public void SetList(List<int> _List)
    {
        //모든 업적을 달성하지 않은 상태로 초기화
        _ResetComplete();

        // The reset runs first, so any achievement missing from _List ends up incomplete. Keys
        // must use the type*1000+id form. Unknown keys are ignored, and duplicates set the same
        // flag twice.
        for (int n = 0; n < _List.Count; n++)
        {
            if (m_AchievementList.ContainsKey(_List[n]))
                m_AchievementList[_List[n]].Complete = true;
        }
    }
    
    //개인 업적 달성 정보
    public void SetComplete(int _Key)
    {
        // Only sets Complete and never clears it. SetList is the only path that resets the flags.
        if (m_AchievementList.ContainsKey(_Key))
            m_AchievementList[_Key].Complete = true;
    }

    //모든 업적을 달성하지 않은 상태로 초기화
    private void _ResetComplete()
    {
        // Walks exactly Count entries with a manual enumerator. Only the values' Complete flag
        // changes, so the dictionary is not modified during the walk.
        Dictionary<int, WorldChallenge_Achievement>.Enumerator m_Enumerator = m_AchievementList.GetEnumerator();
        for (int _Iter = 0, _Length = m_AchievementList.Count; _Iter < _Length; _Iter++)
        {
            m_Enumerator.MoveNext();
            m_Enumerator.Current.Value.Complete = false;
        }
    }
    #endregion


    #region < 게임 서버에서 사용할 리스트 >

    //win판정 UI에서 리스트 사용 후 초기화
    public void Clear()
    {
        // After this, IsReward returns true until a WeekRank record is added again.
        m_GameRewardList.Clear();
    }

    //서버로부터 보상 데이터 전달 받기
    public void AddRewardData(CGameRankRewardData rewardData)
    {
        // Records are appended without removing duplicates; with more than one record of the same
        // RankType, the first one added is the one found.
        m_GameRewardList.Add(rewardData);
    }

    //현재 리스트에 있는 보상 데이터와 일치하며 사용 상태인지 체크
    public bool UseRewardData(CGameDefine.RankModeType rankModeType)
    {
        // Matches the record's integer RankType against the enum cast to int, and takes the first
        // match.
        CGameRankRewardData rewardData = m_GameRewardList.Find(e => { return e.RankType == (int)rankModeType; });
        if (rewardData == null)
            return false;

        // Returns false when no record exists, otherwise the record's RewardFlag.
        return rewardData.RewardFlag;
    }

    //대결UI, 월챌UI 보상상자 아이콘 확인 시 보상 데이터 검사
    public bool IsReward()
    {
        // True when no WeekRank record exists or its RewardFlag is false. For example, a record
        // with RewardFlag true makes UseRewardData true and IsReward false.
        return !UseRewardData(CGameDefine.RankModeType.WeekRank);
    }
    #endregion
}
