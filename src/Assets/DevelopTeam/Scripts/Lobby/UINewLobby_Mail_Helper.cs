/*
 * Drives the lobby mailbox panel's three tabs (mail, gift and GM mailbox) on top of the slot grid.
 * Open activates the panel, picks a tab, passes the choice to the grid and updates the tab
 * highlights. "New" badges come from two stored timestamps per tab: the time of the latest item
 * and the time the tab was last opened. Open records the opened time after showing the badges, so
 * a badge that was on is switched off half a second later. The Empty* methods toggle each tab's
 * empty-state panel, the tip and the receive-all button from the grid's list counts.
 */
using UnityEngine;
using Shared;
using System;
using eModeType = Shared.CGameDefine.eModeType;

public class UINewLobby_Mail_Helper : MonoBehaviour
{

    public UINewLobby_Mail_Grid m_gridMailSlot;

    public GameObject m_ReceiveMail;
    public GameObject m_ReceiveGift;
    public GameObject m_ReceiveGM;
    public GameObject m_OnMail;
    public GameObject m_OnGift;
    public GameObject m_OnGM;
    public GameObject m_NewMail;
    public GameObject m_NewGift;
    public GameObject m_NewGM;

    public GameObject m_Tip;
    public GameObject m_BtnAll;

    public GameObject m_EmptyMail;
    public UISprite m_EmptyMailIcon;
    public GameObject m_EmptyMaillText;
    public GameObject m_EmptyMaillFacebook;
    public GameObject m_EmptyGift;
    public GameObject m_EmptyGM;

    public Color m_ColorMessageSend;
    public Color m_ColorMessageGet;
    public Color m_ColorTimeSend;
    public Color m_ColorTimeGet;

    public GameObject m_panelMail;

    public void Open(UIMailType _MailType)
    {
        // The grid's slots are built only when the panel is not yet active; calls made while it is
        // already open reuse them.
        if(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_Mail) == false)
        {
            PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Mail, true);
            m_gridMailSlot.MakeSlotContents();
        }

        // With sending hearts turned off, the mail tab is hidden (m_ReceiveMail below), so a
        // request for it falls back to the gift tab.
        if(GameConfig.Instance.m_isSendHeartOn == false)
        {
            if(_MailType == UIMailType.Mail)
            {
                _MailType = UIMailType.Gift;
            }
        }

        bool isMail = false;
        bool isGift = false;
        bool isMailBox = false;

        // For each of the three known tab types exactly one flag ends up true; the flags drive
        // both the highlight objects and the grid.
        switch(_MailType)
        {
        case UIMailType.Mail:
            isMail = true;
            isGift = false;
            isMailBox = false;
            break;
        case UIMailType.Gift:
            isMail = false;
            isGift = true;
            isMailBox = false;
            break;
        case UIMailType.MailBox:
            isMail = false;
            isGift = false;
            isMailBox = true;
            break;
        }

        m_OnMail .SetActive(isMail);
        m_OnGift .SetActive(isGift);
        m_OnGM   .SetActive(isMailBox);

        m_gridMailSlot.OnMail(isMail);
        m_gridMailSlot.OnGift(isGift);
        m_gridMailSlot.OnGM(isMailBox);

        m_ReceiveMail.SetActive(GameConfig.Instance.m_isSendHeartOn);
        // Badges are computed before the opened time is saved, so a tab with unseen items still
        // shows its badge at this point.
        CheckNew();

        // Copying the latest-item time into the matching Open*Time key marks that tab as seen. An
        // empty list skips this and leaves its key untouched.
        if(isMail)
        {
            if(m_gridMailSlot.m_MailList.Count > 0)
            {
                CommonUtility.SaveCache<string>(Asset_Common.OpenMailTime, PlayerPrefs.GetString(Asset_Common.LastMailTime));
            }
        }
        else if(isGift)
        {
            if(m_gridMailSlot.m_GiftList.Count > 0)
            {
                CommonUtility.SaveCache<string>(Asset_Common.OpenGiftTime, PlayerPrefs.GetString(Asset_Common.LastGiftTime));
            }
        }
        else if(isMailBox)
        {
            if(m_gridMailSlot.m_MailBoxList.Count > 0)
            {
                CommonUtility.SaveCache<string>(Asset_Common.OpenGMTime, PlayerPrefs.GetString(Asset_Common.LastGMTime));
            }
        }

        // Runs after the save, so the matching IsXNew now compares equal times and returns false,
        // which schedules the visible badge to hide.
        CheckDisableNew();
        UILobbyManager.Instance.UpdateNoticeIcon(eModeType.UIMail);
    }

    public void RewardMailAll()
    {
        m_gridMailSlot.ReadAllMail();
    }

    /// <summary>
    /// Refreshes all three badges together, and does nothing if any badge object is not assigned.
    /// </summary>
    public void CheckNew()
    {
        if(m_NewMail == null || m_NewGift == null || m_NewGM == null)
        {
            return;
        }

        m_NewMail.SetActive(IsMailNew());
        m_NewGift.SetActive(IsGiftNew());
        m_NewGM.SetActive(IsGMNew());
    }

    /// <summary>
    /// Only the tab the grid reports as current is considered. Only a badge that is showing but no
    /// longer new is hidden, after a 0.5 second delay through Invoke.
    /// </summary>
    public void CheckDisableNew()
    {
        if(m_NewMail == null || m_NewGift == null || m_NewGM == null || m_gridMailSlot == null)
        {
            return;
        }

        if(m_gridMailSlot.IsMail)
        {
            if(m_NewMail.activeSelf)
            {
                if(IsMailNew() == false)
                {
                    // Invoke looks the method up by its name string, so this string must keep
                    // matching DelayDisableMailNew.
                    Invoke("DelayDisableMailNew", 0.5f);
                }
            }
        }
        else if(m_gridMailSlot.IsGift)
        {
            if(m_NewGift.activeSelf)
            {
                if(IsGiftNew() == false)
                {
                    Invoke("DelayDisableGiftNew", 0.5f);
                }
            }
        }
        else if(m_gridMailSlot.IsGM)
        {
            if(m_NewGM.activeSelf)
            {
                if(IsGMNew() == false)
                {
                    Invoke("DelayDisableGMNew", 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// The null check also covers a badge object destroyed during the 0.5 second wait.
    /// </summary>
    private void DelayDisableMailNew()
    {
        if(m_NewMail == null)
        {
            return;
        }

        m_NewMail.SetActive(false);
    }

    private void DelayDisableGiftNew()
    {
        if(m_NewGift == null)
        {
            return;
        }

        m_NewGift.SetActive(false);
    }

    private void DelayDisableGMNew()
    {
        if(m_NewGM == null)
        {
            return;
        }

        m_NewGM.SetActive(false);
    }

    /// <summary>
    /// Mail counts as new only when the list has items and the stored latest-item time is strictly
    /// later than the stored opened time. A missing key reads as an empty string and leaves that
    /// time at DateTime.MinValue. With both keys missing the result is false; with only the opened
    /// time missing, any stored latest time counts as new. A stored value that DateTime.Parse
    /// cannot read throws.
    /// </summary>
    public bool IsMailNew()
    {
        string mailTime     = string.Empty;
        DateTime lastTime   = DateTime.MinValue;
        DateTime openTime   = DateTime.MinValue;

        if(m_gridMailSlot.m_MailList.Count > 0)
        {
            mailTime = PlayerPrefs.GetString(Asset_Common.LastMailTime);
            if(mailTime.Length > 0)
            {
                lastTime = DateTime.Parse(mailTime);
            }

            mailTime = PlayerPrefs.GetString(Asset_Common.OpenMailTime);
            if(mailTime.Length > 0)
            {
                openTime = DateTime.Parse(mailTime);
            }

            if(lastTime > openTime)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same comparison as IsMailNew, using the gift list and the gift time keys.
    /// </summary>
    public bool IsGiftNew()
    {
        string giftTime     = string.Empty;
        DateTime lastTime   = DateTime.MinValue;
        DateTime openTime   = DateTime.MinValue;

        if(m_gridMailSlot.m_GiftList.Count > 0)
        {
            giftTime = PlayerPrefs.GetString(Asset_Common.LastGiftTime);
            if(giftTime.Length > 0)
            {
                lastTime = DateTime.Parse(giftTime);
            }

            giftTime = PlayerPrefs.GetString(Asset_Common.OpenGiftTime);
            if(giftTime.Length > 0)
            {
                openTime = DateTime.Parse(giftTime);
            }

            if(lastTime > openTime)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same comparison as IsMailNew, using the GM mailbox list and its time keys.
    /// </summary>
    public bool IsGMNew()
    {
        string gmTime       = string.Empty;
        DateTime lastTime   = DateTime.MinValue;
        DateTime openTime   = DateTime.MinValue;

        if(m_gridMailSlot.m_MailBoxList.Count > 0)
        {
            gmTime = PlayerPrefs.GetString(Asset_Common.LastGMTime);
            if(gmTime.Length > 0)
            {
                lastTime = DateTime.Parse(gmTime);
            }

            gmTime = PlayerPrefs.GetString(Asset_Common.OpenGMTime);
            if(gmTime.Length > 0)
            {
                openTime = DateTime.Parse(gmTime);
            }

            if(lastTime > openTime)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Shows the mail tab's empty state and hides the other two empty panels. With no mail, the
    /// empty panel and a random character icon replace the tip and the receive-all button;
    /// otherwise the reverse.
    /// </summary>
    public void EmptyMail()
    {
        if(m_EmptyMail == null || m_EmptyGift == null || m_EmptyGM == null || m_Tip == null || m_BtnAll == null || m_EmptyMailIcon == null)
        {
            return;
        }

        m_EmptyGift.SetActive(false);
        m_EmptyGM.SetActive(false);

        if(m_gridMailSlot.m_MailList.Count <= 0)
        {
            SetEmptyMailIcon();

            m_EmptyMail.SetActive(true);
            m_Tip.SetActive(false);
            m_BtnAll.SetActive(false);
        }
        else
        {
            m_EmptyMail.SetActive(false);
            m_Tip.SetActive(true);
            m_BtnAll.SetActive(true);
        }
    }

    /// <summary>
    /// Facebook accounts get the Facebook variant of the empty text, and each text object is
    /// toggled only if it is assigned.
    /// </summary>
    public void SetEmptyMailIcon()
    {
        if(AccountManager.Instance.IsFacebookId)
        {
            if(m_EmptyMaillText != null)
            {
                m_EmptyMaillText.SetActive(false);
            }
            if(m_EmptyMaillFacebook != null)
            {
                m_EmptyMaillFacebook.SetActive(true);
            }
        }
        else
        {
            if(m_EmptyMaillText != null)
            {
                m_EmptyMaillText.SetActive(true);
            }
            if(m_EmptyMaillFacebook != null)
            {
                m_EmptyMaillFacebook.SetActive(false);
            }
        }

        Asset_Character charTable = AssetTable.Instance.m_charTable;

        if(charTable == null)
            return;

        // The int overload of Random.Range excludes its upper bound, so with 5 entries in
        // m_charIndexDic the ID is 1 to 4. The ID is then cast to byte for the lookup.
        int selectCharacter 			= UnityEngine.Random.Range(1,charTable.m_charIndexDic.Count);

        Asset_CharacterData selectData	= charTable.GetAssetDataByID((byte)selectCharacter);

        if(selectData == null)
            return;

        m_EmptyMailIcon.spriteName      = selectData.m_mainIconName;
        m_EmptyMailIcon.MakePixelPerfect();
        // The 0.8 factor is applied after MakePixelPerfect and multiplies whatever scale it left.
        m_EmptyMailIcon.transform.localScale *= 0.8f;

    }

    /// <summary>
    /// Gift-tab counterpart of EmptyMail, without the character icon.
    /// </summary>
    public void EmptyGift()
    {
        if(m_EmptyMail == null || m_EmptyGift == null || m_EmptyGM == null || m_Tip == null || m_BtnAll == null)
        {
            return;
        }

        m_EmptyGM   .SetActive(false);
        m_EmptyMail .SetActive(false);

        if(m_gridMailSlot.m_GiftList.Count <= 0)
        {
            m_EmptyGift.SetActive(true);
            m_Tip.SetActive(false);
            m_BtnAll.SetActive(false);
        }
        else
        {
            m_EmptyGift .SetActive(false);
            m_Tip       .SetActive(true);
            m_BtnAll    .SetActive(true);
        }
    }


    /// <summary>
    /// GM-tab counterpart of EmptyMail, without setting the character icon.
    /// </summary>
    public void EmptyGM()
    {
        if(m_EmptyMail == null || m_EmptyGift == null || m_EmptyGM == null || m_Tip == null || m_BtnAll == null || m_EmptyMailIcon == null)
        {
            return;
        }

        m_EmptyMail .SetActive(false);
        m_EmptyGift .SetActive(false);

        if(m_gridMailSlot.m_MailBoxList.Count <= 0)
        {
            m_EmptyGM.SetActive(true);
            m_Tip.SetActive(false);
            m_BtnAll.SetActive(false);
        }
        else
        {
            m_EmptyGM   .SetActive(false);
            m_Tip       .SetActive(true);
            m_BtnAll    .SetActive(true);
        }
    }

    public void Init()
    {
        m_gridMailSlot.CheckMail();
    }
}
