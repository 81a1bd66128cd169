/*
 * Drives the lobby's stage-map step spots from the server's stage list. Each step control is
 * registered by stage key in m_stepControlDic, and every activation looks its key up there, so
 * keys with no registered control are skipped without error. InitByNet replays cleared stages,
 * their stars, bonus unlocks and the next open stage. It also fills m_stageDBKeyList and
 * m_starAchieveTotalCount, which the bonus-stage checks read later, so controls must be added
 * before Init runs. After a result, ActiveCurrentStepSpotAchievementEvent plays the animated
 * unlock path, sometimes through a coroutine fed by the temp fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class UINewLobby_StageMapManager
{
    /// <summary>
    /// Sum of AchieveStar over the server stage entries read in InitByNet; bonus stages unlock once
    /// their m_needStar_TotalCount is at or below this.
    /// </summary>
    private int m_starAchieveTotalCount;
    /// <summary>
    /// The three temp fields carry values from OpenNextStage_NormalType into
    /// yActiveBonusStepSpotEvent, which reads them only after its waits, so they must not change
    /// until that sequence ends.
    /// </summary>
    private short m_tempBonusStageDBKey;
    private short m_tempNextStageDBKey;
    private byte m_tempAchieveStarCount;

    public UILabel m_labelAreaName;
    public UILabel m_labelStageAllStarCount;

    [HideInInspector]
    public Dictionary<short, UINewLobby_StageInfo_StepControl> m_stepControlDic = new Dictionary<short, UINewLobby_StageInfo_StepControl>();
    /// <summary>
    /// Stage keys taken from the server list; it is sorted after loading, so its last element is
    /// the highest key.
    /// </summary>
    private List<short> m_stageDBKeyList = new List<short>();


    /// <summary>
    /// InitByNet must run first because SetAllStartCount reads the same user data after the stage
    /// list has been trimmed.
    /// </summary>
    public void Init()
    {
        InitByNet();
        SetAllStartCount();
    }

    /// <summary>
    /// The first control registered for a key wins; later duplicates are ignored.
    /// </summary>
    public void Add(short tid, UINewLobby_StageInfo_StepControl stepControl)
    {
        if (m_stepControlDic.ContainsKey(tid))
        {
            return;
        }
        m_stepControlDic.Add(tid, stepControl);
    }

    /// <summary>
    /// Returns null for an unknown key, and every caller treats null as "nothing to show".
    /// </summary>
    public UINewLobby_StageInfo_StepControl Get(short tid)
    {
        if (!m_stepControlDic.ContainsKey(tid))
        {
            return null;
        }
        return m_stepControlDic[tid];
    }

    public int GetAchieveTotalStar()
    {
        return m_starAchieveTotalCount;
    }

    /// <summary>
    /// Removes the last StageList entry in place when its MissionState is 1, the same trim
    /// InitByNet applies. The list belongs to UserData, so the removal is seen by every later
    /// reader, including InitByNet's new-user check.
    /// </summary>
    public void PerformRework()
    {
        List<Shared.CStageData> stageList = NetManager.Instance.UserData.StageList;
        int count = stageList.Count;
        if (count > 0)
        {
            Shared.CStageData lastStage = stageList[count - 1];
            if (lastStage.MissionState == 1)
            {
                stageList.RemoveAt(count - 1);
            }
        }
    }

    private void InitByNet()
    {
        // The offline branch opens only stage 1.
        if (GameConfig.Instance.m_onNetwork)
        {
            if (NetManager.Instance.UserData == null)
            {
                return;
            }

            // isNewUser becomes false whenever the list had entries, even if the trim empties it.
            // For example, a list holding one entry with MissionState 1 becomes empty but keeps
            // the tutorial keys.
            bool isNewUser = true;
            List<Shared.CStageData> stageList = NetManager.Instance.UserData.StageList;
            int count = stageList.Count;
            if (count > 0)
            {
                Shared.CStageData lastStage = stageList[count - 1];
                if (lastStage.MissionState == 1)
                {
                    stageList.RemoveAt(count - 1);
                }
                isNewUser = false;
            }

            count = stageList.Count;
            // With no stages left, only stage 1 is opened, and tutorial keys are deleted only for
            // a user whose list arrived empty.
            if (count == 0)
            {
                short firstStage = 1;
                ActiveStepSpotEvent(firstStage, true, false);
                if (isNewUser)
                {
                    KeyManager.Instance.DeleteKeyAboutFieldTutorial();
                }
                UpdateGatewayStar();
                return;
            }

            CommonUtility.SaveCache<int>("Key_IsPlayPrologue", 1);

            StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
            int currentPlayStage = -1;
            // Each entry records its key, adds its stars and opens its spot at once. Stars are
            // shown at once for MissionState 2 entries. For the stage just played, they are shown
            // only when this was not a first result; a first clear is left for
            // ActiveCurrentStepSpotAchievementEvent to animate.
            for (int i = 0, max = stageList.Count; i < max; i++)
            {
                Shared.CStageData stageData = stageList[i];
                m_stageDBKeyList.Add((short)stageData.Stage);
                m_starAchieveTotalCount += stageData.AchieveStar;
                ActiveStepSpotEvent((short)stageData.Stage, true, false);

                if (Check_CurrentPlayStage(stageData.Stage))
                {
                    currentPlayStage = stageData.Stage;
                    PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
                    if (resultDB != null && !resultDB.IsStageFirst)
                    {
                        ActiveStepSpotAchievementEvent((short)stageData.Stage, stageData.AchieveStar, true);
                    }
                }
                else if (stageData.MissionState == 2)
                {
                    ActiveStepSpotAchievementEvent((short)stageData.Stage, stageData.AchieveStar, true);
                }
            }

            // This must follow the loop because it reads m_stageDBKeyList and the star total that
            // the loop fills.
            CheckBounsStageAll();
            m_stageDBKeyList.Sort();

            // Opens the stage after the highest key, stepping over one bonus stage. For example,
            // sorted keys {1,2,3,5} give 6; if 6 is Bonus, 7 opens centred. Missing map data, as
            // past the last stage, opens nothing. An uncleared current stage instead only moves
            // the drag panel, leaving the unlock to the result flow.
            if (currentPlayStage == -1 || Check_CurrentPlayStageClear(currentPlayStage))
            {
                short nextStage = m_stageDBKeyList[m_stageDBKeyList.Count - 1];
                nextStage++;
                StageMapData nextMapData = stageMap.GetStageMapData(nextStage);
                if (nextMapData != null)
                {
                    if (nextMapData.m_stageType == Asset_Common.StageType.Stage_Bonus)
                    {
                        nextStage++;
                    }
                    ActiveStepSpotEvent(nextStage, true, true);
                }
            }
            else
            {
                UILobbyManager.Instance.m_uiMyInfo.SetDragPanelPosition(currentPlayStage);
            }

            UpdateGatewayStar();
        }
        else
        {
            ActiveStepSpotEvent(1, true, false);
        }
    }

    /// <summary>
    /// immediately picks the instant or the animated activation; centring is requested only when
    /// centerOnChild is true.
    /// </summary>
    public void ActiveStepSpotEvent(short stageDBKey, bool immediately = false, bool centerOnChild = false)
    {
        UINewLobby_StageInfo_StepControl stepControl = Get(stageDBKey);
        if (stepControl == null)
        {
            return;
        }

        if (immediately)
        {
            stepControl.ActiveStepOnEventImmediately();
        }
        else
        {
            stepControl.ActiveStepOnEvent();
        }

        if (centerOnChild)
        {
            stepControl.EnableUICenterOnChild(centerOnChild);
        }
    }

    public void ActiveStepSpotAchievementEvent(short stageDBKey, byte achieveStar, bool immediately = false)
    {
        UINewLobby_StageInfo_StepControl stepControl = Get(stageDBKey);
        if (stepControl == null)
        {
            return;
        }

        if (immediately)
        {
            stepControl.ActiveSpotAchievementEventImmediately(achieveStar);
        }
        else
        {
            stepControl.ActiveSpotAchievementEvent(achieveStar);
        }
    }

    /// <summary>
    /// Handles a stage result. If this is not a first result, only MissionState 2 does anything. It
    /// replays the stars animated and then opens lastStageDBKey, or the key after it when that
    /// stage is not Normal. For example, last 10 of Bonus type opens 11 and puts the icon on 11. A
    /// first result with MissionState 2 branches on the type of the following stage. Any other
    /// first result just opens the current spot.
    /// </summary>
    public void ActiveCurrentStepSpotAchievementEvent(int currStageDBKey, byte missionState, byte achieveStar, short lastStageDBKey)
    {
        PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
        if (resultDB == null)
        {
            return;
        }

        UINewLobby_StageInfo_StepControl stepControl = Get((short)currStageDBKey);
        if (stepControl == null)
        {
            return;
        }

        if (!resultDB.IsStageFirst)
        {
            if (missionState == 2)
            {
                stepControl.ActiveSpotAchievementEvent(achieveStar);
                UILobbyManager.Instance.m_uiMyInfo.SetDragPanelPosition(currStageDBKey);

                StageMapData lastMapData = AssetTable.Instance.m_StageTable.m_stageMapXml.GetStageMapData(lastStageDBKey);
                if (lastMapData == null)
                {
                    return;
                }
                if (lastMapData.m_stageType != Asset_Common.StageType.Stage_Normal)
                {
                    lastStageDBKey++;
                }
                ActiveStepSpotEvent(lastStageDBKey, true, false);
                UILobbyManager.Instance.m_uiMyInfo.SetMyIconPosition(lastStageDBKey);
            }
        }
        else if (missionState == 2)
        {
            // For example, with current key 4, stage 5 is looked up. If 5 is Bonus, the key
            // becomes 6 before opening, so the bonus stage itself is not opened here.
            short nextStageDBKey = (short)currStageDBKey;
            nextStageDBKey++;

            StageMapData nextMapData = AssetTable.Instance.m_StageTable.m_stageMapXml.GetStageMapData(nextStageDBKey);
            if (nextMapData == null)
            {
                return;
            }

            Asset_Common.StageType stageType = nextMapData.m_stageType;
            if (stageType == Asset_Common.StageType.Stage_Normal)
            {
                OpenNextStage_NormalType(stepControl, nextStageDBKey, achieveStar);
            }
            else if (stageType == Asset_Common.StageType.Stage_Bonus)
            {
                nextStageDBKey++;
                OpenNextStage_NormalType(stepControl, nextStageDBKey, achieveStar);
            }
            else if (stageType == Asset_Common.StageType.Stage_Gateway)
            {
                // A following Gateway stage is animated open right away, with no bonus-stage
                // check.
                stepControl.ActiveSpotAchievementEvent(achieveStar);
                UILobbyManager.Instance.m_uiMyInfo.SetMyIconPosition(currStageDBKey);
                ActiveNextStepSpotEvent(nextStageDBKey);
            }
            else
            {
                Debug.LogError("[Error] 스테이지 타입 오류!");
            }
        }
        else
        {
            ActiveStepSpotEvent((short)currStageDBKey, true, false);
        }
    }

    /// <summary>
    /// CheckBounsStage may record a newly qualifying bonus stage. If it finds one, the values are
    /// stored in the temp fields and the sequence runs as a coroutine on UILobbyManager, since this
    /// plain class is no MonoBehaviour and cannot start one itself.
    /// </summary>
    private void OpenNextStage_NormalType(UINewLobby_StageInfo_StepControl stepControl, short nextStageDBKey, byte achieveStar)
    {
        short bonusStageDBKey = CheckBounsStage();
        if (bonusStageDBKey != Asset_Common.InvalidStageID)
        {
            m_tempBonusStageDBKey = bonusStageDBKey;
            m_tempNextStageDBKey = nextStageDBKey;
            m_tempAchieveStarCount = achieveStar;
            UILobbyManager.Instance.StartCoroutine(yActiveBonusStepSpotEvent(stepControl));
        }
        else
        {
            stepControl.ActiveSpotAchievementEvent(achieveStar);
            ActiveNextStepSpotEvent(nextStageDBKey);
            // nextStageDBKey - 1 is the stage just cleared when next is current+1. In the Bonus
            // branch (current 4, next 6) it resolves to 5.
            UILobbyManager.Instance.m_uiMyInfo.SetMyIconPosition(nextStageDBKey - 1);
            UILobbyManager.Instance.m_uiMyInfo.SetDragPanelPosition(nextStageDBKey - 1);
        }
    }

    /// <summary>
    /// Bonus stages not yet cleared whose star requirement is met are opened if already recorded as
    /// open. On the first connect they are opened and recorded too. Afterwards the first-connect
    /// flag is cleared, so later unlocks go through CheckBounsStage; a null stage DB returns early
    /// and leaves the flag set.
    /// </summary>
    private void CheckBounsStageAll()
    {
        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        List<short> bonusStageList = stageMap.BonusStageList;
        PlayerDataBase_Stage stageDB = PlayerDataBase.Instance.m_stageDB;
        if (stageDB == null)
        {
            return;
        }

        for (int i = 0, max = bonusStageList.Count; i < max; i++)
        {
            short dbKey = bonusStageList[i];
            if (m_stageDBKeyList.Contains(dbKey))
            {
                continue;
            }

            StageMapData mapData = stageMap.GetStageMapData(dbKey);
            if (mapData == null)
            {
                continue;
            }

            if (mapData.m_needStar_TotalCount <= m_starAchieveTotalCount)
            {
                if (stageDB.Exist_OpenBonusStage(dbKey))
                {
                    ActiveStepSpotEvent(dbKey, true, false);
                }
                else if (stageDB.m_bIsFstConnect)
                {
                    ActiveStepSpotEvent(dbKey, true, false);
                    stageDB.Add_OpenBonusStage(dbKey);
                }
            }
        }
        stageDB.m_bIsFstConnect = false;
    }

    /// <summary>
    /// Re-opens bonus stages that are cleared or already recorded. It records every newly
    /// qualifying one and returns the m_orderTID of the last such stage in list order, or
    /// InvalidStageID when none qualifies.
    /// </summary>
    private short CheckBounsStage()
    {
        PlayerDataBase_Stage stageDB = PlayerDataBase.Instance.m_stageDB;
        if (stageDB == null)
        {
            return Asset_Common.InvalidStageID;
        }

        short openStageTID = Asset_Common.InvalidStageID;
        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        List<short> bonusStageList = stageMap.BonusStageList;
        for (int i = 0, max = bonusStageList.Count; i < max; i++)
        {
            short dbKey = bonusStageList[i];
            if (m_stageDBKeyList.Contains(dbKey))
            {
                ActiveStepSpotEvent(dbKey, true, false);
            }
            else if (stageDB.Exist_OpenBonusStage(dbKey))
            {
                ActiveStepSpotEvent(dbKey, true, false);
            }
            else
            {
                StageMapData mapData = stageMap.GetStageMapData(dbKey);
                if (mapData == null)
                {
                    continue;
                }
                if (mapData.m_needStar_TotalCount > m_starAchieveTotalCount)
                {
                    continue;
                }
                openStageTID = mapData.m_orderTID;
                stageDB.Add_OpenBonusStage(dbKey);
            }
        }
        return openStageTID;
    }

    /// <summary>
    /// Sequence: icon and stars on the current stage, wait for the step's start delay, centre the
    /// bonus stage, wait 1 s, animate it open, wait 3.5 s, recentre the current stage, wait 1 s,
    /// then animate the next stage.
    /// </summary>
    private IEnumerator yActiveBonusStepSpotEvent(UINewLobby_StageInfo_StepControl stepControl)
    {
        UILobbyManager.Instance.m_uiMyInfo.SetMyIconPosition(stepControl.m_stageDBKey);
        stepControl.ActiveSpotAchievementEvent(m_tempAchieveStarCount);

        yield return new WaitForSeconds(stepControl.m_eventSetpOnStartDelayTime);

        float moveTime = 1f;
        UINewLobby_StageInfo_StepControl bonusStepControl = Get(m_tempBonusStageDBKey);
        if (bonusStepControl != null)
        {
            bonusStepControl.EnableUICenterOnChild(true);
        }

        yield return new WaitForSeconds(moveTime);

        ActiveNextStepSpotEvent(m_tempBonusStageDBKey);

        yield return new WaitForSeconds(3.5f);

        UINewLobby_StageInfo_StepControl currStepControl = Get(stepControl.m_stageDBKey);
        if (currStepControl != null)
        {
            currStepControl.EnableUICenterOnChild(true);
        }

        yield return new WaitForSeconds(moveTime);

        ActiveNextStepSpotEvent(m_tempNextStageDBKey);
    }

    /// <summary>
    /// Always takes the animated activation and never requests centring.
    /// </summary>
    private void ActiveNextStepSpotEvent(short nextStageKey)
    {
        UINewLobby_StageInfo_StepControl stepControl = Get(nextStageKey);
        if (stepControl == null)
        {
            return;
        }
        stepControl.ActiveStepOnEvent();
    }

    /// <summary>
    /// True only when a result exists and play is done, the field stage's key (cast to short)
    /// equals stageDBKey, and the game is in story mode.
    /// </summary>
    public bool Check_CurrentPlayStage(int stageDBKey)
    {
        PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
        if (resultDB == null)
        {
            return false;
        }
        if (!resultDB.IsPlayDone)
        {
            return false;
        }

        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB == null)
        {
            return false;
        }
        if ((short)fieldStageDB.m_fieldStage.DpStageDBKey != stageDBKey)
        {
            return false;
        }
        if (!GameState.IsGameMode_Story())
        {
            return false;
        }
        return true;
    }

    public bool Check_CurrentPlayStageClear(int stageDBKey)
    {
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldStageDB == null)
        {
            return false;
        }
        // The outcome depends only on the field stage's recorded mission state being 2.
        return fieldStageDB.m_fieldStage.m_dpMissionState == 2;
    }

    public void Test_TweenMoveTo()
    {
    }

    /// <summary>
    /// Sums stars for every non-gateway stage from 1 to mapCount - 1, then gives each registered
    /// gateway that same total together with its own requirement. For example, stages 1 and 2
    /// cleared with 3 and 2 stars and a gateway at 3 give 5 against its need.
    /// </summary>
    public void UpdateGatewayStar()
    {
        Shared.CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return;
        }

        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if (stageMap == null)
        {
            return;
        }

        List<short> gatewayList = new List<short>();
        short starCount = 0;
        short mapCount = (short)stageMap.GetStageMapCount;
        short clearCount = (short)userData.StageList.Count;
        for (short stage = 1; stage < mapCount; stage++)
        {
            StageMapData mapData = stageMap.GetStageMapData(stage);
            if (mapData == null)
            {
                continue;
            }

            if (mapData.m_stageType != Asset_Common.StageType.Stage_Gateway)
            {
                for (int j = 0; j < clearCount; j++)
                {
                    if (userData.StageList[j].Stage == stage)
                    {
                        starCount += userData.StageList[j].AchieveStar;
                    }
                }
            }
            else
            {
                UINewLobby_StageInfo_StepControl stepControl = null;
                if (!m_stepControlDic.TryGetValue(stage, out stepControl))
                {
                    continue;
                }
                gatewayList.Add(stage);
            }
        }

        for (int i = 0, max = gatewayList.Count; i < max; i++)
        {
            StageMapData mapData = stageMap.GetStageMapData(gatewayList[i]);
            if (mapData == null)
            {
                continue;
            }

            UINewLobby_StageInfo_StepControl stepControl = null;
            if (!m_stepControlDic.TryGetValue(gatewayList[i], out stepControl))
            {
                continue;
            }
            stepControl.SetStarCount(starCount, mapData.m_needStar_TotalCount);
        }
    }

    /// <summary>
    /// Updates one gateway only. Its total sums every StageList entry, gateway entries included.
    /// </summary>
    public void UpdateGatewayStar(short Stage)
    {
        Shared.CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return;
        }

        StageMapData mapData = AssetTable.Instance.m_StageTable.m_stageMapXml.GetStageMapData(Stage);
        if (mapData == null || mapData.m_stageType != Asset_Common.StageType.Stage_Gateway)
        {
            return;
        }

        UINewLobby_StageInfo_StepControl stepControl = null;
        if (!m_stepControlDic.TryGetValue(Stage, out stepControl))
        {
            return;
        }

        short starCount = 0;
        for (int i = 0, max = userData.StageList.Count; i < max; i++)
        {
            starCount += userData.StageList[i].AchieveStar;
        }
        stepControl.SetStarCount(starCount, mapData.m_needStar_TotalCount);
    }

    public void SetAllStartCount()
    {
        if (m_labelStageAllStarCount == null)
        {
            return;
        }

        Shared.CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return;
        }

        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if (stageMap == null)
        {
            return;
        }

        StageMapData mapData = null;
        short starCount = 0;
        // Entries with no map data or of gateway type add nothing. The "{0:n0}" format adds group
        // separators, e.g. 1234 shows as 1,234 in cultures that use commas.
        for (int i = 0, max = userData.StageList.Count; i < max; i++)
        {
            mapData = stageMap.GetStageMapData((short)userData.StageList[i].Stage);
            if (mapData == null || mapData.m_stageType == Asset_Common.StageType.Stage_Gateway)
            {
                continue;
            }
            starCount += userData.StageList[i].AchieveStar;
        }
        m_labelStageAllStarCount.text = string.Format("{0:n0}", starCount);
    }

    /// <summary>
    /// Missing map data leaves both the label and the lobby's current index unchanged.
    /// </summary>
    public void SetAreaName(short tid)
    {
        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if (stageMap == null)
        {
            return;
        }

        StageMapData mapData = stageMap.GetStageMapData(tid);
        if (mapData == null)
        {
            return;
        }

        LocalizeManager.Instance.SetLabel(m_labelAreaName, mapData.m_areaTextTID);
        UILobbyManager.Instance.UpdateStageCurrentIndex(tid);
    }
}
