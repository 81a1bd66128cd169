/*
 * Drives the play-scene HUD. One scene-wide component holds inspector references to the score,
 * life, gear energy, delivery, destination talk, item bar, alarm, mission and other panels, and
 * passes gameplay calls on to them. Awake initializes the panels and hides the screen-play
 * overlay. Start refreshes game state, runs the Play scene task, hides the fade panel and sizes
 * the life list. Each frame, Update refreshes the item bar and advances the overlay's fade-out.
 * OnDestroy tears down the life, gear and indicator UI and clears the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class UIPlayManager : MonoBehaviour
{
    public Transform m_goTutorialPosition;

    // 점수
    public UIPlay_Scores m_uiScores;

    /// <summary>
    /// NonSerialized keeps this value out of the inspector and scene data, so it starts at 0 on
    /// each load unless code sets it.
    /// </summary>
    [System.NonSerialized]
    public float fadeoffDuration;

    // 라이프
    public UIPlay_Life m_uiLife;

    // 배달
    public UIPlay_Delivery m_uiDelivery;

    // 기어 게이지
    public UIPlay_GearEnergy m_uiGearEnergy;

    // 베지어 커브 왼쪽 패널
    public UIPanel uiControlLeft;

    // 베지어 커브 오른쪽 패널
    public UIPanel uiControlRight;

    // 도착지점 토크
    public UIPlay_DestinationTalk m_uiDestinationTalk;

    // 아이템바
    public UIPlay_ItemBar m_uiItemBar;

    // 경보
    public UIPlay_Alarm_Helper m_AlarmHelper;

    // 미션메시지
    public UIPlay_Mission m_uiMission;

    // 스타
    public UIPlay_StarScore m_uiStarScoreGauge;

    // 결과
    public UIPlay_Result_Control m_ResultControl;

    // 헤드업 컨트롤
    public UIPlay_HeadUp m_uiHeadUp;

    // 연속 target gold 획득
    public UIPlay_Reward_Destination m_uiRewardDestGold;


    /// <summary>
    /// Initialized in Awake; OnDestroy destroys it and sets it to null, so LifeBackIndicator
    /// returns null after teardown.
    /// </summary>
    public UIPlay_Indicator m_uiLifeBackIndicator;




    // 튜토리얼 체크 박스
    public UIPlay_Tutorial_Checkbox m_uiTutorialCheckbox;

    // 조작 버튼 (화살표 커브)
    public UIPlay_Operator_Control m_uiOperatorControl;

    // 시작화면 버튼
    public UIPlay_Start_Control m_uiStartControl;

    // 구해주기 유저 표시 컨트롤
    public UIPlay_Display_SavingFriend_Control m_SavingFriendControl;

    // 코인 획득 시, 단계별 게이지 컨트롤
    public UIPlay_ScoreStepGauge_Control m_uiScoreStepGaugeControl;

    // Play 로딩
    public UIPlay_Loading_Control m_uiPlayLoadingControl;


    private static UIPlayManager instance = null;
    /// <summary>
    /// Returns the cached component; if none is cached, searches the scene, and as a last resort
    /// creates a new GameObject carrying this component. A component created that way has none of
    /// the inspector references assigned.
    /// </summary>
    public static UIPlayManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UIPlayManager)) as UIPlayManager;
                if (instance == null)
                {
                    instance = new GameObject("UIPlayManager", typeof(UIPlayManager)).GetComponent<UIPlayManager>();
                }
            }
            return instance;
        }
    }

    public UIPlay_Indicator LifeBackIndicator
    {
        get
        {
            return m_uiLifeBackIndicator;
        }
    }

    // 튜토리얼 체크 박스
    public UIPlay_Tutorial_Checkbox TutorialCheckbox
    {
        get
        {
            return m_uiTutorialCheckbox;
        }
    }

    // 조작 버튼 (화살표 커브)
    public UIPlay_Operator_Control OperatorControl
    {
        get
        {
            return m_uiOperatorControl;
        }
    }

    // 시작화면 버튼
    public UIPlay_Start_Control StartControl
    {
        get
        {
            return m_uiStartControl;
        }
    }

    // 코인 획득 시, 단계별 게이지 컨트롤
    public UIPlay_ScoreStepGauge_Control ScoreStepGaugeControl
    {
        get
        {
            return m_uiScoreStepGaugeControl;
        }
    }


    // Play 로딩
    public UIPlay_Loading_Control PlayLoadingControl
    {
        get
        {
            return m_uiPlayLoadingControl;
        }
    }
    


    /// <summary>
    /// Clearing the static instance makes the next Instance access search the scene again instead
    /// of returning this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        m_goTutorialPosition = null;

        DestroyLifeUI();
        DestroyGearGaugeBar();
        DestroyLifeBackIndicator();

        m_uiTutorialCheckbox = null;
        m_uiOperatorControl  = null;
        m_uiStartControl     = null;
        m_SavingFriendControl = null;

        m_uiScoreStepGaugeControl = null;

        m_sb = null;
        instance = null;
    }

    /// <summary>
    /// Every Init call except the destination talk dereferences its inspector field without a null
    /// check, so those fields must be assigned. InitScreenPlay runs last and leaves the overlay
    /// hidden.
    /// </summary>
    void Awake()
    {
        Resources.UnloadUnusedAssets();
        Time.timeScale = 1.0f; //배경 화면  가끔 Flicker 현상 방지

        InitLifeUI();
        InitGearGaugeBar();
        InitDestinationTalk();
        InitItemBar();
        InitMission();
        InitStarGauge();
        InitHeadUp();
        InitLifeBackIndicator();

        InitScreenPlay();
    }

    /// <summary>
    /// Runs after every Awake, so the panels are already initialized when the game state is updated
    /// and the life list is rebuilt.
    /// </summary>
    void Start()
    {
        GameState.Instance.UpdateGameState();

        Singleton<TaskManager>.GetInstance().RunTask(GameState.SCENE_TYPE.Play);
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Fade, false);

        ResetupLifeList();
    }

    /// <summary>
    /// One builder is kept for the component's lifetime and passed to the item bar every frame, so
    /// the bar's text updates reuse it rather than creating a new one.
    /// </summary>
    System.Text.StringBuilder m_sb = new System.Text.StringBuilder();
    void Update() 
    {
        if (null != m_uiItemBar)
        {
            m_uiItemBar.UpdateItemBar( m_sb );
        }

        UpdateScreenPlay();
    }

    /// <summary>
    /// Empties the combo add-count display reached through the score panel.
    /// </summary>
    public void FinishedPlayEnd()
    {
        m_uiScores.m_scoresHelper.m_comboAddCountControl.ClearAll();
    }

    public void StartRun()
    {
        if (null != m_uiTutorialCheckbox)
        {
            m_uiTutorialCheckbox.StartRun();
        }
    }

    /// <summary>
    /// Fades the object to full opacity over duration. With a delay of exactly 0, the tween begins
    /// on the first step with no WaitForSeconds yield. This only runs when started with
    /// StartCoroutine.
    /// </summary>
    IEnumerator BeginTweenAlpha(GameObject go, float delayTime, float duration)
    {
        if (0f == delayTime)
        {
            TweenAlpha.Begin(go, duration, 1f);
        }
        else
        {
            yield return new WaitForSeconds(delayTime);

            TweenAlpha.Begin(go, duration, 1f);
        }
    }

    /// <summary>
    /// Mirrors BeginTweenAlpha but fades the object to alpha 0.
    /// </summary>
    IEnumerator EndTweenAlpha(GameObject go, float delayTime, float duration)
    {
        if (0f == delayTime)
        {
            TweenAlpha.Begin(go, duration, 0);
        }
        else
        {
            yield return new WaitForSeconds(delayTime);

            TweenAlpha.Begin(go, duration, 0);
        }
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_Life / m_uiLife ]

    void DestroyLifeUI()
    {
        m_uiLife.Destroy();
    }

    void InitLifeUI()
    {
        m_uiLife.Init();
    }

    /// <summary>
    /// Starts from 4 lives. If the field character data exists, its asset's life count replaces
    /// that. A positive value from skill 304 is then added, truncated to an integer. Example: asset
    /// count 4 with skill value 1.7 gives 5 lives in LifeManager, while the HUD gets 5 / 2 = 2
    /// slots because of integer division.
    /// </summary>
    void ResetupLifeList()
    {
        int lifeCount = 4;

        PlayerDataBase_FieldChar fieldChar = PlayerDataBase.Instance.m_fieldCharDB;
        if( null != fieldChar )
        {
            lifeCount = fieldChar.m_fieldChar.m_dpAssetData.m_lifeCount;
        }

        float addLife = SkillManager.GetInstance().GetValue(304);
        if (addLife > 0f)
        {
            lifeCount += (int)addLife;
        }

        LifeManager.Instance.Resetup(lifeCount);

        m_uiLife.SetLifeList( lifeCount / 2 );
    } // ResetupLifeList


    // ----------------------------------------------------------- //
    // ----------------------------------------------------------- //

    // [ Play_Delivery / m_uiDelivery ]

    public void DisplayDeliveryNormalResult(int score)
    {
        // Each delivery display method does nothing when no delivery panel is assigned.
        if (null == m_uiDelivery)
            return;

        m_uiDelivery.SetDeliveryNormalResultText(score);
    }

    public void DisplayDeliveryPerfectResult(int score)
    {
        if (null == m_uiDelivery)
            return;

        m_uiDelivery.SetDeliveryPerfectResultText(score);
    }

    public void DisplayDeliveryBouns(int score)
    {
        if (null == m_uiDelivery)
            return;

        m_uiDelivery.SetDeliveryBonusText(score);
    }

    // 배달 결과 - 배달 완벽
    public void DisplayDeliveryPerfect()
    {
        if (null == m_uiDelivery)
            return;

        m_uiDelivery.DisplayPerfectDelivery();
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_GearEnergy / m_uiGearEnergy ]

    void DestroyGearGaugeBar()
    {
        m_uiGearEnergy.Destroy();
    }

    void InitGearGaugeBar()
    {
        m_uiGearEnergy.Init();
    }

    /// <summary>
    /// Does nothing once the tank pack is over capacity. Otherwise it passes the gauge values and
    /// this object's AudioSource, through the legacy audio property, to the tank control.
    /// </summary>
    public void ShowGearEnergyTankBar(float totalValue, float value)
    {
        if ( m_uiGearEnergy.m_gearEnergyTankControl.CheckOver_TankPackCapacity() )
            return;

        m_uiGearEnergy.m_gearEnergyTankControl.ShowTankGauge(audio , totalValue, value);
    }

    public void IncreaseDirectlyChargePackCount()
    {
        m_uiGearEnergy.m_gearEnergyTankControl.IncreaseDirectlyChargePackCount(audio);
    }

    public void IncreaseAllChargePack()
    {
        m_uiGearEnergy.m_gearEnergyTankControl.IncreaseAllChargePack();
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_DestinationTalk / m_uiDestinationTalk ]

    void InitDestinationTalk()
    {
        if (null != m_uiDestinationTalk)
        {
            m_uiDestinationTalk.Init();
        }
    }

    /// <summary>
    /// Skips the talk entirely when NoNameNextArea reports true. Otherwise it starts a coroutine
    /// that waits, shows the talk, then schedules its end.
    /// </summary>
    public void BeginDestinationTalk(int talkTid)
    {
        if (m_uiDestinationTalk.NoNameNextArea())
            return;

        StartCoroutine(BeginDestTalk(talkTid));
    }

    /// <summary>
    /// Each call starts its own timer, which hides the talk after m_talkKeepEndTime.
    /// </summary>
    public void EndDestinationTalk()
    {
        StartCoroutine(EndDestTalk());
    }

    /// <summary>
    /// Timing example: start delay 1 s and keep time 3 s show the talk at 1 s and hide it at 4 s,
    /// because EndDestinationTalk's wait begins only after BeginDestTalk.
    /// </summary>
    private IEnumerator BeginDestTalk(int talkTid)
    {
        yield return new WaitForSeconds(m_uiDestinationTalk.m_talkDelayStartTime);

        m_uiDestinationTalk.BeginDestTalk(talkTid);

        EndDestinationTalk();
    }

    IEnumerator EndDestTalk()
    {
        yield return new WaitForSeconds(m_uiDestinationTalk.m_talkKeepEndTime);

        m_uiDestinationTalk.EndDestTalk();
    }

    public void SetNextRestAreaTid(int titleTid, int subCommentTid)
    {
        m_uiDestinationTalk.SetNextRestAreaTid(titleTid, subCommentTid);
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_ItemBar / m_itemBar ]

    // 아이템바 초기화
    public void InitItemBar()
    {
        m_uiItemBar.InitItemBar();
    }

    // 자석
    public void StartMagnetTime(float time)
    {
        m_uiItemBar.StartMagnetTime(time, audio);
    }

    /// <summary>
    /// The End methods for magnet, double score, shield and jetpack return quietly when the item
    /// bar or its gauge is missing. The Start methods have no such check.
    /// </summary>
    public void EndMagnetTime()
    {
        if (null == m_uiItemBar)
            return;
        if (null == m_uiItemBar.m_magnetGauge)
            return;

        m_uiItemBar.m_magnetGauge.EndTime();
    }

    // DoubleScore Item
    public void StartDoubleScoreTime(float time)
    {
        m_uiItemBar.StartDoubleScoreTime(time, audio);
    }

    public void EndDoubleScoreTime()
    {
        if (null == m_uiItemBar)
            return;
        if (null == m_uiItemBar.m_doubleScoreGauge)
            return;

        m_uiItemBar.m_doubleScoreGauge.EndTime();
    }

    // Shield
    public void StartTimeShieldTime(float time)
    {
        m_uiItemBar.StartShieldTime(time, audio);

        SetupEnchantStateForShieldTime(true, time);
    }

    /// <summary>
    /// Both early returns also skip SetupEnchantStateForShieldTime, so flag 32 stays set when the
    /// item bar or shield gauge is missing.
    /// </summary>
    public void EndTimeShieldTime()
    {
        if (null == m_uiItemBar)
            return;
        if (null == m_uiItemBar.m_shieldGauge)
            return;

        m_uiItemBar.m_shieldGauge.EndTime();

        SetupEnchantStateForShieldTime(false);
    }

    /// <summary>
    /// Acts only when skill 303 is valid. Its KeepTime takes the given time, which is 0 on the end
    /// path through the default argument. Flag 32 is set on start and cleared on end.
    /// </summary>
    void SetupEnchantStateForShieldTime(bool start, float time = 0f)
    {
        Skill skill = SkillManager.GetInstance().GetValidSkill(303);
        if (null == skill)
            return;

        skill.KeepTime = time;

        if (start)
        {
            DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Set(32);
        }
        else
        {
            DB_PlayScene.Instance.m_EnchantCommonDB.EnchantState.Clear(32);
        }
    }

    /// <summary>
    /// Unlike the End methods, neither highlight method checks the item bar or shield gauge for
    /// null.
    /// </summary>
    public void StartHighlightShieldGauge()
    {
        m_uiItemBar.m_shieldGauge.StartHighlightGauge();
    }

    public void EndHighlightShieldGauge()
    {
        m_uiItemBar.m_shieldGauge.EndHighlightGauge();
    }

    // Jetpack
    public void StartJetpackTime(float time)
    {
        m_uiItemBar.StartJetpackTime(time, audio);
    }

    public void EndJetpackTime()
    {
        if (null == m_uiItemBar)
            return;
        if (null == m_uiItemBar.m_jetpackGauge)
            return;
        
        m_uiItemBar.m_jetpackGauge.EndTime();
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_Alarm / m_alarmHelper ]

    public void StartAlarm(UIPlay_Alarm_Helper.AlarmType alarmType, int textTID)
    {
        m_AlarmHelper.StartAlarm(alarmType, textTID, audio);
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_Mission / m_uiMission ]

    public void InitMission()
    {
        m_uiMission.Init();
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_StarGauge / m_uiStarGauge ]

    public void InitStarGauge()
    {
        m_uiStarScoreGauge.Init();
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Play_HeadUp / m_uiHeadUp ]

    void InitHeadUp()
    {
    }

    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //
    void InitLifeBackIndicator()
    {
        m_uiLifeBackIndicator.Init();
    }

    void DestroyLifeBackIndicator()
    {
        m_uiLifeBackIndicator.Destroy();
        m_uiLifeBackIndicator = null;
    }
    



    // ------------------------------------------------------------ //
    // ------------------------------------------------------------ //

    // [ Game End - 몬스터 & 봇 정지 ]

    public void SetupEndPlay()
    {
        SeupEndSound();
        SetupEndBotAI();
    }


    /// <summary>
    /// Stops background music, then the AudioSource on each active object in the "Zombie" spawn
    /// pool; inactive pooled objects are skipped. The pool check uses Unity's object-to-bool
    /// conversion. Bot sounds are stopped only when the field bot data exists.
    /// </summary>
    void SeupEndSound()
    {
        BGMManager.Instance.Stop();

        // 몬스터 효과음 정지
        PathologicalGames.SpawnPool playMonsterSpawnPool = PathologicalGames.PoolManager.Pools["Zombie"];
        if (playMonsterSpawnPool)
        {
            foreach (Transform monsterTr in playMonsterSpawnPool)
            {
                if (false == (monsterTr.gameObject.activeSelf))
                    continue;

                monsterTr.audio.Stop();
            }
        }

        // 봇 효과음 정지
        PlayerDataBase_FieldBots fieldBotDB = PlayerDataBase.Instance.m_fieldBotDB;
        if (null != fieldBotDB)
        {
            fieldBotDB.StopSound();
        }
    }

    /// <summary>
    /// Without field bot data there is nothing to stop, so the method returns.
    /// </summary>
    void SetupEndBotAI()
    {
        PlayerDataBase_FieldBots fieldBotDB = PlayerDataBase.Instance.m_fieldBotDB;
        if (null == fieldBotDB)
            return;

        fieldBotDB.StopSkillAI();
    }

    #region [ Screen Play ]


    /// <summary>
    /// Root of the screen-play overlay; its panels in m_panelScreenPlayList are shown or faded as a
    /// group.
    /// </summary>
    public GameObject m_goScreenPlay;
    public UIPanel[] m_panelScreenPlayList;
    
    /// <summary>
    /// Panels start fully transparent and the root starts inactive, so nothing shows until
    /// BeginScreenPlay.
    /// </summary>
    public void InitScreenPlay() 
    {
        for (int i = 0, n = m_panelScreenPlayList.Length; i < n; i++)
        {
            m_panelScreenPlayList[i].alpha = 0f;
        }

        m_goScreenPlay.SetActive( false );
    }

    /// <summary>
    /// Turns on the root and every panel at full opacity, and cancels any pending end so
    /// UpdateScreenPlay stops hiding panels.
    /// </summary>
    public void BeginScreenPlay()
    {
        m_goScreenPlay.SetActive( true );
        for (int i = 0, n = m_panelScreenPlayList.Length; i < n; i++)
        {
            m_panelScreenPlayList[i].gameObject.SetActive( true );
            m_panelScreenPlayList[i].alpha = 1f;
        }

        m_isEndScreenPlay = false;
    }

    /// <summary>
    /// Only marks the overlay as ending, and only if the root is active; it changes no alpha.
    /// UpdateScreenPlay does the actual hiding.
    /// </summary>
    public void EndScreenPlay()
    {
        if (!(m_goScreenPlay.activeSelf))
            return;

        m_isEndScreenPlay = true;
    }

    /// <summary>
    /// While ending, each frame deactivates active panels whose alpha has reached 0. The first
    /// frame that deactivates none clears the flag and hides the root. Example: panel A at alpha 0
    /// and panel B at 0.5. Frame 1 deactivates A. Frame 2 deactivates nothing, so the root is
    /// hidden with B still at 0.5.
    /// </summary>
    public void UpdateScreenPlay()
    {
        if ( m_isEndScreenPlay )
        {
            bool isInactive = false;
            for (int i = 0, n = m_panelScreenPlayList.Length; i < n; i++)
            {
                if ( m_panelScreenPlayList[i].alpha <= 0f && m_panelScreenPlayList[i].gameObject.activeSelf )
                {
                    m_panelScreenPlayList[i].gameObject.SetActive( false );
                    isInactive = true;
                }
            }

            if ( !isInactive )
            {
                m_isEndScreenPlay = false;
                m_goScreenPlay.SetActive( false );
            }
        }

        // A touch on the field stage ends the overlay. This repeats every frame while touching,
        // but EndScreenPlay returns early once the root is inactive.
        PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
        if (null != fieldStageDB && fieldStageDB.IsTouchDown)
        {
            EndScreenPlay();
        }
    }

    public UISlider m_LoadingSlider;
    
    /// <summary>
    /// Set by EndScreenPlay; cleared by BeginScreenPlay or when UpdateScreenPlay finishes hiding
    /// the overlay.
    /// </summary>
    private bool m_isEndScreenPlay;

    #endregion
}
