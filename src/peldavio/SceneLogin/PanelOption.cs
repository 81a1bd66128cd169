/*
 * Drives the lobby options panel. Init fills the version and user-ID labels, sets the BGM, sound
 * and heart toggles from OptionManager, and shows the sign-in buttons that match the platform and
 * the current sign-in state. Handlers for the heart option, the game-center connection and the
 * Facebook sign-in keep those buttons current and are removed again in OnDestroy. The remaining
 * methods are button handlers that call PluginManager, open policy or terms pages chosen by
 * country code, play movies, copy the user key, or ask for confirmation before a withdrawal
 * request.
 */
using UnityEngine;

public class PanelOption : MonoBehaviour
{
	
	/// <summary>
	/// Holds the delegate that _Init_Login adds, so OnDestroy removes that same instance.
	/// </summary>
	PluginManager.FacebookSignInDelegate m_FacebookDelegate;
    [SerializeField]
    public GameObject[] m_BgmState;
    [SerializeField]
    public GameObject[] m_SoundState;
    [SerializeField]
    public GameObject[] m_HeartState;
    [SerializeField]
    public GameObject m_Heart;
    [SerializeField]
    public GameObject m_GoogleLogin;
    [SerializeField]
    public GameObject m_GoogleLogout;
    [SerializeField]
    public GameObject m_AppleLogin;
    [SerializeField]
    public GameObject m_AppleLogout;
    [SerializeField]
    public GameObject m_FacebookLogin;
    [SerializeField]
    public GameObject m_FacebookLogout;
    [SerializeField]
    public UILabel m_CurrentVersion;
    [SerializeField]
    public UILabel m_LatestVersion;
    [SerializeField]
    public UILabel m_UserID;
    
    /// <summary>
    /// Blocks repeated game-center clicks; once set, later clicks do nothing until something clears
    /// it.
    /// </summary>
    [SerializeField]
    public bool m_PreventButton = false;

    void Awake()
    {
        OptionManager.Action_Heart += SetHeartButton;

        Init();
    }
    void OnDestroy()
	{
		// The Facebook handler is detached only while PluginManager still exists.
		if(!PluginManager.IsDestroyed)
		{
			PluginManager.Instance.m_SignInDelegate -= m_FacebookDelegate;
		}
        GameCenterManager.GetInstance().m_ConnectDelegate -= OnGameCenterSignIn;
        OptionManager.Action_Heart -= SetHeartButton;
		
	}

    /// <summary>
    /// Init also registers the sign-in handlers, so each extra call adds another subscription while
    /// OnDestroy removes one.
    /// </summary>
    public void Init()
    {
        _Init_Info();
        _Init_Button();
        _Init_Login();
    }

    void _Init_Button()
    {
        OptionManager optionManager = OptionManager.GetInstance();

        _SetButton(m_BgmState, optionManager.GetBGM(), false);
        _SetButton(m_SoundState, optionManager.GetSound(), false);
        _SetButton(m_HeartState, optionManager.GetHeart(), false);
    }
    
    void ToggleBGM()
    {
        OptionManager optionManager = OptionManager.GetInstance();
        // _SetButton returns the flipped value, which is then saved: with BGM on, a tap hides
        // index 1, shows index 0 and calls SetBGM(false).
        optionManager.SetBGM(_SetButton(m_BgmState, optionManager.GetBGM(), true));
    }

    void ToggleSound()
    {
        OptionManager optionManager = OptionManager.GetInstance();
        optionManager.SetSound(_SetButton(m_SoundState, optionManager.GetSound(), true));
    }

    void ToggleHeart()
    {
        // Sends the current heart setting to the server without changing the buttons;
        // SetHeartButton updates them when OptionManager.Action_Heart fires.
        NetManager.Instance.C2P_ReportPushMessage(OptionManager.GetInstance().GetHeart());
    }

    /// <summary>
    /// Index 0 is shown for false and index 1 for true; with bToggle the value is inverted first,
    /// and the value shown is returned.
    /// </summary>
    bool _SetButton(GameObject[] _State, bool _bValue, bool bToggle)
    {
        if (true == bToggle)
            _bValue = !_bValue;

        _State[0].SetActive(!_bValue);
        _State[1].SetActive(_bValue);

        return _bValue;
    }

    public void SetHeartButton(bool _bValue)
    {
        _SetButton(m_HeartState, _bValue, false);
    }

    void _Init_Info()
    {
        OnLocalize();
    }
    void OnLocalize()
    {
        LocalizeManager localize = LocalizeManager.Instance;
        UIFont font = LocalizeManager.Instance.GetFont();
        m_CurrentVersion.text = string.Format("{0}  {1}", localize.GetText(3058), PluginManager.Instance.GetBundleVersion());
        m_CurrentVersion.font = font;
        // "0.00#" always shows two decimals and at most three, so 1.5 prints as "1.50" and 1.234
        // as "1.234".
        m_LatestVersion.text = string.Format("{0}  {1:0.00#}", localize.GetText(3059), GameConfig.Instance.MaxVersion);
        m_LatestVersion.font = font;
        m_UserID.text = string.Format("{0}  {1}", localize.GetText(3061), AccountManager.Instance.User.userKey.ToString());
        m_UserID.font = font;
    }
    void _Init_Login()
    {
        // The current connection state is applied before the handler is attached, so the buttons
        // are correct even if no connect event follows.
        OnGameCenterSignIn(GameCenterManager.GetInstance().CheckConnect());
        GameCenterManager.GetInstance().m_ConnectDelegate += OnGameCenterSignIn;

        if(null != m_FacebookLogin)
            m_FacebookLogin.SetActive(!AccountManager.Instance.IsFacebookId);
        if(null != m_FacebookLogout)
            m_FacebookLogout.SetActive(AccountManager.Instance.IsFacebookId);

        m_FacebookDelegate = OnFacebookSignIn;
        PluginManager.Instance.m_SignInDelegate += m_FacebookDelegate;
    }
	
	void FacebookLogout() {
		PluginManager.Instance.DisconnectToFacebook();
    }
	void OnFacebookSignIn(bool IsSignIn)
	{
		
        if(null != m_FacebookLogin)
            m_FacebookLogin.SetActive(!IsSignIn);
        if(null != m_FacebookLogout)
            m_FacebookLogout.SetActive(IsSignIn);

        // Any Facebook sign-in result also closes the lobby Facebook panel.
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Facebook, false);
    }
    /// <summary>
    /// Google buttons appear only on Android; elsewhere the Apple login button shows while signed
    /// out and the Apple logout button stays hidden, so a signed-in iPhone user sees none of the
    /// four.
    /// </summary>
    void OnGameCenterSignIn(bool IsSignIn)
    {
        bool IsGoogle = Application.platform == RuntimePlatform.Android;

        m_GoogleLogin.SetActive(IsGoogle && false == IsSignIn);
        m_GoogleLogout.SetActive(IsGoogle && true == IsSignIn);

        m_AppleLogin.SetActive(false == IsGoogle && false == IsSignIn);
        m_AppleLogout.SetActive(false); 
    }
    void OnGameCenterSignInClick()
    {
        if (m_PreventButton)
            return;

        m_PreventButton = true;

        // Connects when not connected and disconnects otherwise; platforms other than Android and
        // iPhone get no action, but the guard flag stays set.
        if (false == GameCenterManager.GetInstance().CheckConnect())
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                PluginManager.Instance.ConnectToGooglePlus();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PluginManager.Instance.ConnectToAppleGameCenter();
            }
        }
        else
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                PluginManager.Instance.DisconnectToGooglePlus();
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PluginManager.Instance.DisconnectToAppleGameCenter();
            }
        }
    }
    
    void OnButtonCSClick()
    {
        PluginManager.Instance.ShowCustomerSupportHome();
    }

    void OnButtonPolicyClick()
    {
        // The Korean page is used only for country code "KR"; every other code gets the English
        // page.
        if (PluginManager.Instance.GetCountryCode() == "KR")
            Application.OpenURL(GameConfig.Instance.m_privacyURL_KR);
        else
            Application.OpenURL(GameConfig.Instance.m_privacyURL_EN);
    }

    void OnButtonTermsClick()
    {
        if (PluginManager.Instance.GetCountryCode() == "KR")
            Application.OpenURL(GameConfig.Instance.m_agreementURL_KR);
        else
            Application.OpenURL(GameConfig.Instance.m_agreementURL_EN);
    }

    void OnButtonNoticeClick()
    {
        PluginManager.Instance.ShowInGameNoticeView();
    }

    void OnButtonCommunity()
    {
        Application.OpenURL(@"https://m.facebook.com/profile.php?id=0000000000000000");
    }

    void OnButtonCafe()
    {
        PluginManager.Instance.ShowGlobalCafe();
    }

    void ShowIntro()
    {
        // The coroutine runs on this panel, so destroying the panel stops the movie coroutine.
        StartCoroutine(MovieManager.GetInstance().Play("intro.mp4", false, UILobbyManager.Instance.m_Camera, true));
    }

    void ShowNick()
    {
        StartCoroutine(MovieManager.GetInstance().Play("play.mp4", false, UILobbyManager.Instance.m_Camera, true));
    }

    public void OnButtonCopy()
    {
        // Copying works only on Android and iPhone, and the confirmation popup appears only in the
        // Lobby scene.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            PluginManager.Instance.CopyToClipboard(AccountManager.Instance.User.userKey);
            if (GameState.m_CurrentScene == GameState.SCENE_TYPE.Lobby)
                UILobbyManager.Instance.m_uiCommonMessage.ShowCenterPopup(3149);
        }
    }

    public void OnButtonGuide()
    {
        PluginManager.Instance.ShowCustomerSupportGuide();
    }

    void OnButtonWithdrawal()
    {
        // The Yes and No buttons call ApplyWithdrawal and CancelWithdrawal by name on this object,
        // so renaming those methods breaks the dialog.
        UILobby_Common_Message.Instance.OpenMessagePanelYesNo(3022002, gameObject, "ApplyWithdrawal", gameObject, "CancelWithdrawal");
    }
    void ApplyWithdrawal()
    {
        NetManager.Instance.C2P_RequestWithdrawal();
    }
    void CancelWithdrawal()
    {
        UILobby_Common_Message.Instance.CloseMsgBox();
    }
}
