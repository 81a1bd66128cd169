/*
 * Runs the lobby stage-info panel: it opens and closes the panel through PanelManager with alpha
 * fades on the rank panel, and fills in the stage label, mission rows, star marks, best-rank
 * display and ranking toggle for one stage. SetStageTID is the main entry point. It updates the
 * field-stage DB unless the stage is being replayed, writes the label, and, when networking is on,
 * applies the server's stored stage data, clears the ranking list and requests fresh stage info.
 * m_currentTid is the label's fallback when no field-stage DB exists. The two rank objects are
 * always toggled as opposites.
 */
using UnityEngine;

public class UINewLobby_StageInfo_Helper : MonoBehaviour
{
    public UILabel m_labelStageNum;					
    public GameObject m_goClear;

	public GameObject[] m_goStart;

	public UINewLobby_Ready_MissionInfo[] m_missionInfo;
	public UINewLobby_Ready_AchieveStarInfo m_achieveStarInfo;

	public GameObject m_MyRank;
	public UIPanel m_panelRank;

	public UIDraggablePanel m_uiDragPanel;
	public UIGrid m_uiDragRankGrid;

	public UINewLobby_StageInfo_Ranking_Control m_rankingControl;

	public GameObject m_OnTopRank;
	public GameObject m_OnMyRank;

	public GameObject m_tip;
	public GameObject m_tipFx;

	protected short m_currentTid = 0;

	/// <summary>
	/// Turns off the tip effect on disable, so an effect turned on by ActiveFxTip is not still
	/// active when the panel is next enabled.
	/// </summary>
	void OnDisable()
	{
		if( m_tipFx && m_tipFx.activeSelf ) {
			m_tipFx.SetActive(false);
		}
	}

	//----------------------------------------------------

	public void Open()
	{
		// Resets the toggle to the top-rank state before the panel is activated, then fades the
		// rank panel in over the panel's own fadeTime.
		ResetRankButton();
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageInfo, true);
        TweenAlpha.Begin(m_panelRank.gameObject, (float)PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageInfo).fadeTime, 1f);

		ActiveButtonTip();
	}

	public void Close()
	{
		// Starts the fade-out before deactivating, using the same fadeTime that Open uses.
		TweenAlpha.Begin(m_panelRank.gameObject, (float)PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageInfo).fadeTime, 0f);
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageInfo, false);
	}

	public void CloseChild()
	{
		// Only fades the rank panel; unlike Close, it does not deactivate the panel through
		// PanelManager. The pending result is marked to exit home.
		TweenAlpha.Begin(m_panelRank.gameObject, (float)PanelManager.GetInstance().GetPanel(PanelManager.PanelType.Lobby_StageInfo).fadeTime, 0f);
		if( PlayerDataBase.Instance.m_resultDB != null )
			PlayerDataBase.Instance.m_resultDB.ExitType = Asset_Common.ExitType.eHome;
	}

	public void OnBackButton()
	{
		CloseChild();
	}

	public void Init()
    {
		m_goClear.SetActive(true);

		m_currentTid = 0;
    }

	/// <summary>
	/// With eAgain the DB's stage is not changed and only the tip effect may be lit; any other exit
	/// type loads the new stage into the DB.
	/// </summary>
	public void SetStageTID(short tid, Asset_Common.ExitType exitType = Asset_Common.ExitType.eHome)
	{
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if( fieldStageDB != null ) {
			if( Asset_Common.ExitType.eAgain == exitType ) {
				ActiveFxTip();
			}
			else {
				// DB Setting.
				fieldStageDB.SetFieldStageInfo(tid);
			}
		}

		// Set before SetStageInfo so the fallback label shows the new id when there is no
		// field-stage DB.
		m_currentTid = tid;

		// UI Setting.
		SetStageInfo(fieldStageDB);

		Debug.Log(string.Format("SetStageTID : {0}", tid.ToString()));

		if( true == GameConfig.Instance.m_onNetwork ) {
			NetManager net = NetManager.Instance;
			if( net && net.UserData != null ) {
				Shared.CStageData sd = net.UserData.GetStageData(tid);
				if( sd != null ) {
					SetStageMissionInfo(fieldStageDB, sd);
					SetStageFirstExperience(fieldStageDB, sd);
					SetStarAchieved(sd.AchieveStar);
				}
				else {
					SetStageMissionInfo(fieldStageDB, null);
					SetStageFirstExperience(fieldStageDB, null);
					SetStarAchieved(0);
				}

				// Cleared before the request so rankings from the previous stage are not shown
				// while the reply is pending.
				m_rankingControl.ClearAll();
				NetManager.Instance.C2P_RequestGetStageInfo(tid);
			}
		}
	}

	public void SetStageInfo(PlayerDataBase_FieldStage fieldStageDB)
	{
		if( fieldStageDB != null ) {
			Debug.Log("SetStageInfo fieldStageDB");
			// The label is localized text 1012 followed by the stage name, or by the raw tid in
			// the fallback branch.
			m_labelStageNum.text = string.Format("{0} {1}", LocalizeManager.Instance.GetText(1012, false), fieldStageDB.GetCurrentStageName());
		}
		else {
			Debug.Log("SetStageInfo m_currentTid");
			m_labelStageNum.text = string.Format("{0} {1}", LocalizeManager.Instance.GetText(1012, false), m_currentTid);
		}
	}

	private void SetStageMissionInfo(PlayerDataBase_FieldStage fieldStageDB, Shared.CStageData sd)
	{
		// Rows are left untouched unless the DB, the current stage map and a non-empty mission
		// list all exist.
		if( fieldStageDB == null )
			return;

		StageMapData stageMapData = fieldStageDB.m_fieldStage.m_currStageMapData;
		if( stageMapData == null )
			return;

		if( stageMapData.m_missionList == null )
			return;

		if( stageMapData.m_missionList.Count == 0 )
			return;

		PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
		if( fieldMissionDB == null )
			return;

		fieldMissionDB.SetupMissions(stageMapData.m_missionList);

		for( int i = 0; i < m_missionInfo.Length; i++ ) {
			if( m_missionInfo[i] ) {
				m_missionInfo[i].SetMissionText();

				if( sd != null ) {
					// Every row gets the same stage-wide MissionState value, cast from the
					// server's field.
					m_missionInfo[i].Active_MissionResultMark((Shared.CGameDefine.MissionState)sd.MissionState);
				}
				else {
					m_missionInfo[i].Active_MissionResultMark(Shared.CGameDefine.MissionState.Mission_None);
				}

				m_missionInfo[i].SetMissionTypeMark();
			}
		}
	}

	private void SetStageFirstExperience(PlayerDataBase_FieldStage fieldStageDB, Shared.CStageData sd)
	{
		// With no DB only the my-rank visibility is set; the score and star fields cannot be
		// written.
		if( fieldStageDB == null ) {
			m_MyRank.SetActive(sd != null);
			return;
		}

		if( sd != null ) {
			m_MyRank.SetActive(true);

			fieldStageDB.IsUsedStage = true;
			fieldStageDB.StageBestScore = sd.Score;

			fieldStageDB.StarAchieved = sd.AchieveStar;
		}
		else {
			m_MyRank.SetActive(false);

			fieldStageDB.IsUsedStage = false;
			fieldStageDB.StageBestScore = 0;

			fieldStageDB.StarAchieved = 0;
		}
	}

	private void SetStarAchieved(byte achieveStar)
	{
		if( m_achieveStarInfo == null )
			return;

		m_achieveStarInfo.ActiveAll_AchieveStarMark(achieveStar);
	}

	//---------------------------------------------------------
	//-----------Ranking--------------
	//---------------------------------------------------------
	//
	public void ResetRankButton()
	{
		// Both rank objects must be assigned, otherwise nothing changes.
		if( m_OnTopRank == null )
			return;
		if( m_OnMyRank == null )
			return;
		
		m_OnTopRank.SetActive(true);
		m_OnMyRank.SetActive(false);
	}

	public void ActiveButtonTip()
	{
		if( m_tip == null )
			return;

		PlayerDataBase_FieldStage stage = PlayerDataBase.Instance.m_fieldStageDB;
		// A key of zero or less means no current stage, so the tip is left as it is.
		if( stage == null || stage.m_fieldStage.DpStageDBKey <= 0 )
			return;

		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if( stageMap == null )
			return;

		StageEquipmentTipData stageTip = stageMap.GetStageEquipmentTipData((short)stage.m_fieldStage.DpStageDBKey);
		if( stageTip == null )
			return;

		// Tip children are shown only when the stage has at least one equipment tip.
		Asset_Common.SetActivityChildUI(m_tip, (0 < stageTip.m_listTipEquipment.Count));
	}

	public void ActiveFxTip()
	{
		if( m_tipFx == null )
			return;

		PlayerDataBase_FieldStage stage = PlayerDataBase.Instance.m_fieldStageDB;
		if( stage == null || stage.m_fieldStage.DpStageDBKey <= 0 )
			return;

		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if( stageMap == null )
			return;

		StageEquipmentTipData stageTip = stageMap.GetStageEquipmentTipData((short)stage.m_fieldStage.DpStageDBKey);
		if( stageTip == null )
			return;

		// Same lookup as ActiveButtonTip, but this toggles the effect object itself.
		m_tipFx.SetActive(0 < stageTip.m_listTipEquipment.Count);
	}

	public void OnRankButton(bool bOnTop)
	{
		if( m_OnTopRank == null )
			return;
		if( m_OnMyRank == null )
			return;
		
		m_OnTopRank.SetActive(bOnTop);
		m_OnMyRank.SetActive(!bOnTop);
	}

	public void OnButtonTopRank()
	{
		if( m_OnTopRank == null )
			return;

		// Refreshes only when switching over, so a second press on the active tab does nothing.
		if( false == m_OnTopRank.activeSelf ) {
			OnRankButton(true);
			m_rankingControl.RefreshTopRank();
		}
	}

	public void OnButtonMyRank()
	{
		if( m_OnMyRank == null )
			return;

		// The switch happens only when RefreshMyRank returns true; because of the short-circuit,
		// no refresh is requested while the my-rank state is already active.
		if( false == m_OnMyRank.activeSelf && m_rankingControl.RefreshMyRank() ) {
			OnRankButton(false);
		}
	}
}
