/*
 * Keeps one lazily created registry that maps each panel type to the DerivedPanel registered for
 * it, so panels can be opened, closed, queried or fetched by type. Panels add themselves in Awake
 * and remove themselves in OnDestroy. Every lookup checks the key first, so an unknown type is
 * ignored, reported as inactive, or logged and answered with null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PanelManager
{
    public enum ModeType
    {
        None = 0,
        Lobby_ModeUI
    }

    /// <summary>
    /// Lobby panels are numbered from 0, play panels from 10000 and start panels from 20000; None
    /// follows Start_Clause, so it equals 20002.
    /// </summary>
    public enum PanelType
    {
        Lobby_Shop,
        Lobby_Ranking,
        Lobby_Facebook,
        Lobby_Friend,
        Lobby_Gateway,
        Lobby_LevelUp,
        Lobby_Loading,
        Lobby_Mail,
        Lobby_Option,
        Lobby_PackageTwoSlot,
        Lobby_Reward,
        Lobby_Present,
        Lobby_Item,
        Lobby_StageInfo,
        Lobby_StageReady,
        Lobby_StageReadySelect,
        Lobby_ToolTip,
        Lobby_Language,
        Lobby_LockPopUp,
        Lobby_LatestWorldChallenge,
        Lobby_RankDetailInfo,
        Lobby_RankReward,
        Lobby_RankRewardList,
        Lobby_Quest,
        Lobby_DailyEvent,
        Lobby_TeamSkill,
        Lobby_StageMap,
        Lobby_TeamSkillDetailInfo,
        Lobby_StageTip,
        Lobby_PastWorldChallenge,
        Lobby_PackageOneSlot,
        Lobby_AccountSelect,
        Lobby_NoticeWindow,
        Lobby_Gift,
        Lobby_BuyVIP,
        Lobby_StageMapRewardRuby,
        Lobby_TeamName,
        Lobby_NationSelect,
        Lobby_Roulette,
        Lobby_LobbyNotice,
        Lobby_AccountLogin,
        Lobby_SelectModeDirectNoticeLeft,
        Lobby_SelectModeDirectNoticeRight,
        Lobby_Empty,
        Lobby_NewDailyEvent,
        Lobby_Option_Push,
        Lobby_Mission_Advice,
        Lobby_Jetpack_Movie,
        Play_Alarm = 10000,
        Play_DeliveryScroe,
        Play_DeliveryArea,
        Play_Operator,
        Play_Friend,
        Play_Start,
        Play_Result_NewRecord,
        Play_CheckboxTutorial,
        Play_Loading,
        Play_RankEffect,
        Play_Fade,
        Play_Result,
        Play_Result_WeekRank,
        Play_Result_MissionRank,
        Play_Reward_Directing,
        Play_Result_Achievement,
        Start_Edit = 20000,
        Start_Clause,
        None
    }

    private static PanelManager m_Instance = null;

    /// <summary>
    /// Holds at most one panel per type, and the first registration for a type wins.
    /// </summary>
    private Dictionary<PanelManager.PanelType, DerivedPanel> m_PanelList = new Dictionary<PanelManager.PanelType, DerivedPanel>();

    /// <summary>
    /// Creates the instance on the first call; it is a plain object that belongs to no scene.
    /// </summary>
    public static PanelManager GetInstance()
    {
        if (PanelManager.m_Instance == null)
        {
            PanelManager.m_Instance = new PanelManager();
        }
        return PanelManager.m_Instance;
    }

    public void Add(PanelManager.PanelType _Type, DerivedPanel _Panel)
    {
        if (this.m_PanelList.ContainsKey(_Type))
        {
            // A second panel with the same type is logged and left unregistered, so manager calls
            // never reach it.
            DebugLog.GetInstance().Write(DebugLog.Type.Error, string.Format("Type : {0} / GameObject Name : {1} alredy exist", _Type.ToString(), _Panel.gameObject.name), null);
            return;
        }
        this.m_PanelList.Add(_Type, _Panel);
    }

    public void Remove(PanelManager.PanelType _Type)
    {
        if (this.m_PanelList.ContainsKey(_Type))
        {
            this.m_PanelList.Remove(_Type);
        }
    }

    public bool CheckActive(PanelManager.PanelType _Type)
    {
        // Checks activeSelf, so a panel reads as active during its closing fade until its deferred
        // deactivate runs.
        return this.m_PanelList.ContainsKey(_Type) && this.m_PanelList[_Type].gameObject.activeSelf;
    }

    public void Active(PanelManager.PanelType _Type, bool _Active = true)
    {
        if (!this.m_PanelList.ContainsKey(_Type))
        {
            // A type with no registered panel is silently ignored.
            return;
        }
        this.m_PanelList[_Type].Active(_Active);
    }

    public DerivedPanel GetPanel(PanelManager.PanelType _Type)
    {
        if (this.m_PanelList.ContainsKey(_Type))
        {
            return this.m_PanelList[_Type];
        }
        // A missing type is logged as an error, and the caller gets null.
        DebugLog.GetInstance().Write(DebugLog.Type.Error, string.Format("Type : {0} Panel isn't exist", _Type.ToString()), null);
        return null;
    }
}
