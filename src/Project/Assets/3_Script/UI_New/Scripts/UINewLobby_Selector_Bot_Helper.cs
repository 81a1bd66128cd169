/*
 * Drives a lobby panel with two helper-bot slots. On Awake it wires click handlers and reads which
 * slots are unlocked from the mode table. It then fills each unlocked slot from the user's
 * selected pet IDs and totals owned parts items into three counters. Clicking a slot button runs a
 * coroutine that briefly fades in either a skill description or an unlock-stage notice. The clear
 * buttons, OnSetBot and OnSelectBot send selection requests to the server, using slot code 2 for
 * the first slot and 3 for the second. The open flags written by CheckOpenBot gate both the slot
 * display and the selection requests, so it must run before them.
 */
using UnityEngine;
using System.Collections;

public class UINewLobby_Selector_Bot_Helper : MonoBehaviour
{
    public GameObject m_NoneMyBotObj;
    public GameObject m_FstBotLevel;
    public UILabel m_labelFstLevel;
    public GameObject m_SndBotLevel;
    public UILabel m_labelSndLevel;
    public GameObject m_buttonFst;
    public GameObject m_LockFstObj;
    public GameObject m_UnLockFstObj;
    public GameObject m_buttonSnd;
    public GameObject m_LockSndObj;
    public GameObject m_UnLockSndObj;
    public GameObject m_UnLockSndAniObj;
    public UIPanel m_FstSkill;
    public UILabel m_labelFstSkill;
    public UILabel m_labelFstSkillLock1;
    public GameObject m_FstSkillLock2;
    public UIPanel m_SndSkill;
    public UILabel m_labelSndSkill;
    public UILabel m_labelSndSkillLock1;
    public GameObject m_SndSkillLock2;
    public UILabel m_labelSelectFstBot;
    public UILabel m_labelSelectSndBot;
    public GameObject m_SelectedFstBot;
    public GameObject m_SelectedSndBot;
    public GameObject m_SelectEffectFstBot;
    public GameObject m_SelectEffectSndBot;
    public UISprite m_FstBot;
    public UILabel m_FstBotName;
    public GameObject m_FstBotClear;
    public UISprite m_SndBot;
    public UILabel m_SndBotName;
    public GameObject m_SndBotClear;
    //-------------------------------------------------------------------------------------------------
    protected string m_selectBotID;
	/// <summary>
	/// Not assigned in this class; it decides which slot OnSelectBot and the parameterless
	/// ActiveSelectEffect act on (eFirstBot or eSndBot).
	/// </summary>
	[System.NonSerialized]
	public Asset_Common.SelectItem m_selectBotSlotType;
    /// <summary>
    /// Written only by CheckOpenBot and read by CheckSelectedBot, ActiveSelectEffect and
    /// OnSelectBot; both start false, so every slot counts as locked until CheckOpenBot succeeds.
    /// </summary>
    protected bool m_bIsOpenFstBot = false;
    protected bool m_bIsOpenSndBot = false;
    /// <summary>
    /// Pending-selection flag: set by OnSetBot and cleared once OnSelectBot sends a request, so a
    /// repeated OnSelectBot without a new OnSetBot sends nothing.
    /// </summary>
    [System.NonSerialized]
    public bool m_bIsOnSelectBot = false;
    //-------------------------------------------------------------------------------------------------
    public UILabel m_textLow;
    public UILabel m_textHigh;
    public UILabel m_textBest;

	// Use this for initialization
	void Awake () 
    {
        // Both slot buttons share OnButton, which tells them apart by comparing the sender with
        // these fields.
        UIEventListener.Get(m_buttonFst).onClick = OnButton;
        UIEventListener.Get(m_buttonSnd).onClick = OnButton;

        // Order matters: CheckSelectedBot fills only slots whose open flag is true, so refreshing
        // before CheckOpenBot would leave both slots unfilled.
        CheckOpenBot();
        RefreshSelectSlot();

        // The selected markers start hidden and are not shown again anywhere in this class.
        m_SelectedFstBot.SetActive(false);
        m_SelectedSndBot.SetActive(false);

        // Clear buttons are optional; when present they also route to OnButton and start hidden.
        if (null != m_FstBotClear)
        {
            UIEventListener.Get(m_FstBotClear).onClick = OnButton;
            m_FstBotClear.SetActive(false);
        }
        if (null != m_SndBotClear)
        {
            UIEventListener.Get(m_SndBotClear).onClick = OnButton;
            m_SndBotClear.SetActive(false);
        }

        SetPartsCount();
	}

    /// <summary>
    /// Sets the open flags and swaps lock and unlock objects for each slot; if user data or the
    /// mode table is null it returns leaving flags and objects as they were.
    /// </summary>
    public void CheckOpenBot()
    {
        NetManager mgrNet = NetManager.Instance;
        Shared.CUserData UD = mgrNet.UserData;
        if (null == UD)
            return;
        //마지막 플레이 스테이지
        int nLastPlay = 0;
        if (UD.StageList.Count > 0)
        {
            nLastPlay = UD.StageList[UD.StageList.Count - 1].Stage;
        }
        AssetTable_Mode ModeTable = AssetTable.Instance.m_modeTable;
        if (null == ModeTable)
            return;

        // Each slot's unlock state comes only from the mode table, not from the user's stage list.
        bool bIsOpenBotSlot1 = ModeTable.IsOpenMode(Shared.CGameDefine.eModeType.BotSlot_1);
        bool bIsOpenBotSlot2 = ModeTable.IsOpenMode(Shared.CGameDefine.eModeType.BotSlot_2);

        if (bIsOpenBotSlot1)
        {
            m_bIsOpenFstBot = true;

            m_LockFstObj.SetActive(false);
            m_UnLockFstObj.SetActive(true);
        }
        else
        {
            m_bIsOpenFstBot = false;

            m_LockFstObj.SetActive(true);
            m_UnLockFstObj.SetActive(false);
        }

        if (bIsOpenBotSlot2)
        {
            m_bIsOpenSndBot = true;

            m_LockSndObj.SetActive(false);
            m_UnLockSndObj.SetActive(true);
        }
        else
        {
            m_bIsOpenSndBot = false;

            m_LockSndObj.SetActive(true);
            m_UnLockSndObj.SetActive(false);
        }
    }

	public void OnTab(GameObject go)
    {
	}

    public void RefreshSelectSlot()
    {
        CheckSelectedBot();
    }

    /// <summary>
    /// True only when the net manager, user data and pet list all exist; an empty pet list still
    /// returns true.
    /// </summary>
    public bool IsUsageMyBot()
    {
        NetManager NetMgr = NetManager.Instance;
        if (null == NetMgr)
            return false;

        Shared.CUserData UD = NetMgr.UserData;
        if (null == UD)
            return false;

        if (null == UD.PetList)
            return false;

        return true;
    }

    //보조로봇1 상세버튼
    public IEnumerator ActiveFstBotSkill()
    {
        // Coroutine started by name from OnButton: it hides all three popup parts, then fills only
        // the one for the current case, fades the panel in over 0.2 s, waits 0.8 s and fades it
        // out over 0.2 s.
        LocalizeManager localManager = LocalizeManager.Instance;

        m_labelFstSkill.gameObject.SetActive(false);
        m_labelFstSkillLock1.gameObject.SetActive(false);
        m_FstSkillLock2.SetActive(false);

        Shared.CUserData UserData = NetManager.Instance.UserData;
        if (null == UserData)
            yield break;

        AssetTable_Mode modetable = AssetTable.Instance.m_modeTable;
        if (null == modetable)
            yield break;

        // Stage number that unlocks the first slot, shown in the locked notice.
        int OpenLogFristBot = modetable.GetDataLogStageKey(Shared.CGameDefine.eModeType.BotSlot_1);

        string strFirstBotID = NetManager.Instance.UserData.MainPetID1;
        // The locked notice needs both an empty first pet ID and the lock object active, so an
        // open but empty slot falls through to the skill branch.
        if(string.IsNullOrEmpty(strFirstBotID) && true == m_LockFstObj.activeSelf) 
        {
            m_FstSkillLock2.SetActive(true);

            m_labelFstSkillLock1.gameObject.SetActive(true);
            // Text 3415 gets the unlock stage number substituted into it.
            m_labelFstSkillLock1.text = Asset_Common.GetReplaceTextNum(localManager.GetText(3415), OpenLogFristBot.ToString());
            m_labelFstSkillLock1.font = localManager.GetFont();

            TweenAlpha.Begin(m_FstSkill.gameObject, 0.2f, 1f);
            yield return new WaitForSeconds(0.8f);
            TweenAlpha.Begin(m_FstSkill.gameObject, 0.2f, 0f);
            yield break;
        }
        else
        {
            Asset_BotData bd = AssetTable.Instance.m_botTable.GetAssetData(strFirstBotID);
            // If no pet in PetList has this ID, as with an empty slot, the coroutine ends with
            // every popup part hidden and no fade runs.
            Shared.CPetData    petData = UserData.PetList.Find(e => e.PetID == strFirstBotID);
            if (null == petData)
                yield break;

            m_labelFstSkill.gameObject.SetActive(true);
            // The buff description depends on both the pet's level and the bot asset's buff ID, so
            // it changes as the bot levels up.
            m_labelFstSkill.text = AssetTable.Instance.m_buffTable.GetBuffDesc(petData.Level, bd.m_buffTID);
            m_labelFstSkill.font = localManager.GetFont();

            TweenAlpha.Begin(m_FstSkill.gameObject, 0.2f, 1f);
            yield return new WaitForSeconds(0.8f);
            TweenAlpha.Begin(m_FstSkill.gameObject, 0.2f, 0f);
        }

        StopCoroutine("ActiveFstBotSkill");
    }
    //보조로봇2 상세버튼
    public IEnumerator ActiveSndBotSkill()
    {
        // Same flow as ActiveFstBotSkill, but using MainPetID2, the BotSlot_2 unlock stage and the
        // second slot's popup parts.
        LocalizeManager localManager = LocalizeManager.Instance;

        m_labelSndSkill.gameObject.SetActive(false);
        m_labelSndSkillLock1.gameObject.SetActive(false);
        m_SndSkillLock2.SetActive(false);

        Shared.CUserData UserData = NetManager.Instance.UserData;
        if (null == UserData)
            yield break;

        AssetTable_Mode modetable = AssetTable.Instance.m_modeTable;
        if (null == modetable)
            yield break;

        int OpenLogSecondBot = modetable.GetDataLogStageKey(Shared.CGameDefine.eModeType.BotSlot_2);


        m_labelSndSkill.gameObject.SetActive(false);
        
        string strSecondBot = NetManager.Instance.UserData.MainPetID2;
        if(string.IsNullOrEmpty(strSecondBot) && true == m_LockSndObj.activeSelf) 
        {
            m_SndSkillLock2.SetActive(true);

            m_labelSndSkillLock1.gameObject.SetActive(true);
            m_labelSndSkillLock1.text = Asset_Common.GetReplaceTextNum(localManager.GetText(3415), OpenLogSecondBot.ToString());
            m_labelSndSkillLock1.font = localManager.GetFont();

            TweenAlpha.Begin(m_SndSkill.gameObject, 0.2f, 1f);
            yield return new WaitForSeconds(0.8f);
            TweenAlpha.Begin(m_SndSkill.gameObject, 0.2f, 0f);
            yield break;
        }
        else
        {
            Asset_BotData bd = AssetTable.Instance.m_botTable.GetAssetData(strSecondBot);

            Shared.CPetData petData = UserData.PetList.Find(e => e.PetID == strSecondBot);
            if (null == petData)
                yield break;


            m_labelSndSkill.gameObject.SetActive(true);
            m_labelSndSkill.text = AssetTable.Instance.m_buffTable.GetBuffDesc(petData.Level, bd.m_buffTID);
            m_labelSndSkill.font = localManager.GetFont();

            TweenAlpha.Begin(m_SndSkill.gameObject, 0.2f, 1f);
            yield return new WaitForSeconds(0.8f);
            TweenAlpha.Begin(m_SndSkill.gameObject, 0.2f, 0f);
        }
        

        StopCoroutine("ActiveSndBotSkill");
    }

    /// <summary>
    /// Slot buttons restart the popup coroutine; clear buttons ask the server to empty the slot.
    /// </summary>
    void OnButton(GameObject go)
    {
        if (null == go)
            return;

        if (m_buttonFst == go)
        {
            // A non-zero alpha means a popup may still be fading, so the running instance is
            // stopped by name before restarting; otherwise two instances could drive the same
            // tweens.
            if (0f != m_FstSkill.alpha)
            {
                StopCoroutine("ActiveFstBotSkill");
            }
            StartCoroutine("ActiveFstBotSkill");
        }
        else if (m_buttonSnd == go)
        {
            if (0f != m_SndSkill.alpha)
            {
                StopCoroutine("ActiveSndBotSkill");
            }
            StartCoroutine("ActiveSndBotSkill");
        }

        // 선택한 보조 로봇 해제
        else if( m_FstBotClear == go )
        {
            // Slot code 2 with an empty ID empties the first slot; the collider is turned off so
            // the button cannot be tapped again until CheckSelectedBot turns it back on.
            NetManager.Instance.C2P_RequestSelect( 2 , string.Empty );
            BoxColliderEnable( m_FstBotClear , false );
        }
        else if (m_SndBotClear == go)
        {
            NetManager.Instance.C2P_RequestSelect( 3 , string.Empty );
            BoxColliderEnable(m_SndBotClear, false);
		}
    }


    #region 아이템 선택 시스템 수정
    /// <summary>
    /// Plain string equality, so two null IDs also count as a match.
    /// </summary>
    bool CheckBotID(string mainPetId, string selectID)
    {
        if (mainPetId == selectID)
            return true;

        return false;
    }
    #endregion

    /// <summary>
    /// Turning on shows both effects and hides both "select" prompts, but keeps the second effect
    /// off while the second slot is locked; turning off only hides the effects and leaves the
    /// prompts unchanged.
    /// </summary>
    void ActiveSelectEffect(bool bIsOn)
    {
        m_SelectEffectFstBot.SetActive(bIsOn);
        m_SelectEffectSndBot.SetActive(bIsOn);

        if (bIsOn)
        {
            m_labelSelectFstBot.gameObject.SetActive(false);
            m_labelSelectSndBot.gameObject.SetActive(false);
            if (false == m_bIsOpenSndBot)
                m_SelectEffectSndBot.SetActive(false);
        }
    }

	public void ActiveSelectEffect(bool bIsFst, bool bIsSnd)
	{
		// Only the second effect is checked against its open flag; the first is shown as requested
		// even if the first slot is locked.
		m_SelectEffectFstBot.SetActive(bIsFst);
		m_SelectEffectSndBot.SetActive(bIsSnd);

		if (bIsSnd && !m_bIsOpenSndBot)
		{
			m_SelectEffectSndBot.SetActive(false);
		}
	}

    // 보조로봇 선택 표시
    public void ActiveSelectEffect()
    {
        // Any slot type other than eFirstBot or eSndBot leaves the effects unchanged.
        if (m_selectBotSlotType == Asset_Common.SelectItem.eFirstBot)
        {
            ActiveSelectEffect(true, false);
        }
        else if (m_selectBotSlotType == Asset_Common.SelectItem.eSndBot)
        {
            ActiveSelectEffect(false, true);
        }
    }

    /// <summary>
    /// Does nothing when offline; locked slots are skipped and keep their current visuals.
    /// </summary>
    private void CheckSelectedBot()
    {
        if (false == GameConfig.Instance.m_onNetwork)
            return;

        NetManager NetMgr = NetManager.Instance;
        Shared.CUserData    userData  = NetMgr.UserData;
        if (null == userData)
            return;


        Asset_Bot botDataArr = AssetTable.Instance.m_botTable;
        if( null == botDataArr )
        {
            return;
        }

        LocalizeManager localManager = LocalizeManager.Instance;
        
        Asset_BotData bd = null;

        //보조로봇1
        if (true == m_bIsOpenFstBot )
        {
            // No pet data for the selected ID means an empty slot: only the "select" prompt is
            // shown.
            if (userData.GetPetData(userData.MainPetID1) == null)
            {
                m_labelSelectFstBot.gameObject.SetActive(true);
                m_FstBot.gameObject.SetActive(false);
                m_FstBotName.gameObject.SetActive(false);
                if (null != m_FstBotLevel)
                    m_FstBotLevel.SetActive(false);
                if (null != m_FstBotClear)
                    m_FstBotClear.SetActive(false);
            }
            else
            {
                bd = botDataArr.GetAssetData(userData.MainPetID1);
                if (null == bd)
                {
                    // A missing bot asset returns from the whole method, so the second slot is not
                    // refreshed on that pass either.
                    return;
                }

                m_FstBot.gameObject.SetActive(true);
                m_FstBot.spriteName =  bd.m_iconName;
                m_FstBotName.gameObject.SetActive(true);
                localManager.SetLabel(m_FstBotName, bd.m_nameTid);
                if (null != m_FstBotLevel)
                    m_FstBotLevel.SetActive(true);
                // If the pet is not in PetList, the level label keeps its previous text.
                Shared.CPetData Data1 = userData.PetList.Find(e => e.PetID == userData.MainPetID1);
                if (null != Data1)
                {
                    if (null != m_labelFstLevel)
                        m_labelFstLevel.text = Data1.Level.ToString();
                }

                if (null != m_FstBotClear)
                {
                    m_FstBotClear.SetActive(true);
                    // Turns the clear button's collider back on after OnButton turned it off while
                    // its request was pending.
                    BoxColliderEnable(m_FstBotClear, true);
                }
                m_labelSelectFstBot.gameObject.SetActive(false);
            }

        }

        //보조로봇2
        if (true == m_bIsOpenSndBot)
        {
            if (userData.GetPetData(userData.MainPetID2) == null)
            {
                m_labelSelectSndBot.gameObject.SetActive(true);
                m_SndBot.gameObject.SetActive(false);
                m_SndBotName.gameObject.SetActive(false);
                if (null != m_SndBotLevel)
                    m_SndBotLevel.SetActive(false);
                if (null != m_SndBotClear)
                    m_SndBotClear.SetActive(false);
            }
            else
            {
                bd = botDataArr.GetAssetData(userData.MainPetID2);
                if (null == bd)
                {
                    return;
                }

                m_SndBot.gameObject.SetActive(true);
                m_SndBot.spriteName = bd.m_iconName;
                m_SndBotName.gameObject.SetActive(true);
                localManager.SetLabel(m_SndBotName, bd.m_nameTid);
                if (null != m_SndBotLevel)
                    m_SndBotLevel.SetActive(true);
                Shared.CPetData Data2 = userData.PetList.Find(e => e.PetID == userData.MainPetID2);
                if (null != Data2)
                {
                    if (null != m_labelSndLevel)
                        m_labelSndLevel.text = Data2.Level.ToString();
                }

                if (null != m_SndBotClear)
                {
                    m_SndBotClear.SetActive(true);
                    BoxColliderEnable(m_SndBotClear, true);
                }
                m_labelSelectSndBot.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Stores the ID, marks a selection pending and sends it at once through OnSelectBot.
    /// </summary>
    public void OnSetBot(string botTid)
    {
        m_bIsOnSelectBot = true;
        m_selectBotID = botTid;//보조로봇 ID를 보존해 준다.
        OnSelectBot();
    }
    //서버 연결
    public void OnSelectBot()
    {
        // Example: the second slot holds "X", the slot type is eFirstBot and OnSetBot("X") is
        // called; the code sends request(3, "") and then request(2, "X"), so one bot never sits in
        // both slots.
        if (m_selectBotSlotType == Asset_Common.SelectItem.eFirstBot)
        {
            // If the slot is locked or nothing is pending, it returns before sending; the pending
            // flag stays set, so a later call can still send the stored ID.
            if (false == m_bIsOnSelectBot)
                return;

            if (false == m_bIsOpenFstBot)
                return;

            if (true== CheckBotID(NetManager.Instance.UserData.MainPetID2, m_selectBotID))
            {
                //slot2 에 선택된게 있으면 지운다. 
                NetManager.Instance.C2P_RequestSelect(3, string.Empty);
            }
            //서버로 보냄

            NetManager.Instance.C2P_RequestSelect(2, m_selectBotID);
            
            m_bIsOnSelectBot = false;
        }
        else if (m_selectBotSlotType == Asset_Common.SelectItem.eSndBot)
        {
            // Mirror of the first-slot branch: a bot already in the first slot is cleared with
            // code 2 before being set with code 3.
            if (false == m_bIsOnSelectBot)
                return;
            if (false == m_bIsOpenSndBot)
                return;

            if(true == CheckBotID(NetManager.Instance.UserData.MainPetID1, m_selectBotID))
            {
                //slot1에 선택되었으면 지운다. 
                NetManager.Instance.C2P_RequestSelect(2, string.Empty);
            }

            //서버로보냄.
            NetManager.Instance.C2P_RequestSelect(3, m_selectBotID);
            
            m_bIsOnSelectBot = false;
        }
    }
    
    /// <summary>
    /// 컬라이다의 활성화 관리 
    /// </summary>
    /// <param name="Obj">해당 게임 오브젝트</param>
    /// <param name="bEnable">이벤트 활성화 / 비활성화</param>
    private void BoxColliderEnable(GameObject Obj , bool bEnable)
    {
        // Briefly activates an inactive object, sets its BoxCollider's enabled flag and
        // deactivates it again, so only the collider state changes; the brief toggle still fires
        // OnEnable and OnDisable on its components.
        if(null == Obj)
            return;

        bool bIsChanged = false;
        if( false == Obj.activeSelf )
        {
            Obj.SetActive(true);
            bIsChanged = true;
        }

        BoxCollider targetObj = Obj.GetComponent<BoxCollider>();
        if( null != targetObj )
        {
            targetObj.enabled = bEnable;
        }

        if( true == bIsChanged )
        {
            Obj.SetActive(false);
        }
    }
    /// <summary>
    /// Returns with the labels unchanged when there is no user data; otherwise every label present
    /// is rewritten, so counts of zero show "0".
    /// </summary>
    public void SetPartsCount()
    {
        Shared.CUserData userData = NetManager.Instance.UserData;

        if( null == userData )
            return;

        int totalLow = 0;
        int totalHigh = 0;
        int totalBest = 0;

        for (int i = 0, max = userData.PartsItemList.Count; i < max; i++)
        {
            Shared.CItemData indiv = userData.PartsItemList[i];
            ItemModel itemData = AssetTable.Instance.m_ItemTable.GetItemModel( indiv.ItemID );

            // Items with no model in the item table, or with another parts category, add nothing
            // to any total.
            if (null == itemData)
                continue;

            if( Shared.CGameDefine.PartsItem.LowParts == itemData.partsItem )
                totalLow += indiv.Count;

            else if(Shared.CGameDefine.PartsItem.HighParts == itemData.partsItem )
                totalHigh += indiv.Count;

            else if(Shared.CGameDefine.PartsItem.BestParts == itemData.partsItem )
                totalBest += indiv.Count;
        }

        if( null != m_textLow )
        {
            // "n0" adds group separators and no decimals, for example 12345 becomes "12,345" under
            // a culture that uses commas.
            m_textLow.text = string.Format( "{0:n0}" , totalLow );
        }

        if( null != m_textHigh )
        {
            m_textHigh.text = string.Format( "{0:n0}" , totalHigh );
        }

        if( null != m_textBest )
        {
            m_textBest.text = string.Format( "{0:n0}" , totalBest );
        }
    }
    /// <summary>
    /// Updates the level label of whichever slot holds botTid, checking the first slot first; if
    /// the pet is not in PetList or sits in neither slot, nothing changes.
    /// </summary>
    public void UpdateLevelBot(string botTid)
    {
        Shared.CUserData UserData = NetManager.Instance.UserData;
        if (null == UserData)
            return;

        Shared.CPetData Data = UserData.PetList.Find(e => e.PetID == botTid);
        if (null == Data)
            return;

        if (0 == string.Compare(UserData.MainPetID1, botTid))
        {
            m_labelFstLevel.text = Data.Level.ToString();
        }
        else if (0 == string.Compare(UserData.MainPetID2, botTid))
        {
            m_labelSndLevel.text = Data.Level.ToString();
        }
    }
}
