/*
 * Coordinates the run's start screen across three game modes, each with its own starter: stage,
 * week ranking and daily ranking. Awake picks the mode (in offline play a non-eNone m_testGameMode
 * replaces GameState's mode), sets up only that mode's starter, and styles the loading background
 * and label. SetupForPostLoadingScene switches to the post-loading look and calls OnShow, which
 * forwards to the starter and clears GameState.IsLoadingExt. StartRun fires only once; it starts
 * the character, indicators, bots and UIPlayManager before the starter's own StartRun.
 */
using UnityEngine;

public class UIPlay_Start_Control : MonoBehaviour
{
	public UIPlay_Start_StageMode			m_stageModeStarter;
	public UIPlay_Start_WeekRankMode		m_weekRankModeStarter;
	public	UIPlay_Start_MissionRankMode	m_missionRankModeStarter;

	public	UIPlay_Indicator_TimeAttack_Control	m_indicatorTimeAttackControl;
	public	UIPlay_Indicator_Distance_Control	m_indicatorDistanceControl;
	
	public Color	m_addSceneLoadingBgColor	= Color.white;
	public Color	m_postSceneLoadingBgColor	= Color.white;
	public	UISprite				m_background;

	public Shared.CGameDefine.GameMode		m_testGameMode;
	/// <summary>
	/// Set on the first StartRun so later calls return at once; Awake clears it.
	/// </summary>
	bool							m_isStartOnce;

	public	UILabel		m_labelLoading;
	public	float[]		m_posYForLabelLoading;

	void OnDestroy()
	{
		m_indicatorTimeAttackControl	= null;
		m_indicatorDistanceControl		= null;
		m_labelLoading					= null;
	}

	void Awake()
	{
		m_isStartOnce = false;

		SetupMode();
		SetupForLoadingScene();
	}

	public void StartRun()
	{
		if (m_isStartOnce) { return; }

		m_isStartOnce = true;
		
		StartDoing();
	
		// Game modes other than these three still start the run, but no starter is notified.
		switch (GameState.m_currentGameMode)
		{
		case Shared.CGameDefine.GameMode.eStage			: m_stageModeStarter.StartRun();break;
		case Shared.CGameDefine.GameMode.eWeekRanking	: m_weekRankModeStarter.StartRun();break;
		case Shared.CGameDefine.GameMode.eDailyRanking	: m_missionRankModeStarter.StartRun();break;
		}
	}

	void StartDoing()
	{
		PlayerDataBase_FieldChar FieldChar = PlayerDataBase.Instance.m_fieldCharDB;
		if (FieldChar != null)
		{
			FieldCharInstance components = FieldChar.m_fieldChar.m_components;
			// Both the run animation and movement control start only when the character has a
			// controller.
			if (components.m_myController)
			{
				components.m_myAnimControl.DidRun();
				components.m_myController.SetMoveControl(true, true);
			}
		}

		if (m_indicatorTimeAttackControl)
		{
			// Time attack starts only on a time attack stage, while the distance indicator always
			// starts when assigned.
			if (m_indicatorTimeAttackControl.IsTimeAttackStage())
			{
				m_indicatorTimeAttackControl.StartTimeAttack();
			}
		}
		if (m_indicatorDistanceControl)
		{
			m_indicatorDistanceControl.StartDistance();
		}

		PlayerDataBase_FieldBots FieldBots = PlayerDataBase.Instance.m_fieldBotDB;
		if (FieldBots != null)
		{
			FieldBots.StartFieldBots();
		}

		UIPlayManager.Instance.StartRun();
	}

	public void OnShow()
	{
		switch (GameState.m_currentGameMode)
		{
		case Shared.CGameDefine.GameMode.eStage			: m_stageModeStarter.OnShow();break;
		case Shared.CGameDefine.GameMode.eWeekRanking	: m_weekRankModeStarter.OnShow();break;
		case Shared.CGameDefine.GameMode.eDailyRanking	: m_missionRankModeStarter.OnShow();break;
		}

		GameState.IsLoadingExt = false;
	}

	void SetupMode()
	{
		if (!GameConfig.Instance.m_onNetwork)
		{
			// Offline with eNone returns before the starters are deactivated or set up, so they
			// keep their scene state.
			if (m_testGameMode == Shared.CGameDefine.GameMode.eNone)
			{
				return;
			}
			// Offline play takes the inspector's test mode as the current mode.
			GameState.m_currentGameMode = m_testGameMode;
		}

		// All starters are turned off first, so only the one whose Setup runs below can be active
		// afterwards; any other mode leaves all three off.
		m_stageModeStarter.gameObject.SetActive(false);
		m_weekRankModeStarter.gameObject.SetActive(false);
		m_missionRankModeStarter.gameObject.SetActive(false);

		switch (GameState.m_currentGameMode)
		{
		case Shared.CGameDefine.GameMode.eStage			: m_stageModeStarter.Setup();break;
		case Shared.CGameDefine.GameMode.eWeekRanking	: m_weekRankModeStarter.Setup();break;
		case Shared.CGameDefine.GameMode.eDailyRanking	: m_missionRankModeStarter.Setup();break;
		}
	}

	void SetupBGColorForLoadingScene()
	{
		m_background.color = m_addSceneLoadingBgColor;
	}

	void SetupBGColorForPostLoadingScene()
	{
		m_background.color = m_postSceneLoadingBgColor;
	}

	void SetupLoadingTextPosForLoadingScene()
	{
		m_labelLoading.gameObject.SetActive(true);
		Transform trans = m_labelLoading.transform;
		Vector3 localPos = trans.localPosition;
		// The label height is chosen by the mode's enum value minus one: a mode whose value is 1
		// reads element 0, so the array needs an entry for each mode used.
		localPos.y = m_posYForLabelLoading[(int)GameState.m_currentGameMode-1];
		trans.localPosition = localPos;
	}

	void SetupLoadingTextPosForPostLoadingScene()
	{
		m_labelLoading.gameObject.SetActive(false);
	}

	public void SetupForLoadingScene()
	{
		SetupBGColorForLoadingScene();
		SetupLoadingTextPosForLoadingScene();
	}

	public void SetupForPostLoadingScene()
	{
		SetupBGColorForPostLoadingScene();
		SetupLoadingTextPosForPostLoadingScene();
		// The starter is shown only here, after the post-loading look is in place.
		OnShow();
	}
}
