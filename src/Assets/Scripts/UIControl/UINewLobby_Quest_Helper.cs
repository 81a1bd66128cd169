/*
 * Builds and maintains the lobby quest list. OpenUI activates the quest panel, MakeList clones one
 * slot per quest from the user's quest list into a grid in a fixed priority order, and
 * SetRemainTime starts a once-per-second countdown to the next UTC midnight. m_dicQuest maps each
 * QuestID to its slot object, so later calls such as UpdateSlotData, SetRewardLock and AddSlotData
 * can refresh or extend single slots without rebuilding the list. Grid layout and drag enabling
 * run one frame later in coroutines. Coroutines are stopped on Close, OnDisable and OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Shared;

public class UINewLobby_Quest_Helper : MonoBehaviour
{
    public Transform m_questSlot;
    public UIGrid m_grid;
    public GameObject m_DragPanel;
    public UIDraggablePanel m_draggablePanel;
    public UILabel m_labelRemainTime;

    /// <summary>
    /// This is the minimum number of tracked slots needed before the draggable panel is enabled.
    /// With the default of 3, two quests give a fixed list and three or more give a scrollable one.
    /// </summary>
    public int m_enableDragCount = 3;

    public Color m_colorDetailIssue = Color.white;
    public Color m_colorDetailReward = Color.white;
    public Color m_colorDetailComplete = Color.white;
    public Color m_colorDetailVip = Color.white;

    public Color m_colorCountIssue = Color.white;
    public Color m_colorCountReward = Color.white;
    public Color m_colorCountComplete = Color.white;
    public Color m_colorCountVip = Color.white;

    public string m_nameBgIssue = "UI_All_Bg_popup_deco4";
    public string m_nameBgReward = "UI_All_Bg_popup_deco7";
    public string m_nameBgComplete = "UI_All_Bg_popup_deco7";
    public string m_nameBgVip = "NewUI01_UI_Lv_After_Bg";

    public string m_nameIconBgIssue = "UI_TeamSkill_Lv0_Icon_Bg";
    public string m_nameIconBgReward = "UI_TeamSkill_Lv_Icon_Bg";
    public string m_nameIconBgComplete = "UI_TeamSkill_Lv_Icon_Bg";
    public string m_nameIconBgVip = "UI_TeamSkill_Lv_Max_Icon_Bg";

    public Color m_colorBgVip = Color.white;

    public Vector2 m_rewardGap = Vector2.zero;
    public Vector2 m_rewardImageGap = Vector2.zero;
    public Vector2 m_rewardTextGap = Vector2.zero;

    public string m_nameSoundStemp = string.Empty;


    /// <summary>
    /// Maps QuestID to the slot object for every slot that MakeList or AddSlotData created.
    /// OnDestroy clears it and sets it to null, which is why the update methods test it for null
    /// before use.
    /// </summary>
    Dictionary<int, GameObject> m_dicQuest = new Dictionary<int, GameObject>();

    void OnDestroy()
	{
		m_questSlot = null;
		m_grid = null;
		m_draggablePanel = null;
		m_labelRemainTime = null;
		m_DragPanel = null;

        // Inspector references are dropped and coroutines stopped before the dictionary is
        // released, so no countdown or layout coroutine touches m_dicQuest after it becomes null.
        StopAllCoroutines();

        if(null != m_dicQuest)
        {
            m_dicQuest.Clear();
            m_dicQuest = null;
        }
    }

    public void Open()
	{
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Quest, true);
    }

    public void Close()
	{
        // Stopping coroutines first ends the remaining-time loop, which otherwise repeats every
        // second while the object is active.
        StopAllCoroutines();
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Quest, false);
    }

    void Update()
    {
        // Asks the quest manager to check its request timing every frame while this component is
        // enabled; OnDisable pairs with this by calling InitRequestTime.
        QuestManager.GetInstance().RequestTimeCheck();
    }

    void OnDisable()
    {
        StopAllCoroutines();
        QuestManager.GetInstance().InitRequestTime();
    }

	void OnBackButton()
	{
	}

    /// <summary>
    /// Open runs first because MakeList and SetRemainTime start coroutines, and Unity only starts
    /// coroutines on an active GameObject.
    /// </summary>
    public void OpenUI()
    {
        // Panel Open
        Open();
        // Quest List
        MakeList();
        // Remain Time
        SetRemainTime();
    }

    public void SetRemainTime()
    {
        if (null == m_labelRemainTime)
            return;
        // The coroutine is started by name so that it can be stopped by name. Stopping it first
        // keeps a single countdown loop writing the label, even when SetRemainTime is called
        // repeatedly.
        StopCoroutine("UpdateRemainTime");
        StartCoroutine("UpdateRemainTime");
    }

    IEnumerator UpdateRemainTime()
    {
        if (null == m_labelRemainTime)
            yield break;

        // The caption text is read once each time the coroutine starts; only the font is rechecked
        // on every tick.
        string remainText = LocalizeManager.Instance.GetText(7001009, false);
        LocalizeManager localManager = LocalizeManager.Instance;

        while (true)
        {
            // Adding a day and taking its Date gives the next midnight in UTC, so elapsed is the
            // time left in the current UTC day. At 21:30:15 UTC it is 2:29:45, and the label reads
            // the caption followed by 02:29:45.
            DateTime time = DateTime.UtcNow.AddDays(1);
            TimeSpan elapsed = time.Date - DateTime.UtcNow;
            // elapsed.Days is 1 only when the current time is exactly UTC midnight; in that case
            // the label switches to the form D - 1.
            if (elapsed.Days == 0)
            {
                m_labelRemainTime.text = string.Format("{0} {1:00}:{2:00}:{3:00}", remainText, elapsed.Hours, elapsed.Minutes, elapsed.Seconds);
            }
            else
            {
                m_labelRemainTime.text = string.Format("D - {0:0}", elapsed.Days);
            }

            // The font is reassigned only when it differs, which picks up a font change from the
            // localization manager within one second without resetting the font every tick.
            if (m_labelRemainTime.font != localManager.GetFont())
            {
                m_labelRemainTime.font = localManager.GetFont();
            }

            yield return new WaitForSeconds(1);
        }
    }

    public void MakeList()
    {
        // Without a slot template or a grid, nothing is rebuilt and the existing slots are kept.
        if (null == m_questSlot || null == m_grid) return;

        // Old slots are destroyed and forgotten before the rebuild. Unity defers the destruction
        // to the end of the frame, so grid layout waits a frame in UpdatedraggablePanel.
        Dictionary<int, GameObject>.Enumerator waiter = m_dicQuest.GetEnumerator();
        while (waiter.MoveNext())
        {
            DestroyObject(waiter.Current.Value);
        }
        m_dicQuest.Clear();

        CUserData userData = NetManager.Instance.UserData;
        if (null == userData) return;

        List<CQuestData> listQuestData = userData.QuestList;
        // A missing or empty quest list returns after the old slots were removed, leaving the grid
        // empty and the drag panel state unchanged.
        if (null == listQuestData || listQuestData.Count <= 0) return;

        // Sorting a copy leaves the order of userData.QuestList untouched. List.Sort is not
        // stable, so quests that the comparison ranks equal may appear in any order.
        List<CQuestData> listSortData = new List<CQuestData>();
        int count = listQuestData.Count;
        for (int index = 0; index < count; ++index)
        {
            listSortData.Add(listQuestData[index]);
        }

        // 정렬
        listSortData.Sort(comparison);

        Transform tfSlot = null;
        Transform tfGrid = m_grid.transform;

        for (int i = 0; i < count; i++)
        {
            // Each slot is a clone of m_questSlot, parented to the grid with an identity local
            // transform so that the grid alone decides its position.
            GameObject goSlot = Instantiate(m_questSlot.gameObject) as GameObject;
            if (null == goSlot)
                continue;
            // Set
            tfSlot = goSlot.transform;
            tfSlot.parent = tfGrid;
            tfSlot.localPosition = Vector3.zero;
            tfSlot.localRotation = Quaternion.identity;
            tfSlot.localScale	 = Vector3.one;
            SetSlotData(goSlot, listSortData[i]);

            SetupDragPanelContents(goSlot);

            // Destroy panel
            UIPanel slotPanel = goSlot.GetComponent<UIPanel>();
            // Removing the clone's own UIPanel leaves its widgets to be drawn under a parent
            // UIPanel instead of one of their own.
            if(null != slotPanel)
            {
                DestroyObject(slotPanel);
            }
            // If a QuestID is already present, its first slot stays in the dictionary. The later
            // slot still appears in the grid but cannot be reached by the update methods.
            if(false == m_dicQuest.ContainsKey(listSortData[i].QuestID))
            {
                m_dicQuest.Add(listSortData[i].QuestID, goSlot);
            }
        }

        // Layout and drag setup run only if at least one slot was tracked.
        if(null != m_dicQuest && m_dicQuest.Count > 0)
        {
            StartCoroutine(UpdatedraggablePanel());
        }
    }

    /// <summary>
    /// Returns false for null data, for a QuestID missing from the quest table, or for a non-VIP
    /// quest whose State string equals the QuestComplete name. VIP quests return true whatever
    /// their state.
    /// </summary>
    private bool IsMakeUpdateSlot(CQuestData questData)
    {
        if (null == questData) return false;

        Asset_QuestData assetData = AssetTable.Instance.m_QuestTable.GetData( questData.QuestID );
        if(null == assetData) 
            return false;

        if(CGameDefine.eQuestTriggerType.vip != assetData.m_triggerType &&
            0 == string.Compare(CGameDefine.eQuestState.QuestComplete.ToString(), questData.State) )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reuses the slot's UIDragPanelContents or adds one, then points it at m_draggablePanel so
    /// that dragging on a slot acts on the list's draggable panel.
    /// </summary>
    void SetupDragPanelContents(GameObject goSlot)
    {
        // Setup DragPanel
        UIDragPanelContents draggablePanelContents = goSlot.GetComponent<UIDragPanelContents>();
        if(null == draggablePanelContents)
        {
            draggablePanelContents = goSlot.AddComponent<UIDragPanelContents>();
            if (null == draggablePanelContents)
                return;
        }
        draggablePanelContents.draggablePanel = m_draggablePanel;
    }

    IEnumerator UpdatedraggablePanel()
    {
        // Waiting one frame lets the new slots finish being parented and the destroyed ones
        // disappear before the grid repositions.
        yield return null;
        m_grid.repositionNow = true;

        if(null == m_draggablePanel)
            yield break;

        // ResetPosition returns the draggable panel to its start position after the rebuild.
        m_draggablePanel.ResetPosition();

        // Dragging is decided by the number of tracked slots, not by the number of grid children.
        if(m_dicQuest.Count < m_enableDragCount)
        {
            m_draggablePanel.enabled = false;
        }
        else
        {
            m_draggablePanel.enabled = true;
        }

        yield break;
    }

    /// <summary>
    /// A slot without a UINewLobby_QuestSlot_Helper is left as it was cloned.
    /// </summary>
    void SetSlotData(GameObject goSlot, CQuestData questData)
    {
        UINewLobby_QuestSlot_Helper questSlot = goSlot.GetComponent<UINewLobby_QuestSlot_Helper>();
        if (null == questSlot)
            return;

        questSlot.SetData(questData);
    }

    /// <summary>
    /// Refreshes the slot of the first quest with this ID in the current user data. The grid is
    /// repositioned even when no quest matched.
    /// </summary>
    public void UpdateSlotData(int questId)
    {
        if(null == m_dicQuest || m_dicQuest.Count <= 0)
            return;

        CUserData userData = NetManager.Instance.UserData;
        if (null == userData) return;

        List<CQuestData> listQuestData = userData.QuestList;
        if (null == listQuestData || listQuestData.Count <= 0) return;

        int count = listQuestData.Count;
        for( int index = 0; index < count; ++index ){
            if( null == listQuestData[index] ) continue;

            if( listQuestData[index].QuestID != questId ) continue;

            UpdateSlotData(listQuestData[index]);
            break;
        }

        SetReposition();
    }

    /// <summary>
    /// Only refreshes a slot that already exists; a quest without a slot is ignored, not added
    /// (AddSlotData does that). SetData runs before SetComplete on the same data.
    /// </summary>
    public void UpdateSlotData(CQuestData questData)
    {
        if(null == questData || null == m_dicQuest || m_dicQuest.Count <= 0) return;

        GameObject goSlot;
        if(false != m_dicQuest.TryGetValue(questData.QuestID, out goSlot))
        {
            UINewLobby_QuestSlot_Helper questSlot = goSlot.GetComponent<UINewLobby_QuestSlot_Helper>();
            if(null != questSlot)
            {
                questSlot.SetData(questData);
                questSlot.SetComplete(questData);
            }
        }
    }

    public void SetReposition()
    {
        StopCoroutine("RepositionList");
        StartCoroutine("RepositionList");
    }

    /// <summary>
    /// SetReposition restarts this coroutine by name, so several calls within one frame lead to a
    /// single Reposition on the next frame.
    /// </summary>
    IEnumerator RepositionList()
    {
        yield return null;
        m_grid.Reposition();
    }

    /// <summary>
    /// Forwards the reward lock flag to the slot of questId. Unknown IDs and an empty list do
    /// nothing.
    /// </summary>
    public void SetRewardLock(int questId, bool active)
    {
        if (null == m_dicQuest || m_dicQuest.Count <= 0)
            return;

        GameObject goSlot;
        if (false != m_dicQuest.TryGetValue(questId, out goSlot))
        {
            UINewLobby_QuestSlot_Helper questSlot = goSlot.GetComponent<UINewLobby_QuestSlot_Helper>();
            if (null != questSlot)
            {
                questSlot.SetRewardLock(active);
            }
        }
    }

    /// <summary>
    /// Refreshes every slot from the current user quest list, then repositions once. Quests without
    /// a slot are skipped.
    /// </summary>
    public void UpdateSlotData()
    {
        if(null == m_dicQuest || m_dicQuest.Count <= 0)
            return;
        CUserData userData = NetManager.Instance.UserData;
        if (null == userData) return;

        List<CQuestData> listQuestData = userData.QuestList;
        if (null == listQuestData || listQuestData.Count <= 0) return;

        int count = listQuestData.Count;
        for (int index = 0; index < count; ++index)
        {
            UpdateSlotData(listQuestData[index]);
        }

        SetReposition();
    }

    /// <summary>
    /// Adds one slot after the list was built, using the same setup as MakeList. It does not sort,
    /// reposition or re-check drag enabling; those happen only through SetReposition or MakeList.
    /// Dictionary.Add throws if the QuestID already has a slot.
    /// </summary>
    public void AddSlotData(CQuestData questData)
    {
        GameObject goSlot = Instantiate(m_questSlot.gameObject) as GameObject;
        if (null == goSlot)
            return;
        // Set
        Transform tfSlot = goSlot.transform;
        tfSlot.parent = m_grid.transform;
        tfSlot.localPosition = Vector3.zero;
        tfSlot.localRotation = Quaternion.identity;
        tfSlot.localScale	 = Vector3.one;
        SetSlotData(goSlot, questData);

        SetupDragPanelContents(goSlot);

        // Destroy panel
        UIPanel slotPanel = goSlot.GetComponent<UIPanel>();
        if(null != slotPanel)
        {
            DestroyObject(slotPanel);
        }

        m_dicQuest.Add(questData.QuestID, goSlot);
    }

    /// <summary>
    /// Sort order for quest slots. Entries missing from the quest table compare equal. VIP-trigger
    /// quests come before all others, and two VIP quests compare equal. Among non-VIP quests, those
    /// in the QuestReward state come first. Within each group the tiebreak goes all_clear trigger,
    /// story_clear trigger, QuestEvent_Story type, ranking_clear trigger, then QuestEvent_Ranking
    /// type, each placed ahead of quests without it.
    /// </summary>
    static int comparison(CQuestData a, CQuestData b)
    {
        AssetTable_Quest questTable = AssetTable.Instance.m_QuestTable;
        Asset_QuestData aData = questTable.GetData(a.QuestID);
        Asset_QuestData bData = questTable.GetData(b.QuestID);
        if (aData == null || bData == null)
        {
            return 0; // 둘 다 null이거나 하나라도 null이면 동일 취급
        }
        bool aVip = (aData.m_triggerType == CGameDefine.eQuestTriggerType.vip);
        bool bVip = (bData.m_triggerType == CGameDefine.eQuestTriggerType.vip);
        if (aVip == true && bVip != true)
            return -1;
        if (aVip != true && bVip == true)
            return 1;
        if (aVip != true && bVip != true)
        {
            // State is a string, so it is compared with the enum member's name; any other spelling
            // counts as not being in that state.
            bool aReward = (string.Compare(a.State, CGameDefine.eQuestState.QuestReward.ToString()) == 0);
            bool bReward = (string.Compare(b.State, CGameDefine.eQuestState.QuestReward.ToString()) == 0);
            if (aReward == true && bReward != true)
                return -1;
            if (aReward != true && bReward == true)
                return 1;
            // Example: of two rewardable quests, one with an all_clear trigger and one with a
            // story_clear trigger, the all_clear one gets -1 and is listed first.
            if (aReward == true && bReward == true)
            {
                bool aAllClear = (aData.m_triggerType == CGameDefine.eQuestTriggerType.all_clear);
                bool bAllClear = (bData.m_triggerType == CGameDefine.eQuestTriggerType.all_clear);
                if (aAllClear == true && bAllClear != true)
                    return -1;
                if (aAllClear != true && bAllClear == true)
                    return 1;
                if (aAllClear != true && bAllClear != true)
                {
                    bool aStory = (aData.m_triggerType == CGameDefine.eQuestTriggerType.story_clear);
                    bool bStory = (bData.m_triggerType == CGameDefine.eQuestTriggerType.story_clear);
                    if (aStory == true && bStory != true)
                        return -1;
                    if (aStory != true && bStory == true)
                        return 1;
                    if (aStory != true && bStory != true)
                    {
                        bool aEventStory = (aData.m_type == CGameDefine.eQuestType.QuestEvent_Story);
                        bool bEventStory = (bData.m_type == CGameDefine.eQuestType.QuestEvent_Story);
                        if (aEventStory == true && bEventStory != true)
                            return -1;
                        if (aEventStory != true && bEventStory == true)
                            return 1;
                        if (aEventStory != true && bEventStory != true)
                        {
                            bool aRanking = (aData.m_triggerType == CGameDefine.eQuestTriggerType.ranking_clear);
                            bool bRanking = (bData.m_triggerType == CGameDefine.eQuestTriggerType.ranking_clear);
                            if (aRanking == true && bRanking != true)
                                return -1;
                            if (aRanking != true && bRanking == true)
                                return 1;
                            if (aRanking != true && bRanking != true)
                            {
                                bool aRankingQuest = (aData.m_type == CGameDefine.eQuestType.QuestEvent_Ranking);
                                bool bRankingQuest = (bData.m_type == CGameDefine.eQuestType.QuestEvent_Ranking);
                                if (aRankingQuest == true && bRankingQuest != true)
                                    return -1;
                                if (aRankingQuest != true && bRankingQuest == true)
                                    return 1;
                            }
                        }
                    }
                }
            }
            else if (aReward != true && bReward != true)
            {
                // Outside the reward group, completed quests sink below uncompleted ones before
                // the trigger and type tiebreaks are tried. A completed all_clear quest therefore
                // still follows an uncompleted quest of any kind.
                bool aComplete = (string.Compare(a.State, CGameDefine.eQuestState.QuestComplete.ToString()) == 0);
                bool bComplete = (string.Compare(b.State, CGameDefine.eQuestState.QuestComplete.ToString()) == 0);
                if (aComplete == true && bComplete != true)
                    return 1;
                if (aComplete != true && bComplete == true)
                    return -1;
                bool aAllClear = (aData.m_triggerType == CGameDefine.eQuestTriggerType.all_clear);
                bool bAllClear = (bData.m_triggerType == CGameDefine.eQuestTriggerType.all_clear);
                if (aAllClear == true && bAllClear != true)
                    return -1;
                if (aAllClear != true && bAllClear == true)
                    return 1;
                if (aAllClear != true && bAllClear != true)
                {
                    bool aStory = (aData.m_triggerType == CGameDefine.eQuestTriggerType.story_clear);
                    bool bStory = (bData.m_triggerType == CGameDefine.eQuestTriggerType.story_clear);
                    if (aStory == true && bStory != true)
                        return -1;
                    if (aStory != true && bStory == true)
                        return 1;
                    if (aStory != true && bStory != true)
                    {
                        bool aEvent = (aData.m_type == CGameDefine.eQuestType.QuestEvent_Story);
                        bool bEvent = (bData.m_type == CGameDefine.eQuestType.QuestEvent_Story);
                        if (aEvent == true && bEvent != true)
                            return -1;
                        if (aEvent != true && bEvent == true)
                            return 1;
                        if (aEvent != true && bEvent != true)
                        {
                            bool aRanking = (aData.m_triggerType == CGameDefine.eQuestTriggerType.ranking_clear);
                            bool bRanking = (bData.m_triggerType == CGameDefine.eQuestTriggerType.ranking_clear);
                            if (aRanking == true && bRanking != true)
                                return -1;
                            if (aRanking != true && bRanking == true)
                                return 1;
                            if (aRanking != true && bRanking != true)
                            {
                                bool aEventRanking = (aData.m_type == CGameDefine.eQuestType.QuestEvent_Ranking);
                                bool bEventRanking = (bData.m_type == CGameDefine.eQuestType.QuestEvent_Ranking);
                                if (aEventRanking == true && bEventRanking != true)
                                    return -1;
                                if (aEventRanking != true && bEventRanking == true)
                                    return 1;
                            }
                        }
                    }
                }
            }
        }

        // This is reached when every test ties, including two VIP quests and two quests that match
        // none of the listed triggers or types.
        return 0;
    }
}
