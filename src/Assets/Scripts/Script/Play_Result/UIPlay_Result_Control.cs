/*
 * Singleton that opens the play-result screen and forwards later result-screen calls to one of two
 * mode panels, chosen by GameState.m_currentGameMode: m_modeStage for eStage and m_modeWeekRank
 * for eWeekRanking. Awake hides both panels and the controller itself. Show turns the controller
 * back on, fills the shared GameData_Result from the player database and ScoreManager, then
 * activates and shows the matching panel. FadeOff, ActiveClosingTime, OnBackButton and
 * GetScoreControl read the game mode again at call time, so they reach the panel Show opened only
 * while the mode is unchanged. For any other mode, Show activates only the controller, the
 * forwarding methods do nothing, and GetScoreControl returns null.
 */
using UnityEngine;

public class UIPlay_Result_Control : MonoBehaviour
{
	public UIPlay_Result_ModeStage_Control m_modeStage;
	public UIPlay_Result_ModeWeekRank_Control	m_modeWeekRank;

	////////////////////////////////////////
	private static UIPlay_Result_Control instance = null;
	public  static UIPlay_Result_Control Instance
	{
		get
		{
			// The instance is resolved lazily. The first access searches the scene, and if no
			// controller exists, a new GameObject carrying this component is created. The result
			// is cached until OnDestroy clears it.
			if( instance == null )
			{ 
				instance = FindObjectOfType( typeof(UIPlay_Result_Control) ) as UIPlay_Result_Control; 
				
				if( instance == null )
				{
					instance = new GameObject("UIPlay_Result_Control", typeof(UIPlay_Result_Control)).GetComponent<UIPlay_Result_Control>(); 
				}	
			}
			return instance;
		}
	}
	////////////////////////////////////////
	private GameObject		m_gameObject;
	public	GameObject		CachedGameObject
	{
		get
		{
			if( m_gameObject == null ) { m_gameObject = gameObject; }
			return m_gameObject;
		}
	}
	////////////////////////////////////////

	private void OnDestroy()
	{
		// Clearing the static reference makes the next Instance access search or create again
		// instead of returning a destroyed object.
		instance = null;
	}

	private void Awake()
	{
		m_modeStage.gameObject.SetActive( false );
		m_modeWeekRank.gameObject.SetActive( false );		
		this.CachedGameObject.SetActive( false );
	}
	
	public void	Show( float _WaitTime )
	{
		this.CachedGameObject.SetActive( true );
		PlayerDataBase.Instance.Reset_EndPlay();
		
		switch( GameState.m_currentGameMode )
		{
		case Shared.CGameDefine.GameMode.eStage:
			SetupGameResultData();
			m_modeStage.gameObject.SetActive( true );
			m_modeStage.Show( _WaitTime );
			break;
		case Shared.CGameDefine.GameMode.eWeekRanking:
			SetupGameResultData();
			m_modeWeekRank.gameObject.SetActive( true );
			m_modeWeekRank.Show( _WaitTime );	
			break;
		}
	}

	public void SetupGameResultData()
	{
		// Copies this run's figures into the shared result record. If GameDataBase has no result
		// record, nothing is written. Total gold and earned experience are set to 0 here rather
		// than read from a source.
		GameData_Result resultdata = GameDataBase.Instance.m_resultGameData;
		if( null != resultdata )
		{
			PlayerDataBase playerDB = PlayerDataBase.Instance;
			resultdata.m_myUserLevel = playerDB.UserLevel;
			resultdata.m_myBestScore = playerDB.m_fieldStageDB.StageBestScore;
			resultdata.m_myTotalDistance = playerDB.m_fieldStageDB.RunDistance;
			
			ScoreManager scoreMgr = ScoreManager.Instance;
			resultdata.m_myTotalScore = scoreMgr.m_totalScore;	
			resultdata.m_myDistanceScore = scoreMgr.m_totalDistanceScore;
			resultdata.m_myEarningScore = scoreMgr.m_totalEarningScore;
			resultdata.m_myComboScore = scoreMgr.m_totalComboScore;
			resultdata.m_myDeliveryScore = scoreMgr.m_totalDeliveryScore;
			resultdata.m_myDeliverySuccessCount = scoreMgr.m_totalDeliveryCount;
			resultdata.m_myTotalComboCount = scoreMgr.m_totalComboCount;
			resultdata.m_myEarningGoldCount = scoreMgr.m_getFieldGoldCount;
			resultdata.m_myRewardGoldCount = scoreMgr.m_getRewardGoldCount;
			resultdata.m_myTotalGoldCount = 0;
			resultdata.m_myEarningExp = 0;
			resultdata.m_myPartsCount = scoreMgr.m_act_partCount;
			resultdata.m_myPlayTime = scoreMgr.GetPlayTickTime();
		}
	}
	
	public void	FadeOff()
	{
		switch( GameState.m_currentGameMode )
		{
		case Shared.CGameDefine.GameMode.eStage:
			m_modeStage.FadeOff();
			break;
		case Shared.CGameDefine.GameMode.eWeekRanking:
			m_modeWeekRank.FadeOff();
			break;
		}
	}
	
	public void	ActiveClosingTime( bool active )
	{
		switch( GameState.m_currentGameMode )
		{
		case Shared.CGameDefine.GameMode.eStage:
			m_modeStage.ActiveClosingTime( active );
			break;
		case Shared.CGameDefine.GameMode.eWeekRanking:
			m_modeWeekRank.ActiveClosingTime( active );
			break;
		}
	}
	
	public void OnBackButton()
	{
		switch( GameState.m_currentGameMode )
		{
		case Shared.CGameDefine.GameMode.eStage:
			m_modeStage.OnBackButton();
			break;
		case Shared.CGameDefine.GameMode.eWeekRanking:
			m_modeWeekRank.OnBackButton();
			break;
		}		
	}
	
	public UIPlay_Result_Score_Control	GetScoreControl()
	{
		switch( GameState.m_currentGameMode )
		{
		case Shared.CGameDefine.GameMode.eStage:
			return m_modeStage.m_scoreControl;
		case Shared.CGameDefine.GameMode.eWeekRanking:
			return m_modeWeekRank.m_scoreControl;
		}	
		return null;
	}
}
