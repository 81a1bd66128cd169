/*
 * Fills one lobby quest row from a player's CQuestData and its static Asset_QuestData table row.
 * SetData is the entry point: it stores the quest ID, writes the icon, title, goal and progress
 * texts, works out the reward amounts and lays them out through SetReward, then sets the button's
 * visibility and restyles the row through one of the three SetState methods, chosen by the quest's
 * state string. Sprite names, colors, gaps and the stamp sound come from the shared
 * UINewLobby_Quest_Helper held by UILobbyManager. BtnIssue and BtnReward act on whichever quest ID
 * SetData stored last. SetComplete separately plays the animated completion stamp.
 */
using UnityEngine;
using System;
using Shared;
using Spine.Unity;
using eModeType = Shared.CGameDefine.eModeType;

public class UINewLobby_QuestSlot_Helper : MonoBehaviour
{
    public UISprite m_spriteBg = null;
    public UISprite m_spriteIcon = null;
    public UISprite m_spriteIconBg = null;

    public UILabel m_labelTitle = null;
    public UILabel m_labelDetail = null;
    public UILabel m_labelCount = null;
    public UILabel m_labelVip = null;

    public GameObject m_button = null;
    public UISprite m_spriteButton = null;
    public UILabel m_labelButton = null;
    public UIButtonMessage m_messageButton = null;

    public UILabel m_labelReward = null;
    /// <summary>
    /// Indexed by (int)eRewardType, so slot 0 is Exp, 1 is Cash and 2 is Gold; m_spriteReward and
    /// m_labelRewardValue use the same indexing and need the same length.
    /// </summary>
    public GameObject[] m_reward = null;
    public enum eRewardType
    {
        Exp = 0,
        Cash,
        Gold,
        Max
    };
    public UISprite[] m_spriteReward = null;
    public UILabel[] m_labelRewardValue = null;
    /// <summary>
    /// Left-to-right order in which SetReward places the rewards; each entry both picks the amount
    /// and indexes the three reward arrays.
    /// </summary>
    public eRewardType[] m_rewardOrder = new eRewardType[] { eRewardType.Exp, eRewardType.Cash, eRewardType.Gold };
    public GameObject m_quest = null;
    public UISprite m_complete = null;

    /// <summary>
    /// Copied onto the stamp's punch tween each time SetComplete runs.
    /// </summary>
    public float m_punchTime = 0.0f;
    public Vector3 m_punchAmount = Vector3.zero;

    /// <summary>
    /// Assigned at the start of SetData, before the table lookup, so it is stored even when the
    /// quest has no table row.
    /// </summary>
    int m_questTid = 0;

    /// <summary>
    /// Each early return leaves the row's widgets exactly as they were: a null quest, missing user
    /// data or a missing table row changes nothing visible.
    /// </summary>
    public void SetData(CQuestData questData)
    {
        if (questData == null) { return; }
        LocalizeManager localizeManager = LocalizeManager.Instance;
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null) { return; }

        m_questTid = questData.QuestID;

        Asset_QuestData itemAssetData = AssetTable.Instance.m_QuestTable.GetData(m_questTid);
        if (itemAssetData == null) { return; }

        // icon
        if (m_spriteIcon != null)
        {
            m_spriteIcon.spriteName = itemAssetData.m_iconFileName;
		    m_spriteIcon.MakePixelPerfect();
        }

        // title
        if (itemAssetData.m_valueList.Count > 1)
        {
            if (m_labelTitle != null)
            {
                // Step is zero-based, so Step 0 of a quest with several goal values is shown as 1
                // in the title's number placeholder; single-goal quests use the plain localized
                // name.
                int step = questData.Step + 1;
                m_labelTitle.font = localizeManager.GetFont();
                m_labelTitle.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(itemAssetData.m_nameTId, false), step.ToString());
            }
        }
        else
        {
            localizeManager.SetLabel(m_labelTitle, itemAssetData.m_nameTId);
        }

        // detail
        if (itemAssetData.m_valueList.Count > questData.Step)
        {
            // The goal for the current step; when Step has run past the last entry (Step 3 with
            // three values), the detail and count texts are skipped and keep their old text.
            int goalValue = itemAssetData.m_valueList[questData.Step];
            if (m_labelDetail != null)
            {
                m_labelDetail.font = localizeManager.GetFont();
                m_labelDetail.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(itemAssetData.m_detailTId, false), goalValue.ToString());
            }
            if (m_labelCount != null)
            {
                m_labelCount.font = localizeManager.GetFont();
                // VIP quests show remaining VIP days instead of progress; the issue state shows a
                // fixed text.
                if (itemAssetData.m_triggerType == CGameDefine.eQuestTriggerType.vip)
                {
                    if (string.Compare(questData.State, CGameDefine.eQuestState.QuestIssue.ToString()) == 0)
                    {
                        m_labelCount.text = localizeManager.GetText(7001003, false);
                    }
                    else if (string.Compare(questData.State, CGameDefine.eQuestState.QuestReward.ToString()) == 0)
                    {
                        // TimeSpan.Days truncates, so 2 days 20 hours shows 2, and anything under
                        // a day, including an already expired VIP, shows 1.
                        TimeSpan remain = userData.VipEndDate - DateTime.UtcNow;
                        if (remain.Days < 1)
                        {
                            m_labelCount.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(8001001, false), 1.ToString());
                        }
                        else
                        {
                            m_labelCount.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(8001001, false), remain.Days.ToString());
                        }
                    }
                    else if (string.Compare(questData.State, CGameDefine.eQuestState.QuestComplete.ToString()) == 0)
                    {
                        TimeSpan remain = userData.VipEndDate - DateTime.UtcNow;
                        if (remain.Days < 1)
                        {
                            m_labelCount.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(8001002, false), 1.ToString());
                        }
                        else
                        {
                            m_labelCount.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(8001002, false), remain.Days.ToString());
                        }
                    }
                }
                else
                {
                    // Progress as current value over goal, for example "3/10".
                    m_labelCount.text = string.Format("{0}/{1}", questData.Value, goalValue);
                }
            }
        }

        // reward
        int levelAddRewardValue = itemAssetData.m_levelReward * questData.Step;
        // Negative table amounts clamp to 0, and gold gets m_levelReward per step only when its
        // base is positive; for example gold 110, m_levelReward 20 and Step 2 give 150.
        int expValue = itemAssetData.m_exp;
        int goldValue = itemAssetData.m_gold;
        int cashValue = itemAssetData.m_cash;
        expValue = expValue > 0 ? expValue : 0;
        goldValue = goldValue > 0 ? goldValue + levelAddRewardValue : 0;
        cashValue = cashValue > 0 ? cashValue : 0;

        // The skill value is a percentage added to gold and rounded up: 150 gold with a bonus of 5
        // adds ceil(7.5) = 8, giving 158.
        float bonus = SkillManager.GetInstance().GetValue(10102);
        if (0 < bonus)
        {
            goldValue = goldValue + Mathf.CeilToInt(goldValue * (bonus * 0.01f));
        }

        SetReward(expValue, goldValue, cashValue);
        // Hidden by default; SetStateIssue shows it again for VIP quests.
        if (m_labelVip != null) { m_labelVip.gameObject.SetActive(false); }
        SetActiveButton(itemAssetData.m_type, itemAssetData.m_triggerType, questData.State);

        // States are compared to the enum names as strings; a state matching none of the three
        // leaves the row styled as it was before.
        if (string.Compare(questData.State, CGameDefine.eQuestState.QuestIssue.ToString()) == 0)
        {
            SetStateIssue(itemAssetData.m_triggerType);
        }
        else if (string.Compare(questData.State, CGameDefine.eQuestState.QuestReward.ToString()) == 0)
        {
            SetStateReward(itemAssetData.m_triggerType);
        }
        else if (string.Compare(questData.State, CGameDefine.eQuestState.QuestComplete.ToString()) == 0)
        {
            SetStateComplete(itemAssetData.m_triggerType);
        }
    }

    /// <summary>
    /// Places the shown rewards in a row to the right of the "Reward :" title, advancing posX past
    /// each icon and value. Returns before touching anything when the quest helper is missing.
    /// </summary>
    public void SetReward(int _exp, int _gold, int _cash)
    {
        UINewLobby_Quest_Helper uiQuestHelper = UILobbyManager.Instance.m_uiQuestHelper;
        if (uiQuestHelper == null) { return;  }
        LocalizeManager localeManager = LocalizeManager.Instance;

        // label title
        m_labelReward.font = localeManager.GetFont();
        m_labelReward.text = string.Format("{0} : ", localeManager.GetText(3092, false));

        Vector2 rewardImageGap = uiQuestHelper.m_rewardImageGap;
        Vector2 rewardTextGap = uiQuestHelper.m_rewardTextGap;
        Vector2 rewardGap = uiQuestHelper.m_rewardGap;

        Vector3 vec = Vector3.zero;
        Vector3 temp = Vector3.zero;
        int value = 0;
        int rewardMaxCount = m_rewardOrder.Length;
        Transform transformTitle = m_labelReward.transform;
        // Start just past the title's right edge: its x position plus its x scale times its
        // relative width.
        float posX = transformTitle.localPosition.x + transformTitle.localScale.x * m_labelReward.relativeSize.x;
        float posY = transformTitle.localPosition.y;

        for (int i = 0; i < rewardMaxCount; ++i)
        {
            if (m_rewardOrder[i] == eRewardType.Exp)
            {
                value = _exp;
            }
            else if (m_rewardOrder[i] == eRewardType.Cash)
            {
                value = _cash;
            }
            else if (m_rewardOrder[i] == eRewardType.Gold)
            {
                value = _gold;
            }
            // A missing slot is skipped without moving posX, and a zero or negative amount hides
            // its slot, so the remaining rewards close up with no gap.
            if (m_reward[(int)m_rewardOrder[i]] == null) { continue; }
            if (value <= 0)
            {
                m_reward[(int)m_rewardOrder[i]].SetActive(false);
                continue;
            }

            // reward on
            m_reward[(int)m_rewardOrder[i]].SetActive(true);

            // reward image
            vec = (Vector3.right * (posX + rewardImageGap.x)) + (Vector3.up * (posY + rewardImageGap.y));
            m_spriteReward[(int)m_rewardOrder[i]].transform.localPosition = vec;
            // The icon's x scale is taken as its width. For example, a title ending at 100, an
            // image gap of 5 and an icon scale of 30 put the icon at 105 and move posX to 135.
            posX += m_spriteReward[(int)m_rewardOrder[i]].transform.localScale.x + rewardImageGap.x;

            // reward value
            SetRewardValue(m_labelRewardValue[(int)m_rewardOrder[i]], value, localeManager);
            // Keeps the label's z so only x and y change and its depth stays the same.
            temp = m_labelRewardValue[(int)m_rewardOrder[i]].transform.localPosition; // z value save
            vec = (Vector3.right * (posX + rewardTextGap.x)) + (Vector3.up * (posY + rewardTextGap.y)) + (Vector3.forward * temp.z);
            m_labelRewardValue[(int)m_rewardOrder[i]].transform.localPosition = vec;
            // Moves past the label's width plus the text gap, then adds the gap between rewards
            // before the next icon.
            posX += (m_labelRewardValue[(int)m_rewardOrder[i]].transform.localScale.x * m_labelRewardValue[(int)m_rewardOrder[i]].relativeSize.x) + rewardTextGap.x + rewardGap.x;
        }
    }

    public void SetRewardValue(UILabel _label, int _value, LocalizeManager _localManager)
    {
        if (_label == null) { return; }

        _label.font = _localManager.GetFont();
        // Grouped with the current culture's separators and no decimals, for example 12345 becomes
        // "12,345" under en-US.
        _label.text = string.Format("{0:n0}", _value);
    }

    /// <summary>
    /// Fix, Story and Ranking quests show the button unless complete. Etc VIP quests only ever hide
    /// it, on complete, and otherwise keep the current visibility. Other Etc quests show it only in
    /// the reward state. Any other quest type leaves the button as it is.
    /// </summary>
    public void SetActiveButton(CGameDefine.eQuestType type, CGameDefine.eQuestTriggerType triggerType, string state)
    {
        if (m_button == null) { return; }
        if (type == CGameDefine.eQuestType.QuestEvent_Fix)
        {
            if (string.Equals(state, CGameDefine.eQuestState.QuestComplete.ToString()))
            {
                m_button.gameObject.SetActive(false);
            }
            else
            {
                m_button.gameObject.SetActive(true);
            }
        }
        else if (type == CGameDefine.eQuestType.QuestEvent_Story)
        {
            if (string.Equals(state, CGameDefine.eQuestState.QuestComplete.ToString()))
            {
                m_button.gameObject.SetActive(false);
            }
            else
            {
                m_button.gameObject.SetActive(true);
            }
        }
        else if (type == CGameDefine.eQuestType.QuestEvent_Ranking)
        {
            if (string.Equals(state, CGameDefine.eQuestState.QuestComplete.ToString()))
            {
                m_button.gameObject.SetActive(false);
            }
            else
            {
                m_button.gameObject.SetActive(true);
            }
        }
        else if (type == CGameDefine.eQuestType.QuestEvent_Etc)
        {
            if (triggerType == CGameDefine.eQuestTriggerType.vip)
            {
                if (string.Equals(state, CGameDefine.eQuestState.QuestComplete.ToString()))
                {
                    m_button.gameObject.SetActive(false);
                }
            }
            else
            {
                if (!string.Equals(state, CGameDefine.eQuestState.QuestReward.ToString()))
                {
                    m_button.gameObject.SetActive(false);
                }
                else
                {
                    m_button.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Restyles the row for a quest still in progress. If any of the nine references is missing,
    /// nothing is changed. The VIP branch sets a VIP tint, VIP sprites and the VIP label. The other
    /// branch does not set the background color, so it keeps whatever color it had before.
    /// </summary>
    public void SetStateIssue(CGameDefine.eQuestTriggerType triggerType)
    {
        if (m_spriteBg == null || m_spriteIconBg == null || m_labelDetail == null || m_labelCount == null || m_spriteButton == null || m_labelButton == null || m_messageButton == null || m_labelVip == null || m_complete == null)
        {
            return;
        }
        UINewLobby_Quest_Helper uiQuestHelper = UILobbyManager.Instance.m_uiQuestHelper;
        if (uiQuestHelper == null) { return; }
        LocalizeManager localeManager = LocalizeManager.Instance;

        if (triggerType == CGameDefine.eQuestTriggerType.vip)
        {
            m_spriteBg.spriteName = uiQuestHelper.m_nameBgIssue;
            m_spriteBg.color = uiQuestHelper.m_colorBgVip;
            m_spriteIconBg.spriteName = uiQuestHelper.m_nameIconBgVip;
            m_labelDetail.color = uiQuestHelper.m_colorDetailVip;
            m_labelCount.color = uiQuestHelper.m_colorCountVip;

            m_spriteButton.spriteName = "UI_Btn2_Buy5";
            m_labelButton.font = localeManager.GetFont();
            localeManager.SetLabel(m_labelButton, 3307);
            // Names the method the button message calls on click, here BtnIssue below.
            m_messageButton.functionName = "BtnIssue";

            m_labelVip.gameObject.SetActive(true);
            m_labelVip.font = localeManager.GetFont();
            localeManager.SetLabel(m_labelVip, 9005002);
        }
        else
        {
            m_spriteBg.spriteName = uiQuestHelper.m_nameBgIssue;
            m_spriteIconBg.spriteName = uiQuestHelper.m_nameIconBgIssue;
            m_labelDetail.color = uiQuestHelper.m_colorDetailIssue;
            m_labelCount.color = uiQuestHelper.m_colorCountIssue;

            m_spriteButton.spriteName = "UI_Btn2_Buy2";
            m_labelButton.font = localeManager.GetFont();
            localeManager.SetLabel(m_labelButton, 7001001);
            m_messageButton.functionName = "BtnIssue";
        }

        m_complete.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restyles the row for a quest whose reward can be claimed. It resets the background to white,
    /// which clears a VIP tint set in the issue state, and sends button clicks to BtnReward.
    /// </summary>
    public void SetStateReward(CGameDefine.eQuestTriggerType triggerType)
    {
        if (m_spriteBg == null || m_spriteIconBg == null || m_labelDetail == null || m_labelCount == null || m_spriteButton == null || m_labelButton == null || m_messageButton == null || m_complete == null)
        {
            return;
        }
        UINewLobby_Quest_Helper uiQuestHelper = UILobbyManager.Instance.m_uiQuestHelper;
        if (uiQuestHelper == null) { return; }

        m_spriteBg.spriteName = uiQuestHelper.m_nameBgReward;
        m_spriteBg.color = Color.white;
        m_spriteIconBg.spriteName = uiQuestHelper.m_nameIconBgReward;
        m_labelDetail.color = uiQuestHelper.m_colorDetailReward;
        m_labelCount.color = uiQuestHelper.m_colorCountReward;
        m_complete.gameObject.SetActive(false);

        m_spriteButton.spriteName = "UI_Btn2_Buy";
        LocalizeManager localeManager = LocalizeManager.Instance;
        m_labelButton.font = localeManager.GetFont();
        localeManager.SetLabel(m_labelButton, 3056);
        m_messageButton.functionName = "BtnReward";
    }

    /// <summary>
    /// Shows the completion stamp without animation and deactivates the children of m_quest. The
    /// button is left to SetActiveButton, which hides it for completed quests of most types.
    /// </summary>
    public void SetStateComplete(CGameDefine.eQuestTriggerType triggerType)
    {
        if (m_spriteBg == null || m_spriteIconBg == null || m_labelDetail == null || m_labelCount == null || m_complete == null)
        {
            return;
        }
        UINewLobby_Quest_Helper uiQuestHelper = UILobbyManager.Instance.m_uiQuestHelper;
        if (uiQuestHelper == null) { return; }

        m_spriteBg.spriteName = uiQuestHelper.m_nameBgComplete;
        m_spriteBg.color = Color.white;
        m_spriteIconBg.spriteName = uiQuestHelper.m_nameIconBgComplete;
        m_labelDetail.color = uiQuestHelper.m_colorDetailComplete;
        m_labelCount.color = uiQuestHelper.m_colorCountComplete;

        m_complete.spriteName = "UI_Daily_Event_Stamp_Blue";
        m_complete.gameObject.SetActive(true);

        Asset_Common.SetActivityChildUI(m_quest, false);
    }

    /// <summary>
    /// Shows the stamp with a punch-scale tween and the stamp sound when the quest is complete, and
    /// otherwise only hides the stamp. The table lookup only decides whether the animation runs.
    /// </summary>
    public void SetComplete(CQuestData questData)
    {
        if (m_complete == null) { return; }
        if (string.Compare(questData.State, CGameDefine.eQuestState.QuestComplete.ToString()) != 0)
        {
            m_complete.gameObject.SetActive(false);
            return;
        }

        Asset_QuestData itemAssetData = AssetTable.Instance.m_QuestTable.GetData(questData.QuestID);
        if (itemAssetData == null) { return; }

        m_complete.spriteName = "UI_Daily_Event_Stamp_Blue";
        // Reuses the tween component if one is already attached, so repeated calls do not add more
        // components.
        UICommon_TweenPunchScale2 tweenPunchScale = m_complete.gameObject.GetComponent<UICommon_TweenPunchScale2>();
        if (tweenPunchScale == null)
        {
            tweenPunchScale = m_complete.gameObject.AddComponent<UICommon_TweenPunchScale2>();
        }
        if (tweenPunchScale == null) { return; }
        tweenPunchScale.m_punchAmount = m_punchAmount;
        tweenPunchScale.m_punchTime = m_punchTime;
        tweenPunchScale.DoTweenPunchScale();

        m_complete.gameObject.SetActive(true);

        UINewLobby_Quest_Helper uiQuestHelper = UILobbyManager.Instance.m_uiQuestHelper;
        if (uiQuestHelper == null) { return; }

        // The sound plays after the stamp is shown, and only when the quest helper exists.
        AudioManager.Instance.PlayCommon(uiQuestHelper.m_nameSoundStemp);
    }

    /// <summary>
    /// Passes active to Asset_Common.SetActivityBoxColl for the button message's object; unlike the
    /// other setters, it does not check for a missing reference first.
    /// </summary>
    public void SetRewardLock(bool active)
    {
        Asset_Common.SetActivityBoxColl(m_messageButton.gameObject, active);
    }

    /// <summary>
    /// Click handler set through UIButtonMessage in SetStateIssue. Stage triggers switch the lobby
    /// to stage mode, ranking triggers switch to weekly ranking, and vip opens the VIP purchase
    /// panel. Any other trigger type does nothing.
    /// </summary>
    public void BtnIssue()
    {
        Asset_QuestData itemAssetData = AssetTable.Instance.m_QuestTable.GetData(m_questTid);
        if (itemAssetData == null) { return; }

		switch (itemAssetData.m_triggerType)
        {
            case CGameDefine.eQuestTriggerType.story_clear:
            case CGameDefine.eQuestTriggerType.all_clear:
			case CGameDefine.eQuestTriggerType.get_parts:
			case CGameDefine.eQuestTriggerType.get_highparts:
			case CGameDefine.eQuestTriggerType.get_combo:
			case CGameDefine.eQuestTriggerType.get_coin:
			case CGameDefine.eQuestTriggerType.get_bigcoin:
                UILobbyManager.Instance.ChangeMode(eModeType.GameStage);
                break;
            case CGameDefine.eQuestTriggerType.ranking_clear:
            case CGameDefine.eQuestTriggerType.rank_get_parts:
            case CGameDefine.eQuestTriggerType.rank_get_highparts:
            case CGameDefine.eQuestTriggerType.rank_get_combo:
            case CGameDefine.eQuestTriggerType.rank_get_coin:
            case CGameDefine.eQuestTriggerType.rank_get_bigcoin:
            case CGameDefine.eQuestTriggerType.rank_get_delivery:
                UILobbyManager.Instance.ChangeMode(eModeType.GameWeekRanking);
                break;
			case CGameDefine.eQuestTriggerType.vip:
                PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_BuyVIP, true);
                UILobbyManager uiLobbyManager = UILobbyManager.Instance;
				break;
        }

    }

    /// <summary>
    /// Asks QuestManager to claim the reward for the stored quest ID.
    /// </summary>
    public void BtnReward()
    {
        QuestManager.GetInstance().RequestQuestReward(m_questTid);
    }
}
