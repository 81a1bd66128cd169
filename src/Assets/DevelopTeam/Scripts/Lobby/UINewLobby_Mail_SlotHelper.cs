/*
 * Fills one mail slot in the lobby mail list from a CMailData. SetMailInfo clears the slot, shows
 * the time left until expiry, then picks a layout from the mail's type string. Ask-heart mail
 * shows a send button, while received-heart and rescue-reward mail show a get button. Buttons are
 * wired by setting the target and method name on cached UIButtonMessage components, and every
 * wired method ends in a read-mail request to the server. The send button is greyed out with the
 * remaining time while the stored send date for that sender is still in the future.
 */
using UnityEngine;
using Shared;
using System;

public class UINewLobby_Mail_SlotHelper : MonoBehaviour
{
    /// <summary>
    /// Set by SetMailInfo; the time, button and message methods read it, so SetMailInfo must run
    /// before them.
    /// </summary>
    [HideInInspector]
    public CMailData    m_mailData;
    public UISprite     m_Photo;

    public GameObject   m_GetButton;
    public GameObject   m_SendButton;
    private UIButtonMessage m_getButtonMessage;
    private UIButtonMessage m_sendButtonMessage;

    public UILabel      m_labelMessage;

    public UISprite     m_sendBackground;
    public UILabel      m_sendText;

    public GameObject   m_TimeObject;
    public UILabel      m_labelTime;

    public UISprite     m_imgIcon;

    public UISprite     m_ImgBg;
    /// <summary>
    /// Holds the localized message while it is being built; the rescue-reward path edits it step by
    /// step.
    /// </summary>
    protected string     m_mailMsg;

    /// <summary>
    /// Caches the button message components that SetGetButtonFunc and SetSendButtonFunc write to,
    /// so those methods need Awake to have run.
    /// </summary>
    void Awake()
    {
        m_getButtonMessage  = m_GetButton.GetComponent<UIButtonMessage>();
        m_sendButtonMessage = m_SendButton.GetComponent<UIButtonMessage>();
    }

    /// <summary>
    /// ResetMailType runs first so nothing from the slot's previous mail remains. Types other than
    /// the three handled ones leave the slot cleared apart from the time label. Enum.Parse throws
    /// on a type string it cannot convert.
    /// </summary>
    public void SetMailInfo(CMailData mailData)
    {
        ResetMailType();
        m_mailData = mailData;
        SetTimeObj();

        CGameDefine.MailType thisMailType = (CGameDefine.MailType)Enum.Parse(typeof(CGameDefine.MailType), mailData.Type);

        switch (thisMailType)
        {
        case CGameDefine.MailType.AskHeart:
            // Passing true shows the send button and false shows the get button.
            SetStateUI(true);
            SetAskHeart();
            break;
        case CGameDefine.MailType.HeartGet:
            SetStateUI(false);
            SetGetHeart();
            break;
        case CGameDefine.MailType.RescueReward:
            SetStateUI(false);
            SetGetRescueReward();
            break;  
        }
    }

    /// <summary>
    /// Loads the sender's picture through an SNSTexture on this same GameObject. It stops without
    /// error if that component or the sender's friend entry is missing, and does nothing for other
    /// mail types.
    /// </summary>
    public void SetMailPhoto(CMailData mailData)
    {
        CGameDefine.MailType thisMailType = (CGameDefine.MailType)Enum.Parse(typeof(CGameDefine.MailType), mailData.Type);

        switch (thisMailType)
        {
        case CGameDefine.MailType.AskHeart:
        case CGameDefine.MailType.HeartGet:
        case CGameDefine.MailType.RescueReward:
            SNSTexture snsTexture = gameObject.GetComponent<SNSTexture>();
            if(snsTexture == null)
            {
                return;
            }
            FriendInfo friendInfo = Singleton<FriendManager>.GetInstance().GetFriendInfo(mailData.SendID);
            if(friendInfo == null)
            {
                return;
            }
            snsTexture.SetTexture(friendInfo.UserKey, friendInfo.ImageURL);
            break;
        }
    }


    void SetStateUI(bool bIsSend)
    {
        m_SendButton.SetActive(bIsSend);
        m_GetButton.SetActive(!bIsSend);

        if(m_ImgBg!=null)
            m_ImgBg.spriteName = "UI_Ranking_List_Slice_All_bg";
    }

    /// <summary>
    /// Looks up the send record by the current mail's SendID. While the stored SendDate is still
    /// ahead of UtcNow, the button is disabled and shows the time left; no record, or a date
    /// already past, enables it.
    /// </summary>
    public void CheckSendHeartButtonState(string friendID)
    {
        TimeSpan remainTime;
        string strRemainTime = string.Empty;
        LocalizeManager loc = LocalizeManager.Instance;

        CSendHeartData data = NetManager.Instance.UserData.SendHeartList.Find(e => e.FriendID == m_mailData.SendID);

        if(data!=null)
        {
            if(data.SendDate > DateTime.UtcNow)
            {
                remainTime      = data.SendDate - DateTime.UtcNow;
                int hours       = remainTime.Hours;
                int minutes     = remainTime.Minutes;

                // Built from the Hours and Minutes components: 2 h 5 min left gives "2" + text
                // 3045 + " 5" + text 3044. With 0 hours the text starts with a space, and with
                // under a minute it stays empty.
                if(hours > 0)
                {
                    strRemainTime = string.Format("{0}{1}",hours , loc.GetText(3045));
                }

                if(minutes > 0)
                {
                    strRemainTime = string.Format("{0} {1}{2}",strRemainTime , minutes, loc.GetText(3044));

                }
                SetSendButtonState(false, strRemainTime);
            }
            else
            {
                SetSendButtonState(true);
            }
        }
        else
            SetSendButtonState(true);

    }

    /// <summary>
    /// Enabled means a clickable collider, white colors and the standard send label (text 3040).
    /// Disabled turns off the collider, greys both parts and puts the given remaining time in the
    /// label with the localized font; a null time formats as an empty label.
    /// </summary>
    void SetSendButtonState(bool bIsOncolor, string remainTime = null)
    {
        if(bIsOncolor)
        {
            GameObject goSend = m_SendButton.gameObject;
            goSend.GetComponent<BoxCollider>().enabled  = true;
            m_sendBackground.color                      = Color.white;
            m_sendText.color                            = Color.white;
            LocalizeManager l                           = LocalizeManager.Instance;
            l.SetLabel(m_sendText, 3040);

        }
        else
        {
            GameObject goSend = m_SendButton.gameObject;
            goSend.GetComponent<BoxCollider>().enabled  = false;
            m_sendBackground.color                      = Color.gray;
            m_sendText.color                            = Color.gray;

            LocalizeManager txtmanager                  = LocalizeManager.Instance;
            UIFont uiFont                               = txtmanager.GetFont();
            m_sendText.font                             = uiFont;
            m_sendText.text                             = string.Format("{0}",remainTime);
        }
    }

    /// <summary>
    /// UIButtonMessage calls the named method on the target when the button is clicked.
    /// ResetMailType passes an empty name to clear the earlier wiring.
    /// </summary>
    void SetGetButtonFunc(GameObject go, string FuncName)
    {
        m_getButtonMessage.target       = go;
        m_getButtonMessage.functionName = FuncName;
    }

    void SetSendButtonFunc(GameObject go, string FuncName)
    {
        m_sendButtonMessage.target       = go;
        m_sendButtonMessage.functionName = FuncName;
    }

    /// <summary>
    /// Shows only the largest non-zero unit of time until expiry, using unit words from texts 3046,
    /// 3045 and 3044. For example, 3 days 5 h shows as 3 days, 4 h 30 min as 4 hours, and under a
    /// minute as 1 minute. Text 3143 is appended after the time.
    /// </summary>
    public void SetTimeObj()
    {
        if(m_TimeObject == null)
        {
            return;
        }

        // No time label for mail whose expiry equals Asset_Common.MaxValue or has already passed;
        // the object stays hidden from ResetMailType.
        if(m_mailData.ExpireDate == Asset_Common.MaxValue || m_mailData.ExpireDate <= DateTime.UtcNow)
        {
            return;
        }

        m_TimeObject.SetActive(true);

        TimeSpan ts = (m_mailData.ExpireDate - DateTime.UtcNow);

        int day     = ts.Days;
        int hour    = ts.Hours;
        int minute  = ts.Minutes;
        string time = string.Empty;

        LocalizeManager loc = LocalizeManager.Instance;

        if(day > 0)
        {
            time = string.Format("{0}{1}",day,loc.GetText(3046));
        }
        else if(hour > 0)
        {
            time = string.Format("{0} {1}{2}", time, hour,loc.GetText(3045));
        }
        else if(minute > 0)
        {
            time = string.Format("{0} {1}{2}", time, minute, loc.GetText(3044));
        }
        else
        {
            time = string.Format("{0}{1}", "1", loc.GetText(3044));
        }

        m_labelTime.font = loc.GetFont();
        m_labelTime.text = string.Format("{0} {1}", time, loc.GetText(3143));
    }

    /// <summary>
    /// Clears the button wiring, texts, both buttons and the time object. Unlike SetTimeObj, it
    /// requires m_TimeObject to be assigned.
    /// </summary>
    public void ResetMailType()
    {
        SetGetButtonFunc(gameObject, string.Empty);
        SetSendButtonFunc(gameObject, string.Empty);

        m_labelMessage      .text = string.Empty;
        m_GetButton         .SetActive(false);
        m_SendButton        .SetActive(false);
        m_TimeObject        .SetActive(false);
        m_labelTime         .text = string.Empty;
    }
                
    /// <summary>
    /// The amount is the first asset's Value parsed as an int, which throws if the list is empty or
    /// the value is not a number. Text 5101 holds one of two word forms, texts 3031011 and 3031013.
    /// The first Replace swaps 3031011's word for the form matching the amount (3031013 when it is
    /// 1); only if nothing changed is 3031013's word replaced instead. The sender's buddy nickname
    /// (or text 3416) and the amount with group separators, e.g. 12000 → 12,000 in an English
    /// culture, then fill the template.
    /// </summary>
    void SetGetRescueReward()
    {
        m_imgIcon.gameObject.SetActive(true);
        m_imgIcon.spriteName = "UI_icon_Present";
        m_imgIcon.MakePixelPerfect();

        LocalizeManager loc = LocalizeManager.Instance;
        AccountManager accountManager = AccountManager.Instance;
        string nickName = string.Empty;

        if(accountManager != null)
        {
            int rewardGold      = int.Parse(m_mailData.AssetList[0].Value);

            m_mailMsg           = loc.GetText(5101);

            string strMsg = m_mailMsg;

            m_mailMsg = m_mailMsg.Replace(loc.GetText(3031011), string.Format("{0}", (rewardGold == 1) ? loc.GetText(3031013) : loc.GetText(3031011)));
            if(string.Equals(strMsg,m_mailMsg))
            {
                m_mailMsg= m_mailMsg.Replace(loc.GetText(3031013), string.Format("{0}", (rewardGold == 1) ? loc.GetText(3031013) : loc.GetText(3031011)));
            }

            if(accountManager.BuddyList.ContainsKey(m_mailData.SendID) == true)
            {
                nickName = accountManager.BuddyList[m_mailData.SendID].Nickname;
                m_mailMsg = Asset_Common.GetReplaceTextNameNum(m_mailMsg, nickName, string.Format("{0:n0}",rewardGold));
            }
            else
            {
                nickName = loc.GetText(3416);
                m_mailMsg = Asset_Common.GetReplaceTextNameNum(m_mailMsg, nickName, string.Format("{0:n0}",rewardGold));
            }
        }

        m_labelMessage.font = loc.GetFont();
        m_labelMessage.text = m_mailMsg;

        SetGetButtonFunc(gameObject, "ReadMail");
    }


    /// <summary>
    /// Each Is* lookup returns the matching table entry for the id, or null when there is none.
    /// </summary>
    ItemModel IsItem(string tid)
    {
        ItemModel itemModel = AssetTable.Instance.m_ItemTable.GetItemModel(tid);

        if(itemModel !=null)
        {
            return itemModel;
        }

        return null;
    }

    Asset_BotData IsBot(string tid)
    {
        Asset_BotData botModel = AssetTable.Instance.m_botTable.GetAssetData(tid);

        if(botModel != null)
        {
            return botModel;
        }

        return null;        
    }

    Asset_CharacterData IsCharacter(string tid)
    {
        Asset_CharacterData charModel = AssetTable.Instance.m_charTable.GetAssetData(tid);

        if(charModel != null)
        {
            return charModel;
        }

        return null;        
    }

    Asset_GearData IsGear(string tid)
    {
        Asset_GearData gearModel = AssetTable.Instance.m_gearTable.GetAssetData(tid);

        if(gearModel != null)
        {
            return gearModel;
        }

        return null;        
    }

    Asset_CashData IsCash(string tid)
    {
        Asset_CashData cashModel = AssetTable.Instance.m_cashTable.GetAssetData(tid);

        if(cashModel != null)
        {
            return cashModel;
        }

        return null;        
    }

    Asset_GoldData IsGold(string tid)
    {
        Asset_GoldData goldModel = AssetTable.Instance.m_goldTable.GetAssetData(tid);

        if(goldModel != null)
        {
            return goldModel;
        }

        return null;        
    }

    /// <summary>
    /// Ask-heart mail uses message 5014 with the sender's name, or text 3416 if the sender is not a
    /// buddy, and an enabled send button wired to ReadMailSendHeart. A missing AccountManager logs
    /// an error and leaves the message empty and the button unwired.
    /// </summary>
    void SetAskHeart()
    {
        m_imgIcon.gameObject.SetActive(true);
        m_imgIcon.spriteName = "UI_icon_heart_ask";
        m_imgIcon.MakePixelPerfect();

        LocalizeManager loc = LocalizeManager.Instance;

        m_mailMsg = loc.GetText(5014);

        AccountManager accountManager = AccountManager.Instance;
        if(accountManager == null)
        {
            Debug.LogError("Null AccountManager.");
            return;
        }

        if(accountManager.BuddyList.ContainsKey(m_mailData.SendID) == true)
        {
            m_labelMessage.text = Asset_Common.GetReplaceTextName(m_mailMsg, accountManager.BuddyList[m_mailData.SendID].Nickname);
        }
        else
        {
            m_labelMessage.text = Asset_Common.GetReplaceTextName(m_mailMsg, loc.GetText(3416));
        }

        m_labelMessage.font = loc.GetFont();

        SetSendButtonState(true);
        SetSendButtonFunc(gameObject, "ReadMailSendHeart");
    }

    /// <summary>
    /// Received-heart mail uses message 5010 with the sender's name and a get button wired to
    /// ReadMailGetHeart. It has the same fallback name and the same error path as SetAskHeart.
    /// </summary>
    void SetGetHeart()
    {
        m_imgIcon.gameObject.SetActive(true);
        m_imgIcon.spriteName = "UI_icon_heart_Present";
        m_imgIcon.MakePixelPerfect();

        LocalizeManager loc = LocalizeManager.Instance;

        m_mailMsg = loc.GetText(5010);

        AccountManager accountManager = AccountManager.Instance;
        if(accountManager == null)
        {
            Debug.LogError("Null AccountManager.");
            return;
        }

        if(accountManager.BuddyList.ContainsKey(m_mailData.SendID) == true)
        {
            m_labelMessage.text = Asset_Common.GetReplaceTextName(m_mailMsg, accountManager.BuddyList[m_mailData.SendID].Nickname);
        }
        else
        {
            m_labelMessage.text = Asset_Common.GetReplaceTextName(m_mailMsg, loc.GetText(3416));
        }

        m_labelMessage.font = loc.GetFont();

        SetGetButtonFunc(gameObject, "ReadMailGetHeart");
    }

    /// <summary>
    /// Asks the server to read this mail by its id; the slot itself is not changed here.
    /// </summary>
    void ReadMail()
    {
        NetManager.Instance.C2P_RequestReadMail(m_mailData._id);
    }

    /// <summary>
    /// Both heart handlers do nothing while GameConfig reports no network; otherwise they send the
    /// same read request.
    /// </summary>
    void ReadMailGetHeart()
    {
        if(GameConfig.Instance.m_onNetwork == false)
        {
            return;
        }

        ReadMail();
    }

    void ReadMailSendHeart()
    {
        if(GameConfig.Instance.m_onNetwork == false)
        {
            return;
        }

        ReadMail();
    }
}
