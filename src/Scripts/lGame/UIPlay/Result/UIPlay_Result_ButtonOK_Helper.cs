using UnityEngine;

/// <summary>
/// Play > 결과창 > Ok버튼 누를 시 처리 로직 담당
/// </summary>
public class UIPlay_Result_ButtonOK_Helper : MonoBehaviour 
{
    public UIPlay_Result_Step01_Control     m_resultStep01;
    public UIPlay_Result_Step02_Control     m_resultStep02;

    //! 화면이 닫혀야할 Closing Time.
    public TweenAlpha                       m_taClosingTime;

    const float m_timeOut = 1.0f; //!< 타임 아웃 시간(단위: 초)
    float       m_timeLast = -10.0f; //!< 최근 전송 시간(단위: 초)


    void OnDestroy()
    {
        m_resultStep02 = null;
        m_taClosingTime = null;

        CancelInvoke();
    }

    /// <summary>
    /// @Method: Start
    /// @Description: 시작 초기화 작업
    /// @Param: void
    /// @Return: void
    /// </summary>
	void Start () 
    {
        m_timeLast = -10f;
	}

    /// <summary>
    /// @Method: BackButton_Next
    /// @Description: Back 버튼 입력에 대한 처리 <Next> 버튼의 행동과 동일하게 처리
    /// @Param: void
    /// @Return: void
    /// </summary>
    public void BackButton_Next()
    {
        ButtonMessage_OpenStep02();
    }


    /// <summary>
    /// @Method: BackButton_Home
    /// @Description: Back 버튼 입력에 대한 처리 <Home> 버튼의 행동과 동일하게 처리
    /// @Param: void
    /// @Return: void
    /// </summary>
    public void BackButton_Home()
    {
        ButtonMessage_Home();
    }


    /// <summary>
    /// @Method: ButtonMessage_OpenStep02
    /// @Description: Step02로 넘어가며 결과창 기능 활성화
    /// @Param: void
    /// @Return: void
    /// </summary>
    void ButtonMessage_OpenStep02()
    {
        if (m_resultStep01 != null)
        {
            m_resultStep01.DisableBackWood();
        }

        if (m_resultStep02 == null)
        {
            return;
        }
        if (m_resultStep02.gameObject.activeSelf == false)
        {
            m_resultStep02.gameObject.SetActive(true);
        }

        m_resultStep02.ActiveResultStep02();

        gameObject.SetActive(false);
    }
    //! @Method: ButtonMessage_OpenStep02 @E


    //////////////////////////////////////////////////////////////////////////
    /// <summary> 정상적인 방법으로 요청했는지 검토. </summary>
    bool CheckTimeLast()
    {
        float fTimeCurr = Time.time;
        if(m_timeOut > fTimeCurr - m_timeLast)
        {
            return true;
        }

        m_timeLast = fTimeCurr;
        return false;
    }
    //////////////////////////////////////////////////////////////////////////

    void ButtonMessage_Home() //!< 홈으로 이동
    {
        if (CheckTimeLast() == true) return;


        RequestEndGame(Asset_Common.ExitType.eHome);

        SetupEventReceiverForClosingTime();
    }

    void ButtonMessage_Next() //!< 다음 스테이지(미션)로 이동
    {
        if (CheckTimeLast() == true) return;


        RequestEndGame(Asset_Common.ExitType.eNext);

        SetupEventReceiverForClosingTime();
    }

    void ButtonMessage_Again() //!< 다시하기
    {
        if (CheckTimeLast() == true) return;


        RequestEndGame(Asset_Common.ExitType.eAgain);

        SetupEventReceiverForClosingTime();
    }

    /// <summary> 치트할 때 종료 처리를 위한 패킷 보내기. </summary>
    public void ButtonMessage_Cheat()
    {
        if (CheckTimeLast() == true) return;

        bool cheat = true;
        RequestEndGame(Asset_Common.ExitType.eHome, cheat);

        SetupEventReceiverForClosingTime();
    }

    /// <summary> 게임 종료 처리를 위한 패킷 보내기. </summary>
    private void RequestEndGame(Asset_Common.ExitType exitType, bool cheat = false)
    {
        if (GameConfig.Instance.m_onNetwork)
        {
            NetManager.Instance.C2P_RequestEndGame(exitType, cheat);
        }
    }

    /// <summary>
    /// @Method: SetupEventReceiverForClosingTime
    /// @Description: 닫히는 트윈효과가 끝나는 시점에 화면이 닫혀야할 경우 대처하기 위한 작업
    /// @Param: void
    /// @Return: void
    /// </summary>
    void SetupEventReceiverForClosingTime()
    {
        if (m_taClosingTime == null)
        {
            return;
        }
        m_taClosingTime.eventReceiver   = this.gameObject;
        m_taClosingTime.callWhenFinished = "ChangeLobbyStage";
    }

    /// <summary>
    /// @Method: ChangeLobbyStage
    /// @Description: 로비 스테이지로 이동
    /// @Param: void
    /// @Return: void
    /// </summary>
    void ChangeLobbyStage()
    {
        FinishedPlayEnd();

        UIPlay_Loading_Control loading_Con = UIPlayManager.Instance.PlayLoadingControl;
        if (loading_Con != null)
        {
            loading_Con.Open();
            UIDialogSceneControl.Instance.FadeIn(0.1f, 0.1f);
        }

        Invoke("Invoke_ChangeLobbyStage", 0.12f);
    }

    void Invoke_ChangeLobbyStage()
    {
        GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Lobby, Time.time + 3);
    }

    /// <summary> 게임 종료 후 처리  </summary>
    void FinishedPlayEnd()
    {
        ScoreManager.Instance.ClearAll();
        LifeManager.Instance.ClearAll();
        ActionController.Instance.ClearAll();
        AssetTable.Instance.m_StageTable.ClearAll();


        /// 아이템 처리 ///
        PlayerDataBase_FieldItem fieldItemDB = PlayerDataBase.Instance.m_fieldItemDB;
        if (fieldItemDB != null)
        {
            fieldItemDB.ClearAll();
        }



        /// 플레이어 처리 ///
        PlayerDataBase_FieldChar fieldCharDB = PlayerDataBase.Instance.m_fieldCharDB;

        if (fieldCharDB != null)
        {
            FieldCharInstance fieldCharCompo = fieldCharDB.m_fieldChar.m_components;
            fieldCharCompo.m_myGearControl.ClearAll();
            fieldCharCompo.m_myPetControl.ClearAll();

            bool isAir = fieldCharCompo.m_myGearControl.m_isAir;
            bool isJumping = fieldCharCompo.m_myController.IsJumping();
            Player_AnimationControl animControl = fieldCharCompo.m_myAnimControl;

            if (!isAir && !isJumping)
            {
                animControl.Stop();
            }

            fieldCharDB.ClearAll();
        }

        UIPlayManager.Instance.FinishedPlayEnd();

        QBPoolManager.Instance.ClearAll();

        Time.timeScale = 1f;
    }
}
