/*
 * Runs the lobby scene through one MonoBehaviour that the static Instance property finds or
 * creates, and that holds inspector references to the lobby's panels and helpers. Lobby modes
 * switch through two delegate tables indexed by eModeType: ChangeMode calls the current mode's
 * close delegate, refreshes that mode's notice icon, stores the new state and calls the new mode's
 * open delegate. After a mode opens, StartAutoOpenUI works through a per-GameMode list of popup
 * checks, starting from the end, until one of them opens something. Start builds these lists
 * before InitMode, because InitOpenMode runs the select-mode list straight away. The stage-map
 * buttons share m_currentIdex and m_updateStage, and countdown coroutines refresh their labels
 * once a second while select mode is open.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Shared;
using eModeType = Shared.CGameDefine.eModeType;

public class UILobbyManager : MonoBehaviour
{
	#region FROM OLD UILobbyManager
	/// <summary>
	/// Cached singleton. OnDestroy sets it back to null, so the next Instance access searches the
	/// scene again.
	/// </summary>
	private static UILobbyManager instance = null;

    private delegate bool delegateAutoOpen();
    private delegate void delegateMode();

	/// <summary>
	/// Lookup order: the cached field, then FindObjectOfType, then a new GameObject with this
	/// component added. A component created this way has every inspector reference left null.
	/// </summary>
	public static UILobbyManager Instance
	{
		get 
		{
			if(instance == null)
			{
                instance = FindObjectOfType(typeof(UILobbyManager)) as UILobbyManager;
			}
			
			if (instance == null)
			{
				GameObject go = new GameObject("UILobbyManager",
											   typeof(UILobbyManager));
				instance = go.GetComponent<UILobbyManager>();
			}

			return instance; 
		}
	}

    /// <summary>
    /// Read as a prefix by CheckUsedKey_LobbyTutorial: an order of n matches against only the first
    /// n entries.
    /// </summary>
    public static int[] LobbyTutorialOrderBuffer = 
    {
        2,
        1,
        3,
        4,
        5,
        6,
    };
	
	/// <summary>
	/// The main camera's drag surface is shared by the select and stage modes. SetDragPanel points
	/// it at the active mode's draggable panel, and the box collider is resized to that mode's
	/// captured box.
	/// </summary>
	public UIDragPanelContents		m_mainCameraDragPanelContents	 = null;
	public BoxCollider				m_mainCameraBoxCollider			 = null;
    public UIButtonMessage          m_mainCameraEmptySpaceTouch      = null; 

	public UIDraggablePanel			m_dragPanelSelectMode			 = null;
	public UIDraggablePanel			m_dragPanelGameStage			 = null;

	public GameObject				m_modeUISelect					 = null;
	public GameObject				m_modeGameStage					 = null;

	/// <summary>
	/// Index of the open mode in m_mode, m_noticeIcon and both delegate tables. ChangeMode and
	/// CheckOpenWeekRanking write it.
	/// </summary>
	private eModeType				m_currState						 = eModeType.SelectMode;

	/// <summary>
	/// Captured once in InitMode: the center is the mode root's local position, and the size is the
	/// width and height of the panel clip range.
	/// </summary>
	private Vector3 				m_boxCenterSelectMode			 = Vector3.zero;
	private Vector3					m_boxSizeSelectMode				 = Vector3.zero;

	private Vector3 				m_boxCenterGameStage			 = Vector3.zero;
	private Vector3					m_boxSizeGameStage				 = Vector3.zero;

	/// <summary>
	/// Sized UIMail + 1 so every eModeType value up to UIMail has a slot. IsCheckChange and
	/// ChangeMode use the value UIMail + 1 itself as an out-of-table mode.
	/// </summary>
	private GameObject[]			m_mode							 = new GameObject[(int)(eModeType.UIMail + 1)];
	public UIActivateNoticeIcon[]	m_noticeIcon					 = new UIActivateNoticeIcon[(int)(eModeType.UIMail + 1)];

    /// <summary>
    /// Filled in InitMode. A null close entry for the current mode, or a null open entry for the
    /// target mode, makes ChangeMode return without switching.
    /// </summary>
    private delegateMode[]			FunOpenMode						 = new delegateMode[(int)(eModeType.UIMail + 1)];
    private delegateMode[]			FunCloseMode					 = new delegateMode[(int)(eModeType.UIMail + 1)];

    /// <summary>
    /// Position in the stage map's gateway list that the prev/next area buttons step from. It can
    /// be -1 (before the first gateway) or the list count (past the last one).
    /// </summary>
    private int                     m_currentIdex                    = 0;
    /// <summary>
    /// Last stage handed to UpdateStageCurrentIndex. InitStagePosition resets it to 0 so that the
    /// same stage is recomputed.
    /// </summary>
    private int                     m_updateStage                    = 0;

	public GameObject				m_timeRoulette					 = null;
	public UILabel					m_labelTimeRoulette				 = null;

	public GameObject				m_timeDailyQuest				= null;
	public UILabel					m_labelTimeDailyQuest			= null;

	public UILabel					m_labelTimeWeekRanking				= null;

    /// <summary>
    /// Per GameMode, a list of popup checks that StartAutoOpenUI consumes from the end. Each check
    /// is removed after it runs, and a key is removed once its list is empty.
    /// </summary>
    private Dictionary<Shared.CGameDefine.GameMode, List<delegateAutoOpen>> m_dicAutoOpenUI = new Dictionary<Shared.CGameDefine.GameMode, List<delegateAutoOpen>>(); 

    /// <summary>
    /// Each flag names a mode (an index into m_noticeIcon) and a side. UpdateDirectNoticeState and
    /// GetNoticePosition read these flags.
    /// </summary>
    public UIDirectNoticeFlag[]     m_directNoticeFlag = null;
	#endregion

	//================================================================
	//======================OLD UILobbyManager========================
	//================================================================
	#region OLD UILobbyManager


	public UINewLobby_SoundBox m_soundBox = null;

	public UILobby_Common_Message m_uiCommonMessage = null;

	public UINewLobby_Message m_uiNewMessage = null;

	public Loading_Helper m_LoadingHelper = null;

	public UINewLobby_Tutorial m_uiLobbyTutorial = null;

	public UINewLobby_Top_Helper m_uiTop = null;

	public UINewLobby_Mail_Helper m_uiMailHelper = null;

	public UINewLobby_Present_Helper m_uiSendPresentHelper = null;

	public MainShop_Helper m_MainShopHelper = null;

	public UINewLobby_StageInfo_Helper m_uiStageInfoHelper = null;

	public UINewLobby_Ready_Helper m_StageReadyHelper = null;

	public UINewLobby_StageMapManager m_uiStageMapManager = null;

	public UINewLobby_StageInfo_Bonus_Helper m_StageLockPopup = null;

	public UINewLobby_Friend_Control m_uiFriendInfo = null;

	public UINewLobby_My_Info m_uiMyInfo = null;
	
	public UINewLobby_Gateway_Helper m_GatewayHelper = null;

	public UINewLobby_Selector_Helper m_SelectorHelper = null;

	public UINewLobby_Selector_Char m_uiNewSelectorChar = null;

	public UINewLobby_Selector_Jetpack m_uiNewSelectorJetpack = null;

	public UINewLobby_Selector_Bot m_uiNewSelectorBot = null;

	public UINewlobby_Reward_Helper m_RewardHelper = null;

	public UINewLobby_Reward_Ruby m_uiRewardRuby = null;

	public UINewLobby_Package_OneSlot_Helper m_uiPackageOneSlotHelper = null;

	public UINewLobby_Package_TwoSlot_Helper m_uiPackageTwoSlotHelper = null;

	public UINewLobby_LevelUpHelper m_uiLevelUpHelper = null;

	public UINewLobby_RankingChange_Helper m_uiRankingChangeHelper = null;
	
	public GameObject m_uiRoulette;

	public UINewLobby_Shop_Item_Control m_uiItemShop = null;
	
	public UINewLobby_Main_Button_BL m_uiMainButtonBL = null;
	
	public UINewLobby_Main_Button_BR m_uiMainButtonBR = null;

	public UINewLobby_Main_Button_TL m_uiMainButtonTL = null;

	public GameObject m_uiFriend = null;

	public GridFriend m_uiFriendGrid = null;

	public GameObject m_ControlBox_UI = null;

	public GameObject m_ControlBox_PlugIn = null;

	public UINewLobby_Quest_Helper m_uiQuestHelper = null;

	public UINewLobby_DailyEventHelper m_uiDailyEventHelper = null;
	public UINewLobby_NewDailyEventHelper m_uiNewDailyEventHelper = null;

	public UIStart_TeamName_Helper m_uiTeamNameHelper = null;
	public UIStart_NationSelect_Helper m_uiNationSelectHelper = null;
	public UIStart_AccountSelect_Helper m_uiAccountSelectHelper = null;

	public UINewLobby_StageInfo_Tip_Helper m_uiStageTipHelper = null;
	public HierarchyGameObject m_uiSNSLogin_TL;

	public UINewLobby_Stage_RewardNotice_Helper m_uiStageRewardHelper = null;

	public Gift_Helper m_GiftHelper = null;
	
	public PanelOption m_PanelOption = null;

	public WorldChallenge m_WorldChallenge = null;
	public WorldChallenge m_WorldChallenge_Past = null;

	public SkillInfo_Helper m_SkillInfoHelper = null;
	public SkillSlotControl m_SkillSlotContorl = null;

	public NoticeWindow_Helper m_NoticeWindowHelper = null;

	public WorldChallenge_Achievement_Helper m_worldChallenge_Achievement = null;

	public UIAtlas m_FlagAtlas = null;

	public UISlider m_LoadingSlider = null;

	public UIPanel m_panelBG = null;
	public Camera m_Camera = null;

	public WorldChallenge_Quest_Helper m_WorldChallenge_Quest_Helper = null;

    /// <summary>
    /// Starts as an empty delegate, so OnGameCenterSignIn can invoke it before anything has
    /// subscribed.
    /// </summary>
    public System.Action ActionSocial = delegate() { };
    
    /// <summary>
    /// Set when EnablePanel_Ready sends the player to team-name or nation creation instead of
    /// opening the ready panel. Closing the nation helper clears it.
    /// </summary>
    private bool m_connectWorldChallenge = false;
	#endregion 
	#region MODE 관련
	//================================================================
	//====================MODE 관련 함수==============================
	//================================================================
	public void DestroyMode()
	{
		// Clears both delegate tables and the auto-open lists. OnDestroy calls this last.
		for(int i=0, count=FunOpenMode.Length; i<count; i++)
		{
			FunOpenMode[i]	= null;
			FunCloseMode[i]	= null;
		}

		DestroyAutoOpenUI();
	}

	//----------------Init Part--------------------------------------
	// 모드별 기본적인 초기화를 진행
	public void InitMode()
	{
        // Registers the mode roots, captures the drag boxes, fills both delegate tables and the
        // notice checks, then opens select mode. The select root is activated and the stage root
        // deactivated. Start must have called SetFunAutoOpenUI first, because InitOpenMode
        // consumes the eNone list.
        Vector4 panelClipRange = Vector4.zero;
        Vector3 panelScale = Vector3.zero;

		//Select모드
		if(m_modeUISelect != null)
		{
			m_mode[(int)eModeType.SelectMode]	= m_modeUISelect;
			m_modeUISelect.SetActive(true);

			if(m_dragPanelSelectMode != null)
			{
				m_boxCenterSelectMode	= m_mode[(int)eModeType.SelectMode].transform.localPosition;

				panelClipRange			= m_dragPanelSelectMode.panel.clipRange;
				// Clip range z and w are the panel's width and height, so the box becomes (width,
				// height, 0). For example, a clip range of (0, 0, 960, 640) gives a box size of
				// (960, 640, 0).
				panelScale				= (Vector3.right * panelClipRange.z) + (Vector3.up * panelClipRange.w) + (Vector3.zero);
				m_boxSizeSelectMode		= panelScale;
		    }
		}

		//Game Stage모드
		if(m_modeGameStage != null)
		{
			m_mode[(int)eModeType.GameStage] = m_modeGameStage;
			m_modeGameStage.SetActive(false);

			if(m_dragPanelGameStage != null)
			{
				m_boxCenterGameStage	= m_mode[(int)eModeType.GameStage].transform.localPosition;

				panelClipRange			= m_dragPanelGameStage.panel.clipRange;
				panelScale				= (Vector3.right * panelClipRange.z) + (Vector3.up * panelClipRange.w) + (Vector3.zero);
				m_boxSizeGameStage		= panelScale;
			}
		}

		//Mode GameWeekRanking
		if(m_WorldChallenge != null)
		{
			m_mode[(int)eModeType.GameWeekRanking] = m_WorldChallenge.gameObject;
		}

		// Mode 4, 5
		{
			// Slots 4 and 5 hold no root object. The slots below are filled using literal indexes
			// rather than eModeType names.
			m_mode[4] = null;
			m_mode[5] = null;
		}

		//Mode 데일리 퀘스트
		if(m_uiQuestHelper != null)
		{
			m_mode[6] = m_uiQuestHelper.gameObject;
		}

		//Roulette
		if(m_uiRoulette != null)
		{
			m_mode[7] = m_uiRoulette;
		}

		//Mail
		if(m_uiMailHelper != null)
		{
			m_mode[8] = m_uiMailHelper.gameObject;
		}

		//FunOpenMode, FunCloseMode Open/Close 시 실행된다.
		FunOpenMode[(int)eModeType.SelectMode]			= OpenModeSelectMode;				// Game Mode UI 선택
		FunCloseMode[(int)eModeType.SelectMode]			= CloseModeSelectMode;				// Game Mode UI 선택 해제
		// 				
		FunOpenMode[(int)eModeType.GameStage]			= OpenModeGameStage;				// Game Stage Mode UI 선택
		FunCloseMode[(int)eModeType.GameStage]			= CloseModeGameStage;				// Game Stage Mode UI 선택 해제
		// 				
		FunOpenMode[(int)eModeType.GameWeekRanking]	    = OpenModeGameWeekRanking;			// Game Week Ranking Mode UI 선택
		FunCloseMode[(int)eModeType.GameWeekRanking]	= CloseModeGameWeekRanking;			// Game Week Ranking Mode UI 선택 해제

		// Because these entries are null, ChangeMode to GameMissionRanking or UIDressShop passes
		// its checks up to the delegate test and then returns with m_currState unchanged.
		FunOpenMode[(int)eModeType.GameMissionRanking]		= null;								// Gate Month Ranking Mode UI 선택
        FunCloseMode[(int)eModeType.GameMissionRanking]		= null;								// Gate Month Ranking Mode UI 선택 해제

		FunOpenMode[(int)eModeType.UIDressShop]		    = null;								// Select Dress Shop  UI 선택
        FunCloseMode[(int)eModeType.UIDressShop] 	 	= null;          						// Select Dress Shop UI 선택 해제

		FunOpenMode[(int)eModeType.UIEnchant]		 	= OpenUIEnchant;						// Select Enhant UI 선택
        FunCloseMode[(int)eModeType.UIEnchant]		    = CloseUIEnchant;     					// Select Enhant UI 선택 해제

		FunOpenMode[(int)eModeType.UIDailyQuest]			= OpenUIDailyQuest;						// Select Daily Quest UI 선택
        FunCloseMode[(int)eModeType.UIDailyQuest]			= CloseUIDailyQuest;       				// Select Daily Quest UI 선택 해제

		FunOpenMode[(int)eModeType.UIRoulette]			= OpenUIRoulette;						// Select Roulette UI 선택
        FunCloseMode[(int)eModeType.UIRoulette]			= CloseUIRoulette;      				// Select Roulette UI 선택 해제

		FunOpenMode[(int)eModeType.UIMail]		    	= OpenUIMail;      						// Select Inbox UI 선택
        FunCloseMode[(int)eModeType.UIMail]				= CloseUIMail;         					// Select Inbox UI 선택 해제
		
		//<Notice Icon>
		//Notice GameMode
		if(m_noticeIcon[(int)eModeType.SelectMode] != null)
		{
			m_noticeIcon[(int)eModeType.SelectMode].FunCheckState = CheckNoticeSelectMode;
		}

		//Notice Stage Mode
		if(m_noticeIcon[(int)eModeType.GameStage] != null)
		{
			m_noticeIcon[(int)eModeType.GameStage].FunCheckState = CheckNoticeGameStage;
		}

		//Notice  Week Ranking Mode
		if(m_noticeIcon[(int)eModeType.GameWeekRanking] != null)
		{
			m_noticeIcon[(int)eModeType.GameWeekRanking].FunCheckState = CheckNoticeGameWeekRanking;
		}

		// Notice Mission Ranking Mode
		if(m_noticeIcon[(int)eModeType.GameMissionRanking] != null)
		{
			m_noticeIcon[(int)eModeType.GameMissionRanking].FunCheckState = CheckNoticeGameMissionRanking;
		}

		//Notice Dress Shop
		if(m_noticeIcon[(int)eModeType.UIDressShop] != null)
		{
			m_noticeIcon[(int)eModeType.UIDressShop].FunCheckState = CheckNoticeUIDressShop;
		}

		//Notice Enchant
		if(m_noticeIcon[(int)eModeType.UIEnchant] != null)
		{
			m_noticeIcon[(int)eModeType.UIEnchant].FunCheckState = CheckNoticeUIEnchant;
		}

		//Notice Daily Quest
		if(m_noticeIcon[(int)eModeType.UIDailyQuest] != null)
		{
			m_noticeIcon[(int)eModeType.UIDailyQuest].FunCheckState = CheckNoticeUIDailyQuest;
		}

		//Notice Roulette
		if(m_noticeIcon[(int)eModeType.UIRoulette] != null)
		{
			m_noticeIcon[(int)eModeType.UIRoulette].FunCheckState = CheckNoticeUIRoulette;
		}

		//Notice Mail
		if(m_noticeIcon[(int)eModeType.UIMail] != null)
		{
			m_noticeIcon[(int)eModeType.UIMail].FunCheckState = CheckNoticeUIMail;
		}
		
		InitOpenMode();
	}

	//첫 시작시 초기 타입 설정
	private void InitOpenMode()
	{
        // Requires m_modeUISelect to be assigned, because this slot is read without a null check.
        // It repeats the select-mode setup from OpenModeSelectMode, except that it does not reset
        // the game mode.
        m_mode[(int)eModeType.SelectMode].SetActive(true);
		SetDragPanel(m_dragPanelSelectMode);
		ActivateMainCameraDragBoxCollider(m_boxCenterSelectMode, m_boxSizeSelectMode);

		StartUpdateTimeRoulette();
		StartUpdateTimeDailyQuest();
		StartUpdateTimeWeekRanking();

		// 첫 시작에 확인
		StartAutoOpenUI(Shared.CGameDefine.GameMode.eNone);
	}

	/// <summary>
	/// SelectMode, GameWeekRanking and the out-of-table value UIMail + 1 pass this check without a
	/// table lookup. Every other mode passes only if the mode table reports it open. ChangeMode
	/// rejects UIMail + 1 afterwards.
	/// </summary>
	public bool IsCheckChange(eModeType mode)
	{
		if( mode == eModeType.SelectMode ||
			mode == (eModeType.UIMail + 1) || 
			mode == eModeType.GameWeekRanking )
			return true;

		return AssetTable.Instance.m_modeTable.IsOpenModeNoticePopup( (Shared.CGameDefine.eModeType)mode );
	}

    /// <summary>
    /// Only a switch into GameWeekRanking from another mode is diverted. Its open delegate shows a
    /// mask and sends the rank requests, and returning true stops ChangeMode. The actual state
    /// switch is left to CheckOpenWeekRanking.
    /// </summary>
    public bool IsOpenNetworkChange(eModeType mode)
    {
        //선택된 모드가 주간 랭킹이면 값을 불러오고 패널을 연다
        if(m_currState != mode)
        {
            if(mode == eModeType.GameWeekRanking)
            {
                FunOpenMode[(int)mode]();
                return true;
            }
        }

        return false;
    }

	//변경하고자 하는 type을 입력
	public void ChangeMode(eModeType mode)
	{
		if(!IsCheckChange( mode )) return;

        if(IsOpenNetworkChange(mode)) return;

		if(mode == (eModeType.UIMail + 1) ||  
			FunCloseMode[(int)m_currState] == null || 
            FunOpenMode[(int)mode] == null)
		{
			return;
		}

		// The close delegate and the notice icon are looked up from the old m_currState, so both
		// must run before the assignment below.
		FunCloseMode[(int)m_currState]();
		if(m_noticeIcon[(int)m_currState] != null)
		{
			m_noticeIcon[(int)m_currState].UpdateActive();
		}
		m_currState = mode;
		// Turned off before the open delegate runs, so OpenModeGameStage can turn it back on and
		// other modes leave it off.
		ActiveEmptSpaceTouch(false);
        FunOpenMode[(int)m_currState]();
	}

	//mode에 해당하는 UINoticeIcon 정보 업데이트
	public void UpdateNoticeIcon(eModeType mode)
	{
		// Does nothing for modes that have no icon assigned.
		if(m_noticeIcon[(int)mode] == null) return;

		m_noticeIcon[(int)mode].UpdateActive();
	}

	//----------------Mode Event Delegate---------------------------
	// mode 편당시 UIDragPanelConents를 BoxCollider로 설정
	// Drag Panel 위치 설정 및 activeBoxCollider 등을 설정
	public void SetDragPanel(UIDraggablePanel dragPanel)
	{
		// Needs both camera components. Passing null detaches the drag contents from any panel, as
		// the close delegates do.
		if(m_mainCameraDragPanelContents == null ||
		   m_mainCameraBoxCollider == null)
			return;

		m_mainCameraDragPanelContents.draggablePanel = dragPanel;
	}

	//UIDrag 컨트롤
	public void ActivateMainCameraDragBoxCollider(Vector3 center, Vector3 size)
	{
		// Requires m_mainCameraBoxCollider to be assigned; it is not null-checked here.
		m_mainCameraBoxCollider.enabled				 = true;
		m_mainCameraBoxCollider.center				 = center;
		m_mainCameraBoxCollider.size				 = size;
	}

	//UIDrag 비활성
	public void DeactivateMainCameraDragBoxCollider()
	{
		// Also zeroes the center and size, so a later enable without new values covers no area.
		m_mainCameraBoxCollider.enabled				 = false;
		m_mainCameraBoxCollider.center				 = Vector3.zero;
		m_mainCameraBoxCollider.size				 = Vector3.zero;
	}

	//----------------Mode Select Event-----------------------------
	//임의의 곳을 선택시 UD을 원래 값으로 재배치 
	public void ActiveEmptSpaceTouch(bool active)
    {
        // Enables or disables the button component, so empty-space taps are only delivered while
        // it is on.
        if(m_mainCameraEmptySpaceTouch == null)
            return;

        m_mainCameraEmptySpaceTouch.enabled = active;
	}

    /// <summary>
    /// Skips a repeated stage, a missing map, an unknown stage and gateway stages. Otherwise it
    /// places m_currentIdex relative to the gateway list, which must not be empty because its last
    /// element is read. Example with gateways [10, 20, 30]: stage 15 stops at i = 1, giving index
    /// 0. Stage 5 gives -1. A stage past 30 matches nothing and leaves the index unchanged.
    /// </summary>
    public void UpdateStageCurrentIndex(int stage)
    {
        if(stage == m_updateStage)
            return;

        m_updateStage = stage;

        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if(stageMap == null)
            return;

        StageMapData stageMapData = stageMap.GetStageMapData((short)stage);
        if(stageMapData == null || stageMapData.m_stageType == Asset_Common.StageType.Stage_Gateway)
            return;

        List<short> gateWayList = stageMap.m_GateWayList;
        int count = gateWayList.Count;

        // A stage equal to the last gateway puts the index one past the end, which lets
        // SetPrevAreaPosition step back onto the last gateway.
        if(gateWayList[count - 1] == stage)
        {
            m_currentIdex = count;
            return;
        }

        for(int i = 0; i < count; i++)
        {
            if(gateWayList[i] > stage)
            {
                m_currentIdex = i - 1;
                break;
            }
        }
    }

    /// <summary>
    /// Steps back one gateway and scrolls to the stage after it. At the last index it scrolls to
    /// the gateway itself. Example with [10, 20, 30]: index 2 becomes 1, and the view goes to stage
    /// 21. Index 0 becomes -1 and clamps there, and the view goes to stage 1.
    /// </summary>
    public void SetPrevAreaPosition()
    {
        StageMapXml gateWayData = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if(gateWayData == null)
            return;

        int maxGatewayCount = gateWayData.m_GateWayList.Count - 1;
        int value = 1;

        m_currentIdex--;
        if(m_currentIdex < 0)
        {
            m_currentIdex = -1;
        }
        else
        {
            value = (m_currentIdex < maxGatewayCount) ? gateWayData.m_GateWayList[m_currentIdex] + 1 : gateWayData.m_GateWayList[m_currentIdex];
        }

        m_uiMyInfo.SetDragPanelPosition(value);
        m_uiStageMapManager.SetAreaName((short)value);
    }

    /// <summary>
    /// Steps forward one gateway. Going past the last index clamps to it and keeps the default of
    /// the last gateway's stage. Example with [10, 20, 30]: index 0 becomes 1, and the view goes to
    /// 21. Index 2 becomes 3, clamps back to 2, and the view goes to 30.
    /// </summary>
    public void SetNextAreaPosition()
    {
        StageMapXml gateWayData = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if (gateWayData == null)
            return;

        int maxGatewayCount = gateWayData.m_GateWayList.Count - 1;
        int value = gateWayData.m_GateWayList[maxGatewayCount];

        m_currentIdex++;
        if (maxGatewayCount < m_currentIdex)
        {
            m_currentIdex = maxGatewayCount;
        }
        else
        {
            value = (m_currentIdex < maxGatewayCount) ? gateWayData.m_GateWayList[m_currentIdex] + 1 : gateWayData.m_GateWayList[m_currentIdex];
        }

        m_uiMyInfo.SetDragPanelPosition(value);
        m_uiStageMapManager.SetAreaName((short)value);
    }

    /// <summary>
    /// Scrolls to stage 1 and resets m_updateStage, so UpdateStageCurrentIndex(1) recomputes the
    /// gateway index even if 1 was the last stage seen.
    /// </summary>
    public void SetStageFirstPosition()
    {
        if (m_uiMyInfo == null)
            return;

        m_uiMyInfo.SetDragPanelPosition((int)1);
        m_uiStageMapManager.SetAreaName(1);
        
        InitStagePosition();
        UpdateStageCurrentIndex(1);
    }

    /// <summary>
    /// Uses the number of stage records (minimum 1) as the player's stage key. On a gateway with
    /// mission state 2, it moves on only if the next stage exists and is not a gateway. On a normal
    /// stage with mission state 2, it adds one, then steps back if that lands on a gateway.
    /// Example: 5 records, stage 5 normal with state 2, stage 6 normal, so the icon goes to 6. If
    /// stage 6 is a gateway, the icon stays at 5.
    /// </summary>
    public void SetStageMyPosition()
    {
        if (m_uiMyInfo == null)
            return;        

        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        Shared.CUserData userData = NetManager.Instance.UserData;
        if(userData == null || userData.StageList == null || stageMap == null)
            return;

		int count = userData.StageList.Count;
		count = (count == 0) ? 1 : count;

        CStageData _CStageData = userData.GetStageData(count);
        StageMapData stageMapData = stageMap.GetStageMapData((short)count);
		if(stageMapData == null)
			return;

		if( stageMapData.m_stageType == Asset_Common.StageType.Stage_Gateway )
		{
			if( _CStageData != null && _CStageData.MissionState == 2 )
			{
				int nextCount = count + 1;
				stageMapData = stageMap.GetStageMapData((short)nextCount);
				if( stageMapData != null &&
					stageMapData.m_stageType != Asset_Common.StageType.Stage_Gateway )
				{
					count = nextCount;
				}
			}
		}
		else
		{
			if( _CStageData != null && _CStageData.MissionState == 2 )
			{	
				count+= 1;
			}

			stageMapData = stageMap.GetStageMapData((short)count);
			// The advanced key may point past the map. In that case the icon is not moved and the
			// panel is not scrolled.
			if(stageMapData == null)
				return;

			if(stageMapData.m_stageType == Asset_Common.StageType.Stage_Gateway)
			{
				count-= 1;
			}
		}

        m_uiMyInfo.SetMyIconPosition(count);

		// Scrolls the panel after the icon, using the same progress data.
		SetStagePanelPosition();
    }

	/// <summary>
	/// Works out which stage to centre the map on. It starts from the progress count and can
	/// replace it with the last play result. If the played stage's m_logTID differs from the
	/// progress count and stage popups are still queued, it uses the played stage (home/again) or
	/// the next key (next). It also uses the played stage on "again". isAlphaAni false then stops a
	/// normal stage from being advanced.
	/// </summary>
	public void SetStagePanelPosition()
	{
		if (m_uiMyInfo == null)
			return;        
		
		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null || userData.StageList == null || stageMap == null)
			return;

		StageMapData stageMapData = null;

		int count = userData.StageList.Count;
		count = (count == 0) ? 1 : count;

		bool isAlphaAni		= true;

		PlayerDataBase_Result _ResultDB = PlayerDataBase.Instance.m_resultDB;
		if(_ResultDB != null &&
		   _ResultDB.StageDBKey != -1 )
		{
			// StageDBKey -1 marks a result with no stage played, and the whole override block is
			// then skipped.
			stageMapData	= stageMap.GetStageMapData(_ResultDB.StageDBKey);
			if(stageMapData.m_logTID != count &&
			   HasAutoOpenUI(Shared.CGameDefine.GameMode.eStage))
			{
				if(_ResultDB.ExitType == Asset_Common.ExitType.eHome ||
				   _ResultDB.ExitType == Asset_Common.ExitType.eAgain)
				{
					count = _ResultDB.StageDBKey;
				}
				else
				if(_ResultDB.ExitType == Asset_Common.ExitType.eNext)
				{
					count = _ResultDB.NextDBKey;
				}
				
				isAlphaAni	= false;
			}
			else
			if(_ResultDB.ExitType == Asset_Common.ExitType.eAgain)
			{
				count = _ResultDB.StageDBKey;
				isAlphaAni	= false;
			}
		}

		// A result-derived key above MaxCenterOnChild falls back to the player's progress count.
		if(count > Asset_Common.MaxCenterOnChild)
		{
			count	= userData.StageList.Count;
			count = (count == 0) ? 1 : count;
		}


		CStageData _CStageData	= userData.GetStageData(count);
		stageMapData	= stageMap.GetStageMapData((short)count);
		if(stageMapData == null)
			return;
		
		// A gateway with mission state 2 is advanced past whatever isAlphaAni is. A normal stage
		// is advanced only when no result override happened.
		if( stageMapData.m_stageType == Asset_Common.StageType.Stage_Gateway )
		{
			if( _CStageData != null && _CStageData.MissionState == 2 )
			{
				int nextCount = count + 1;
				stageMapData = stageMap.GetStageMapData((short)nextCount);
				if( stageMapData != null &&
					stageMapData.m_stageType != Asset_Common.StageType.Stage_Gateway )
				{
					count = nextCount;
				}
			}
		}
		else
		if( isAlphaAni == true && _CStageData != null && _CStageData.MissionState == 2 )
		{	
			int nextCount = count + 1;
			stageMapData = stageMap.GetStageMapData((short)nextCount);
			if( stageMapData != null &&
				stageMapData.m_stageType != Asset_Common.StageType.Stage_Gateway )
			{
				count = nextCount;
			}
		}

		// InitStagePosition runs before UpdateStageCurrentIndex, so the gateway index is
		// recomputed even if the stage matches the previous call.
		m_uiMyInfo.SetDragPanelPosition(count);
		m_uiStageMapManager.SetAreaName((short)count);

		InitStagePosition();
		UpdateStageCurrentIndex(count);
	}
	//----------------Mode Select Event-----------------------------
	//GameMode 편입 시 UnSelectable을 SelectMode로 바꾸고 Select_Arcade페이지를 출력한다.

	private void OpenModeSelectMode()
	{
		if(m_mode[(int)eModeType.SelectMode] == null)
			return;

		// The game mode is reset before the timers start, because StartUpdateTimeRoulette hides
		// its timer unless GameState reports mode None.
		GameState.m_currentGameMode = Shared.CGameDefine.GameMode.eNone;

		m_mode[(int)eModeType.SelectMode].SetActive(true);
		SetDragPanel(m_dragPanelSelectMode);
		ActivateMainCameraDragBoxCollider(m_boxCenterSelectMode, m_boxSizeSelectMode);
		StartUpdateTimeRoulette();
		StartUpdateTimeDailyQuest();
		StartUpdateTimeWeekRanking();
        // 선택 모드 검사
		StartAutoOpenUI(Shared.CGameDefine.GameMode.eNone);
	}
	
	//StageMode 편입 시 Select_Arcade를 -> Mode_Stage, 그리고 패널을 출력한다.
	private void OpenModeGameStage()
	{
		// Needs both roots even though only the stage map panel is shown. The root objects
		// themselves are not toggled here.
		if(m_mode[(int)eModeType.GameStage] == null ||
		   m_mode[(int)eModeType.SelectMode] == null)
			return;

		GameState.m_currentGameMode		= Shared.CGameDefine.GameMode.eStage;

		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_StageMap, true );

		// Positions the player icon and scrolls before the drag surface switches to the stage
		// panel.
		SetStageMyPosition();

		SetDragPanel(m_dragPanelGameStage);
		ActivateMainCameraDragBoxCollider(m_boxCenterGameStage, m_boxSizeGameStage);
		ActiveEmptSpaceTouch(true);

		if(m_uiStageRewardHelper != null)
			m_uiStageRewardHelper.UpdateReward();

		// Runs the stage popup list last, so the checks see the map already positioned and the
		// reward state refreshed.
		StartAutoOpenUI( Shared.CGameDefine.GameMode.eStage );
	}


    //DailyRanking 편입 시 게임 모드를 설정한다.

	private void OpenModeGameDailyRanking()
	{
		GameState.m_currentGameMode = Shared.CGameDefine.GameMode.eDailyRanking;

		StartAutoOpenUI( Shared.CGameDefine.GameMode.eDailyRanking );
	}

	private void OpenUIDressShop()
	{
	}

	private void OpenUIEnchant()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_TeamSkill, true );
	}
	
	private void OpenUIDailyQuest()
	{
		if(m_uiQuestHelper == null)
			return;
		
		m_uiQuestHelper.OpenUI();
	}
	
	private void OpenUIRoulette()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_Roulette, true );
	}

	private void OpenUIMail()
	{
		Instance.m_uiMailHelper.Open(UIMailType.Mail);
	}

	private void OpenModeGameWeekRanking()
	{
		// Shows the mask and sends the detail, rank-list and friend-rank requests. m_currState is
		// not changed here; CheckOpenWeekRanking does that.
		if(m_WorldChallenge == null ||
		   m_mode[(int)eModeType.SelectMode] == null)
			return;
		
        // 네트워크로 데이터를 받는다.
        UnusualCheckWeekRanking();

		NetManager.Instance.C2P_RequestGetDetailRankInfo( AccountManager.Instance.User.userKey, 0 );
        NetManager.Instance.C2P_RequestGetRankList(0);
        NetManager.Instance.C2P_RequestGetFriendRankList( 0 );
	}

    //주간 랭킹 시 반응이 3초 이상 걸릴 경우 임의로 maskbox를 활성화 시킨다.

    private void UnusualCheckWeekRanking()
    {
        // Turns on the blocking box and schedules UnusualCloseWeekRanking by name after 3 seconds,
        // so the screen is released even if CheckOpenWeekRanking is never called.
        if( m_ControlBox_UI == null )
            return;

        m_ControlBox_UI.SetActive( true );

        Invoke("UnusualCloseWeekRanking", 3f);
    }

    /// <summary>
    /// Finishes the switch into week ranking: it cancels the 3-second fallback, hides the mask,
    /// closes and refreshes the previous mode, then stores the new mode state and game mode.
    /// Nothing changes if m_ControlBox_UI is unassigned, because the method returns before the
    /// switch.
    /// </summary>
    public void CheckOpenWeekRanking()
    {
        CancelInvoke("UnusualCloseWeekRanking");
        if( m_ControlBox_UI == null )
            return;

        m_ControlBox_UI.SetActive( false );

        //이전 씬을 OFF시키고
        FunCloseMode[(int)m_currState]();

        if(m_noticeIcon[(int)m_currState] != null)
        {
            m_noticeIcon[(int)m_currState].UpdateActive();
        }
        m_currState = eModeType.GameWeekRanking;
        GameState.m_currentGameMode		= Shared.CGameDefine.GameMode.eWeekRanking;

        // 편입시 검사
        StartAutoOpenUI( Shared.CGameDefine.GameMode.eWeekRanking );
    }

    private void UnusualCloseWeekRanking()
    {
        if( m_ControlBox_UI == null )
            return;

        m_ControlBox_UI.SetActive( false );
    }

	private void CloseModeGameWeekRanking()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_LatestWorldChallenge, false );
	}
	
	/// <summary>
	/// Stops the three countdown coroutines and detaches the drag surface. The select root stays
	/// active.
	/// </summary>
	private void CloseModeSelectMode()
	{
		SetDragPanel(null);
		DeactivateMainCameraDragBoxCollider();

		StopUpdateTimeRoulette();
		StopUpdateTimeDailyQuest();
		StopUpdateTimeWeekRanking();

	}
	
	private void CloseModeGameStage()
	{
		// Hides the stage map panel and clears the drag surface. The empty-space touch is turned
		// off by ChangeMode before the next mode opens.
		if(m_mode[(int)eModeType.GameStage] == null)
			return;

		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_StageMap, false );

		SetDragPanel(null);
		DeactivateMainCameraDragBoxCollider();
	}
	
	private void CloseModeGameMissionRanking()
	{
	}

	private void CloseUIDressShop()
	{
	}
	
	private void CloseUIEnchant()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_TeamSkill, false );
	}
	
	private void CloseUIDailyQuest()
	{
		if(m_uiQuestHelper == null)
			return;
		
		m_uiQuestHelper.Close();
	}
	
	private void CloseUIRoulette()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_Roulette, false );
	}

	private void CloseUIMail()
	{
        PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_Mail, false );
	}
	//----------------Mode Notice Event-----------------------------
	//GameMode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	private bool CheckNoticeSelectMode()
	{
		return false;
	}
	
	//StageMode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	private bool CheckNoticeGameStage()
	{
		return false;
	}
	
	//WeekRanking Mode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	private bool CheckNoticeGameWeekRanking()
	{
		// Lights the week-ranking icon when the world-challenge manager reports a reward.
		return WorldChallengeManager.GetInstance().IsReward();
	}

	//MissionRanking Mode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	private bool CheckNoticeGameMissionRanking()
	{
		return false;
	}

	//DressShop Mode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	private bool CheckNoticeUIDressShop()
	{
		return false;
	}

	//Enchant Mode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	private bool CheckNoticeUIEnchant()
	{
		return SkillManager.GetInstance().IsEnchantSkill();
	}

	//DailyQuest Mode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	private bool CheckNoticeUIDailyQuest()
	{
		return QuestManager.GetInstance().IsQuestStateReward();
    }

    //패널 드는게 넘 무거워서 별도로 체크한다.

	public bool CheckNoticeUIRoulette()
	{
        // Uses only the cached roulette count from user data, so no panel has to be loaded.
        Shared.CUserData user = NetManager.Instance.UserData;
        if(user == null)
            return false;

		return user.RouletteCount > 0;
	}
	
	//Mail Mode  대표 Icon을 활성화할 것인지 검사한다. 
	//반환값이 true : 대표 아이콘 활성화
	//false : 대표 아이콘 비활성화
	public bool CheckNoticeUIMail()
	{
        // 검사부터.
        Shared.CMailboxData data = NetManager.Instance.MailboxData;
        // Returns false until mailbox data exists. The flags are then read from the mail helper,
        // and any of the three being set lights the icon.
        if(data == null)
            return false;

        UINewLobby_Mail_Helper mail_helper = UILobbyManager.Instance.m_uiMailHelper;
        if(mail_helper == null)
            return false;

        return (mail_helper.IsMailNew() || mail_helper.IsGiftNew() || mail_helper.IsGMNew());
	}

    public void InitStagePosition()
    {
        m_updateStage = 0;
    }

	//----------------Remain Time-----------------------------------
	public void StartUpdateTimeRoulette()
	{
		// Hides the timer and stops the coroutine outside mode None or without user data.
		// Otherwise it stops and restarts by name, so repeated opens leave a single running
		// instance.
		if(m_timeRoulette == null || m_labelTimeRoulette == null)
			return;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(!GameState.IsGameMode_None() || userData == null)
		{
			m_timeRoulette.SetActive(false);
			m_labelTimeRoulette.gameObject.SetActive(false);
			StopUpdateTimeRoulette();
			return;
		}

		m_timeRoulette.SetActive(true);
		m_labelTimeRoulette.gameObject.SetActive(true);

		StopCoroutine("UpdateTimeRoulette");
		StartCoroutine("UpdateTimeRoulette");
	}

	public void StopUpdateTimeRoulette()
	{
		if(m_labelTimeRoulette == null)
			return;

		StopCoroutine("UpdateTimeRoulette");
	}

	/// <summary>
	/// Each tick measures the time to the next UTC midnight: tomorrow minus its time of day. At
	/// 21:30:15 UTC the remainder is 02:29:45 and shows as hh:mm:ss. Exactly at midnight the
	/// remainder is a full day, so Days is 1 and the "D - 1" form is used.
	/// </summary>
	private IEnumerator UpdateTimeRoulette()
	{
		if(m_labelTimeRoulette == null)
			yield break;

		TweenAlpha tweenAlpha = m_labelTimeRoulette.gameObject.GetComponent<TweenAlpha>();
		LocalizeManager localizeManager = LocalizeManager.Instance;

		while(true)
		{
			DateTime nowTime = DateTime.UtcNow;
			DateTime tomorrow = nowTime.AddDays(1d);
			DateTime resetTime = tomorrow.Subtract(tomorrow.TimeOfDay);
			TimeSpan remainTime = resetTime - nowTime;

			if(remainTime.Days == 0)
			{
				m_labelTimeRoulette.text = string.Format("{0} {1:00}:{2:00}:{3:00}", localizeManager.GetText(7001009, false), remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
			}
			else
			{
				m_labelTimeRoulette.text = string.Format("{0} D - {1:0}", localizeManager.GetText(7001009, false), remainTime.Days);
			}

			// Reapplying the font every tick lets the label follow a language change without a
			// restart.
			if(m_labelTimeRoulette.font != localizeManager.GetFont())
				m_labelTimeRoulette.font = localizeManager.GetFont();

			if(tweenAlpha != null)
			{
				// The label blinks only in the last six hours. Otherwise the tween is stopped and
				// alpha is forced back to 1, because a disabled tween can leave the label partly
				// faded.
				if(remainTime.Hours >= 6)
				{
					tweenAlpha.enabled = false;
					Color labelColor = m_labelTimeRoulette.color;
					labelColor.a = 1f;
					m_labelTimeRoulette.color = labelColor;
				}
				else
				{
					tweenAlpha.enabled = true;
				}
			}

			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Shows the quest timer only when QuestManager has a quest. Both m_timeDailyQuest and the
	/// coroutine's own label check are needed for it to run.
	/// </summary>
	public void StartUpdateTimeDailyQuest()
	{
		if(QuestManager.GetInstance().IsHasQuest())
		{
			m_timeDailyQuest.SetActive(true);
			StartCoroutine("UpdateTimeDailyQuest");
		}
		else
		{
			m_timeDailyQuest.SetActive(false);
		}
	}

	public void StopUpdateTimeDailyQuest()
	{
		StopCoroutine("UpdateTimeDailyQuest");
	}

	private IEnumerator UpdateTimeDailyQuest()
	{
		if(m_labelTimeDailyQuest == null)
			yield break;

		TweenAlpha tweenAlpha = m_labelTimeDailyQuest.gameObject.GetComponent<TweenAlpha>();
		LocalizeManager localizeManager = LocalizeManager.Instance;

		while(true)
		{
			// Checked every tick. When quests run out, the timer is hidden and the loop ends, so
			// StartUpdateTimeDailyQuest must run again to resume it.
			if(QuestManager.GetInstance().IsHasQuest())
			{
				m_timeDailyQuest.SetActive(true);
			}
			else
			{
				m_timeDailyQuest.SetActive(false);
				break;
			}

			DateTime tomorrow = DateTime.UtcNow.AddDays(1d);
			// Same midnight countdown as the roulette timer. tomorrow.Date is the next UTC
			// midnight.
			TimeSpan remainTime = tomorrow.Date - DateTime.UtcNow;

			if(remainTime.Days == 0)
			{
				m_labelTimeDailyQuest.text = string.Format("{0} {1:00}:{2:00}:{3:00}", localizeManager.GetText(7001009, false), remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
			}
			else
			{
				m_labelTimeDailyQuest.text = string.Format("{0} D - {1:0}", localizeManager.GetText(7001009, false), remainTime.Days);
			}

			if(m_labelTimeDailyQuest.font != localizeManager.GetFont())
				m_labelTimeDailyQuest.font = localizeManager.GetFont();

			if(tweenAlpha != null)
			{
				if(remainTime.Hours >= 6)
				{
					tweenAlpha.enabled = false;
					Color labelColor = m_labelTimeDailyQuest.color;
					labelColor.a = 1f;
					m_labelTimeDailyQuest.color = labelColor;
				}
				else
				{
					tweenAlpha.enabled = true;
				}
			}

			yield return new WaitForSeconds(1f);
		}
	}

	public void StartUpdateTimeWeekRanking()
	{
		StartCoroutine("UpdateTimeWeekRanking");
	}

	public void StopUpdateTimeWeekRanking()
	{
		StopCoroutine("UpdateTimeWeekRanking");
	}

	private IEnumerator UpdateTimeWeekRanking()
	{
		if(m_labelTimeWeekRanking == null)
			yield break;

		TweenAlpha tweenAlpha = m_labelTimeWeekRanking.gameObject.GetComponent<TweenAlpha>();
		LocalizeManager localizeManager = LocalizeManager.Instance;

		while(true)
		{
			string remainTime = string.Empty;
			// CommonTime fills the display text and decides whether to blink. When it does not
			// blink, alpha is forced to 1 for the same reason as the roulette timer.
			bool isBlink = CommonTime.GetRemainTime(ref remainTime);

			m_labelTimeWeekRanking.text = remainTime;

			if(m_labelTimeWeekRanking.font != localizeManager.GetFont())
				m_labelTimeWeekRanking.font = localizeManager.GetFont();

			if(tweenAlpha != null)
			{
				tweenAlpha.enabled = isBlink;
				Color labelColor = m_labelTimeWeekRanking.color;
				labelColor.a = isBlink ? labelColor.a : 1f;
				m_labelTimeWeekRanking.color = labelColor;
			}

			yield return new WaitForSeconds(1f);
		}
	}

	//----------------Auto Open UI----------------------------------
	public void DestroyAutoOpenUI()
	{
		// Called from DestroyMode, so lists left unfinished when the lobby is destroyed do not
		// carry over.
		m_dicAutoOpenUI.Clear();
	}

	// 마지막에 등록된 항목부터 실행된다.
	public void SetFunAutoOpenUI()
	{
		List<delegateAutoOpen> selectModeList = new List<delegateAutoOpen>();
		selectModeList.Add(AutoOpenSelectedMode);
		selectModeList.Add(AutoOpenTutorialUI);
		selectModeList.Add(AutoOpenNoticeWindow);
		selectModeList.Add(AutoOpenStageTutorialUI);
		selectModeList.Add(AutoOpenPresent);
		selectModeList.Add(AutoOpenPackageVip);
		selectModeList.Add(AutoOpenPackageTwoSlot);
		selectModeList.Add(AutoOpenPackageOneSlot);
		selectModeList.Add(AutoUserLevelUp);
		selectModeList.Add(AutoDailyEvent);
		selectModeList.Add(AutoNewDailyEvent);
		m_dicAutoOpenUI.Add(Shared.CGameDefine.GameMode.eNone, selectModeList);

		List<delegateAutoOpen> stageModeList = new List<delegateAutoOpen>();
		stageModeList.Add(AutoOpenNextStageUI);
		stageModeList.Add(AutoOpenAgainStageUI);
		stageModeList.Add(AutoOpenMissionAdvice);
		stageModeList.Add(AutoOpenReviewUI);
		stageModeList.Add(AutoNextStageReward);
		stageModeList.Add(AutoOpenStage);
		stageModeList.Add(AutoOpenRanking);
		m_dicAutoOpenUI.Add(Shared.CGameDefine.GameMode.eStage, stageModeList);
	}

	/// <summary>
	/// True while the select-mode list is unfinished, or while the current game mode still has
	/// queued checks.
	/// </summary>
	public bool IsAutoOpening()
	{
		if(m_dicAutoOpenUI.ContainsKey(Shared.CGameDefine.GameMode.eNone))
			return true;

		if(m_dicAutoOpenUI.ContainsKey(GameState.m_currentGameMode))
			return true;

		return false;
	}

	/// <summary>
	/// Only the key's presence matters. StartAutoOpenUI removes a key once its list is empty, so
	/// true means checks are still pending.
	/// </summary>
	public bool HasAutoOpenUI(Shared.CGameDefine.GameMode gameMode)
	{
		List<delegateAutoOpen> autoOpenList = null;
		return m_dicAutoOpenUI.TryGetValue(gameMode, out autoOpenList);
	}

	public void RemoveAutoOpenUI(Shared.CGameDefine.GameMode gameMode)
	{
		if(!m_dicAutoOpenUI.ContainsKey(gameMode))
			return;

		m_dicAutoOpenUI.Remove(gameMode);
	}

	/// <summary>
	/// Does nothing while the tutorial notice window flag is set. The list is left intact for a
	/// later call.
	/// </summary>
	public void StartAutoOpenUI(Shared.CGameDefine.GameMode gameMode)
	{
		if(m_uiLobbyTutorial.m_noticeWindow)
			return;

		List<delegateAutoOpen> autoOpenList = null;
		if(!m_dicAutoOpenUI.TryGetValue(gameMode, out autoOpenList))
			return;

		int count = autoOpenList.Count;
		if(count <= 0)
			return;

		// Walks from the end and removes each check after calling it, whether it opened something
		// or not. It stops at the first check that returns true and keeps the earlier entries for
		// the next call, such as the one made when a package panel closes. Example: if the
		// 11-entry select list's AutoNewDailyEvent returns false and AutoDailyEvent returns true,
		// 9 entries remain.
		for(int i = count - 1; i >= 0; i--)
		{
			bool opened = autoOpenList[i]();
			// Remove(item) drops the first equal delegate. Each list holds distinct methods, so
			// the entry removed is the one just called.
			autoOpenList.Remove(autoOpenList[i]);

			if(opened)
				break;
		}

		if(autoOpenList.Count <= 0)
			m_dicAutoOpenUI.Remove(gameMode);
	}

	private bool AutoNewDailyEvent()
	{
		// A stored value of 0 is the same condition under which Start plays the prologue, so event
		// popups wait until that has run.
		if(PlayerPrefs.GetInt("Key_IsPlayPrologue") == 0)
			return false;

		if(m_uiNewDailyEventHelper == null)
			return false;

		if(!EventManager.GetInstance().IsSucessNewDailyTime())
		{
			Singleton<TaskManager>.GetInstance().ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUINewDailyEvent, true);
			return false;
		}

		// The popup opens only inside the event time and only if the lobby task query for this
		// event succeeds.
		if(!Singleton<TaskManager>.GetInstance().ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUINewDailyEvent, true))
			return false;

		return m_uiNewDailyEventHelper.OpenUI(true);
	}

	public bool AutoDailyEvent()
	{
		if(PlayerPrefs.GetInt("Key_IsPlayPrologue") == 0)
			return false;

		if(m_uiDailyEventHelper == null)
			return false;

		if(!EventManager.GetInstance().IsSuccessDailyEventTime())
		{
			Singleton<TaskManager>.GetInstance().ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUIDailyEvent, true);
			return false;
		}

		if(!Singleton<TaskManager>.GetInstance().ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUIDailyEvent, true))
			return false;

		return m_uiDailyEventHelper.OpenUI(true);
	}

	private bool AutoUserLevelUp()
	{
		if(m_RewardHelper == null)
			return false;

		// Opens the level-up reward only if the level-up task is reported for the lobby.
		if(!Singleton<TaskManager>.GetInstance().ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUILevelUp, true))
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		m_RewardHelper.SetLevelUp(userData.Level);
		return true;
	}

	private bool AutoOpenRanking()
	{
		// Requires a Facebook ID, the network, the ranking task, and a result stage that equals
		// the latest progress entry and has mission state 2.
		if(!AccountManager.Instance.IsFacebookId)
			return false;

		if(m_uiRankingChangeHelper == null)
			return false;

		if(!GameConfig.Instance.m_onNetwork)
			return false;

		if(!Singleton<TaskManager>.GetInstance().ContainsTask(GameState.SCENE_TYPE.Lobby, eTask.AutoOpenUIRanking, true))
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		if(resultDB == null)
			return false;

		int stageKey = resultDB.StageDBKey;
		if(!m_uiStageMapManager.Check_CurrentPlayStage(stageKey))
			return false;

		if(stageKey != userData.StageList.Count)
			return false;

		CStageData stageData = userData.GetStageData(stageKey);
		if(stageData == null)
			return false;

		Dictionary<string, FriendInfo> friendList = Singleton<FriendManager>.GetInstance().GetFriendList();
		if(friendList == null || friendList.Count == 0)
			return false;

		List<string> passedFriendKeys = new List<string>();
		// Collects friends whose current stage equals the played stage. The mission-state test is
		// the same for every friend. The popup shows the first friend collected, which follows the
		// dictionary's enumeration order.
		foreach(KeyValuePair<string, FriendInfo> pair in friendList)
		{
			FriendInfo friend = pair.Value;
			if(friend.CurrentStage == stageKey && stageData.MissionState == 2)
				passedFriendKeys.Add(friend.UserKey);
		}

		if(passedFriendKeys.Count <= 0)
			return false;

		m_uiRankingChangeHelper.Open();
		m_uiRankingChangeHelper.SetUserData();
		m_uiRankingChangeHelper.SetFriendData(friendList[passedFriendKeys[0]]);
		return true;
	}

	private bool AutoOpenPackageOneSlot()
	{
		if(m_uiPackageOneSlotHelper == null)
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		DateTime today = DateTime.UtcNow.Date;
		string nextOpenDay = string.Empty;
		// Whole days in the configured exposure hours, for example 72 hours gives 3. Days today+1
		// through today+3 are searched for the configured week-start weekday, and the first match
		// becomes the next allowed open day.
		int exposingDays = GameConfig.Instance.m_ServivalExposingHour / 24;
		DayOfWeek weekInitDay = (DayOfWeek)GameConfig.Instance.m_WeekInitDay;

		for(int i = 0; i < exposingDays; i++)
		{
			DateTime day = today.AddDays(i + 1);
			if(string.Equals(day.DayOfWeek.ToString(), weekInitDay.ToString()))
			{
				nextOpenDay = day.ToString();
				break;
			}
		}

		if(string.IsNullOrEmpty(nextOpenDay))
			return false;

		// The saved day is written with DateTime.ToString and read with DateTime.Parse, so both
		// rely on the same culture. The popup stays suppressed until today reaches the saved day.
		string savedOpenDay = PlayerPrefs.GetString(Asset_Common.SurvivalPackageOpenDay);
		if(!string.IsNullOrEmpty(savedOpenDay))
		{
			if(today < DateTime.Parse(savedOpenDay))
				return false;
		}

		Asset_Cash cashTable = AssetTable.Instance.m_cashTable;
		if(cashTable == null)
			return false;

		PluginManager pluginManager = PluginManager.Instance;
		Dictionary<string, object> logData = pluginManager.JsonLogData;
		UserInfo user = AccountManager.Instance.User;

		foreach(KeyValuePair<string, Asset_PackageData> pair in cashTable.m_packageDic)
		{
			Asset_PackageData package = pair.Value;
			if(package == null || package.m_packageType != Shared.CGameDefine.ePackageType.Survival)
				continue;

			// Only a Survival package whose count matches the player's survival purchase count is
			// considered. If its game count differs from the week-ranking game count, the search
			// ends with no popup.
			if(package.m_packageCount != userData.SurvivalPackageCount)
				continue;

			if(PlayerDataBase.Instance.m_weekRankingGameCount != package.m_gameCount)
				break;

			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_PackageOneSlot, true);
			m_uiPackageOneSlotHelper.SetData(package);
			CommonUtility.SaveCache<string>(Asset_Common.SurvivalPackageOpenDay, nextOpenDay);

			logData.Clear();
			logData.Add("Now", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss:ff"));
			logData.Add("LanguageCD", LocalizeManager.Instance.GetCurrentSystemLanguage().ToString());
			logData.Add("MyUserLevel", (int)userData.Level);
			pluginManager.SendGameLog(2, 5, user.userKey, MiniJSON.Json.Serialize(logData));
			return true;
		}

		return false;
	}

	private bool AutoOpenPackageTwoSlot()
	{
		if(m_uiPackageTwoSlotHelper == null)
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		// Needs at least one failure. The saved yyyy-MM-dd string stops it from showing twice on
		// the same UTC day.
		if(userData.SumFailCount == 0)
			return false;

		string savedOpenDay = PlayerPrefs.GetString(Asset_Common.PackageOpenDay);
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		if(string.Compare(savedOpenDay, today) == 0)
			return false;

		Asset_Cash cashTable = AssetTable.Instance.m_cashTable;
		if(cashTable == null)
			return false;

		bool isLeftSet = false;
		PluginManager pluginManager = PluginManager.Instance;
		Dictionary<string, object> logData = pluginManager.JsonLogData;

		foreach(KeyValuePair<string, Asset_PackageData> pair in cashTable.m_packageDic)
		{
			Asset_PackageData package = pair.Value;
			if(package == null || package.m_packageType != Shared.CGameDefine.ePackageType.Novice)
				continue;

			if(package.m_packageCount != userData.NovicePackageCount)
				continue;

			// A Novice package qualifies when the failure total is a multiple of its game count.
			// For example, 6 failures fit a count of 3 but not 4.
			if(userData.SumFailCount % package.m_gameCount != 0)
				continue;

			// The first qualifying package fills the left slot and activates the panel. The right
			// slot, the saved day and the log are written only on a second match, which also stops
			// the walk.
			if(isLeftSet)
			{
				m_uiPackageTwoSlotHelper.SetDataRight(package);
				CommonUtility.SaveCache<string>(Asset_Common.PackageOpenDay, today);

				logData.Clear();
				logData.Add("Now", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss:ff"));
				logData.Add("LanguageCD", LocalizeManager.Instance.GetCurrentSystemLanguage().ToString());
				logData.Add("MyUserLevel", (int)userData.Level);
				pluginManager.SendGameLog(2, 4, AccountManager.Instance.User.userKey, MiniJSON.Json.Serialize(logData));
				return true;
			}

			isLeftSet = true;
			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_PackageTwoSlot, true);
			m_uiPackageTwoSlotHelper.SetDataLeft(package);
		}

		return false;
	}

	public bool AutoOpenPackageVip()
	{
		Asset_Cash cashTable = AssetTable.Instance.m_cashTable;
		if(cashTable == null)
			return false;

		Asset_VipData vipData = cashTable.GetAssetVipData(Asset_Common.TIdVip);
		if(vipData == null)
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		// Considered only after the VIP end date has passed and the configured auto stage has
		// mission state 2.
		if(userData == null || userData.VipEndDate >= DateTime.UtcNow)
			return false;

		CStageData stageData = userData.GetStageData(vipData.m_autoStage);
		if(stageData == null || stageData.MissionState != 2)
			return false;

		DateTime now = DateTime.UtcNow;
		string savedOpenDay = PlayerPrefs.GetString(Asset_Common.VipPackageOpenDay);
		if(!string.IsNullOrEmpty(savedOpenDay))
		{
			if(DateTime.Parse(savedOpenDay) > now)
				return false;
		}

		// Saves now plus the configured hours as the next allowed time before opening, so an
		// immediate second pass is suppressed.
		if(PlayerDataBase.Instance.SumGameCount < vipData.m_gameCount)
			return false;

		string nextOpenDay = now.AddHours(vipData.m_autoOpenHour).ToString();
		CommonUtility.SaveCache<string>(Asset_Common.VipPackageOpenDay, nextOpenDay);

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_BuyVIP, true);
		return true;
	}

	public bool AutoOpenPresent()
	{
		if(m_RewardHelper == null)
			return false;

		return m_RewardHelper.CheckMail();
	}

	private bool AutoOpenAgainStageUI()
	{
		// Acts only when the result exit is "again" and no stage info or ready panel is already
		// open.
		if(!GameConfig.Instance.m_onNetwork)
			return false;

		if(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_StageInfo))
			return false;

		if(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_StageReady))
			return false;

		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		if(resultDB == null || resultDB.ExitType != Asset_Common.ExitType.eAgain)
			return false;

		UINewLobby_StageInfo_StepControl stepControl = Instance.m_uiStageMapManager.Get(resultDB.StageDBKey);
		if(stepControl != null)
		{
			UINewLobby_StageInfo_Content content = stepControl.m_parent.GetComponent<UINewLobby_StageInfo_Content>();
			if(content != null)
			{
				content.OpenPanel_StageInfo();
				m_uiStageInfoHelper.Open();
			}
		}

		Debug.Log(string.Format("Again Stage: {0}:{1}", resultDB.ExitType.ToString(), resultDB.NextDBKey.ToString()));
		// Resetting the exit to home stops the same result from reopening the panel. Returning
		// false lets the next stage check run in the same pass.
		resultDB.ExitType = Asset_Common.ExitType.eHome;
		return false;
	}

	private bool AutoOpenMissionAdvice()
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		if(userData.StageList.Count == 0)
			return false;

		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		if(resultDB == null)
			return false;

		// Acts when the played stage is current but does not have mission state 2, and the latest
		// progress entry has reached the stage key the mode table gives for BotEnchant.
		if(!m_uiStageMapManager.Check_CurrentPlayStage(resultDB.StageDBKey))
			return false;

		CStageData stageData = userData.StageList.Find(stage => stage.Stage == resultDB.StageDBKey);
		if(stageData != null && stageData.MissionState == 2)
			return false;

		AssetTable_Mode modeTable = AssetTable.Instance.m_modeTable;
		if(modeTable == null)
			return false;

		int openStageKey = modeTable.GetDataDBStageKey(Shared.CGameDefine.eModeType.BotEnchant);
		if(userData.StageList[userData.StageList.Count - 1].Stage < openStageKey)
			return false;

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Mission_Advice, true);
		// Returns false after opening, so the stage list continues past this popup.
		return false;
	}

	private bool AutoNextStageReward()
	{
		if(m_uiStageMapManager == null || m_uiMyInfo == null || m_uiFriendInfo == null)
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		if(resultDB == null)
			return false;

		int stageKey = resultDB.StageDBKey;
		if(!m_uiStageMapManager.Check_CurrentPlayStage(stageKey))
			return false;

		if(m_uiStageMapManager.Check_CurrentPlayStageClear(stageKey))
			return false;

		// The played stage must be the newest progress entry. Indexing stageKey - 1 relies on the
		// progress list holding stage keys from 1 in order.
		if(userData.StageList.Count != stageKey)
			return false;

		CStageData stageData = userData.StageList[stageKey - 1];
		if(stageData.MissionState != 2)
			return false;

		if(m_uiStageRewardHelper == null)
			return false;

		// Blocks input for 1.1 seconds while the reward plays. The return value of PlayNext
		// decides whether the chain stops.
		OpenControlBox_UI(1.1f);
		return m_uiStageRewardHelper.PlayNext();
	}

	private bool AutoOpenStage()
	{
		if(m_uiStageMapManager == null || m_uiMyInfo == null || m_uiFriendInfo == null)
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		if(resultDB == null)
			return false;

		int stageKey = resultDB.StageDBKey;
		if(!m_uiStageMapManager.Check_CurrentPlayStage(stageKey))
			return false;

		if(m_uiStageMapManager.Check_CurrentPlayStageClear(stageKey))
			return false;

		if(userData.StageList.Count != stageKey)
			return false;

		CStageData stageData = userData.GetStageData(stageKey);
		if(stageData.MissionState != 2)
			return false;

		int nextStageKey = stageKey + 1;
		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if(stageMap == null)
			return false;

		StageMapData nextMapData = stageMap.GetStageMapData((short)nextStageKey);
		if(nextMapData == null)
			return false;

		// If the next stage's type value is not 0 and it already has mission state 2, no unlock
		// event is played.
		if(nextMapData.m_stageType != 0)
		{
			CStageData nextStageData = userData.GetStageData(nextStageKey);
			if(nextStageData != null && nextStageData.MissionState == 2)
				return false;
		}

		// The mask covers 3.6 seconds of the unlock event. For home and next exits, the view
		// scrolls back to the played stage so the event is visible.
		OpenControlBox_UI(3.6f);
		m_uiStageMapManager.ActiveCurrentStepSpotAchievementEvent(stageKey, stageData.MissionState, stageData.AchieveStar, (short)nextStageKey);

		if(resultDB.ExitType == Asset_Common.ExitType.eHome || resultDB.ExitType == Asset_Common.ExitType.eNext)
			m_uiMyInfo.SetDragPanelPosition(stageKey);

		return true;
	}

	private bool AutoOpenNoticeWindow()
	{
		return NoticeWindowManager.GetInstance().Open();
	}

	/// <summary>
	/// As the first entry in the select list it runs last. It switches into the mode matching the
	/// game state left from play, and returning true ends the walk.
	/// </summary>
	private bool AutoOpenSelectedMode()
	{
		if(GameState.IsGameMode_Story())
		{
			ChangeMode(eModeType.GameStage);
		}
		else
		if(GameState.IsGameMode_WeekRanking())
		{
			ChangeMode(eModeType.GameWeekRanking);
		}
		else
		if(GameState.IsGameMode_DailyRanking())
		{
			ChangeMode(eModeType.GameMissionRanking);
		}

		return true;
	}

	/// <summary>
	/// The bot, jetpack and bot-upgrade tutorials are tried in that order, and the first one that
	/// opens stops the check.
	/// </summary>
	private bool AutoOpenStageTutorialUI()
	{
		if(m_uiLobbyTutorial.m_botTutorial.OpenTutorial())
			return true;

		if(m_uiLobbyTutorial.m_jetPackTutorial.OpenTutorial())
			return true;

		if(m_uiLobbyTutorial.m_botUpgradeTutorial.OpenTutorial())
			return true;

		return false;
	}

	private bool AutoOpenTutorialUI()
	{
		return m_uiLobbyTutorial.m_skillEnchantTutorial.OpenTutorial(false);
	}

	public bool AutoOpenReviewUI()
	{
		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		if(resultDB == null)
			return false;

		// Only the first completion of a non-gateway stage with the review flag and mission state
		// 2 triggers the review check. Returning false lets the chain continue.
		if(!resultDB.IsStageFirst)
			return false;

		int stageKey = resultDB.StageDBKey;
		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if(stageMap == null)
			return false;

		StageMapData stageMapData = stageMap.GetStageMapData((short)stageKey);
		if(stageMapData == null)
			return false;

		if(stageMapData.m_stageType == Asset_Common.StageType.Stage_Gateway)
			return false;

		if(!stageMapData.m_reviewOpen)
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		CStageData stageData = userData.GetStageData(stageKey);
		if(stageData == null || stageData.MissionState != 2)
			return false;

		PluginManager.Instance.CheckReview(stageKey);
		return false;
	}

	private bool AutoOpenNextStageUI()
	{
		if(!GameConfig.Instance.m_onNetwork)
			return false;

		// Returning true while a stage panel is already open stops the walk and keeps the
		// remaining stage checks for a later call.
		if(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_StageInfo))
			return true;

		if(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_StageReady))
			return true;

		PlayerDataBase_Result resultDB = PlayerDataBase.Instance.m_resultDB;
		if(resultDB == null)
			return false;

		StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
		if(stageMap == null)
			return false;

		StageMapData nextMapData = stageMap.GetStageMapData(resultDB.NextDBKey);
		if(nextMapData == null)
			return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if(userData == null)
			return false;

		if(resultDB.NextDBKey == -1 || resultDB.ExitType == Asset_Common.ExitType.eAgain)
			return false;

		// A next key on a gateway with mission state 2 is moved one past the gateway and then
		// handled as a normal next stage below. Otherwise, a next exit, or a home exit after the
		// played stage reached mission state 2, opens the gate panel and records the gate key for
		// ActiveGateWay.
		if(nextMapData.m_stageType == Asset_Common.StageType.Stage_Gateway)
		{
			CStageData gateStageData = userData.GetStageData(resultDB.NextDBKey);
			if(gateStageData != null && gateStageData.MissionState == 2)
			{
				resultDB.NextDBKey++;
			}
			else
			{
				CStageData playStageData = userData.GetStageData(resultDB.StageDBKey);
				if(resultDB.ExitType == Asset_Common.ExitType.eNext ||
				   (resultDB.ExitType == Asset_Common.ExitType.eHome && playStageData != null && playStageData.MissionState == 2))
				{
					m_GatewayHelper.m_gateStageTid = resultDB.NextDBKey;

					UINewLobby_StageInfo_StepControl gateStepControl = m_uiStageMapManager.Get(resultDB.NextDBKey);
					if(gateStepControl != null)
					{
						UINewLobby_StageInfo_Content gateContent = gateStepControl.m_parent.GetComponent<UINewLobby_StageInfo_Content>();
						if(gateContent != null)
							gateContent.OpenPanel_GateStageInfo();
					}

					Debug.Log(string.Format("Gateway Next Stage: {0}:{1}", resultDB.ExitType.ToString(), resultDB.NextDBKey.ToString()));
					// Resetting the exit to home after showing the panel stops it from reopening
					// on the next lobby entry.
					resultDB.ExitType = Asset_Common.ExitType.eHome;
					return true;
				}
			}
		}

		// For a plain next exit the next stage's info panel opens. Returning false still lets
		// later checks in the stage list run.
		if(resultDB.ExitType == Asset_Common.ExitType.eNext)
		{
			UINewLobby_StageInfo_StepControl stepControl = m_uiStageMapManager.Get(resultDB.NextDBKey);
			if(stepControl != null)
			{
				UINewLobby_StageInfo_Content content = stepControl.m_parent.GetComponent<UINewLobby_StageInfo_Content>();
				if(content != null)
				{
					content.OpenPanel_StageInfo();
					m_uiStageInfoHelper.Open();
				}
			}

			Debug.Log(string.Format("Next Stage: {0}:{1}", resultDB.ExitType.ToString(), resultDB.NextDBKey.ToString()));
			resultDB.ExitType = Asset_Common.ExitType.eHome;
			return false;
		}

		return false;
	}

	//----------------Direct Notice---------------------------------
	public void UpdateDirectNoticeState()
	{
		// A side lights up if any flag on that side has an icon check that returns true. Once a
		// side is on, its later flags skip the check call.
		bool activeLeft = false;
		bool activeRight = false;

		for(int i=0, count=m_directNoticeFlag.Length; i<count; i++)
		{
			UIDirectNoticeFlag flag = m_directNoticeFlag[i];
			if(flag == null || m_noticeIcon[(int)flag.m_mode] == null)
				continue;

			if(!activeLeft && flag.IsLeft())
				activeLeft = m_noticeIcon[(int)flag.m_mode].FunCheckState();

			if(!activeRight && flag.IsRight())
				activeRight = m_noticeIcon[(int)flag.m_mode].FunCheckState();
		}

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_SelectModeDirectNoticeLeft, activeLeft);
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_SelectModeDirectNoticeRight, activeRight);
	}

	public Vector3 GetDirectNotice_LeftPosition()
	{
		// Starts at z = -30. With more than two open top-left buttons it shifts right by the x
		// scale of the first icon.
		Vector3 position = Vector3.zero + Vector3.forward * -30f;
		if(m_uiMainButtonTL.GetOpenButtonCount() > 2)
			position.x += m_uiMainButtonTL.m_Icon[0].transform.localScale.x;

		return position;
	}

	public Vector3 GetDirectNotice_RightPosition()
	{
		Vector3 position = Vector3.zero + Vector3.forward * -30f;
		if(m_uiSNSLogin_TL.GetActiveCount() > 2)
			position.x -= m_uiSNSLogin_TL.m_Icon.transform.localScale.x;

		return position;
	}

	/// <summary>
	/// The first flag on the given side whose icon check passes picks the position: the roulette
	/// icon's parent (left) or the enchant icon's parent (right), moved 50 units toward negative x.
	/// The right result is negated. Example: an enchant parent at (-300, 20, 0) gives (-350, 20,
	/// 0), which is returned as (350, -20, 0).
	/// </summary>
	public Vector3 GetNoticePosition(eDirect direct)
	{
		Vector3 position = Vector3.zero;

		for(int i=0, count=m_directNoticeFlag.Length; i<count; i++)
		{
			UIDirectNoticeFlag flag = m_directNoticeFlag[i];
			if(flag == null || flag.m_direct != direct)
				continue;

			if(!m_noticeIcon[(int)flag.m_mode].FunCheckState())
				continue;

			if(direct == eDirect.Left)
			{
				position = m_noticeIcon[(int)eModeType.UIRoulette].transform.parent.localPosition - Vector3.right * 50f;
			}
			else
			if(direct == eDirect.Right)
			{
				position = m_noticeIcon[(int)eModeType.UIEnchant].transform.parent.localPosition - Vector3.right * 50f;
			}
			break;
		}

		return (direct == eDirect.Left) ? position : -position;
	}

    private void OnGameCenterSignInClick()
    {
        // 연결되어 있지 않으면
        if(!GameCenterManager.GetInstance().CheckConnect())
        {
            // Connects through Google Play on Android and Game Center on iPhone. Other platforms
            // do nothing.
            if( Application.platform == RuntimePlatform.Android )
            {
                PluginManager.Instance.ConnectToGooglePlus();
            }
            else
            if( Application.platform == RuntimePlatform.IPhonePlayer )
            {
                PluginManager.Instance.ConnectToAppleGameCenter();
            }
        }
    }

    /// <summary>
    /// The sign-in result is not used. Every connect callback, and the call in Start, simply
    /// invokes ActionSocial.
    /// </summary>
    private void OnGameCenterSignIn(bool IsSignIn)
    {
        if(ActionSocial == null)
            return;

        ActionSocial();
    }

	//Gamecenter Button
	private void OnButtonAchievementClick()
	{
		// Each game-center button below shows its screen when connected, and otherwise starts
		// sign-in instead.
		if( GameCenterManager.GetInstance().CheckConnect() )
		{
			Achievements.GetInstance().Show();
		}
		else
		{
			OnGameCenterSignInClick();
		}
	}

	//Gamecenter Button
	private void OnButtonLeaderboardClick()
	{
		if( GameCenterManager.GetInstance().CheckConnect() )
		{
			Leaderboard.GetInstance().Show();
		}
		else
		{
			OnGameCenterSignInClick();
		}
	}

	//Gamecenter Button
	private void OnButtonGiftClick()
	{
		if( GameCenterManager.GetInstance().CheckConnect() )
		{
			PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_Gift, true );
		}
		else
		{
			OnGameCenterSignInClick();
		}
	}

	//Gamecenter Button
	private void OnButtonQuestClick()
	{
		if( GameCenterManager.GetInstance().CheckConnect() )
		{
			Quest.GetInstance().Show();
		}
		else
		{
			OnGameCenterSignInClick();
		}
	}

	//Package
	public void ClosePanel_PackageOneSlot()
	{
		// Resumes the select-mode popup chain only if the panel was actually open, so closing an
		// already hidden panel does not trigger further popups.
		if(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_PackageOneSlot) == true)
		{
			PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_PackageOneSlot, false );
			StartAutoOpenUI( Shared.CGameDefine.GameMode.eNone );
		}
		else
		{
			PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_PackageOneSlot, false );
		}
	}


	public void ButtonClosePanel_PackageOneSlot()
	{
		// The confirmation box calls back by method name on this object: the yes callback closes
		// the panel and resumes popups, the no callback only closes the box.
		m_uiCommonMessage.OpenMessagePanelYesNo(3024003, gameObject,"ApplyClosePanel_PackageOneSlot", gameObject, "CancelClosePanel_Package");
	}

	public void ApplyClosePanel_PackageOneSlot()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_PackageOneSlot, false );
		StartAutoOpenUI( Shared.CGameDefine.GameMode.eNone );
		m_uiCommonMessage.CloseMsgBox();
	}


	public void ClosePanel_PackageTwoSlot()
	{
		if(PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Lobby_PackageTwoSlot) == true)
		{
			PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_PackageTwoSlot, false );
			StartAutoOpenUI( Shared.CGameDefine.GameMode.eNone );
		}
		else
		{
			PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_PackageTwoSlot, false );
		}
	}

	public void ButtonClosePanel_PackageTwoSlot()
	{
		m_uiCommonMessage.OpenMessagePanelYesNo(3024003, gameObject,"ApplyClosePanel_PackageTwoSlot", gameObject, "CancelClosePanel_Package");
	}

	public void ApplyClosePanel_PackageTwoSlot()
	{
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_PackageTwoSlot, false );
		StartAutoOpenUI( Shared.CGameDefine.GameMode.eNone );
		m_uiCommonMessage.CloseMsgBox();
	}

	public void CancelClosePanel_Package()
	{
		m_uiCommonMessage.CloseMsgBox();
	}

	// LevelUp
	public void OpenPanel_LevelUp()
	{
		if(m_uiLevelUpHelper == null)
			return;
		
		m_uiLevelUpHelper.OpenAlpha();
	}

	//<<ControlBox_UI>>
	public void OpenControlBox_UI(float time)
	{
		// Blocks input until CloseControlBox_UI runs after the given seconds. Each call schedules
		// its own Invoke, and CloseControlBox_UI cancels all that are pending.
		if( m_ControlBox_UI == null )
			return;
		
		m_ControlBox_UI.SetActive( true );
		
		Invoke("CloseControlBox_UI", time);
	}
	
	public void CloseControlBox_UI()
	{
		// CancelInvoke by name removes every scheduled close, so an early manual close does not
		// leave a later one to fire.
		CancelInvoke("CloseControlBox_UI");
		
		if( m_ControlBox_UI == null )
			return;
		
		m_ControlBox_UI.SetActive( false );
	}
	
	public void ActiveControlBox_PlugIn(bool active)
	{
		if( m_ControlBox_PlugIn == null )
			return;
		
		m_ControlBox_PlugIn.SetActive( active );
	}

	public void OnInviteButtonClicked()
	{
        LocalizeManager localizeManager = LocalizeManager.Instance;
		string title = localizeManager.GetText(5117);
		string content = string.Format(localizeManager.GetText(5118), AccountManager.Instance.User.nickname);
        PluginManager.Instance.InviteFacebookFriend(title, content);
	}

    //////////////////////////////////////////////////////////////////////////
    public void EmptySpaceTouch()
    {
        StageFriendManager.GetInstance().ActiveSlot(null);
    }

    public void OpenSendHeart()
    {
        m_uiFriend.GetComponent<PanelFriend>().OpenSendHeart();
    }

    public void OpenAskHeart()
    {
        m_uiFriend.GetComponent<PanelFriend>().OpenAskHeart();
    }
    
    //////////////////////////////////////////////////////////////////////////
    public void ActiveGateWay()
    {
        StartCoroutine(_ActiveGateWay());
    }

    /// <summary>
    /// Timed gate-opening sequence under a 7-second input mask: wait 0.4 s, effect off, wait 0.2 s,
    /// open event, wait 0.5 s, first step opens, wait 2.5 s, lock off. The next stage's step event
    /// then runs, with a wait of its returned duration plus 1.5 s, before that stage's info opens
    /// with a next exit.
    /// </summary>
    private IEnumerator _ActiveGateWay()
    {
        instance.OpenControlBox_UI(7f);

        yield return new WaitForSeconds(0.4f);

        // Reads the gate key stored by AutoOpenNextStageUI, so that check must have run first.
        short _GateID = (short)m_GatewayHelper.m_gateStageTid;

        UINewLobby_StageMapManager stageMapManager = UILobbyManager.Instance.m_uiStageMapManager;
        UINewLobby_StageInfo_StepControl gateStepControl = stageMapManager.Get(_GateID);
        if(gateStepControl != null)
        {
            gateStepControl.ActiveOpenGateEffect(false);
            
            yield return new WaitForSeconds(0.2f);

            gateStepControl.OpenEvent();

            yield return new WaitForSeconds(0.5f);

            gateStepControl.m_stepList[0].ActiveStepOpen(true);
        }

        yield return new WaitForSeconds(2.5f);

        if(gateStepControl != null)
            gateStepControl.ActiveOpenGateLock(false);

        float fdelayTime = 0f;
        UINewLobby_StageInfo_StepControl nextStepControl = stageMapManager.Get((short)(_GateID + 1));
        if(nextStepControl != null)
        {
            fdelayTime = nextStepControl.ActiveStepOnEvent() + 1.5f;
        }

        yield return new WaitForSeconds(fdelayTime);


        UINewLobby_StageInfo_Helper _StageInfoHelper = UILobbyManager.Instance.m_uiStageInfoHelper;
        if (_StageInfoHelper == null)
            yield break;
        
        _StageInfoHelper.Init();
        _StageInfoHelper.SetStageTID((short)(_GateID + 1), Asset_Common.ExitType.eNext);


        StageMapXml stageMap = AssetTable.Instance.m_StageTable.m_stageMapXml;
        if(stageMap == null)
            yield break;

        StageMapData stageMapData = stageMap.GetStageMapData((short)( _GateID ));
        if(stageMapData == null)
            yield break;
        
        // The review prompt is offered only for gates whose map data has the review flag set.
        if(!stageMapData.m_reviewOpen)
            yield break;


		PluginManager.Instance.CheckReview( _GateID );
	}

	/// <summary>
	/// Opens the event panel only inside its event time. The argument is passed through to the
	/// helper unchanged.
	/// </summary>
	public void OpenDailyEvent(bool next)
	{
		if(m_uiDailyEventHelper == null)
			return;

		if( EventManager.GetInstance().IsSuccessDailyEventTime() == false )
			return;

		m_uiDailyEventHelper.OpenUI(next);
	}

	public void OpenNewDailyEvent(bool next)
	{
		if(m_uiNewDailyEventHelper == null)
			return;

		if( EventManager.GetInstance().IsSucessNewDailyTime() == false )
			return;
		

		m_uiNewDailyEventHelper.OpenUI(next);
	}

    public void OpenLevelUpUI()
    {
        if(m_RewardHelper == null)
            return;

        Shared.CUserData userData = NetManager.Instance.UserData;
        if(userData == null)
            return;

        m_RewardHelper.SetLevelUp(userData.Level);
    }

    #region NETWORK에 영향이 가는 함수들
    //네트워크에 영향 받는다.
    //////////////////////////////////////////////////////////////////////////
    //NETWORK PART
    //////////////////////////////////////////////////////////////////////////
    public bool connectWorldChallenge
    {
        get { return m_connectWorldChallenge; }
        set { m_connectWorldChallenge = value; }
    }

    /// <summary>
    /// Returns true while the profile is incomplete. The team name is checked first (the literal
    /// "No Name"), then the nation (0 or missing from the nation table). The argument only controls
    /// whether the matching creation UI is shown.
    /// </summary>
    public bool ActiveCreateUserData(bool openCreateUI)
    {
        //NetWork를 수립중이지 않으면, false를 리턴한다.

		Shared.CUserData userData = NetManager.Instance.UserData;
        if(userData == null)
            return false;

        // 팀 명을 생성하지 않았을 경우
		if( userData.TeamName.Equals("No Name") == true)
		{
            if (openCreateUI)
			    ActiveTeamNameHelper();

            return true;
		}
        else

            // 국가코드가 없으면, Nation Panel 출력
			if( userData.Nation == 0
				|| AssetTable.Instance.m_nationTable.GetNationData(userData.Nation) == null)
		{
            if (openCreateUI)
            {
				ActiveNationSlectHelper();
            }

            return true;
		}

        return false;
    }

    // 팀 명 창 활성/비활성
    public void ActiveTeamNameHelper( bool active = true )
    {
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_TeamName, active);
    }

    // 국가 선택 창 활성/비활성
    public void ActiveNationSlectHelper( bool active = true )
    {
        // Closing the nation helper also clears connectWorldChallenge, ending the diversion set by
        // EnablePanel_Ready.
        if (active == true)
			m_uiNationSelectHelper.Open();
        else
        {
            connectWorldChallenge = false;
			m_uiNationSelectHelper.Close();
        }
    }

	// 소셜 선택 창 활성/비활성
	public void ActiveAccountSelectHelper(bool active = true)
	{
		// Always hides the account-login panel and sets the account-select panel to the requested
		// state.
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_AccountLogin, false );
		PanelManager.GetInstance().Active( PanelManager.PanelType.Lobby_AccountSelect, active);
	}

    /// <summary>
    ///  스테이지 정보
    /// </summary>
    public void OpenStageTip()
    {       
        
        if( m_uiStageTipHelper == null )
            return;
        
        PlayerDataBase_FieldStage _FieldStage = PlayerDataBase.Instance.m_fieldStageDB;
        // A missing field stage, or a key of 0 or less, leaves the tip closed.
        if( _FieldStage == null ||
            _FieldStage.m_fieldStage.DpStageDBKey <= 0 )
            return;
        
        m_uiStageTipHelper.Open();
        m_uiStageTipHelper.SetData( (short)_FieldStage.m_fieldStage.DpStageDBKey );
    }
    #endregion NETWORK에 영향이 가는 UI || 함수들

    #endregion MODE 관련

	//================================================================
	//======================LOBBY=====================================
	//================================================================
	#region LOBBY
	public static bool CheckUsedKey_LobbyTutorial(int order, int tutorialKey)
	{
		// Examples: order 3 and key 3 checks 2, 1, 3 and returns true. Order 2 and key 3 returns
		// false. Order 0, or any order above the table length, returns false.
		if(order <= 0 || order > LobbyTutorialOrderBuffer.Length)
			return false;

		for(int i = 0; i < order; i++)
		{
			if(LobbyTutorialOrderBuffer[i] == tutorialKey)
				return true;
		}

		return false;
	}

	private void Awake()
	{
		// Subscribed here and removed in OnDestroy, so the manager's delegate does not keep a
		// destroyed lobby alive.
		GameCenterManager.GetInstance().m_ConnectDelegate += OnGameCenterSignIn;
		Resources.UnloadUnusedAssets();
	}

	private void OnDestroy()
	{
		GameCenterManager.GetInstance().m_ConnectDelegate -= OnGameCenterSignIn;
		instance = null;

		// Cancels pending mask closes and the week-ranking fallback, and stops the timer
		// coroutines, before DestroyMode clears the tables.
		CancelInvoke();
		StopAllCoroutines();
		DestroyMode();
	}

	private IEnumerator Start()
	{
		OnGameCenterSignIn(GameCenterManager.GetInstance().CheckConnect());

		GameState.IsLoadingExt = false;
		GameState.Instance.UpdateGameState();
		Singleton<TaskManager>.GetInstance().RunTask(GameState.SCENE_TYPE.Lobby);
		BillingManager.Instance.Create();

		// The auto-open lists must exist before InitMode, because InitOpenMode starts the
		// select-mode list. CloseControlBox_UI clears any input mask left from earlier.
		SetFunAutoOpenUI();
		InitTop();
		InitMail();
		InitMainButtonBR();
		InitStageReady();
		InitStageMapManager();
		InitRewardRuby();
		NoticeWindowManager.GetInstance().Check();
		CloseControlBox_UI();
		InitMode();

		BGMManager.Instance.Play(0);

		if(GameConfig.Instance.m_onNetwork)
		{
			NetManager.Instance.C2P_ReportScene("lobby");
			UIBusyMark.Instance.Hide(true);
			Singleton<FriendManager>.GetInstance().Update();

			// 프롤로그를 아직 보지 않았으면 재생한다.
			if(PlayerPrefs.GetInt("Key_IsPlayPrologue") == 0)
			{
				// On first entry, the movie starts without waiting while the prologue dialog is
				// awaited. The friend list and invites are requested only after that.
				StartCoroutine(MovieManager.GetInstance().Play("play.mp4", false, m_Camera, true));
				yield return StartCoroutine(UIDialogSceneControl.Instance.PlayPrologue());
			}

			Singleton<FriendManager>.GetInstance().C2P_RequestFriendList();
			PluginManager.Instance.SendRequestInvite();
		}
	}

	public void FinishedLobbyEnd()
	{
	}

	private void OnBackButton()
	{
		m_uiNewMessage.m_message.CloseMessagePanel();
		m_uiNewMessage.m_message.CloseMessagePanelShopWithdrawal();
	}

	private void BeginTweenAlpha(GameObject go, float duration)
	{
		TweenAlpha.Begin(go, duration, 1f);
	}

	private void EndTweenAlpha(GameObject go, float duration)
	{
		TweenAlpha.Begin(go, duration, 0f);
	}

	private IEnumerator StartPlayStage(float delayTime)
	{
		// Waits for the fade, then loads the play scene asynchronously, passing the current time
		// plus 3 seconds.
		FinishedLobbyEnd();

		yield return new WaitForSeconds(delayTime);

		GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Play, Time.time + 3f, true);
	}

	private void StartPlayLoadingPrefab()
	{
		if(!GameConfig.Instance.m_onNetwork)
			return;

		Shared.CUserData userData = NetManager.Instance.UserData;
		PlayerDataBase playerDB = PlayerDataBase.Instance;
		// When the character type is 0, the player's main character, gear and two pets from user
		// data are copied into the field data before loading.
		if(playerDB.m_charType == 0)
		{
			playerDB.m_fieldCharDB.SetFieldChar(userData, userData.MainCharID);
			playerDB.m_fieldGearDB.SetFieldGear(userData, userData.MainEquipID);
			playerDB.m_fieldBotDB.SetFieldBot(userData, userData.MainPetID1, userData.MainPetID2);
		}

		if(m_StageReadyHelper != null)
			m_StageReadyHelper.m_LobbyItemControl.ReadySetLobbyItem();
	}

	private void StartPlayInit()
	{
		GameDataBase.Instance.Reset_StartPlay();
		PlayerDataBase.Instance.Reset_StartPlay();
		AssetTable.Instance.m_ItemTable.Reset_StartPlay();
	}

	public void RequestStartGame()
	{
		if(GameConfig.Instance.m_onNetwork)
		{
			// Story play starts with the field stage key. Week ranking sends the fixed key 1000,
			// the same one SetRankStageInfo writes. Offline play loads the scene directly.
			if(GameState.IsGameMode_Story())
			{
				NetManager.Instance.C2P_RequestStartGame(false, PlayerDataBase.Instance.m_fieldStageDB.m_fieldStage.DpStageDBKey);
			}
			else
			if(GameState.IsGameMode_WeekRanking())
			{
				NetManager.Instance.C2P_RequestStartGame(false, 1000);
			}
		}
		else
		{
			GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Play, 0f, true);
		}
	}

	public void SetRankStageInfo()
	{
		if(GameState.IsGameMode_Story())
			return;

		PlayerDataBase_FieldStage fieldStage = PlayerDataBase.Instance.m_fieldStageDB;
		if(fieldStage == null)
			return;

		// Sets the field stage to the same fixed key RequestStartGame sends for week ranking, then
		// copies the week-rank best score if a record exists.
		fieldStage.SetFieldStageInfo(1000);
		fieldStage.Init();

		WorldChallenge_Record record = Instance.m_WorldChallenge.m_Record;
		if(record != null)
			fieldStage.StageBestScore = record.WeekRankBestScore;
	}

	public void StartPlayMode()
	{
		StartPlayInit();
		StartPlayLoadingPrefab();

		// The delay is 0 when the loading UI skips its fade, and otherwise the fade time plus 0.1
		// seconds, so the scene load starts after the fade finishes.
		bool isSkipFade = m_LoadingHelper.StartLoadingUI(false);
		if(isSkipFade)
			StartCoroutine(StartPlayStage(0f));
		else
			StartCoroutine(StartPlayStage(m_LoadingHelper.m_FadeTime + 0.1f));
	}

	private void InitTop()
	{
		if(m_uiTop == null)
			return;

		m_uiTop.Init();
	}

	public void InitMainButtonBR()
	{
		if(m_uiMainButtonBR == null)
			return;
	}

	private void InitMail()
	{
		if(m_uiMailHelper == null)
			return;

		m_uiMailHelper.Init();
	}

	public void OpenPanel_SendPresent()
	{
		if(m_uiSendPresentHelper == null)
			return;

		m_uiSendPresentHelper.OpenAlpha();
		PluginManager.Instance.AddOpenDialog(m_uiSendPresentHelper.gameObject);
	}

	public void ClosePanel_SendPresent()
	{
		if(m_uiSendPresentHelper == null || !m_uiSendPresentHelper.gameObject.activeSelf)
			return;

		m_uiSendPresentHelper.CloseAlpha();
		PluginManager.Instance.RemoveOpenDialog(m_uiSendPresentHelper.gameObject);
	}

	private void InitStageReady()
	{
		if(m_StageReadyHelper == null)
			return;

		m_StageReadyHelper.Init();
	}

	public void EnablePanel_Ready()
	{
		// Week ranking needs the mode to be open. With an incomplete profile, the creation UI
		// opens and connectWorldChallenge is set instead of the ready panel.
		if(GameState.IsGameMode_WeekRanking())
		{
			if(!AssetTable.Instance.m_modeTable.IsOpenModeNoticePopup(Shared.CGameDefine.eModeType.GameWeekRanking))
				return;

			if(Instance.ActiveCreateUserData(true))
			{
				connectWorldChallenge = true;
				return;
			}
		}

		m_StageReadyHelper.OpenPanels();
		PluginManager.Instance.AddOpenDialog(m_StageReadyHelper.m_Selector.gameObject);
	}

	public void DisablePanel_Ready()
	{
		// Clears the selector's item type before closing, so the next open starts with nothing
		// selected.
		m_SelectorHelper.m_selectType = Asset_Common.SelectItem.eNone;
		m_StageReadyHelper.ClosePanels();
		PluginManager.Instance.RemoveOpenDialog(m_StageReadyHelper.m_Selector.gameObject);
	}

	public void PlayAni()
	{
		m_StageReadyHelper.m_ButtonStart.PlayAni();
	}

	private void InitStageMapManager()
	{
		if(m_uiStageMapManager == null)
			return;

		m_uiStageMapManager.Init();
	}

	public void PerformRework_StageMapManager()
	{
		if(m_uiStageMapManager == null)
			return;

		m_uiStageMapManager.PerformRework();
	}

	public void OpenPanel_BonusLock()
	{
	}

	public void ClosePanel_BonusLock()
	{
	}

	public void InitRewardRuby()
	{
		if(m_uiRewardRuby == null)
			return;

		m_uiRewardRuby.Init();
	}
	#endregion LOBBY

	//================================================================
	//======================HIERARCHY========================
	//================================================================
	#region HIERARCHY
	public void KeepFadeForLoadDialog( bool keep )
	{
		// Shows the background panel fully or hides it completely; nothing in between is set here.
		if( m_panelBG == null )
			return;

		if( keep == true )
		{
			m_panelBG.alpha = 1f;
		}
		else
		{
			m_panelBG.alpha = 0f;
		}
	}
	#endregion HIERARCHY
}
