/*
 * Shows the reward icon, count and stage label for the next stage whose reward the player can
 * still earn, and animates the change when that stage moves forward. The shared value
 * PlayerDataBase.Instance.m_MapMissionStage holds the stage now on display. SetStage works out the
 * target stage from the user's stage list, the stage map and the reward table, and SetUI draws
 * whatever stage is stored. PlayNext schedules three timed calls: ChangeAni stores the new stage
 * and starts the child tweens, SetUI redraws at 0.35 seconds, and NextAutoLobbyUI runs at 1.2
 * seconds. OnDestroy cancels any of these calls still pending.
 */
using UnityEngine;


public class UINewLobby_Stage_RewardNotice_Helper : MonoBehaviour
{
    /// <summary>
    /// Each value is an index into m_spriteIcon, so the inspector array must list its sprites in
    /// this order. The first four kinds are matched by table lookups in SetUI. cash, money, heart
    /// and partsBox are matched by their enum names against the reward id.
    /// </summary>
    public enum RewardType
    {
        lobbyItem = 0,
        bot,
        character,
        gear,

        cash,
        money,
        heart,
        parts,
        partsBox,

    }

    public UILabel m_labelStage;
    public UISprite[] m_spriteIcon;
    public UILabel m_labelRewardCount;
    /// <summary>
    /// SetUI activates either this parent or m_goRewardBotAtlas, never both, depending on which
    /// kind of reward was found.
    /// </summary>
    public GameObject m_goRewardLobbyAtlas;
    public GameObject m_goRewardBotAtlas;
    /// <summary>
    /// Multiplier applied to the parts icon's scale after MakePixelPerfect sizes it.
    /// </summary>
    public float m_partsValue;

    private TweenScale[] m_tweenScale;
    private TweenColor[] m_tweenColor;

    public string m_soundName;


    public void Awake()
    {
        // Child tweens are turned off here so they do not play when the panel loads. ChangeAni
        // turns them back on only when the stage actually advances.
        m_tweenScale = gameObject.GetComponentsInChildren<TweenScale>();
        int nodecount = m_tweenScale.Length;
        for (int i = 0; i < nodecount; i++)
        {
            if (m_tweenScale[i] == null)
            {
                continue;
            }
            m_tweenScale[i].enabled = false;
        }
        m_tweenColor = gameObject.GetComponentsInChildren<TweenColor>();
        nodecount = m_tweenColor.Length;
        for (int i = 0; i < nodecount; i++)
        {
            if (m_tweenColor[i] == null)
            {
                continue;
            }
            m_tweenColor[i].enabled = false;
        }


        PlayerDataBase db = PlayerDataBase.Instance;
        // Zero means no stage has been stored yet, and SetStage also returns 0 when it finds
        // nothing.
        if (db.m_MapMissionStage == 0)
        {
            db.m_MapMissionStage = SetStage();
        }
        SetUI();

    }

    public void OnEnable()
    {

        SetUI();
    }

    public void OnDestroy()
    {
        CancelInvoke();
    }

    /// <summary>
    /// Returns true only when it scheduled the change sequence. It returns false if IsOpne fails,
    /// if the database is missing, or if the computed stage equals the one already shown. The
    /// delays set the order, so SetUI at 0.35 seconds reads the stage that ChangeAni stored at 0.1
    /// seconds.
    /// </summary>
    public bool PlayNext()
    {
        if (!IsOpne())
        {
            return false;
        }

        PlayerDataBase db = PlayerDataBase.Instance;
        if (db == null)
        {
            return false;
        }

        int nextStage = SetStage();
        if (nextStage == db.m_MapMissionStage)
        {
            return false;
        }

        Invoke("ChangeAni", 0.1f);
        Invoke("SetUI", 0.35f);
        Invoke("NextAutoLobbyUI", 1.2f);

        return true;
    }

    public void ChangeAni()
    {
        PlayerDataBase db = PlayerDataBase.Instance;
        if (db == null)
        {
            return;
        }
        // The check is repeated because stage data may change during the 0.1 second delay, and the
        // tweens and sound should play only for a real change.
        int nextStage = SetStage();
        if (nextStage == db.m_MapMissionStage)
        {
            return;
        }
        // SetUI reads this stored value when it runs at 0.35 seconds.
        db.m_MapMissionStage = nextStage;

        m_tweenScale = gameObject.GetComponentsInChildren<TweenScale>();
        int nodecount = m_tweenScale.Length;
        for (int i = 0; i < nodecount; i++)
        {
            if (m_tweenScale[i] == null)
            {
                continue;
            }
            m_tweenScale[i].enabled = true;
        }
        m_tweenColor = gameObject.GetComponentsInChildren<TweenColor>();
        nodecount = m_tweenColor.Length;
        for (int i = 0; i < nodecount; i++)
        {
            if (m_tweenColor[i] == null)
            {
                continue;
            }
            m_tweenColor[i].enabled = true;
        }
        AudioManager.Instance.PlayCommon(m_soundName);
    }
    public void NextAutoLobbyUI()
    {
        UILobbyManager.Instance.StartAutoOpenUI(Shared.CGameDefine.GameMode.eStage);
    }
    /// <summary>
    /// Activating the object triggers OnEnable, which refreshes the UI.
    /// </summary>
    public void UpdateReward()
    {

        if (IsOpne())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Returns the stage number to display, or 0 when tables or user data are missing or no stage
    /// with a reward is found. The search starts at the length of the stage list, using 1 for an
    /// empty list. For example, with 3 entries, if stage 3 is a normal stage with MissionState 2
    /// the search moves to 4. If 4 is a gateway it moves to 5, and if 5 has no reward it tries 6,
    /// and so on. It stops once the counter reaches GetStageMapCount.
    /// </summary>
    private int SetStage()
    {
        StageTable stageTable = AssetTable.Instance.m_StageTable;
        if (stageTable == null)
        {
            return 0;
        }

        StageMapXml stageMap = stageTable.m_stageMapXml;
        StageRewardTable stageRewardTable = AssetTable.Instance.m_StageRewardTable;
        Shared.CUserData userData = NetManager.Instance.UserData;
        if (userData == null || userData.StageList == null || stageMap == null || stageRewardTable == null)
        {
            return 0;
        }

        int checkStage = userData.StageList.Count;
        checkStage = (checkStage == 0) ? 1 : checkStage;

        Shared.CStageData stageData = null;
        StageMapData mapData = null;
        Asset_StageRewardData rewardData = null;
        while (true)
        {
            stageData = userData.GetStageData(checkStage);
            mapData = stageMap.GetStageMapData((short)checkStage);
            if (mapData == null)
            {
                break;
            }
            // A gateway with MissionState 2 is passed over only when the following stage exists
            // and is not also a gateway. Otherwise checkStage stays on the gateway. If the
            // following stage is absent, mapData becomes null and the method ends up returning 0.
            if (mapData.m_stageType == Asset_Common.StageType.Stage_Gateway)
            {
                if (stageData != null && stageData.MissionState == 2)
                {
                    int newCheckStage = checkStage + 1;

                    mapData = stageMap.GetStageMapData((short)newCheckStage);
                    if (mapData != null && mapData.m_stageType != Asset_Common.StageType.Stage_Gateway)
                    {
                        checkStage = newCheckStage;
                    }
                }
            }
            else
            {
                if (stageData != null && stageData.MissionState == 2)
                {
                    ++checkStage;
                }
                mapData = stageMap.GetStageMapData((short)checkStage);
                if (mapData == null)
                {
                    // A stage number past the end of the map means there is nothing left to
                    // target.
                    return 0;
                }
                if (mapData.m_stageType == Asset_Common.StageType.Stage_Gateway)
                {
                    ++checkStage; // 게이트 웨이 체크..
                }

            }

            rewardData = stageRewardTable.GetData((short)checkStage);
            if (rewardData != null)
            {
                break;
            }
            else
            {
                ++checkStage; // 보상이 비어 있으므로 다음 테이블 체크..

                // This bound keeps the loop from running forever when the trailing stages have no
                // reward rows.
                if (checkStage >= stageMap.GetStageMapCount)
                {
                    break;
                }
            }
        }

        if (rewardData == null || mapData == null)
        {
            return 0;
        }

        return checkStage;
    }


    /// <summary>
    /// Draws the label, count and icon for the stored stage. It does nothing if the reward row is
    /// missing, so the previous display stays. The reward kinds are tried in a fixed order: item
    /// table, bot, character, gear, then the names cash, money, heart and partsBox. The first match
    /// wins.
    /// </summary>
    private void SetUI()
    {
        PlayerDataBase db = PlayerDataBase.Instance;
        StageRewardTable stageRewardTable = AssetTable.Instance.m_StageRewardTable;
        if (stageRewardTable == null || db == null)
        {
            return;
        }

        Asset_StageRewardData rewardData = stageRewardTable.GetData((short)db.m_MapMissionStage);
        if (rewardData == null)
        {
            return;
        }

        LocalizeManager localizeMgr = LocalizeManager.Instance;
        if (m_labelStage != null)
        {
            // Localized text 3417 gets the stage number of the reward row substituted into it.
            m_labelStage.text = Asset_Common.GetReplaceTextNum(localizeMgr.GetText(3417), rewardData.m_stage.ToString());
            m_labelStage.font = localizeMgr.GetFont();
        }

        if(m_labelRewardCount != null)
        {
            // A count of 1 or less hides the label. For example, 1500 is shown as "X 1,500" with
            // the n0 format under a culture that uses comma grouping.
            if (rewardData.m_rewardCount > 1)
            {
                m_labelRewardCount.gameObject.SetActive(true);
                m_labelRewardCount.text = string.Format("X {0:n0}", rewardData.m_rewardCount);
            }
            else
            {
                m_labelRewardCount.gameObject.SetActive(false);
            }
        }

        

        // Every icon is hidden first so that only the matching one is visible afterwards. An id
        // that matches no kind leaves all icons hidden and the atlas parents unchanged.
        int count = m_spriteIcon.Length;
        for (int i = 0; i < count; i++)
        {
            if (m_spriteIcon[i] == null)
            {
                continue;
            }
            m_spriteIcon[i].gameObject.SetActive(false);

        }


        ItemModel itemModel = IsItem(rewardData.m_rewardItem);
        if (itemModel != null)
        {
            m_goRewardLobbyAtlas.SetActive(true);
            m_goRewardBotAtlas.SetActive(false);


            // These four item ids use the parts sprite slot and its size adjustment instead of the
            // general lobby item slot.
            if (string.Equals(rewardData.m_rewardItem, "itm_parts01") || string.Equals(rewardData.m_rewardItem, "itm_parts02")
                 || string.Equals(rewardData.m_rewardItem, "itm_HQparts") || string.Equals(rewardData.m_rewardItem, "itm_SHQparts"))
            {
                m_spriteIcon[(int)RewardType.parts].gameObject.SetActive(true);
                m_spriteIcon[(int)RewardType.parts].spriteName = itemModel.icon;

                m_spriteIcon[(int)RewardType.parts].MakePixelPerfect();
                m_spriteIcon[(int)RewardType.parts].transform.localScale *= m_partsValue;

            }
            else
            {
                m_spriteIcon[(int)RewardType.lobbyItem].gameObject.SetActive(true);
                m_spriteIcon[(int)RewardType.lobbyItem].spriteName = itemModel.icon;
            }

            return;
        }

        Asset_BotData botModel = IsBot(rewardData.m_rewardItem);
        if (botModel != null)
        {
            m_goRewardLobbyAtlas.SetActive(false);
            m_goRewardBotAtlas.SetActive(true);

            m_spriteIcon[(int)RewardType.bot].gameObject.SetActive(true);
            m_spriteIcon[(int)RewardType.bot].spriteName = botModel.m_iconName;

            return;
        }

        Asset_CharacterData characterModel = IsCharacter(rewardData.m_rewardItem);
        if (characterModel != null)
        {
            m_goRewardLobbyAtlas.SetActive(false);
            m_goRewardBotAtlas.SetActive(true);

            m_spriteIcon[(int)RewardType.character].gameObject.SetActive(true);
            m_spriteIcon[(int)RewardType.character].spriteName = characterModel.m_topIconName;

            return;
        }

        Asset_GearData gearModel = IsGear(rewardData.m_rewardItem);
        if (gearModel != null)
        {
            m_goRewardLobbyAtlas.SetActive(false);
            m_goRewardBotAtlas.SetActive(true);

            m_spriteIcon[(int)RewardType.gear].gameObject.SetActive(true);
            m_spriteIcon[(int)RewardType.gear].spriteName = gearModel.m_iconName;

            return;
        }

        // These are plain name comparisons with the enum values, so the reward id must equal
        // "cash", "money", "heart" or "partsBox" exactly, case included.
        if (string.Equals(RewardType.cash.ToString(), rewardData.m_rewardItem) == true)
        {
            m_goRewardLobbyAtlas.SetActive(true);
            m_goRewardBotAtlas.SetActive(false);

            m_spriteIcon[(int)RewardType.cash].gameObject.SetActive(true);

            return;
        }
        else if (string.Equals(RewardType.money.ToString(), rewardData.m_rewardItem) == true)
        {
            m_goRewardLobbyAtlas.SetActive(true);
            m_goRewardBotAtlas.SetActive(false);

            m_spriteIcon[(int)RewardType.money].gameObject.SetActive(true);

            return;
        }
        else if (string.Equals(RewardType.heart.ToString(), rewardData.m_rewardItem) == true)
        {
            m_goRewardLobbyAtlas.SetActive(true);
            m_goRewardBotAtlas.SetActive(false);

            m_spriteIcon[(int)RewardType.heart].gameObject.SetActive(true);

            return;
        }

        if (string.Equals(RewardType.partsBox.ToString(), rewardData.m_rewardItem) == true)
        {
            m_goRewardLobbyAtlas.SetActive(true);
            m_goRewardBotAtlas.SetActive(false);

            m_spriteIcon[(int)RewardType.partsBox].gameObject.SetActive(true);

            return;
        }
    }

    /// <summary>
    /// Returns false when user data or the stage map is missing. It also returns false when the
    /// number of cleared entries has reached the stage map count minus one. For example, with a map
    /// count of 10, a stage list of 9 or more entries gives false, and PlayNext then does nothing.
    /// </summary>
    private bool IsOpne()
    {
        Shared.CUserData userData = NetManager.Instance.UserData;
        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if (userData == null || stageMap == null || stageMap.m_stageMapDic == null)
        {
            return false;
        }

        int curMapTid = userData.StageList.Count;


        if (curMapTid >= stageMap.GetStageMapCount - 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// This lookup and the ones after it return the table entry or null. SetUI treats null as "not
    /// this kind" and tries the next table.
    /// </summary>
    private ItemModel IsItem(string tid)
    {
        ItemModel itemModel = AssetTable.Instance.m_ItemTable.GetItemModel(tid);
        if (itemModel != null)
        {
            return itemModel;
        }
        return null;
    }

    private Asset_BotData IsBot(string tid)
    {
        Asset_BotData data = AssetTable.Instance.m_botTable.GetAssetData(tid);
        if (data != null)
        {
            return data;
        }
        return null;
    }
    private Asset_CharacterData IsCharacter(string tid)
    {
        Asset_CharacterData data = AssetTable.Instance.m_charTable.GetAssetData(tid);
        if (data != null)
        {
            return data;
        }
        return null;
    }

    private Asset_GearData IsGear(string tid)
    {
        Asset_GearData data = AssetTable.Instance.m_gearTable.GetAssetData(tid);
        if (data != null)
        {
            return data;
        }
        return null;
    }

    private Asset_CashData IsCash(string tid)
    {
        Asset_CashData data = AssetTable.Instance.m_cashTable.GetAssetData(tid);
        if (data != null)
        {
            return data;
        }
        return null;
    }
    private Asset_GoldData IsGold(string tid)
    {
        Asset_GoldData data = AssetTable.Instance.m_goldTable.GetAssetData(tid);
        if (data != null)
        {
            return data;
        }
        return null;
    }


}
