/*
 * Builds the post-game ranking list as a column of slot objects under a draggable grid. Facebook
 * accounts get a board of buddy-list friends plus NPCs, and other accounts get an NPC-only board.
 * Start picks the mode once, fills m_rankerList using the best score, sorts it highest first,
 * numbers the ranks and records in m_rankSlotIndexList which entries get a slot;
 * MakeRankSlotContents then instantiates one slot per index. RenewalRank later builds a second
 * list from the total score, rebuilds m_rankSlotIndexList and, after a 0.1 second Invoke, rewrites
 * the existing slots in place. m_myOldRank and m_myNewRank hold the player's rank from each pass,
 * with int.MaxValue meaning no rank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPlay_Result_Rank_Grid : MonoBehaviour
{
    public GameObject m_prefabRankSlot = null;                              // 랭크슬롯 프리팹        
    public GameObject m_prefabRankSlot_Invitation = null;                   // 랭크슬롯 초대하기 프리팹    
    public UIDraggablePanel m_uiDragPanel = null;                           // 드래그패널
    public UIGrid m_uiGrid = null;                                          // 그리드

    /// <summary>
    /// NonSerialized keeps Unity from saving this list with the scene or prefab; it holds only rank
    /// slots, in the same order as m_rankSlotIndexList, and never the invitation slot.
    /// </summary>
    [System.NonSerialized]
    public List<GameObject> m_rankSlotList = new List<GameObject>();        // Grid에 추가할 랭크슬롯 리스트
    /// <summary>
    /// Entries from the first pass, scored by the best score, already sorted highest first and
    /// numbered; slots read it through m_rankSlotIndexList.
    /// </summary>
    List<_Ranker> m_rankerList = new List<_Ranker>();                       // 랭크정보 리스트

    /// <summary>
    /// Second-pass list scored by the total score; RenewalRankSlotContents reads it through the
    /// rebuilt m_rankSlotIndexList.
    /// </summary>
    List<_Ranker> m_rankerRenewalList = new List<_Ranker>();                // 랭크정보 리스트 (누적점수, 갱신시 사용)
    
    /// <summary>
    /// Indices into the sorted ranker list, one per visible slot in display order: slot i shows
    /// entry m_rankSlotIndexList[i]. Every pass clears and rebuilds it.
    /// </summary>
    List<int> m_rankSlotIndexList = new List<int>();                        // 랭크슬롯 인덱스 리스트
    List<int> m_topRankSlotIndexList = new List<int>();                     // Top 랭크슬롯 인덱스 리스트
    /// <summary>
    /// Candidate NPC character IDs; entry i supplies the character for star section i+1 once the
    /// player's own character has been removed.
    /// </summary>
    List<byte> m_charIndexList = new List<byte>();                          // 캐릭터 인덱스 리스트 (Npc에 사용)

    private Transform m_transform = null;
    private bool m_isGuestMode = false;
    /// <summary>
    /// int.MaxValue stands for no rank; yPlayRankEffect_ChangeRank prints it as NO.
    /// </summary>
    private int m_myOldRank = int.MaxValue;
    private int m_myNewRank = int.MaxValue;

    void OnDestroy()
    {
        m_transform = null;
        m_prefabRankSlot = null;
        m_prefabRankSlot_Invitation = null;
        m_uiDragPanel = null;
        m_uiGrid = null;

        // ClearAll has to run before the lists are set to null, because it calls Clear on each of
        // them.
        ClearAll();

        m_rankSlotList = null;
        m_rankerList = null;
        m_rankerRenewalList = null;
        m_rankSlotIndexList = null;
        m_topRankSlotIndexList = null;
        m_charIndexList = null;

        // Cancels any renewal still pending through Invoke.
        CancelInvoke();
    }

    void Start()
    {
        // Cached before any slot is built, because MakeRankSlotContents parents every slot to
        // m_transform.
        m_transform = this.transform;
        m_myOldRank = int.MaxValue;
        m_myNewRank = int.MaxValue;
        // Any account that is not a Facebook ID uses the NPC-only guest board.
        m_isGuestMode = (AccountManager.Instance.IsFacebookId ? false : true);

        if (m_isGuestMode)
        {
            SetupRankForGuest();
        }
        else
        {
            SetupRankForSNS();
        }
    }

    void OnDisable()
    {
        // Stopping coroutines and Invokes here drops a renewal scheduled by RenewalRank if the
        // object is disabled within its 0.1 second delay.
        StopAllCoroutines();
        CancelInvoke();
    }

    void ClearAll()
    {
        ClearRankSlotList();
        m_rankerList.Clear();
        m_rankerRenewalList.Clear();
        m_rankSlotIndexList.Clear();
        m_topRankSlotIndexList.Clear();
        m_charIndexList.Clear();
    }

    void ClearRankSlotList()
    {
        // Only drops the references; the slot GameObjects are not destroyed here and stay as
        // children of the grid.
        int cnt = m_rankSlotList.Count;
        for (int i=0; i<cnt; i ++)
        {
            m_rankSlotList[i] = null;
        }

        m_rankSlotList.Clear();
    }

    // 랭크 오름차순 정렬 콜백 함수
    int compareRankScore(_Ranker xR, _Ranker yR)
    {
        int x = xR.score;
        int y = yR.score;

        // Comparing y to x sorts by score in descending order, so 900 lands before 400 and index 0
        // becomes rank 1; List.Sort is unstable, so equal scores keep no guaranteed order.
        return y.CompareTo(x);
    }

    // 랭크 슬롯 이펙트 출력시키기
    IEnumerator yPlayRankEffect_ChangeRank(GameObject goSlot, int oldRank, int newRank)
    {
        // Coroutine that shows the slot at oldRank and then, 0.8 seconds later, switches the label
        // and medal to newRank. It runs only through StartCoroutine, and OnDisable stops it
        // part-way.
        UIPlay_Result_Rank_Slot rankSlot = goSlot.GetComponent<UIPlay_Result_Rank_Slot>();
        if (rankSlot == null)
        {
            yield break;
        }

        // 기존 랭크로 셋팅
        if (oldRank == int.MaxValue)    // No Rank 인경우는 NO로
        {
            rankSlot.m_labelRank.text = "NO";
        }
        else
        {
            rankSlot.m_labelRank.text = oldRank.ToString();
        }

        rankSlot.SetupMedalMark(oldRank);

        // 일정시간 이후 변경
        yield return new WaitForSeconds(0.8f);

        // 변경된 랭크로 셋팅
        rankSlot.SetupMedalMark(newRank);
        rankSlot.m_labelRank.text = newRank.ToString();
    }

    public void RenewalRank()
    {
        GameData_Result resultGameData = GameDataBase.Instance.m_resultGameData;
        // Renewal runs only when the total score is at least the best score; a tie still proceeds,
        // e.g. best 5000 and total 5000.
        if (resultGameData.m_myBestScore > resultGameData.m_myTotalScore)
        {
            return;
        }

        if (m_isGuestMode)
        {
            RenewalRankForGuest();
        }
        else
        {
            RenewalRankForSNS();
        }
    }

#region SNS
    void SetupRankForSNS()
    {
        // 공통데이터를 구하는 이유
        // Npc데이터의 이미지 URL 갱신이 필요하여 가져옴
        InitNpcRankForCommon();

        // The first pass uses the stored best score and sets m_myOldRank; the slots are built from
        // this list.
        AddRankForSNS(m_rankerList, GameDataBase.Instance.m_resultGameData.m_myBestScore, false);
        MakeRankSlotContents();
        // Asks UIGrid to lay out the new children on its next update.
        m_uiGrid.repositionNow = true;
    }

    void RenewalRankForSNS()
    {
        // The second pass uses the total score, so the player's entry moves to its new place,
        // m_myNewRank is set and m_rankSlotIndexList is rebuilt around it.
        AddRankForSNS(m_rankerRenewalList, GameDataBase.Instance.m_resultGameData.m_myTotalScore, true);
        // Invoke finds the method by its name string, so renaming Invoke_RenewalRankSlotForSNS
        // without changing this string stops the refresh without any error.
        Invoke("Invoke_RenewalRankSlotForSNS", 0.1f);
    }

    void Invoke_RenewalRankSlotForSNS()
    {
        RenewalRankSlotContents(m_rankerRenewalList);
    }

    /// <summary>
    /// Builds one pass's list from friends, then NPCs, then the player. The player is added last so
    /// the sort and numbering in AddMyRankForSNS cover every entry.
    /// </summary>
    void AddRankForSNS(List<_Ranker> rankerList, int myScore, bool isRenewal)
    {
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB == null)
        {
            return;
        }

        // Friends come from the stage's cached score list, but only those also present in the
        // account's buddy dictionary are kept. Each kept friend takes their score from the stage
        // list and their name and photo from the buddy entry.
        List<_Ranker> friendList = fieldStageDB.m_fieldFriends.FriendList;
        if (friendList != null)
        {
            Dictionary<string, BuddyInfo> bdDictionary = AccountManager.Instance.BuddyList;

            int cnt = friendList.Count;
            for (int i=0; i<cnt; i ++)
            {
                // [2015-07-10 추가]
                // 점수정보가 많은 친구리스트가 있으나
                // 캐쉬무비를 보지 않은 친구일 수 있으므로 체크
                if (!bdDictionary.ContainsKey(friendList[i].UserKey))
                {
                    continue;
                }

                BuddyInfo friendInfo = bdDictionary[friendList[i].UserKey];
                _Ranker ranker = new _Ranker();
                ranker.score = friendList[i].score;
                ranker.UserKey = friendInfo.UserKey;
                ranker.PhotoURL = friendInfo.ProfileImageUrl;
                ranker.name = friendInfo.Nickname;
                rankerList.Add(ranker);
            }
        }

        // NPC Rank
        AddNpcRankForCommon(rankerList);

        // My Rank
        AddMyRankForSNS(rankerList, myScore, isRenewal);
    }

    /// <summary>
    /// Adds the player only when myScore is positive, then sorts and numbers every entry. With no
    /// score the others are still ranked and myRank stays -1, which makes the slot window start at
    /// the top of the list.
    /// </summary>
    void AddMyRankForSNS(List<_Ranker> rankerList, int myScore, bool isRenewal = false)
    {
        int myRank = -1;

        if (myScore > 0)
        {
            UserInfo myInfo = AccountManager.Instance.User;

            _Ranker ranker = new _Ranker();
            ranker.name = myInfo.nickname;
            ranker.score = myScore;
            ranker.me = true;
            ranker.UserKey = myInfo.userKey;
            ranker.PhotoURL = myInfo.profileImageUrl;
            rankerList.Add(ranker);

            rankerList.Sort(compareRankScore);

            // 랭크 셋팅하기
            int cnt = rankerList.Count;
            for (int i = 0; i < cnt; i++)
            {
                _Ranker r = rankerList[i];
                // The rank is the position plus one, so tied scores still get different ranks in
                // sort order.
                r.rank = i + 1;
                if (r.me)
                {
                    myRank = r.rank;

                    if (isRenewal)
                    {
                        m_myNewRank = myRank;
                    }
                    else
                    {
                        m_myOldRank = myRank;
                    }
                }
                // The entry is copied out, changed and written back, so the change is kept even if
                // _Ranker is a value type.
                rankerList[i] = r;
            }
        }
        else
        {
            rankerList.Sort(compareRankScore);

            // 랭크 셋팅하기
            int cnt = rankerList.Count;
            for (int i = 0; i < cnt; i++)
            {
                _Ranker r = rankerList[i];
                r.rank = i + 1;
                rankerList[i] = r;
            }
        }

        SetupRankSlotIndexListForSNS(rankerList, myRank);
    }

    /// <summary>
    /// Picks which sorted entries get a slot. With no player rank it takes the first MaxRankSlot
    /// entries. Otherwise it takes a window around the player, with up to MaxHalfRankSlot entries
    /// above and below, and extends the window downward when fewer entries exist above.
    /// </summary>
    void SetupRankSlotIndexListForSNS(List<_Ranker> rankerList, int myRank)
    {
        m_rankSlotIndexList.Clear();
        int cnt = rankerList.Count;

        if (myRank == -1)
        {
            for (int i = 0; i < cnt; i++)
            {
                if (i >= Asset_Common.MaxRankSlot)
                {
                    break;
                }

                m_rankSlotIndexList.Add(i);
            }
        }
        else
        {
            // 내 위쪽 정보
            int curIndex = myRank - 1;
            // curIndex is the player's zero-based position; entries above are inserted at the
            // front so the list stays in rank order.
            m_rankSlotIndexList.Add(curIndex);
            int tempIndex = -1;
            
            if (curIndex > 0)
            {
                tempIndex = curIndex - 1;

                // Entries above stop at limitIndex, e.g. a player at index 5 with MaxHalfRankSlot
                // 2 takes indices 3 and 4.
                int limitIndex = curIndex - Asset_Common.MaxHalfRankSlot;
                for (int i = tempIndex; i >= 0; i--)
                {
                    if (i < limitIndex)
                    {
                        break;
                    }

                    m_rankSlotIndexList.Insert(0, i);
                }
            }

            // 위쪽에 나를 포함시켜야 하는데 개수가 모자른 경우
            int curAddCnt = Asset_Common.MaxHalfRankSlot + 1 - m_rankSlotIndexList.Count;
            if (curAddCnt < 0)
            {
                curAddCnt = 0;
            }

            // 내 아래쪽 정보
            tempIndex = curIndex + 1;
            // Worked case with MaxHalfRankSlot 2, six entries and the player at index 1: maxIndex
            // = 1 + 2 + 1 = 4, giving [0,1,2,3,4], and the continue skips index 5.
            int maxIndex = curIndex + Asset_Common.MaxHalfRankSlot + curAddCnt;

            for (int i = tempIndex; i < cnt; i++)
            {
                if (i > maxIndex)
                {
                    continue;
                }

                m_rankSlotIndexList.Add(i);
            }
        }
    }

    /// <summary>
    /// Counts how many top entries, three at most, lie above the player's window. There are none
    /// when the player has no rank or the window already starts at index 0. For example, rank 5
    /// with MaxHalfRankSlot 2 needs 5 - 3 = 2, so indices 0 and 1 are stored.
    /// </summary>
    void AddTopRankSlotForSNS(List<_Ranker> rankerList, int myRank)
    {
        m_topRankSlotIndexList.Clear();

        if (myRank == -1)
        {
            return;
        }

        if (myRank <= Asset_Common.MaxHalfRankSlot + 1)
        {
            return;
        }

        int maxTopRank = 3;
        int neetToAddRank = myRank - (Asset_Common.MaxHalfRankSlot + 1);

        if (maxTopRank < neetToAddRank)
        {
            neetToAddRank = maxTopRank;
        }

        // 탑 랭크슬롯에 추가할 개수만큼 계산
        for (int i = 0; i < neetToAddRank; i++)
        {
            m_topRankSlotIndexList.Add(i);
        }
    }
#endregion SNS

#region Guest
    void SetupRankForGuest()
    {
        // 공통데이터를 구하는 이유
        // Npc데이터의 이미지 URL 갱신이 필요하여 가져옴
        InitNpcRankForCommon();

        m_rankerList.Clear();
        AddRankForGuest(m_rankerList, GameDataBase.Instance.m_resultGameData.m_myBestScore, false);
        // guest true skips the invitation slot and shows character sprites on every row, the
        // player's included.
        MakeRankSlotContents(true);
        m_uiGrid.repositionNow = true;
    }

    void RenewalRankForGuest()
    {
        // Cleared so that this pass does not add to the entries of an earlier renewal.
        m_rankerRenewalList.Clear();
        AddRankForGuest(m_rankerRenewalList, GameDataBase.Instance.m_resultGameData.m_myTotalScore, true);
        // Invoke finds the method by its name string here as well.
        Invoke("Invoke_RenewalRankSlotForGuest", 0.1f);
    }

    void Invoke_RenewalRankSlotForGuest()
    {
        RenewalRankSlotContents(m_rankerRenewalList, true);
    }

    /// <summary>
    /// Builds the candidate NPC IDs 0 to 3 and removes the player's character slot, e.g. slot 1
    /// leaves [0,2,3], so no NPC uses the player's character.
    /// </summary>
    void InitNpcRankForCommon()
    {
        // Npc 인덱스 초기화
        m_charIndexList.Clear();
        m_charIndexList.Add(0);
        m_charIndexList.Add(1);
        m_charIndexList.Add(2);
        m_charIndexList.Add(3);

        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB != null)
        {
            // 캐릭터 인덱스를 Npc인덱스에서 제외
            byte charIndex = fieldCharDB.m_fieldChar.m_dpAssetData.m_slot;
            // RemoveAt removes by position, which matches the ID only because the list has just
            // been built as 0 to 3 in order.
            m_charIndexList.RemoveAt(charIndex);
        }
    }

    /// <summary>
    /// Adds one NPC for each star-score entry of the current stage map. NPC i takes the character
    /// m_charIndexList[i] and scores the maximum of star section i+1.
    /// </summary>
    void AddNpcRankForCommon(List<_Ranker> rankerList)
    {
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB != null
            && fieldStageDB.m_fieldStage.m_currStageMapData != null)
        {
            // Npc 데이터(캐릭터 아이콘 정보 셋업)
            Asset_Character charTable = AssetTable.Instance.m_charTable;
            LocalizeManager loc = LocalizeManager.Instance;

            List<int> starScoreList = fieldStageDB.m_fieldStage.m_currStageMapData.m_starScoreList;
            int cnt = starScoreList.Count;
            for (int i = 0; i < cnt; i++)
            {
                // m_charIndexList has three entries after the player's character is removed, so
                // this indexing needs starScoreList to have no more entries than m_charIndexList.
                Asset_CharacterData assetData = charTable.GetAssetDataByID(m_charIndexList[i]);
                if (assetData == null)
                {
                    // Characters missing from the table are skipped, so there can be fewer NPCs
                    // than star sections.
                    continue;
                }

                _Ranker ranker = new _Ranker();
                ranker.name = loc.GetText(assetData.m_nameTid);
                ranker.charPhoto = assetData.m_iconName;
                // The cast maps position 0 to star section 1, position 1 to section 2, and so on.
                ranker.score = fieldStageDB.m_fieldStarScore.GetMaxStarScorePerStarSection((Asset_Common.StarSection)(i + 1));
                ranker.npc = true;
                rankerList.Add(ranker);
            }
        }
    }

    /// <summary>
    /// The guest list holds only NPCs and the player, so it never has more than one entry per
    /// remaining NPC ID plus one.
    /// </summary>
    void AddRankForGuest(List<_Ranker> rankerList, int myScore, bool isRenewal)
    {
        // NPC Rank
        AddNpcRankForCommon(rankerList);

        // My Rank
        AddMyRankForGuest(rankerList, myScore, isRenewal);
    }

    /// <summary>
    /// Ranks entries the same way as the SNS version, but the player's entry gets a localized name
    /// and the current character's icon. If the character DB is missing, the method returns before
    /// the slot index list is rebuilt.
    /// </summary>
    void AddMyRankForGuest(List<_Ranker> rankerList, int myScore, bool isRenewal)
    {
        int myRank = -1;

        // 최고기록 점수가 있는 경우에 표시
        if (myScore > 0)
        {
            // 캐릭터 정보
            PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
            if (fieldCharDB == null)
            {
                return;
            }

            _Ranker ranker = new _Ranker();
            ranker.UserKey = NetManager.Instance.UserData.UserID;
            ranker.name = LocalizeManager.Instance.GetText(3121); // 당신
            ranker.charPhoto = fieldCharDB.m_fieldChar.m_dpAssetData.m_iconName;
            ranker.score = myScore;
            ranker.me = true;
            rankerList.Add(ranker);
            rankerList.Sort(compareRankScore);

            // 랭크 셋업
            int cnt = rankerList.Count;
            for (int i = 0; i < cnt; i++)
            {
                _Ranker r = rankerList[i];
                r.rank = i + 1;
                if (r.me)
                {
                    myRank = r.rank;

                    if (isRenewal)
                    {
                        m_myNewRank = myRank;
                    }
                    else
                    {
                        m_myOldRank = myRank;
                    }
                }
                rankerList[i] = r;
            }
        }
        else
        {
            rankerList.Sort(compareRankScore);

            // 랭크 셋업
            int cnt = rankerList.Count;
            for (int i = 0; i < cnt; i++)
            {
                _Ranker r = rankerList[i];
                r.rank = i + 1;
                rankerList[i] = r;
            }
        }

        SetupRankSlotIndexListForGuest(rankerList, myRank);
    }

    /// <summary>
    /// Uses fixed four-row layouts: no score shows the top three, ranks 1 to 3 show entries 0 to 3,
    /// and the last rank shows the last four. For example, five entries with the player last gives
    /// [1,2,3,4]. These layouts need at least four entries, and a rank that matches no branch
    /// leaves the list empty, so no slots are built.
    /// </summary>
    void SetupRankSlotIndexListForGuest(List<_Ranker> rankerList, int myRank)
    {
        m_rankSlotIndexList.Clear();

        if (myRank == -1)   // 점수가 없는경우 Top3만 표시
        {
            m_rankSlotIndexList.Add(0);
            m_rankSlotIndexList.Add(1);
            m_rankSlotIndexList.Add(2);
        }
        else if (myRank == 1)       // 1위가 내 기록인 경우 리스트 셋팅
        {
            m_rankSlotIndexList.Add(0);
            m_rankSlotIndexList.Add(1);
            m_rankSlotIndexList.Add(2);
            m_rankSlotIndexList.Add(3);
        }
        else if (myRank == 2)       // 2위가 내 기록인 경우 리스트 셋팅
        {
            int curIndex = myRank - 1;
            m_rankSlotIndexList.Add(curIndex - 1);
            m_rankSlotIndexList.Add(curIndex);
            m_rankSlotIndexList.Add(curIndex + 1);
            m_rankSlotIndexList.Add(curIndex + 2);
        }
        else if (myRank == 3)       // 3위가 내 기록인 경우 리스트 셋팅
        {
            int curIndex = myRank - 1;
            m_rankSlotIndexList.Add(curIndex - 2);
            m_rankSlotIndexList.Add(curIndex - 1);
            m_rankSlotIndexList.Add(curIndex);
            m_rankSlotIndexList.Add(curIndex + 1);
        }
        else if (myRank == rankerList.Count)  // 랭킹 최하위인 경우 리스트 셋팅
        {
            int curIndex = myRank - 1;
            m_rankSlotIndexList.Add(curIndex - 3);
            m_rankSlotIndexList.Add(curIndex - 2);
            m_rankSlotIndexList.Add(curIndex - 1);
            m_rankSlotIndexList.Add(curIndex);
        }
    }
#endregion Guest

    /// <summary>
    /// Builds one slot from m_rankerList for each entry of m_rankSlotIndexList, then adds an
    /// invitation slot at the end in SNS mode. Nothing is built when m_rankerList is empty.
    /// </summary>
    void MakeRankSlotContents(bool guest = false)
    {
        int rankListCnt = m_rankerList.Count;
        if (rankListCnt == 0)
        {
            return;
        }

        int slotCnt = m_rankSlotIndexList.Count;
        for (int i = 0; i < slotCnt; i++)
        {
            GameObject goSlot = Instantiate(m_prefabRankSlot) as GameObject;
            if (goSlot == null)
            {
                continue;
            }

            Transform tSlot = goSlot.transform;
            // Setting parent keeps the world transform, so the local position, rotation and scale
            // are reset and the grid controls the layout.
            tSlot.parent = m_transform;
            tSlot.localPosition = Vector3.zero;
            tSlot.localRotation = Quaternion.identity;
            tSlot.localScale = Vector3.one;

            // 드래그패널 그리드 셋업
		    SetupDragPanelContents(goSlot);

            // 랭크 셋업            
            int index = m_rankSlotIndexList[i];
            SetupDragRankSlotInfo(goSlot, m_rankerList[index], guest);

            m_rankSlotList.Add(goSlot);
        }

        if (guest == false) // 게스트 모드에서는 초대하기 슬롯 생성하지 않는다
        {
            // The invitation slot is a grid child but is not added to m_rankSlotList, so renewal
            // never overwrites it.
            GameObject goSlotInvitation = Instantiate(m_prefabRankSlot_Invitation) as GameObject;
            if (goSlotInvitation == null)
            {
                return;
            }

            UIPanel uiPanel = goSlotInvitation.GetComponent<UIPanel>();
            if (uiPanel != null)
            {
                // The prefab's own UIPanel is removed so its widgets fall under the draggable
                // panel instead of being drawn by a separate panel.
                Destroy(uiPanel);
            }

            Transform tSlotInvitation = goSlotInvitation.transform;
            tSlotInvitation.parent = m_transform;
            tSlotInvitation.localPosition = Vector3.zero;
            tSlotInvitation.localRotation = Quaternion.identity;
            tSlotInvitation.localScale = Vector3.one;

            // 드래그패널 그리드 셋업
            SetupDragPanelContents(goSlotInvitation);
        }
    }

    /// <summary>
    /// Scrolls so that the centre of cell iCurr meets the centre of the panel. totHeight is the
    /// scrollable range and curHeight is that cell's scroll offset, e.g. cell 100, panel 300, iMax
    /// 8 and iCurr 5 give 300 / 500 = 0.6. Values below 3 only reposition the grid and leave the
    /// scroll as it is.
    /// </summary>
    void SetDragAmountY(int iCurr, int iMax)
    {
        UIPanel uiPanel = m_uiDragPanel.gameObject.GetComponent<UIPanel>();
        if (iCurr < 3 ||
            uiPanel == null)
        {
            m_uiGrid.repositionNow = true;
            return;
        }

        // clipRange.w is the height of the panel's clipping rectangle.
        float panelHeight = uiPanel.clipRange.w;
        float cellHeight = m_uiGrid.cellHeight;
        float totHeight = cellHeight * iMax - panelHeight;
        float curHeight = cellHeight * iCurr - (panelHeight * 0.5f + cellHeight * 0.5f);

        float obj = curHeight / totHeight;
        m_uiDragPanel.SetDragAmount(0.0f, obj, false);
        m_uiGrid.repositionNow = true;
    }

    /// <summary>
    /// Fills one slot from a ranker: rank, score, name, background, picture and, in story mode, the
    /// medal. Guest and NPC rows show the character sprite and clear m_userKey; all other rows show
    /// the SNS photo and keep their key.
    /// </summary>
    void SetupDragRankSlotInfo(GameObject goSlot, _Ranker ranker, bool guest = false, bool renewal = false)
    {
        UIPlay_Result_Rank_Slot rankSlot = goSlot.GetComponent<UIPlay_Result_Rank_Slot>();
        if (rankSlot == null)
        {
            return;
        }

        // 랭크
        if (rankSlot.m_labelRank)
        {
            rankSlot.m_labelRank.text = ranker.rank.ToString();
        }

        // 점수
            rankSlot.m_labelScore.text = string.Format("{0:n0}", ranker.score);

        // 닉네임
        rankSlot.m_labelUserName.font = LocalizeManager.Instance.GetFont();
        rankSlot.m_labelUserName.text = ranker.name;
        rankSlot.m_labelUserName.MakeEllipse();

        // 배경 이미지
        rankSlot.SetBackgroundName(ranker.me);

        // 사용자 사진
        if (guest)          // 게스트인경우 캐릭터 사진 셋업
        {
            // An empty key marks a row with no user to message.
            rankSlot.m_userKey = string.Empty;
            rankSlot.m_texUserPhoto.enabled = false;
            rankSlot.m_sprCharPhoto.enabled = true;
            rankSlot.m_sprCharPhoto.spriteName = ranker.charPhoto;
            rankSlot.m_sprCharPhoto.MakePixelPerfect();
        }
        else if (ranker.npc)  // Npc인경우 캐릭터 사진 셋업
        {
            rankSlot.m_userKey = string.Empty;
            rankSlot.m_texUserPhoto.enabled = false;
            rankSlot.m_sprCharPhoto.enabled = true;
            rankSlot.m_sprCharPhoto.spriteName = ranker.charPhoto;
            rankSlot.m_sprCharPhoto.MakePixelPerfect();
        }
        else
        {
            // The photo is requested only when a key exists.
            rankSlot.m_userKey = ranker.UserKey;
            rankSlot.m_sprCharPhoto.enabled = false;
            rankSlot.m_texUserPhoto.enabled = true;

            if (!string.IsNullOrEmpty(ranker.UserKey))
            {
                rankSlot.SetTexture(ranker.UserKey, ranker.PhotoURL);
            }
        }

        // 메달 갱신
        if (GameState.IsGameMode_Story())
        {
            // Only ranks 1 to 3 light a medal, and SetupMedalMark hides all medals first.
            rankSlot.SetupMedalMark(ranker.rank);
        }
    }

    // 드래그패널에 넣을 수 있는 클래스 생성
    void SetupDragPanelContents(GameObject goSlot)
    {
        // UIDragPanelContents makes drags that start on the slot scroll m_uiDragPanel; it is added
        // only when the prefab has none.
        UIDragPanelContents contents = goSlot.GetComponent<UIDragPanelContents>();
		if(contents == null)
		{
            contents = goSlot.AddComponent<UIDragPanelContents>();
            if (contents == null)
            {
                return;
            }
		}

        contents.draggablePanel = m_uiDragPanel;
    }

    /// <summary>
    /// Rewrites the existing slots in place: slot i takes the entry at the i-th new index, and any
    /// index past the number of built slots is skipped. In SNS mode it then scrolls toward the new
    /// rank, counting the invitation slot as one more row.
    /// </summary>
    void RenewalRankSlotContents(List<_Ranker> rankerList, bool guest = false)
    {
        int cnt = m_rankSlotList.Count;
        int slotCnt = m_rankSlotIndexList.Count;
        for (int i = 0; i < slotCnt; i++)
        {
            if (cnt <= i)
            {
                continue;
            }

            int index = m_rankSlotIndexList[i];
            SetupDragRankSlotInfo(m_rankSlotList[i], rankerList[index], guest, true);
        }

        if (guest == false)
        {
            SetDragAmountY(m_myNewRank, m_rankSlotList.Count + 1);
        }
    }

    /// <summary>
    /// Traces the SNS window rules to the log with six dummy ranks, a window of 5 and a half window
    /// of 2. With the fixed rank 4 the player index is 3, the upper pass gives [1,2,3], no extra
    /// rows are needed and the lower pass adds 4 and 5.
    /// </summary>
    void TestAlgorithm_SetRankSlot()
    {
        List<int> TestRankSlotIndexList = new List<int>();
        List<int> TestRankList = new List<int>();

        // 더미 랭크정보
        for (int i = 0; i < 6; i ++)
        {
            TestRankList.Add(i + 1);
        }

        int myCurrRank = 4;
        int checkIndex = myCurrRank - 1;
        int maxRank = 5;
        // (5 - 1) / 2 = 2 rows on each side of the player.
        int maxHalfRank = (maxRank - 1) / 2;

        int cnt = TestRankList.Count;
        if (myCurrRank == -1)
        {
            for (int i = 0; i < cnt; i++)
            {
                if (i > maxRank)
                {
                    continue;
                }

                TestRankSlotIndexList.Add(i);
            }

            for (int i = 0; i < TestRankSlotIndexList.Count; i++)
            {
                Debug.Log(string.Format("No 랭크인덱스 : {0}", TestRankSlotIndexList[i] + 1));
            }
        }
        else
        {
            // 위쪽 정보(1등인 경우는 체크안함)
            TestRankSlotIndexList.Add(checkIndex);      // 내 차례 추가
            int tempIndex = -1;
            if (checkIndex > 0)
            {
                tempIndex = checkIndex - 1;

                int limitIndex = checkIndex - maxHalfRank;
                for (int i = tempIndex; i >= 0; i--)
                {
                    if (i < limitIndex)
                    {
                        break;
                    }

                    TestRankSlotIndexList.Insert(0, i);
                }

                Debug.Log("#######################################################################");
                for (int i=0; i<TestRankSlotIndexList.Count; i ++)
                {
                    Debug.Log(string.Format("상위랭크인덱스 : {0}", TestRankSlotIndexList[i]));
                }
            }

            // 위쪽에 나를 포함시켜야 하는데 개수가 모자른 경우
            int curAddCnt = maxHalfRank + 1 - TestRankSlotIndexList.Count;
            if (curAddCnt < 0)
            {
                curAddCnt = 0;
            }

            // 아래쪽 정보
            tempIndex = checkIndex + 1;
            // Here 3 + 2 + 0 = 5, so the loop stops after index 5.
            int maxIndex = checkIndex + maxHalfRank + curAddCnt;

            for (int i=tempIndex; i<cnt; i ++)
            {
                if (i > maxIndex)
                {
                    break;
                }

                TestRankSlotIndexList.Add(i);
            }

            Debug.Log("#######################################################################");
            for (int i = 0; i < TestRankSlotIndexList.Count; i++)
            {
                Debug.Log(string.Format("전체랭크인덱스 : {0}", TestRankSlotIndexList[i]));
            }
        }

        TestAlgoritm_AddTopRankSlot(TestRankList, TestRankSlotIndexList, myCurrRank, maxRank, maxHalfRank);
    }

    /// <summary>
    /// Logs how many top slots would be needed; for rank 4 and a half window of 2 that is 4 - 3 =
    /// 1.
    /// </summary>
    void TestAlgoritm_AddTopRankSlot(List<int> tempList, List<int> TestRankSlotIndexList, int myCurrRank, int maxrank, int maxHalfRank)
    {
        if (myCurrRank == -1)
        {
            Debug.Log("#######################################################################");
            Debug.Log(string.Format("내가 없는 경우이므로 Top랭크 표시만 처리"));
            return;
        }

        if (myCurrRank <= maxHalfRank + 1)
        {
            Debug.Log("#######################################################################");
            Debug.Log(string.Format("Top 랭크슬롯 이미 포함되어 있음 (Top랭크 표시만 처리)"));
            return;
        }

        int maxTopRank = 3;
        int neetToAddRank = myCurrRank - (maxHalfRank + 1);

        if (maxTopRank < neetToAddRank)
        {
            neetToAddRank = maxTopRank;
        }

        Debug.Log("#######################################################################");
        Debug.Log(string.Format("Top 랭크슬롯 {0}개 필요 ==> 슬롯 생성후 Top랭크 표시 처리", neetToAddRank));
    }
}
