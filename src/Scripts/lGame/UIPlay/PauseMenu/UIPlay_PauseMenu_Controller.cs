/*
 * Pauses the game by setting Time.timeScale to 0 and fading in a pause panel, either from the back
 * button or when the app loses focus or is paused, and resumes or quits from button messages. Two
 * static flags carry the state: m_Activate is set when the panel opens and cleared 0.1 seconds
 * after it closes, and m_isBackButton decides whether the back button pauses or resumes. Resume
 * and quit both set time scale 1 before waiting, then close the panel and clear m_Activate.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_PauseMenu_Controller : MonoBehaviour
{
    public UIPanel m_panel;
    public UILabel m_TextStage;

    // 모드에 따라 변경.
    public GameObject m_goModeStage;
    public GameObject m_goModeRank;
    
    static public bool m_Activate = false;			//! 일시정지가 동작중인지?
    /// <summary>
    /// Static, so it is shared by every instance and keeps its value across loads; Start resets
    /// only m_Activate.
    /// </summary>
    static bool m_isBackButton = false;
    /// <summary>
    /// Time scale in effect before the last pause; Pause leaves it untouched when time is already
    /// stopped, so a second pause cannot store 0.
    /// </summary>
    float m_timeScaleBackup;

    void OnDestroy()
    {
        StopAllCoroutines();
    }

	void Awake()
    {
        // Story mode shows the stage header object; every other mode shows the ranking one.
        if (GameState.IsGameMode_Story() == true)
        {
            m_goModeStage.SetActive(true);
            m_goModeRank.SetActive(false);
        }
        else
        {
            m_goModeStage.SetActive(false);
            m_goModeRank.SetActive(true);
        }
    }

    void Start()
    {
        PlayerDataBase_FieldStage fieldDB_stage = PlayerDataBase.Instance.m_fieldStageDB;
        if (fieldDB_stage != null && m_TextStage != null)
        {
            switch (GameState.m_currentGameMode)
            {
                case Shared.CGameDefine.GameMode.eStage:
                    m_TextStage.text = string.Format("{0} {1}", LocalizeManager.Instance.GetText(1012), fieldDB_stage.m_fieldStage.m_currStageData.m_stageName);
                    break;

                case Shared.CGameDefine.GameMode.eWeekRanking:
                    m_TextStage.text = LocalizeManager.Instance.GetText(7001032);
                    break;
                
            }
        }

        m_Activate = false;

        PluginManager.Instance.AddOpenDialog(gameObject);
    }
	

    /// <summary>
    /// 애플리케이션이 포커스를 잃으면 일시정지한다.
    /// </summary>
    /// <param name="_Focus">포커스가 맞춰져있다면 true</param>
    void OnApplicationFocus(bool _Focus)
    {
        if (_Focus==false)
        {
            // The m_Activate check keeps repeated focus-loss events from pausing again while the
            // menu is already open.
            if (m_Activate == false)    ButtonMessage_PauseGame();
        }
    }

    void OnApplicationPause(bool pause)
    {
        if (pause == false) return;

        // NOTE : Xperia 구형 기기에서 Pause 버튼을 눌렀을 때 
        // OnApplicationFocus 가 세번 들어오는 현상 대처.
        // 본 대처가 실제로 힘을 발휘해 줄지는 의문. 
        if (m_Activate == false) ButtonMessage_PauseGame();
    }


    /// <summary>
    /// Back 버튼 입력 처리
    /// </summary>
    void OnBackButton()
    {
        if (GameState.IsLoading)
            return;

        if (GameState.IsLoadingExt)
            return;

        // 다른 창이 Active 되어있는 상황이라면
        // PauseMenu는 Deactivate해준다.
        if(false == m_isBackButton)
        {
            // m_isBackButton is true only between opening and closing the panel, so the same key
            // toggles pause and resume.
            ButtonMessage_PauseGame();
        }
        else
        {
            ButtonMessage_ResumeGame();
        }
    }


    void Pause()
    {
        if (Time.timeScale == 0f) return;
        m_timeScaleBackup = Time.timeScale;
        Time.timeScale = 0f;
    }


    void Resume()
    {
        StartCoroutine(yResume());
    }


    void Out()
    {
        StartCoroutine(yOut());
    }


    void OpenPanel_PauseMenu()
    {
        // Stops a pending yCloseActivate so that resuming and then quickly pausing again does not
        // clear m_Activate after this reopen.
        StopCoroutine("yCloseActivate");

        TweenAlpha ta = TweenAlpha.Begin(m_panel.gameObject, 0.1f, 1f);
        ta.method = UITweener.Method.EaseOut;

        // Music is muted only when the BGM option is on, and ClosePanel_PauseMenu unmutes under
        // the same check.
        if (Singleton<OptionManager>.GetInstance().GetBGM())
            BGMManager.Instance.Mute(true);

        m_Activate = true;
        m_isBackButton = true;
    }


    void ClosePanel_PauseMenu()
    {
        TweenAlpha ta = TweenAlpha.Begin(m_panel.gameObject, 0.1f, 0f);
        ta.method = UITweener.Method.EaseIn;

        if (Singleton<OptionManager>.GetInstance().GetBGM())
            BGMManager.Instance.Mute(false);

        m_isBackButton = false;
    }


    void ButtonMessage_PauseGame()
    {
        if (DB_PlayScene.Instance.m_TutorialDB.IsGearTutorial == true)
            return;

        // Result Panel이 Active라면 return
        if (PanelManager.GetInstance().CheckActive(PanelManager.PanelType.Play_Result))
            return;

        OpenPanel_PauseMenu();

        // 이때 ESC_SCREEN_TOUCH가 발생하여 OnAppLicationFocus_false로 넘어가면 무한루프 발생
        Pause();
    }


    void ButtonMessage_ResumeGame()
    {
        Resume();
    }


    void ButtonMessage_StopGame()
    {
        Out();
    }


    IEnumerator yResume()
    {
        // Time scale must be non-zero before waiting, because WaitForSeconds uses scaled time and
        // would never finish at 0.
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.1f);	//! DeltaTime Div 0 Catch

        ClosePanel_PauseMenu();

        StartCoroutine("yCloseActivate");


        Time.timeScale = m_timeScaleBackup;
    }


    IEnumerator yOut()
    {
        // Quitting leaves time scale at 1 instead of restoring the backup, and ends play and stops
        // music before the panel closes.
        Time.timeScale = 1f;

        SetupMyPlayerForQuitGame();
        SetupForQuitPlay();
        
        BGMManager.Instance.Stop();

        yield return new WaitForSeconds(0.1f);	//! DeltaTime Div 0 Catch        

        ClosePanel_PauseMenu();

        StartCoroutine("yCloseActivate");
    }


    IEnumerator yCloseActivate()
    {
        yield return new WaitForSeconds(0.1f);	//! DeltaTime Div 0 Catch

        m_Activate = false;
    }


    void SetupMyPlayerForQuitGame()
    {
        /// 플레이어 처리 ///
        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;
        if (fieldCharDB == null)
        {
            return;
        }

        if (fieldCharDB.m_fieldChar == null)
        {
            return;
        }

        FieldCharInstance fieldCharCompo = fieldCharDB.m_fieldChar.m_components;

        fieldCharCompo.m_myBasicControl.ChangeLayer(false);
        fieldCharCompo.m_myController.SetMoveControl(false, false, false, 0f);

        bool isAir              = fieldCharCompo.m_myGearControl.m_isAir;
        bool isJumping          = fieldCharCompo.m_myController.IsJumping();
        Player_AnimationControl animControl = fieldCharCompo.m_myAnimControl;
        // The animation is stopped only when the character is grounded and not jumping.
        if (!isAir && !isJumping)
        {
            animControl.Stop();
        }
    }

    /// <summary>
    /// @Method: SetupForQuitPlay
    /// @Description: 플레이를 그만 두었을 때 상대방에게 끊겼다고 보이기 때문에 결과창을 보여주려한다.....
    /// </summary>
    public void SetupForQuitPlay(float startDelayTime = 0f)
    {
        // 강제 게임 끝.
        /// 미션 처리 ///
        PlayerDataBase_FieldMission fieldMissionDB = PlayerDataBase.Instance.m_fieldMissionDB;
        if (fieldMissionDB != null)
        {
            // Marks the mission failure cause as quitting before the result panel is shown after
            // startDelayTime seconds.
            fieldMissionDB.CauseMissionFail = Shared.CGameDefine.MissionFailCause.eOut;
        }

        UIPlayManager.Instance.SetupEndPlay();

        UIPlayManager.Instance.m_ResultControl.Show(startDelayTime);

        DB_PlayScene.Instance.m_TutorialDB.IsPlayOut = true;
    }
}
