/*
 * Runs the lobby shop panel with three sections: cash, gold and hearts. Open stores the chosen
 * section and shows only that section's content and tab button. It then resets every slot's
 * buttons, sets the localized tip and activates the shop panel. Close only clears the stored
 * section, so a later UpdateShopBase does nothing. Each slot group's buttons can be reset all at
 * once, or all except the slot matching a tid or buy type. Awake wires the background collider to
 * the full reset and fills the two heart slots from the item table.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MainShop_Helper : MonoBehaviour {
    public GameObject m_Cash;
    public GameObject m_Gold;
    public GameObject m_Heart;

    /// <summary>
    /// Set by Open and reset to eNone by Close; UpdateShopBase reads it to choose which slot group
    /// to reset.
    /// </summary>
    Asset_Common.LobbyItemType m_CurrShopType;
    public int CashTextID;
    public int GoldTextID;
    public int HeartTextID;

    public UILabel ShopTip;

    public GameObject ButtonOnCash;
    public GameObject ButtonOnGold;
    public GameObject ButtonOnHeart;

    public GameObject m_boxCollider;

    public UINewLobby_Gold_SlotHelper[] m_goldSlotHelper;
    public UINewLobby_Cash_SlotHelper[] m_cashSlotHelper;
    public UINewLobby_Heart_SlotHelper[] m_heartSlotHelper;

    public GameObject m_AskHeartSlot;
    public GameObject m_DontAskHeartSlot;

    public GameObject m_AskHeartButton;
    public GameObject m_LoginFacebook;
    public Color m_colorCash;
    public Color m_colorMoney;
    public Vector3 m_vScaleCash;
    public Vector3 m_vScaleMoney;

    void Awake() {
        if (m_boxCollider != null) {
            // A tap on the background resets every slot group, so a slot left showing its confirm
            // button goes back to its price view.
            UIEventListener.Get(m_boxCollider).onClick = OnclickBox;
        }
        SetHeartItem();
    }

    void OnBackButton() {
        Close();
    }

    public void OnclickBox(GameObject go) {
        RefreshGoldButton();
        RefreshCashButton();
        RefreshHeartButton();
    }

    public void RefreshGoldButton() {
        for (int i = 0; i < m_goldSlotHelper.Length; i++) {
            m_goldSlotHelper[i].ResetButtonstate();
        }
    }

    /// <summary>
    /// Resets every gold slot except the one whose m_goldTid equals goldTid, so the clicked slot
    /// keeps its current state; a tid that matches no slot resets them all.
    /// </summary>
    public void RefreshGoldButton(string goldTid) {
        for (int i = 0; i < m_goldSlotHelper.Length; i++) {
            if (m_goldSlotHelper[i].m_goldTid != goldTid) {
                m_goldSlotHelper[i].ResetButtonstate();
            }
        }
    }

    public void RefreshBuyGoldByNet() {
        RefreshGoldButton();
    }

    public void RefreshCashButton() {
        for (int i = 0; i < m_cashSlotHelper.Length; i++) {
            m_cashSlotHelper[i].ResetButtonstate();
        }
    }

    public void RefreshCashButton(string cashTid) {
        for (int i = 0; i < m_cashSlotHelper.Length; i++) {
            if (m_cashSlotHelper[i].m_cashTid != cashTid) {
                m_cashSlotHelper[i].ResetButtonstate();
            }
        }
    }

    /// <summary>
    /// Reinitializes slots whose type is None plus slots of the given type and leaves the rest
    /// alone; for example, with type A, a None slot and an A slot are rebuilt and a B slot is
    /// untouched.
    /// </summary>
    public void RefreshUpdateCashSlot(UINewLobby_Cash_SlotHelper.eType type) {
        for (int i = 0; i < m_cashSlotHelper.Length; i++) {
            if (m_cashSlotHelper[i].m_type == UINewLobby_Cash_SlotHelper.eType.None) {
                m_cashSlotHelper[i].InitSlot();
            } else {
                if (m_cashSlotHelper[i].m_type == type) {
                    m_cashSlotHelper[i].InitSlot();
                }
            }
        }
    }

    public void RefreshHeartButton() {
        for (int i = 0; i < m_heartSlotHelper.Length; i++) {
            m_heartSlotHelper[i].ResetButtonState();
        }
    }

    /// <summary>
    /// Same pattern as the tid overloads, but it keeps the slot whose m_slotBuyType equals buyType.
    /// </summary>
    public void RefreshHeartButton(byte buyType) {
        for (int i = 0; i < m_heartSlotHelper.Length; i++) {
            if (m_heartSlotHelper[i].m_slotBuyType != buyType) {
                m_heartSlotHelper[i].ResetButtonState();
            }
        }
    }

    /// <summary>
    /// Writes the refill item into heart slot 0 and the increase item into slot 1, so at least two
    /// heart slots must be assigned; it returns before touching any slot when the array or the item
    /// table is missing.
    /// </summary>
    void SetHeartItem() {
        if (null == m_heartSlotHelper) {
            return;
        }

        if (null == AssetTable.Instance.m_ItemTable) {
            return;
        }

        ItemModel itemData = AssetTable.Instance.m_ItemTable.GetItemModel("itm_refillMaxHeart");
        if (null != itemData) {
            int price = itemData.price;

            // The value is used as the percentage of the price still to pay, and CeilToInt rounds
            // up; for price 15 and value 70, 15 * 0.70 is about 10.5, which becomes 11. A value of
            // zero or below leaves the table price unchanged.
            float discount = SkillManager.GetInstance().GetValue(10003);

            if (discount > 0)
                price = Mathf.CeilToInt(price * (discount * 0.01f));

            m_heartSlotHelper[0].SetHeartSlotInfo(8, price);
        }

        itemData = AssetTable.Instance.m_ItemTable.GetItemModel("itm_increaseMaxHeart");
        if (null != itemData) {
            m_heartSlotHelper[1].SetHeartSlotInfo(7, itemData.price);
        }


        // Exactly one of the two slots is visible, following GameConfig's send-heart flag.
        m_AskHeartSlot.SetActive(GameConfig.Instance.m_isSendHeartOn);
        m_DontAskHeartSlot.SetActive(!GameConfig.Instance.m_isSendHeartOn);

    }

    /// <summary>
    /// Open calls this for the heart section: a Facebook account sees the ask-heart button and any
    /// other account sees the login prompt; either object may be unassigned.
    /// </summary>
    void CheckLoginFacebook() {
        bool check = true;

        bool bCheckFbLogin = AccountManager.Instance.IsFacebookId == check;

        if (m_AskHeartButton != null)
            m_AskHeartButton.SetActive(bCheckFbLogin);

        if (m_LoginFacebook != null)
            m_LoginFacebook.SetActive(!bCheckFbLogin);
    }

    /// <summary>
    /// The item is identified by the buy type alone, so the id argument is empty.
    /// </summary>
    public void OnRefillMaxHeart() {
        NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.RefillMaxHeart, string.Empty);
    }

    public void OnIncreaseMaxHeart() {
        NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.IncreaseMaxHeart, string.Empty);
    }

    /// <summary>
    /// Only the open section's buttons are reset; after Close the type is eNone and the default
    /// case does nothing.
    /// </summary>
    public void UpdateShopBase() {
        switch (m_CurrShopType) {
            case Asset_Common.LobbyItemType.eCash:
                RefreshCashButton();
                break;
            case Asset_Common.LobbyItemType.eGold:
                RefreshGoldButton();
                break;
            case Asset_Common.LobbyItemType.eHeart:
                RefreshHeartButton();
                break;
            default:
                break;
        }
    }

    public void Open(Asset_Common.LobbyItemType _ShopType) {
        m_CurrShopType = _ShopType;
        m_Gold.SetActive(_ShopType == Asset_Common.LobbyItemType.eGold);
        m_Cash.SetActive(_ShopType == Asset_Common.LobbyItemType.eCash);
        m_Heart.SetActive(_ShopType == Asset_Common.LobbyItemType.eHeart);
        ButtonOnGold.SetActive(_ShopType == Asset_Common.LobbyItemType.eGold);
        ButtonOnCash.SetActive(_ShopType == Asset_Common.LobbyItemType.eCash);
        ButtonOnHeart.SetActive(_ShopType == Asset_Common.LobbyItemType.eHeart);
        // Resets all three slot groups, not just the opened one; OnclickBox ignores its argument,
        // so null is fine.
        OnclickBox(null);
        switch (_ShopType) {
            case Asset_Common.LobbyItemType.eCash:
                LocalizeManager.Instance.SetLabel(ShopTip, CashTextID);
                break;
            case Asset_Common.LobbyItemType.eGold:
                LocalizeManager.Instance.SetLabel(ShopTip, GoldTextID);
                break;
            case Asset_Common.LobbyItemType.eHeart:
                LocalizeManager.Instance.SetLabel(ShopTip, HeartTextID);
                CheckLoginFacebook();
                break;
            default:
                break;
        }
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Shop, true);

        // Opening the heart section with zero or fewer hearts also triggers the cross-promotion
        // check.
        if (_ShopType == Asset_Common.LobbyItemType.eHeart && NetManager.Instance.UserData.Heart <= 0) {
            UICrossPromotionControl.Instance.CheckCrossPromotion();
        }

        // The first-shopping log is sent only while the FirstShopOpen key is absent from
        // PlayerPrefs.
        if (!PlayerPrefs.HasKey("FirstShopOpen")) {
            UserInfo info = AccountManager.Instance.User;

            PluginManager pm = PluginManager.Instance;
            Dictionary<string, object> jsonLogData = pm.JsonLogData;
            // JsonLogData is a shared dictionary held by PluginManager; clearing it drops entries
            // from an earlier log, and without the clear, Add would throw on a key that is already
            // present.
            jsonLogData.Clear();
            jsonLogData.Add("Now", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss:ff"));
            jsonLogData.Add("LanguageCD", LocalizeManager.Instance.GetCurrentSystemLanguage().ToString());
            jsonLogData.Add("MyUserLevel", (int)NetManager.Instance.UserData.Level);

            pm.SendGameLog((int)CLogData.LogEvent.Shopping, (int)CLogData.LogType.FirstShopping, info.userKey, MiniJSON.Json.Serialize(jsonLogData));
            
            // Stores the key through CommonUtility.SaveCache so the HasKey check above can skip
            // the log on later opens.
            CommonUtility.SaveCache("FirstShopOpen", 1);
        }
    }
    /// <summary>
    /// Only the stored type changes; the section objects and buttons stay as Open left them.
    /// </summary>
    public void Close() {
        m_CurrShopType = Asset_Common.LobbyItemType.eNone;
    }
}
