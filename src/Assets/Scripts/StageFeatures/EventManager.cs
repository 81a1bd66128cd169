/*
 * Holds the client-side event state: a table of events keyed by event type, a table of shop sales
 * keyed by item ID, and one daily event record. Gameplay and shop code ask it whether an event
 * applies now and, if so, for a multiplied reward, a discounted price or a reward item.
 * Stage-clear and shop-discount lookups also reject events whose claim date, stored on the user
 * record, already falls inside the event window. It also finds the soonest-ending event for
 * countdowns, builds localized reward mail text, and checks the daily and new-user daily events
 * against the user's progress counts and account creation date.
 */
using System;
using System.Collections.Generic;
using Shared;
using UnityEngine;

/// <summary>
/// Plain C# class with no base type, so it is not a Unity component and is not tied to any scene;
/// its lifetime is that of the static instance.
/// </summary>
public class EventManager
{
    /// <summary>
    /// Created on the first GetInstance call and reused afterwards; Clear empties the tables but
    /// keeps this instance.
    /// </summary>
    static EventManager m_Instance = null;

    /// <summary>
    /// Keyed by event type, so at most one event of each type is held at a time; most lookups read
    /// it by type, while IsEventGetTime and GetRewardEventData scan every entry.
    /// </summary>
    public Dictionary<CGameDefine.EventType, CEventData> m_dicEvent = new Dictionary<CGameDefine.EventType, CEventData>();//이벤트 리스트
    /// <summary>
    /// Shop sales keyed by their EventItemID, which the price and bonus lookups match against a
    /// shop item's ID.
    /// </summary>
    public Dictionary<string, CSaleData> m_dicShopEventData = new Dictionary<string, CSaleData>();//이벤트 상점

    //Daily Event
    public CEventData m_dailyEventData;

    public static EventManager GetInstance()
    {
        if (m_Instance == null)
            m_Instance = new EventManager();
        return m_Instance;
    }

    /// <summary>
    /// Empties both event tables but leaves m_dailyEventData as it is, so a daily event survives
    /// this reset until AddDailyEventData overwrites it.
    /// </summary>
    public void Clear()
    {
        m_dicEvent.Clear();
        m_dicShopEventData.Clear();
    }

    /// <summary>
    /// Fills the shop sale table with fixed sample sales starting now. Gold and heart-item entries
    /// get a discount rate, while cash entries get a bonus reward item and keep whatever rate
    /// CSaleData starts with. Dictionary.Add throws on an existing key, so a second call without
    /// Clear in between raises an exception.
    /// </summary>
    public void TestEvent()
    {
        {
            //골드 이벤트
            CSaleData saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(5);
            saleEventData.EventItemID = "gold_10G";
            saleEventData.DiscountRate = 10;

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(10);
            saleEventData.EventItemID = "gold_55G";
            saleEventData.DiscountRate = 20;

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(12);
            saleEventData.EventItemID = "gold_132G";
            saleEventData.DiscountRate = 30;

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(20);
            saleEventData.EventItemID = "gold_312G";
            saleEventData.DiscountRate = 40;

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(22);
            saleEventData.EventItemID = "gold_720G";
            saleEventData.DiscountRate = 50;

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(25);
            saleEventData.EventItemID = "itm_increaseMaxHeart";
            saleEventData.DiscountRate = 60;

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(27);
            saleEventData.EventItemID = "itm_refillMaxHeart";
            saleEventData.DiscountRate = 70;

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(30);
            saleEventData.EventItemID = "cash_10";
            // Each cash entry carries one bonus reward asset, which GetBonusEventValue reads back;
            // only the first element of RewardItem is ever used.
            saleEventData.RewardItem.Add(new CAssetData() { Type = CGameDefine.ITEMTYPE.cash.ToString(), Value = "10" });

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(32);
            saleEventData.EventItemID = "cash_55";
            saleEventData.RewardItem.Add(new CAssetData() { Type = CGameDefine.ITEMTYPE.cash.ToString(), Value = "20" });

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(35);
            saleEventData.EventItemID = "cash_120";
            saleEventData.RewardItem.Add(new CAssetData() { Type = CGameDefine.ITEMTYPE.cash.ToString(), Value = "30" });

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(40);
            saleEventData.EventItemID = "cash_360";
            saleEventData.RewardItem.Add(new CAssetData() { Type = CGameDefine.ITEMTYPE.money.ToString(), Value = "10000" });

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);

            saleEventData = new CSaleData();
            saleEventData.StartTime = DateTime.UtcNow;
            saleEventData.EndTime = DateTime.UtcNow.AddHours(45);
            saleEventData.EventItemID = "cash_675";
            saleEventData.RewardItem.Add(new CAssetData() { Type = CGameDefine.ITEMTYPE.money.ToString(), Value = "50000" });

            m_dicShopEventData.Add(saleEventData.EventItemID, saleEventData);
        }
    }

    //이벤트시작
    public void BeginEvent()
    {
        // The refresh below touches lobby widgets only, so in any other scene the call does
        // nothing.
        if (GameState.m_CurrentScene != GameState.SCENE_TYPE.Lobby)
            return;

        // Each lobby widget may be missing, so each one is refreshed only if present: the top-left
        // button group rechecks its buttons and the shop rebuilds its base view.
        UILobbyManager lobbyManager = UILobbyManager.Instance;
        if (lobbyManager.m_uiMainButtonTL != null)
            lobbyManager.m_uiMainButtonTL.OpenCheckLeftButton();
        if (lobbyManager.m_MainShopHelper != null)
            lobbyManager.m_MainShopHelper.UpdateShopBase();
    }

    //아직 이벤트수령할것이 있는지 확인
    public bool IsEventGetTime(out DateTime eventTime)
    {
        // Finds the earliest end time among events that are still running and not yet claimed, for
        // a countdown. With an empty table it returns false and leaves eventTime at now. Example:
        // unclaimed events ending in 3h and 5h give true with the 3h time.
        eventTime = DateTime.UtcNow;

        if (m_dicEvent.Count == 0)
        {
            return false;
        }

        bool endEvent = false;
        DateTime curTime = DateTime.UtcNow;

        // The first entry in enumeration order seeds tempTime; the loop from index 1 continues
        // with the same enumerator, so each entry is seen once.
        var e = m_dicEvent.GetEnumerator();
        e.MoveNext();

        CEventData itemEvetData = e.Current.Value;
        DateTime tempTime = itemEvetData.EndTime;

        // The seed entry counts only if it has not ended and IsUseEvent reports it unclaimed.
        // Otherwise tempTime still holds its end time, but endEvent stays false, so the first
        // qualifying later entry replaces it.
        if (itemEvetData.EndTime > curTime)
        {
            if (IsUseEvent(e.Current.Key, itemEvetData.StartTime, itemEvetData.EndTime) == false)
            {
                endEvent = true;
            }
        }

        for (int i = 1; i < m_dicEvent.Count; i++)
        {
            e.MoveNext();
            // Shop-discount events are left out of the countdown here; this filter applies from
            // the second entry on.
            if (e.Current.Key == CGameDefine.EventType.ShopDisCount)
                continue;
            itemEvetData = e.Current.Value;

            if (itemEvetData.EndTime <= curTime)
                continue;

            if (IsUseEvent(e.Current.Key, itemEvetData.StartTime, itemEvetData.EndTime) == true)
                continue;

            // Once an entry has qualified, a later one replaces it only with a strictly earlier
            // end time; ties keep the entry seen first.
            if (endEvent == true && tempTime <= itemEvetData.EndTime)
                continue;

            tempTime = itemEvetData.EndTime;

            endEvent = true;
        }

        // If nothing qualified, eventTime is the first entry's end time, which may be in the past,
        // and the return is false.
        eventTime = tempTime;

        return endEvent;
    }

    //아이템으로 해당 이벤트 데이터를 가저온다
    public CEventData GetRewardEventData(CAssetData assetData)
    {
        // Linear search for an event whose main or substitute reward equals the given asset in
        // type, ID and value. No time or claim check is made, so an ended event can still be
        // returned.
        CEventData itemEvetData = null;

        var e = m_dicEvent.GetEnumerator();
        for (int i = 0; i < m_dicEvent.Count; i++)
        {
            e.MoveNext();
            itemEvetData = e.Current.Value;

            if (itemEvetData == null)
                continue;

            // The main reward is tried first; if both rewards match, the same event is returned
            // either way.
            if (string.Compare(itemEvetData.RewardItem.Type, assetData.Type) == 0 &&
                string.Compare(itemEvetData.RewardItem.ID, assetData.ID) == 0 &&
                string.Compare(itemEvetData.RewardItem.Value, assetData.Value) == 0)
            {
                return itemEvetData;
            }
            else if (string.Compare(itemEvetData.SubRewardItem.Type, assetData.Type) == 0 &&
                string.Compare(itemEvetData.SubRewardItem.ID, assetData.ID) == 0 &&
                string.Compare(itemEvetData.SubRewardItem.Value, assetData.Value) == 0)
            {
                return itemEvetData;
            }
        }

        return null;
    }

    //이벤트 타입으로 찾는다
    public CEventData GetEventData(CGameDefine.EventType eventType)
    {
        // Returns the event only while it is live: present in the table, ending after now, and not
        // claimed according to IsUseEvent. Any failed check gives null.
        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(eventType, out itemEvetData) == false)
        {
            return null;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return null;

        if (IsUseEvent(eventType, itemEvetData.StartTime, itemEvetData.EndTime) == true)
            return null;

        return itemEvetData;
    }

    //경험치 증가 이벤트
    public bool GetEventExpUp(int iExp, out float iEventExp)
    {
        // The out value starts as the unchanged experience, so callers can use it even when false
        // is returned.
        iEventExp = iExp;

        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.ExpUp, out itemEvetData) == false)
        {
            return false;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return false;

        // Only presence and end time were checked, with no start-time or claim test. Example: 150
        // exp with EventValue 2 gives 300.
        iEventExp = iExp * itemEvetData.EventValue;
        return true;
    }

    //경험치 증가 이벤트 - 테스트
    public float GetEventExpUp()
    {
        // Returns the raw multiplier of a live experience event, not a scaled amount, or 0 when
        // there is none.
        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.ExpUp, out itemEvetData) == false)
        {
            return 0;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return 0;

        return itemEvetData.EventValue;
    }

    //골드 증가 이벤트
    public bool GetEventGoldUp(int iGold, out int iEventGold)
    {
        // Same pattern as the experience version but in integers; the out value is preset so it
        // stays valid on false. Example: 100 gold with EventValue 3 gives 300.
        iEventGold = iGold;

        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.MoneyUp, out itemEvetData) == false)
        {
            return false;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return false;

        iEventGold = iGold * itemEvetData.EventValue;
        return true;
    }

    //부품 증가 이벤트
    public bool GetEventPartsUp(int iPartsLow, out int iEventPartsLow,
            int iPartsHigh, out int iEventPartsHigh,
            int iPartsBest, out int iEventPartsBest)
    {
        // All three outputs are preset to the inputs so they stay valid when no parts event is
        // live. When one is live, each tier is multiplied by the same EventValue: 2, 1, 0 with
        // value 2 become 4, 2, 0.
        iEventPartsLow = iPartsLow;
        iEventPartsHigh = iPartsHigh;
        iEventPartsBest = iPartsBest;

        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.PartsUp, out itemEvetData) == false)
        {
            return false;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return false;

        iEventPartsLow = iPartsLow * itemEvetData.EventValue;
        iEventPartsHigh = iPartsHigh * itemEvetData.EventValue;
        iEventPartsBest = iPartsBest * itemEvetData.EventValue;
        return true;
    }

    //상점 할인 이벤트
    public int GetEventDiscount(int iPrice)
    {
        // Returns the price unchanged unless a shop-discount event is present, not yet ended and
        // not yet claimed; EventValue is read as a percentage.
        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.ShopDisCount, out itemEvetData) == false)
        {
            return iPrice;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return iPrice;

        if (IsUseEvent(CGameDefine.EventType.ShopDisCount, itemEvetData.StartTime, itemEvetData.EndTime) == true)
            return iPrice;

        // Price minus price times percent/100, floored. Example: 1000 with EventValue 30 gives
        // 700; 999 with 15 gives 849.15, floored to 849.
        double discount = iPrice - (iPrice * (((double)itemEvetData.EventValue) * 0.01f));
        return (int)Math.Floor(discount);
    }

    //스테이지 클리어 이벤트
    public int GetEventStageClearValue(int iStage, int iScore, int AchieveStar)
    {
        // Returns the stage-clear bonus when the run meets the event's minimum score and star
        // count and the event is live and unclaimed, else 0; the stage argument is not read.
        // Example: with Score 5000 and AchieveStar 2, a run with 6000 points and 3 stars
        // qualifies, but 6000 points with 1 star does not.
        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.StageClear, out itemEvetData) == false)
        {
            return 0;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return 0;

        if (itemEvetData.Score > iScore)
            return 0;

        if (itemEvetData.AchieveStar > AchieveStar)
            return 0;

        if (IsUseEvent(CGameDefine.EventType.StageClear, itemEvetData.StartTime, itemEvetData.EndTime) == true)
            return 0;

        return itemEvetData.EventValue;
    }

    /// <summary>
    /// Applies the same live, unclaimed, score and star checks as GetEventStageClearValue, but
    /// returns a reward asset, or null when any check fails.
    /// </summary>
    public CAssetData GetEventStageClearRewardItem(int iStage, int iScore, int AchieveStar)
    {
        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.StageClear, out itemEvetData) == false)
        {
            return null;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return null;

        if (IsUseEvent(CGameDefine.EventType.StageClear, itemEvetData.StartTime, itemEvetData.EndTime) == true)
            return null;

        if (itemEvetData.Score > iScore)
            return null;

        if (itemEvetData.AchieveStar > AchieveStar)
            return null;

        // If the user already owns the main reward (a character, pet or equipment with the same
        // ID), the substitute reward is returned instead.
        if (IsKeepEventRewardItem(itemEvetData.RewardItem) == false)
            return itemEvetData.RewardItem;
        else
            return itemEvetData.SubRewardItem;
    }

    //상점 아이템 구매 이벤트
    public CAssetData GetEventBuyItem(string Tid)
    {
        // Only presence and end time are checked here, with no IsUseEvent claim test; the item ID
        // argument is not read.
        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.BuyItem, out itemEvetData) == false)
        {
            return null;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return null;

        if (IsKeepEventRewardItem(itemEvetData.RewardItem) == false)
            return itemEvetData.RewardItem;
        else
            return itemEvetData.SubRewardItem;
    }

    //캐릭터 레벨 이벤트
    public CAssetData GetEventLevelUpRewardItem(int iLevel)
    {
        // Same checks as the buy-item lookup, presence and end time only; the level argument is
        // not read.
        CEventData itemEvetData = null;
        if (m_dicEvent.TryGetValue(CGameDefine.EventType.LevelUp, out itemEvetData) == false)
        {
            return null;
        }

        if (itemEvetData.EndTime <= DateTime.UtcNow)
            return null;

        if (IsKeepEventRewardItem(itemEvetData.RewardItem) == false)
            return itemEvetData.RewardItem;
        else
            return itemEvetData.SubRewardItem;
    }

    //체크인 시간과 이벤트시간 비교
    public bool IsUseEvent(CGameDefine.EventType eventType, DateTime startTime, DateTime endTime)
    {
        // Without loaded user data nothing counts as claimed, so every event looks available.
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return false;

        // Each claimable type has its own claim date on the user record; the event counts as used
        // when that date lies between start and end, inclusive. Example: for a window from the 1st
        // to the 7th, a stored date on the 3rd gives true, and a date from an earlier window gives
        // false.
        switch (eventType)
        {
            case CGameDefine.EventType.StageClear:
                {
                    if (startTime <= userData.StageEventDate &&
                        endTime >= userData.StageEventDate)
                    {
                        return true;
                    }
                    return false;
                }
            case CGameDefine.EventType.BuyItem:
                {
                    if (startTime <= userData.BuyItemEventDate &&
                        endTime >= userData.BuyItemEventDate)
                    {
                        return true;
                    }
                    return false;
                }
            case CGameDefine.EventType.ShopDisCount:
                {
                    if (startTime <= userData.ShopEventDate &&
                        endTime >= userData.ShopEventDate)
                    {
                        return true;
                    }
                    return false;
                }
            case CGameDefine.EventType.LevelUp:
                {
                    if (startTime <= userData.LevelUpEventDate &&
                        endTime >= userData.LevelUpEventDate)
                    {
                        return true;
                    }
                    return false;
                }
        }

        // Types without a claim date, such as experience or gold events, are never reported as
        // used.
        return false;
    }

    //이미 보유한 캐릭,펫,장비?
    public bool IsKeepEventRewardItem(CAssetData assetData)
    {
        // Characters, pets and equipment are looked up by ID in the matching owned list. Any other
        // type, or missing user data, gives false, so currency rewards always use the main reward.
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return false;

        if (string.Compare(assetData.Type, CGameDefine.ITEMTYPE.character.ToString()) == 0)
        {
            return userData.CharList.Exists((CCharData e) => { return e.CharID == assetData.ID; });
        }
        else if (string.Compare(assetData.Type, CGameDefine.ITEMTYPE.pet.ToString()) == 0)
        {
            return userData.PetList.Exists((CPetData e) => { return e.PetID == assetData.ID; });
        }
        else if (string.Compare(assetData.Type, CGameDefine.ITEMTYPE.equip.ToString()) == 0)
        {
            return userData.EquipList.Exists((CEquipData e) => { return e.EquipID == assetData.ID; });
        }

        return false;
    }

    /// <summary>
    /// Routes a mail type to its template builder; strName fills either the [name] or the [num]
    /// slot, depending on the template.
    /// </summary>
    public string GetMailMessge(CGameDefine.MailType mailType, string strName, string strItemName, string strValue, bool count = false)
    {
        switch (mailType)
        {
            case CGameDefine.MailType.StageClearEvent:
                {
                    return GetMailMessage_StageClear(strName, strItemName, strValue);
                }
            case CGameDefine.MailType.BuyItemEvent:
                {
                    // For buy-item mails, the count flag switches to the template that also
                    // carries an amount.
                    if (count == false)
                        return GetMailMessage_BuyItem(strName, strItemName);
                    else
                        return GetMailMessge_Buy_Gold(strName, strItemName, strValue);
                }
            case CGameDefine.MailType.ShopDisCountEvent:
                {
                    return GetMailMessage_ShopDisCount(strName, strItemName, strValue);
                }
            case CGameDefine.MailType.LevelUpEvent:
                {
                    return GetMailMessage_LevelUp(strName, strItemName, strValue);
                }
            default:
                {
                    // Unhandled mail types log a message and return null, as do builders whose
                    // template text is missing.
                    Debug.Log("Not Reward Event!!");
                    break;
                }
        }

        return null;
    }

    public string GetMailMessage_StageClear(string strName, string strItemName, string strValue)
    {
        // Loads the localized template and returns null when it is missing or empty. This template
        // takes the first argument in its [num] slot instead of [name].
        string strMsg = LocalizeManager.Instance.GetText(17031);
        if (string.IsNullOrEmpty(strMsg))
            return null;

        strMsg = strMsg.Replace("[num]", strName);
        strMsg = strMsg.Replace("[rewardName]", strItemName);
        strMsg = strMsg.Replace("[rewardNum]", strValue);

        return strMsg;
    }

    public string GetMailMessage_BuyItem(string strName, string strItemName)
    {
        // Buy-item template with only the name and reward-name slots; no amount is filled in.
        string strMsg = LocalizeManager.Instance.GetText(17030);
        if (string.IsNullOrEmpty(strMsg))
            return null;

        strMsg = strMsg.Replace("[name]", strName);
        strMsg = strMsg.Replace("[rewardName]", strItemName);

        return strMsg;
    }

    public string GetMailMessage_ShopDisCount(string strName, string strItemName, string strValue)
    {
        // Replace swaps every occurrence of a placeholder; a placeholder absent from the template
        // is left alone.
        string strMsg = LocalizeManager.Instance.GetText(17034);
        if (string.IsNullOrEmpty(strMsg))
            return null;

        strMsg = strMsg.Replace("[name]", strName);
        strMsg = strMsg.Replace("[rewardName]", strItemName);
        strMsg = strMsg.Replace("[rewardNum]", strValue);

        return strMsg;
    }

    public string GetMailMessge_Buy_Gold(string strName, string strRewardName, string strValue)
    {
        // Same slots as the shop-discount template, but read from a different text key; reached
        // from GetMailMessge when the count flag is set.
        string strMsg = LocalizeManager.Instance.GetText(17035);
        if (string.IsNullOrEmpty(strMsg))
            return null;

        strMsg = strMsg.Replace("[name]", strName);
        strMsg = strMsg.Replace("[rewardName]", strRewardName);
        strMsg = strMsg.Replace("[rewardNum]", strValue);

        return strMsg;
    }

    public string GetMailMessage_LevelUp(string strName, string strItemName, string strValue)
    {
        // As in the stage-clear template, the first argument goes into [num].
        string strMsg = LocalizeManager.Instance.GetText(17032);
        if (string.IsNullOrEmpty(strMsg))
            return null;

        strMsg = strMsg.Replace("[num]", strName);
        strMsg = strMsg.Replace("[rewardName]", strItemName);
        strMsg = strMsg.Replace("[rewardNum]", strValue);

        return strMsg;
    }

    //상점 리스트
    //상점 이벤트 시간이 존재한지 확인
    public bool IsShopEventData(out DateTime eventTime)
    {
        // Same earliest-end search as IsEventGetTime, but over shop sales, with no claim check and
        // no type filter. Example: sales ending in 5h and 10h, plus one already ended, give true
        // with 5h.
        eventTime = DateTime.UtcNow;

        if (m_dicShopEventData.Count == 0)
        {
            return false;
        }

        bool endEvent = false;
        DateTime curTime = DateTime.UtcNow;

        var e = m_dicShopEventData.GetEnumerator();
        e.MoveNext();

        CSaleData saleEventData = e.Current.Value;

        DateTime tempTime = saleEventData.EndTime;

        // The first entry counts whenever it has not ended; if it has ended, its end time still
        // seeds tempTime.
        if (saleEventData.EndTime > curTime)
        {
            endEvent = true;
        }

        for (int i = 1; i < m_dicShopEventData.Count; i++)
        {
            e.MoveNext();
            saleEventData = e.Current.Value;

            if (saleEventData.EndTime <= curTime)
                continue;

            // A later sale replaces the current pick only if it ends strictly earlier.
            if (endEvent == true && tempTime <= saleEventData.EndTime)
                continue;

            tempTime = saleEventData.EndTime;

            endEvent = true;
        }

        eventTime = tempTime;

        return endEvent;
    }

    /// <summary>
    /// Returns the item category of the active sale that ends soonest, found by the same scan as
    /// IsShopEventData. Gives maxitemtype when there are no sales or all have ended. Example: with
    /// TestEvent data, gold_10G ends first, so the result is money if only the gold table knows
    /// that ID.
    /// </summary>
    public CGameDefine.ITEMTYPE GetLastSaleEventType()
    {
        if (m_dicShopEventData.Count == 0)
        {
            return CGameDefine.ITEMTYPE.maxitemtype;
        }

        CGameDefine.ITEMTYPE etype = CGameDefine.ITEMTYPE.maxitemtype;

        bool endEvent = false;
        DateTime curTime = DateTime.UtcNow;

        var e = m_dicShopEventData.GetEnumerator();
        e.MoveNext();

        CSaleData itemEvetData = e.Current.Value;
        DateTime tempTime = itemEvetData.EndTime;

        if (itemEvetData.EndTime > curTime)
        {
            endEvent = true;
            etype = GetSaleItemType(itemEvetData.EventItemID);
        }

        for (int i = 1; i < m_dicShopEventData.Count; i++)
        {
            e.MoveNext();
            itemEvetData = e.Current.Value;

            if (itemEvetData.EndTime <= curTime)
                continue;

            // The type is updated together with tempTime, so both always describe the same sale.
            if (endEvent == true && tempTime <= itemEvetData.EndTime)
                continue;

            tempTime = itemEvetData.EndTime;

            endEvent = true;
            etype = GetSaleItemType(itemEvetData.EventItemID);
        }

        return etype;
    }

    /// <summary>
    /// Plain lookup by sale item ID, returning null when the item has no sale. Neither this nor the
    /// two value lookups below check time, so ended sales still apply until the table is cleared.
    /// </summary>
    public CSaleData GetSaleEventData(string strTid)
    {
        CSaleData saleData = null;
        if (m_dicShopEventData.TryGetValue(strTid, out saleData) == false)
        {
            return null;
        }

        return saleData;
    }

    /// <summary>
    /// Returns 0, not the original price, when there is no sale or the rate is 0, so callers must
    /// treat 0 as no discount.
    /// </summary>
    public int GetSaleEventValue(string strTid, int iPrice)
    {
        CSaleData saleData = null;
        if (m_dicShopEventData.TryGetValue(strTid, out saleData) == false)
        {
            return 0;
        }

        if (saleData.DiscountRate == 0)
            return 0;

        // Same percentage formula as GetEventDiscount. Example: price 500 with DiscountRate 20
        // gives 400.
        double discount = iPrice - (iPrice * (((double)saleData.DiscountRate) * 0.01f));
        return (int)Math.Floor(discount);
    }

    /// <summary>
    /// Returns the first bonus asset of a sale, or null when the item has no sale or no bonus
    /// entries; further entries are ignored.
    /// </summary>
    public CAssetData GetBonusEventValue(string strTid)
    {
        CSaleData saleData = null;
        if (m_dicShopEventData.TryGetValue(strTid, out saleData) == false)
        {
            return null;
        }

        if (saleData.RewardItem.Count == 0)
            return null;

        return saleData.RewardItem[0];//일단은 1개만 적용합니다
    }

    /// <summary>
    /// Classifies an item ID by which asset table knows it, checked in the fixed order heart, cash,
    /// gold. An ID found in none gives maxitemtype, the same value GetLastSaleEventType uses for no
    /// sale.
    /// </summary>
    public CGameDefine.ITEMTYPE GetSaleItemType(string strTid)
    {
        if (IsHeart(strTid) == true)
        {
            return CGameDefine.ITEMTYPE.heart;
        }
        else if (IsCash(strTid) == true)
        {
            return CGameDefine.ITEMTYPE.cash;
        }
        else if (IsGold(strTid) == true)
        {
            return CGameDefine.ITEMTYPE.money;
        }

        return CGameDefine.ITEMTYPE.maxitemtype;
    }

    bool IsHeart(string strTid)
    {
        // Heart items are recognized by membership in the etc item ID list.
        return AssetTable.Instance.m_ItemTable.m_etcItemTidList.Exists((string e) => { return e == strTid; });
    }

    bool IsCash(string strTid)
    {
        // Cash and gold items are recognized by a non-null entry in their own tables.
        Asset_CashData data = AssetTable.Instance.m_cashTable.GetAssetData(strTid);
        if (data == null)
            return false;

        return true;
    }

    bool IsGold(string strTid)
    {
        Asset_GoldData data = AssetTable.Instance.m_goldTable.GetAssetData(strTid);
        if (data == null)
            return false;

        return true;
    }

    //Daily Event
    public void AddDailyEventData(CEventData eventData)
    {
        // Keeps one daily event record, created on first use and overwritten field by field
        // afterwards, so references to m_dailyEventData stay valid across updates.
        if (m_dailyEventData == null)
            m_dailyEventData = new CEventData();

        m_dailyEventData._id = eventData._id;
        m_dailyEventData.No = eventData.No;
        m_dailyEventData.Type = eventData.Type;
        m_dailyEventData.StartTime = eventData.StartTime;
        m_dailyEventData.EndTime = eventData.EndTime;
        m_dailyEventData.CreateTime = eventData.CreateTime;
        m_dailyEventData.Stage = eventData.Stage;
        m_dailyEventData.Score = eventData.Score;
        m_dailyEventData.AchieveStar = eventData.AchieveStar;
        m_dailyEventData.EventItemID = eventData.EventItemID;
        m_dailyEventData.EventValue = eventData.EventValue;
        m_dailyEventData.EnableFlag = eventData.EnableFlag;
        // The reward fields are assigned, not rebuilt, so the stored record shares these reward
        // objects with the source event.
        m_dailyEventData.RewardItem = eventData.RewardItem;
        m_dailyEventData.SubRewardItem = eventData.SubRewardItem;
    }

    public bool IsDailyEventData(out DateTime eventTime)
    {
        // Returns the daily event's end time when the event exists, has not ended and is not
        // finished; otherwise it returns false and leaves eventTime at now.
        eventTime = DateTime.UtcNow;

        if (m_dailyEventData == null)
            return false;

        if (m_dailyEventData.EndTime <= eventTime)
            return false;

        if (IsSuccessDailyEvent() == true)
            return false;

        eventTime = m_dailyEventData.EndTime;

        return true;
    }

    public bool IsDailyEvent()
    {
        // Same three checks as IsDailyEventData, without the time output.
        if (m_dailyEventData == null)
            return false;

        if (m_dailyEventData.EndTime <= DateTime.UtcNow)
            return false;

        if (IsSuccessDailyEvent() == true)
            return false;

        return true;
    }

    public bool IsSuccessDailyEvent()
    {
        // Finished means the user's daily count has reached the entry count of the new daily event
        // table; with no user data it reports not finished.
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return false;

        int count = AssetTable.Instance.m_newDailyEventTable.GetCount();

        if (userData.DailyEventCount < count)
            return false;

        return true;
    }

    /// <summary>
    /// Only checks that the daily event exists and has not ended, ignoring progress.
    /// </summary>
    public bool IsSuccessDailyEventTime()
    {
        if (m_dailyEventData == null)
            return false;

        if (m_dailyEventData.EndTime <= DateTime.UtcNow)
            return false;

        return true;
    }

    //New Daily Event
    public bool IsNewDailyEventData(out DateTime eventTime)
    {
        // The new-user event has no stored record: its window runs from the account creation date
        // for m_maxDays days. Example: created on the 1st with m_maxDays 7, it ends on the 8th at
        // the same time of day.
        eventTime = DateTime.UtcNow;

        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return false;

        DateTime curTime = DateTime.UtcNow;
        DateTime endTime = userData.CreateDate.AddDays(AssetTable.Instance.m_newDailyEventTable.m_maxDays);
        if (endTime <= curTime)
            return false;

        // The end time is reported only while the window is open and the event is not finished.
        if (IsSuccessNewDailyEvent() == true)
            return false;

        eventTime = endTime;

        return true;
    }

    /// <summary>
    /// Same checks as IsNewDailyEventData, without the time output.
    /// </summary>
    public bool IsNewDailyEvent()
    {
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return false;

        DateTime curTime = DateTime.UtcNow;
        DateTime endTime = userData.CreateDate.AddDays(AssetTable.Instance.m_newDailyEventTable.m_maxDays);
        if (endTime <= curTime)
            return false;

        if (IsSuccessNewDailyEvent() == true)
            return false;

        return true;
    }

    public bool IsSuccessNewDailyEvent()
    {
        // Finished needs both the full count and at least one whole day still left in the window.
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return false;

        int count = AssetTable.Instance.m_newDailyEventTable.GetCount();
        if (userData.NewDailyEventCount < count)
            return false;

        DateTime endTime = userData.CreateDate.AddDays(AssetTable.Instance.m_newDailyEventTable.m_maxDays);
        TimeSpan diffEnd = endTime - DateTime.UtcNow;

        // TimeSpan.Days truncates, so 20 hours left gives 0 and false. An event completed in its
        // last day therefore reports not finished, and IsNewDailyEvent keeps returning true until
        // the window closes.
        if (diffEnd.Days <= 0)
            return false;

        return true;
    }

    /// <summary>
    /// True while at least one whole day remains in the new-user window, regardless of progress.
    /// Example: 1 day 3 hours left gives Days 1 and true.
    /// </summary>
    public bool IsSucessNewDailyTime()
    {
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
            return false;

        DateTime endTime = userData.CreateDate.AddDays(AssetTable.Instance.m_newDailyEventTable.m_maxDays);
        TimeSpan diffEnd = endTime - DateTime.UtcNow;

        if (diffEnd.Days <= 0)
            return false;

        return true;
    }
}
