/*
 * Holds the player's per-run data as one component that persists across scenes: it owns
 * sub-databases for the stage, mission, character, gear, bots, field items, lobby items and buffs,
 * results and stage, and passes lifecycle calls on to them. Awake and OnDestroy forward only to
 * some of them, Reload resets the session, Reset_StartPlay prepares a new run and Reset_EndPlay
 * closes one. It also works out result-scene bonuses from the user level and GameDataBase
 * coefficients, keeps friend lists, decides whether the character has stopped, and counts games
 * played per UTC day.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using static Asset_Common;
using Shared;


public class PlayerDataBase : MonoBehaviour {

	private static PlayerDataBase instance = null;
    /// <summary>
    /// Resolves the instance in three steps: the cached field, then any PlayerDataBase already in a
    /// loaded scene, and finally a new GameObject with the component attached.
    /// </summary>
    public static PlayerDataBase Instance {
        get {
			if (instance == null) {
				instance = FindObjectOfType(typeof(PlayerDataBase)) as PlayerDataBase;

				if (instance == null) {
					instance = new GameObject("PlayerDataBase", typeof(PlayerDataBase)).GetComponent<PlayerDataBase>();
				}
			}

            return instance;
        }
    }

    public CommonEnum.CHAR_TYPE m_charType;   // 해당 캐릭터 타입(CommonEnum에 정의)

    public PlayerDataBase_FieldStage m_fieldStageDB;
    public PlayerDataBase_FieldMission m_fieldMissionDB;  // 필드 미션 정보
    public PlayerDataBase_FieldChar m_fieldCharDB;// 필드상에 당장 등장하는 캐릭터 정보
    public PlayerDatabase_FieldGear m_fieldGearDB;// 필드상에 당장 등장하는 기어 정보
    public PlayerDataBase_FieldBots m_fieldBotDB; // 필드상에 장착된 펫 정보
    public PlayerDataBase_FieldItem m_fieldItemDB;// 필드상에 장착한 Lobby에서 선택해서 나온 아이템 정보
    public MyLobbyItemCS m_lobbyItems;
    public MyLobbyBuffCS m_lobbyBuffs;
    public PlayerDataBase_Result m_resultDB;      // 게임 결과 정보
    public PlayerDataBase_Stage m_stageDB;		  // 게임 정보
	public int m_GameLoadingCount;

    public byte UserLevel { get; set; }



    private void Awake()
    {
        // Keeping the object across scene loads lets the sub-databases and counters survive scene
        // changes.
        DontDestroyOnLoad(this.gameObject);

        // Only the mission and result databases receive _Awake here, and each is skipped when
        // unassigned.
        if (m_fieldMissionDB != null)
        {
            m_fieldMissionDB._Awake();
        }

        if (m_resultDB != null)
        {
            m_resultDB._Awake();
        }

        // The level stays 1 until Reset_StartPlay copies the server level, and it feeds
        // GetBonusScoreForUserLevel_ResultScene.
        UserLevel = 1;
    }

    public void OnDestroy()
    {
        if (m_fieldStageDB != null)
        {
            m_fieldStageDB._Destroy();
        }
        if (m_fieldMissionDB != null)
        {
            m_fieldMissionDB._Destroy();
        }

        // Clearing the static cache makes the next Instance access search again or create a fresh
        // component rather than return this destroyed one.
        instance = null;
    }


    internal List<string> m_myFriendList_Platform = new List<string>();
    internal List<string> m_myFriendList_Server	  = new List<string>();

    internal Dictionary<string, CFriendData> m_myFriendDataDic = new Dictionary<string, CFriendData>();

    // 다시 하기
    public void Reload()
    {
        // Friend UDID
        m_myFriendList_Platform.Clear();

        // Friend Info
        ClearMyFriendList();

        // Field Stage 다시 하기
        m_fieldStageDB.Reload();

        // Field Item 다시 하기
        m_fieldItemDB.Reload();

        // Unlike Awake and OnDestroy, Reload calls each database without a null check, so all of
        // them must be assigned.
        m_lobbyItems.Reload();
        m_lobbyBuffs.Reload();

        m_resultDB.Reload();

        // Stage 다시 하기
        m_stageDB.Reload();

		m_MapMissionStage = 0;
    }

    // 체력 최대량 구하기
    public int GetMaxHeart()
    {
        // Starts from the default, returns it unchanged without user data, adds the bonus count
        // when the flag is non-zero, then adds the skill value truncated by the int cast; with a
        // default of 5, the flag set, an increase of 1 and a skill value of 2.7, the result is 5 +
        // 1 + 2 = 8.
        int nMaxHeart = CGameDefine.DefaultHeart;
        
        CUserData userData = NetManager.Instance.UserData;

        if (userData == null)
        {
            return (nMaxHeart);
        }

        if (userData.IncreaseMaxHeartFlag != 0)
        {
            nMaxHeart += CGameDefine.IncreaseMaxHeartCount;
        }

        nMaxHeart += (int)SkillManager.GetInstance().GetValue(10002);

        return (nMaxHeart);
    }

    public void Reset_StartPlay()
    {
        // A missing character database skips the whole reset; the result, stage and mission
        // databases are then called without checks.
        if (m_fieldCharDB == null)
        {
            return;
        }

        m_resultDB.Reset_StartPlay();
        m_fieldCharDB.Reset_StartPlay();
        m_fieldStageDB.Reset_StartPlay();
        m_fieldMissionDB.Reset_StartPlay();

        // Unlike GetMaxHeart, this reads NetManager.Instance.UserData without a null check, so
        // user data must already be loaded.
        UserLevel = NetManager.Instance.UserData.Level;
      
        Game.isResultGateway = false;
    }

    public void Reset_EndPlay()
    {
        if (m_fieldStageDB != null)
        {
            m_fieldStageDB.Reset_EndPlay();
        }
    }

    // 회원 레벨에 따른 보너스 점수 구하기
    public int GetBonusScoreForUserLevel_ResultScene(int finalScore)
    {
        // The bonus is UserLevel percent of the score: score 12000 at level 5 gives 12000 * 0.05 =
        // 600, and Mathf.RoundToInt rounds exact halves to the even integer.
        float fScoreForUserLevel = (float)finalScore * ((float)UserLevel * 0.01f);    // 회원 레벨에 따른 점수 보너스

        return (Mathf.RoundToInt(fScoreForUserLevel));
    }

    // 리절트 씬에서 골드 보너스 받기
    public int GetBonusGold_ResultScene(int finalScore, int totalDistance)
    {
        GameData_BonusGold gameData_BonusGold = GameDataBase.Instance.m_bonusGoldData;

        // Linear in distance and score: with coefficients 10, 0.5 and 0.01, distance 1000 and
        // score 20000 give 10 + 500 + 200 = 710.
        float fBonusGold = gameData_BonusGold.m_coeffBonusGold +
                           (gameData_BonusGold.m_coeffDistance * totalDistance) +
                           (gameData_BonusGold.m_coeffScore * finalScore);

        return (Mathf.RoundToInt(fBonusGold));
    }

    // 리절트 씬에서 경험치 받기
    public int GetBonusExp_ResultScene(int totalDistance)
    {
        GameData_BonusExp gameData_BonusExp = GameDataBase.Instance.m_bonusExpData;

        // With a base of 20 and a distance coefficient of 0.1, distance 1000 gives 20 + 100 = 120.
        float fBonusExp = gameData_BonusExp.m_coeffBonusExp +
                          (gameData_BonusExp.m_coeffDistance * totalDistance);

        return (Mathf.RoundToInt(fBonusExp));
    }

    public void ClearMyFriendList()
    {
        m_myFriendList_Server.Clear();
        m_myFriendDataDic.Clear();
    }

    /// <summary>
    /// Orders friends by descending score because y is compared with x: scores 300 and 500 sort as
    /// 500, 300.
    /// </summary>
    private static int compareScoreRank2(MyFriendSpec xF, MyFriendSpec yF)
    {
        int score_x = xF.m_score;
        int score_y = yF.m_score;

        return score_y.CompareTo(score_x);
    }

    // 특정 시점의 로비 아이템 사용
    public void StartLobbyItemProperty()
    {
        // Lobby items are used only for their start-of-play condition, and the buffs are applied
        // afterwards.
        if (m_lobbyItems != null)
        {
            m_lobbyItems.UseLobbyItem(ItemUsageCondition.eStartPlay);
        }

        if (m_lobbyBuffs != null)
        {
            m_lobbyBuffs.UseBuffs();
        }
    }

    // 캐릭터가 스스로 중지했는가?
    public bool CheckStopMySelf()
    {
        // Any one of these conditions counts as stopped: no stage database, no controller, the
        // stage reporting touch-down, the death state, or a mission failed with the out cause.
        if (m_fieldStageDB == null)
        {
            return (true);
        }

        if (null == m_fieldCharDB.m_fieldChar.m_components.m_myController)
        {
            return (true);
        }

        if (m_fieldStageDB != null &&
            m_fieldStageDB.IsTouchDown)
        {
            return (true);
        }

        if (m_fieldCharDB.m_fieldChar.m_components.m_myController.outerDeathState == CommonEnum.DEATH_STATE.eDeath)
        {
            return (true);
        }

        PlayerDataBase_FieldMission fMiss = Instance.m_fieldMissionDB;

        if (fMiss != null)
        {
            if (fMiss.CauseMissionFail == CGameDefine.MissionFailCause.eOut)
            {
                return (true);
            }
        }

        return (false);
    }

	/// <summary>
	/// These flags are static and shared by all code; Reset_StartPlay clears isResultGateway at the
	/// start of each run.
	/// </summary>
	public static class Game {
		public static bool isResultStartGame = false,
							isResultEndGame = false,
							isResultGateway = false,
							isResultOpenWeb = false;
	}

	public Int32 m_MapMissionStage;

	/// <summary>
	/// Each counter resets only when its own counting method runs on a new UTC day, so until then
	/// the sum can still include counts from an earlier day.
	/// </summary>
	public int SumGameCount
	{
		get { return m_weekRankingGameCount + m_StageGameCount; }		
	}

	public int m_weekRankingGameCount = 0;
	public int m_StageGameCount = 0;

	/// <summary>
	/// MinValue never matches a real date, so the first call of each counting method resets its
	/// counter.
	/// </summary>
	private DateTime m_lastWeekRankingGameDate = System.DateTime.MinValue,
					 m_lastStageGameDate = System.DateTime.MinValue;
	
	public void WeekRankingGameCounting()
	{
		// The date uses UTC, so the day rolls over at UTC midnight: three calls on one day give 3,
		// and the first call on the next day resets the counter to 0 and then counts 1.
		var currentDate = DateTime.UtcNow.Date;
		if( m_lastWeekRankingGameDate != currentDate ) {
			m_lastWeekRankingGameDate = currentDate;
			m_weekRankingGameCount = 0;
		}
		m_weekRankingGameCount++;
	}

	public void StageGameCounting()
	{
		var currentDate = DateTime.UtcNow.Date;
		if( m_lastStageGameDate != currentDate ) {
			m_lastStageGameDate = currentDate;
			m_StageGameCount = 0;
		}
		m_StageGameCount++;
	}
}
