/*
 * Shows one skill from SkillManager in a lobby slot and runs its two-step enchant purchase. SetKey
 * stores the key, fills the static parts in Init and draws the level-dependent parts through
 * UpdateSlot, which SkillSlotControl also hooks up as the skill's UpdateDelegate. Pressing the
 * price button calls CheckPrice, which checks funds and, after a 0.1 second delay, swaps to the
 * buy button. BuyPrice then sends the enchant request only while that buy state holds.
 * ResetButtonstate returns the slot to the price state; it runs on enable and whenever a funds
 * check fails.
 */
using UnityEngine;
using System.Collections;
using System;

public class SkillSlot : MonoBehaviour
{
    public UISprite m_SpriteBG = null;
    public UISprite m_SprtieMainIconBG = null;
    public UISprite m_SprtieMainIcon = null;
    public UILabel m_LabelName = null;
    public UILabel m_LabelDesc = null;

    public GameObject m_GameobjectMaster = null;
    public GameObject m_GameobjectPrice = null;
    public GameObject m_GameobjectLevelBar = null;

    public UISprite m_SpriteMoney = null;
    public UILabel m_LabelMoney = null;

    public UISprite m_SpriteLine = null;
    /// <summary>
    /// -1 means no skill is assigned; UpdateSlot, UpdateText and ResetButtonstate return early
    /// while it holds.
    /// </summary>
    protected int m_Key = -1;

    public int Key
    {
        get { return m_Key; }
    }

    public SkillLevel m_SkillLevel = null;
    public GameObject m_GameObjectDetail = null;
    public UILevelUp_AniHelper m_LevelUp = null;
    public GameObject m_tweenButton = null;

    /// <summary>
    /// Level drawn by the last full UpdateSlot. A skill whose CurrentLevel equals this value is not
    /// redrawn, and the -2 start lets the first call draw.
    /// </summary>
    protected int m_Level = -2;
    /// <summary>
    /// Both sprite-name tables are indexed by nIndex in UpdateSlot: 0 while the skill can still
    /// level up, 1 at maximum level.
    /// </summary>
    static private string[] m_SpriteBackGroundname = new string[] {"UI_Slice_TeamSkill_Lv_Bg", "NewUI01_UI_Lv_After_Bg"};
    static private string[] m_SpriteIconBackGroundName = new string[] { "UI_TeamSkill_Lv_Icon_Bg", "UI_TeamSkill_Lv_Max_Icon_Bg" };

    public GameObject m_priceButton = null;
    public GameObject m_buyButton = null;

    /// <summary>
    /// ePrice shows the price button and eBuy shows the buy button; BuyPrice only sends a request
    /// in eBuy.
    /// </summary>
    protected Asset_Common.ButtonState m_buttonState;

    void OnEnable()
    {
        UpdateText();
        ResetButtonstate();
        m_GameObjectDetail.collider.enabled = true;
    }
    void OnDestroy()
    {
        // Drops the delegate that SkillSlotControl pointed at UpdateSlot, so the skill stops
        // calling into a destroyed slot.
        Skill skill = SkillManager.GetInstance().GetSkill(m_Key);
        skill.UpdateDelegate = null;
    }
    public void SetKey(int _Key)
    {
        m_Key = _Key;
        // Init sets the icons and the level bar's maximum first; UpdateSlot(false) then draws the
        // current level without the level-up animation.
        Init();
        UpdateSlot(false);
    }

    public virtual void Init()
    {
        Skill skill = SkillManager.GetInstance().GetSkill(m_Key);

        m_SprtieMainIcon.spriteName = skill.Icon;
        m_SprtieMainIcon.MakePixelPerfect();
        m_LevelUp.SetIcon(skill.Icon, true);
        // Cash-priced skills switch the money icon to the crystal sprite; gold-priced skills keep
        // the sprite set on the prefab.
        if(0 < skill.Cash)
        {
            m_SpriteMoney.spriteName = "UI_Icon_cristal";
        }
        if(m_SkillLevel)
            m_SkillLevel.Init(skill.MaxLevel);
    }

    public virtual void UpdateSlot(bool _Effect)
    {
        if (m_Key == -1)
            return;

        Skill skill = SkillManager.GetInstance().GetSkill(m_Key);

        // Skips all work, including the level-up animation, when the level has not changed since
        // the last draw.
        if(skill.CurrentLevel == m_Level)
            return;

        // The master mark shows at or above max level; the price and the level bar show only below
        // it.
        m_GameobjectMaster.SetActive(skill.CurrentLevel >= skill.MaxLevel);
        m_GameobjectPrice.SetActive(skill.CurrentLevel < skill.MaxLevel);
        m_GameobjectLevelBar.SetActive(skill.CurrentLevel < skill.MaxLevel);

        if(0 < skill.CurrentLevel)
        {
            // Example: with MaxLevel 5, CurrentLevel 5 gives index 1 and CurrentLevel 3 gives 0.
            // Level 0 skips this block and keeps the prefab backgrounds.
            int nIndex = (skill.CurrentLevel == skill.MaxLevel) ? 1 : 0; // //  강화가 가능한 것들 중 최대레벨 0 ,최대 달성 1

            m_SpriteBG.spriteName = m_SpriteBackGroundname[nIndex];
            m_SprtieMainIconBG.spriteName = m_SpriteIconBackGroundName[nIndex];
            m_LevelUp.SetBg(m_SpriteIconBackGroundName[nIndex]);
            if (nIndex == 1)
                m_SpriteLine.spriteName = m_SpriteLine.spriteName.Replace("Off", "On");
        }

        if (_Effect)
        {
            m_LevelUp.PlayUpAni();
        }

		UpdateText();

        m_SkillLevel.UpdateState(skill.CurrentLevel);
        // The cached level is updated last, after every widget reflects the new level.
        m_Level = skill.CurrentLevel;
    }

    public virtual void UpdateText()
    {
        if (m_Key == -1)
            return;

        LocalizeManager loc = LocalizeManager.Instance;
        Skill skill = SkillManager.GetInstance().GetSkill(m_Key);

        // The description value counts level 0 or below as level 1. With LevelValue 5, it shows 5
        // at level 0 and 15 at level 3.
        int nCurrLv = skill.CurrentLevel > 0 ? skill.CurrentLevel : 1;

        m_LabelName.font = loc.GetFont();
        m_LabelName.text = loc.GetText(skill.NameTid, false);
        m_LabelDesc.font = loc.GetFont();
        m_LabelDesc.text = Asset_Common.GetReplaceTextNum(loc.GetText(skill.DescTid, true), string.Format("{0:n0}", nCurrLv * skill.LevelValue));

        int currLv = skill.CurrentLevel;
        if (currLv < 0)
            currLv = 0;

        // Price is the base cost (gold when nonzero, otherwise cash) plus LevelMoney per current
        // level. Gold 100 with LevelMoney 50 at level 3 gives 250.
        int price = (skill.Gold != 0 ? skill.Gold : skill.Cash) + (currLv * skill.LevelMoney);
        m_LabelMoney.text = string.Format("{0:n0}", price); ;
    }

    void ShowInfo()
    {
        UILobbyManager.Instance.m_SkillInfoHelper.SetKey(m_Key);
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_TeamSkillDetailInfo, true);

    }

    public void OnTween()
    {
        if (m_tweenButton == null)
            return;

        // Grows the button from 0.7 to full scale over 0.1 seconds, then calls DoTweenPunchScale
        // on the button itself.
        TweenScale tween = m_tweenButton.GetComponent<TweenScale>();
        tween.enabled= true;
        tween.duration = 0.1f;
        tween.from = new Vector3(0.7f, 0.7f, 0.7f);
        tween.to = Vector3.one;
        tween.eventReceiver = m_tweenButton;
        tween.callWhenFinished = "DoTweenPunchScale";

        tween.Reset();
    }

    public IEnumerator OffTween()
    {
        if (m_tweenButton == null)
            yield break;

        TweenScale tween = m_tweenButton.GetComponent<TweenScale>();
        // Clears the finish callback so the shrink does not trigger DoTweenPunchScale; OnTween
        // sets it again after the 0.1 second wait.
        tween.eventReceiver = null;
        tween.callWhenFinished = string.Empty;
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = Vector3.one;
        tween.to = new Vector3(0.7f, 0.7f, 0.7f);
        tween.Reset();

        yield return new WaitForSeconds(0.1f);

        OnTween();
    }

    public void SwapButton()
    {
        if (m_priceButton == null || m_buyButton == null)
            return;

        // 가격 책정 버튼일 경우
        if (m_buttonState == Asset_Common.ButtonState.ePrice)
        {
            m_priceButton.SetActive(true);
            m_buyButton.SetActive(false);
        }
        // 강화 버튼일 경우
        else if (m_buttonState == Asset_Common.ButtonState.eBuy)
        {
            m_priceButton.SetActive(false);
            m_buyButton.SetActive(true);
            Asset_Common.SetActivityBoxColl(m_buyButton, true);
        }
    }

    /// <summary>
    /// SwapButton reads m_buttonState as it stands after the 0.1 second wait, not the value passed
    /// in.
    /// </summary>
    public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
    {
        yield return new WaitForSeconds(0.1f);
        SwapButton();
    }

    // 잠깐 가격 확인
    public void CheckPrice()
    {
        // When offline, the press does nothing, not even the shrink tween.
        if (!GameConfig.Instance.m_onNetwork)
            return;

        StartCoroutine(OffTween());
        Shared.CUserData myInfo = NetManager.Instance.UserData;
        if (myInfo == null)
            return;

        LocalizeManager loc = LocalizeManager.Instance;
        SkillSlotControl slotControl = UILobbyManager.Instance.m_SkillSlotContorl;
        // Lets the control refresh the price buttons across all groups for this key before this
        // slot runs its own check.
        if (slotControl != null)
            slotControl.RefreshPriceButton(m_Key);

        Skill skill = SkillManager.GetInstance().GetSkill(m_Key);

        // The cost follows the same formula as UpdateText's price, with negative levels counted as
        // 0.
        int nLv = skill.CurrentLevel;
        if (nLv < 0)
            nLv = 0;

        // Gold is checked before cash. A failed check shows the matching message, puts the price
        // button back and leaves the state at ePrice.
        if (skill.Gold > 0 && myInfo.Money < skill.Gold + (nLv * skill.LevelMoney))
        {
            UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Gold();
            ResetButtonstate();
            return;
        }
        else if (skill.Cash > 0 && myInfo.Cash < skill.Cash + (nLv * skill.LevelMoney))
        {
            UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
            ResetButtonstate();
            return;
        }

        // This is the only place the slot enters eBuy; the buttons swap 0.1 seconds later, after
        // the shrink tween.
        m_buttonState = Asset_Common.ButtonState.eBuy;
        StartCoroutine(SetButtonData(m_buttonState));
    }

    public void BuyPrice()
    {
        if (m_buttonState == Asset_Common.ButtonState.eBuy)
            NetManager.Instance.C2P_RequestTeamEnchant(m_Key);
    }

    public void ResetButtonstate()
    {
        if (m_Key == -1)
            return;

        m_buttonState = Asset_Common.ButtonState.ePrice;
        if (m_tweenButton != null)
            m_tweenButton.transform.localScale = Vector3.one;

        // Buttons swap at once here, unlike the delayed swap in CheckPrice.
        SwapButton();

        Skill skill = SkillManager.GetInstance().GetSkill(m_Key);

        // Price visibility is only recomputed when the level differs from the last one UpdateSlot
        // drew.
        if (skill.CurrentLevel == m_Level)
            return;

        m_GameobjectPrice.SetActive(!(skill.CurrentLevel == skill.MaxLevel));
    }
}
