/*
 * Keeps one persistent component that downloads the remote game configuration and decides whether
 * the client may go on to log in. Awake keeps the object alive across scenes and, except on
 * iPhone, appends error logs to a local file. Start checks for a tester marker file and then runs
 * Load. Load fetches a proxy file naming the real config and zone, then the config itself, and
 * parses both into the shared fields. It stops the player on server-off or outdated versions, sets
 * up the login address on its first pass, and polls again every 60 seconds.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using MiniJSON;

public class GameConfig : MonoBehaviour
{
	private static GameConfig m_Instance = null;
	/// <summary>
	/// Resolves the instance lazily: it uses the cached one, else searches the scene, else creates
	/// a new object with this component attached.
	/// </summary>
	public static GameConfig Instance 
	{
		get 
	    { 
		    if (m_Instance == null) 
			{ 
				m_Instance = FindObjectOfType(typeof(GameConfig)) as GameConfig;
			 
				if (m_Instance == null) 
				{
					m_Instance = new GameObject("Game Config", typeof(GameConfig)).GetComponent<GameConfig>();
				}
	        } 
        return m_Instance; 
	    }
	}
	
	public const string       CDN_ROOT = "http://cdn.example/quickboy";
	public const string     IMAGE_URL      = "http://cdn.example/quickboy/image";
	/// <summary>
	/// Base for the config file; the relative path appended here comes from the proxy file's
	/// "config" entry.
	/// </summary>
	private const string    CONFIG_URL       = "http://cdn.example/quickboy/conf";
	public const string        DOWNLOAD_URL        = "market://details?id=com.example.quickboy";
	public const string        WEB_EVNET_URL        = "https://play.google.com/store/apps/details?id=com.example.quickboy";
	/// <summary>
	/// Load fetches the proxy file from this base first, using m_configFile as the file name.
	/// </summary>
	private const string    CONFIG_PROXY_URL= "http://cdn.example/quickboy/conf/aos";
	private const string    DEV_FILE		  = "Dev";
	private const string    ERROR_FILE		  = "Error.txt";
	private const string	LOGIN_CONFIG	  = "LoginConfig.txt";
	
	private GameObject  m_this      = null;
	/// <summary>
	/// Serialized so it can be set on the component; when empty, Load skips both downloads and only
	/// runs the first-pass login setup.
	/// </summary>
	public string       m_configFile= string.Empty;
	private string      m_configURL = string.Empty;
	/// <summary>
	/// Optional zone from the proxy file; passed to PluginManager.SetZone only when non-empty.
	/// </summary>
	private string      m_zone      = string.Empty;
	
	[NonSerialized]
	public string       m_cdnDir        = string.Empty;
	[NonSerialized]
	public string       m_gateIP        = string.Empty;
	/// <summary>
	/// Default port, used only until ParseConfig or the login setup replaces it.
	/// </summary>
	[NonSerialized]
	public int          m_gatePort      = 12020;
	[NonSerialized]
	public string       m_account       = "Your Name";

	/// <summary>
	/// Awake sets this to true whatever the component holds, so Start always runs Load.
	/// </summary>
	public bool         m_onNetwork;         // 서버 패킷 처리 유무 - DEBUG용
	/// <summary>
	/// When true, Load takes gate IP, port and account straight from the start-screen inputs
	/// without asking.
	/// </summary>
	[NonSerialized]
	public bool         m_isUnityBuild;
	
	/// <summary>
	/// Read from the config each poll; when false, non-testers are shown a server-off message and
	/// Load ends.
	/// </summary>
	private bool		m_isServerOn	= false;
	/// <summary>
	/// Stays false until the first full pass of Load. While false, ParseConfig sets the CDN and
	/// gate fields, and download errors cause a retry. After that, those fields keep their values
	/// and download errors wait for the next poll.
	/// </summary>
	public bool         IsLoaded        { get; set; }

	[NonSerialized]
	public string       m_newNoticeDate = string.Empty;
	
	// Text Pool Client Editable
	// lobby ui에서 출석요일/시간 문자열 생성할 때 문제됨. 바꿀때는 Pool에 있는 요일순서 반대로해야함.
	[NonSerialized]
	public int		m_WeekInitDay = 2;
	[NonSerialized]
	public int      m_WeekInitHour= 0;
	
	// Servival Exposing
	[NonSerialized]
	public int		m_ServivalExposingHour = 72;
	
	// Global Cafe
	[NonSerialized]
	public string	m_GlobalCafeURL = string.Empty;
	[NonSerialized]
	public string	m_GlobalCafeID_KR = string.Empty;
	[NonSerialized]
	public string	m_GlobalCafeID_EN = string.Empty;
	
	// Cross Promotion
	[NonSerialized]
	public int 		m_CrossPromotionPercent = 100;
	[NonSerialized]
	public string	m_CrossPromotionImage = string.Empty;
	[NonSerialized]
	public string	m_CrossPromotionURL = string.Empty;
	[NonSerialized]
	public string	m_CrossPromotionTitle = string.Empty;
	
	// Agreement
	[NonSerialized]
	public string m_privacyURL_KR = "http://help.example/policy/privacy_policy.asp?locale=ko";
	[NonSerialized]
	public string m_simplePrivacyURL_KR = "http://help.example/policy/privacy_agreement.asp?locale=ko";
	[NonSerialized]
	public string m_agreementURL_KR = "http://help.example/policy/terms_of_service.asp?locale=ko";
	[NonSerialized]
	public string m_privacyURL_EN = "http://help.example/policy/privacy_policy.asp?locale=en";
	[NonSerialized]
	public string m_agreementURL_EN = "http://help.example/policy/terms_of_service.asp?locale=en";

	// 서버OFF정보
	private bool        m_isUrgentServerOff   = false;
	private bool        m_isRegularServerOff  = false;
	/// <summary>
	/// Both times hold local short-time strings that are filled into the server-off message.
	/// </summary>
	private string      m_serverOffStartTime  = string.Empty;
	private string      m_serverOffEndTime    = string.Empty;

	// 이전 버전 클라이언트 접근금지
	private float       m_minVersion;
	/// <summary>
	/// Clients below this version get an optional update prompt, once for each distinct value.
	/// </summary>
	private float       m_maxVersion;
	
	public float MaxVersion
	{
		get { return m_maxVersion; }
	}
	
	// Web View Notice Display Mode.
	private bool m_showNoticeView;
	
	// 새로운 공지사항
	[NonSerialized]
	public bool m_isNoticeOn = false;
	// 쿠폰
	[NonSerialized]
	public bool m_isCouponOn = false;
	// 선물
	[NonSerialized]
	public bool m_isGiftOn = false;
	// 하트 보내기 기능
	[NonSerialized]
	public bool m_isSendHeartOn = false;
	
	// Adjust URLs.
	[NonSerialized]
	public string m_adjustAOSConnectFacebook = "ADJUST_AOS_CONNECT_FACEBOOK_TOKEN";
	[NonSerialized]
	public string m_adjustAOSGamePatch = "ADJUST_AOS_GAME_PATCH_TOKEN";
	[NonSerialized]
	public string m_adjustAOSGameStart = "ADJUST_AOS_GAME_START_TOKEN";
	[NonSerialized]
	public string m_adjustAOSInviteFriend = "ADJUST_AOS_INVITE_FRIEND_TOKEN";
	[NonSerialized]
	public string m_adjustAOSTutorialComplete = "ADJUST_AOS_TUTORIAL_COMPLETE_TOKEN";
	[NonSerialized]
	public string m_adjustAOSTutorialStart = "ADJUST_AOS_TUTORIAL_START_TOKEN";
	
	[NonSerialized]
	public string m_adjustIOSConnectFacebook = "ADJUST_IOS_CONNECT_FACEBOOK_TOKEN";
	[NonSerialized]
	public string m_adjustIOSGamePatch = "ADJUST_IOS_GAME_PATCH_TOKEN";
	[NonSerialized]
	public string m_adjustIOSGameStart = "ADJUST_IOS_GAME_START_TOKEN";
	[NonSerialized]
	public string m_adjustIOSInviteFriend = "ADJUST_IOS_INVITE_FRIEND_TOKEN";
	[NonSerialized]
	public string m_adjustIOSTutorialComplete = "ADJUST_IOS_TUTORIAL_COMPLETE_TOKEN";
	[NonSerialized]
	public string m_adjustIOSTutorialStart = "ADJUST_IOS_TUTORIAL_START_TOKEN";
	
	void OnDestroy()
	{
		// Clearing the cache makes the next Instance access search for a new object or create one.
		m_Instance = null;
	}

	void Awake()
	{
		// Keeps the object, and so the polling coroutine, alive across scene loads.
		DontDestroyOnLoad(gameObject);
		
		// 네트워크 동작 여부 확인
		m_onNetwork = true;
		
		// JIRA PENGUIN-1235 버그 픽스.
		Application.targetFrameRate = 60;
		
		// Passed as the callback target to the modal dialogs, which invoke OnAppQuit or
		// OnApplicationUpdate on it.
		m_this = gameObject;

		if( Application.platform != RuntimePlatform.IPhonePlayer )
			Application.RegisterLogCallback( HandleError );
	}

	void Start()
	{
		// Must run before Load starts, because the server-off check in Load reads m_isTester.
		m_isTester = CheckTester();
		
		if( m_onNetwork )
			StartCoroutine( Load() );
	}

	void HandleError( string condition, string stackTrace, LogType type )
	{
		// Only exceptions and errors are written; warnings and plain logs are ignored. Append mode
		// keeps entries from earlier runs, each as "[time] type : message" followed by the stack
		// trace.
		if( type == LogType.Exception || type == LogType.Error )
		{
			using( FileStream fs = new FileStream( GetErrorFilePath(), FileMode.Append, FileAccess.Write ) )
			{
				using( StreamWriter sw = new StreamWriter( fs ) )
				{
					sw.WriteLine( "[{0}] {1} : {2}\n{3}", DateTime.Now.ToString(), type.ToString(), condition, stackTrace );
					sw.Flush();
					sw.Close();
				}
				fs.Close();
			}
		}
	}
	
	/// <summary>
	/// True when the marker file from CheckTester exists; testers are not stopped when the server
	/// is off.
	/// </summary>
	private bool m_isTester = false;
	/// <summary>
	/// Invoked by name as a modal dialog callback.
	/// </summary>
	void OnAppQuit()
	{
		PluginManager.Instance.OnAppQuit();
	}
	
	/// <summary>
	/// Invoked by name from the version dialogs: it opens the store page, then quits through the
	/// plugin.
	/// </summary>
	void OnApplicationUpdate()
	{
		Application.OpenURL( DOWNLOAD_URL );
		PluginManager.Instance.OnAppQuit();
	}

	/// <summary>
	/// Expects a JSON object with a "config" string and an optional "zone". Any exception, such as
	/// malformed text or a wrong value type, is logged and returned as false, and Load then shows a
	/// parse-error dialog and stops.
	/// </summary>
	private bool ParseProxy( string text )
	{
		try
		{
			var json = (IDictionary)Json.Deserialize( text );
			m_configURL = (string)json["config"];
			
			if( json["zone"] != null )
				m_zone = (string)json["zone"];
		}
		catch( Exception ex )
		{
			Debug.Log( ex.ToString() );
			return false;
		}
		return true;
	}

	/// <summary>
	/// Keys read through ToString and Parse without a null check are required, so a missing one
	/// throws and the method returns false. Keys checked against null are optional and keep their
	/// previous values when absent. The gate and CDN fields are set only before the first load.
	/// </summary>
	private bool ParseConfig( string text )
	{
		try
		{
			var json = (IDictionary)Json.Deserialize( text );
			
			if( IsLoaded == false )
				m_cdnDir = (string)json["cdnDir"];

			if( IsLoaded == false )
				m_gateIP = (string)json["gateIP"];
			
			if( IsLoaded == false )
				m_gatePort = int.Parse( json["gatePort"].ToString() );

			// Outside the real zone, the optional dev gate entries replace the gate address.
			if( IsLoaded == false && PluginManager.Instance.IsRealZone() == false )
			{
				if( json["devGateIP"] != null )
					m_gateIP = (string)json["devGateIP"];
				
				if( json["devGatePort"] != null )
					m_gatePort = int.Parse( json["devGatePort"].ToString() );
			}
			
			m_isServerOn = bool.Parse( json["isServerOn"].ToString() );
			m_isUrgentServerOff  = bool.Parse( json["isUrgentServerOff"].ToString() );
			m_isRegularServerOff = bool.Parse( json["isRegularServerOff"].ToString() );
			
			// ToLocalTime treats a value with no offset as UTC, so 05:00 becomes 14:00 on a device
			// at UTC+9; only the time of day is kept.
			DateTime fromStart = DateTime.Parse( (string)json["serverOffStartTime"] );
			DateTime toStart   = fromStart.ToLocalTime();
			m_serverOffStartTime = toStart.ToShortTimeString();
			
			DateTime fromEnd = DateTime.Parse( (string)json["serverOffEndTime"] );
			DateTime toEnd   = fromEnd.ToLocalTime();
			m_serverOffEndTime   = toEnd.ToShortTimeString();
			
			// Compared in Load with the float bundle version; for example, bundle 1.1 with
			// minVersion 1.2 forces an update.
			m_minVersion = float.Parse( json["minVersion"].ToString() );
			m_maxVersion = float.Parse( json["maxVersion"].ToString() );
			
			m_showNoticeView = bool.Parse( json["showNoticeView"].ToString() );
			
			m_isCouponOn = bool.Parse( json["isCouponOn"].ToString() );
			m_isGiftOn = bool.Parse( json["isGiftOn"].ToString() );
			
			if( json["weekInitDay"] != null )
				m_WeekInitDay = int.Parse( json["weekInitDay"].ToString() );
			
			if( json["weekInitHour"] != null )
				m_WeekInitHour = int.Parse( json["weekInitHour"].ToString() );
			
			// Servival Exposing
			if( json["servivalExposingHour"] != null )
				m_ServivalExposingHour = int.Parse( json["servivalExposingHour"].ToString() );
			
			// Global Cafe
			if( json["globalCafeURL"] != null )
				m_GlobalCafeURL = (string)json["globalCafeURL"];
			
			if( json["globalCafeID_KR"] != null )
				m_GlobalCafeID_KR = (string)json["globalCafeID_KR"];
			
			if( json["globalCafeID_EN"] != null )
				m_GlobalCafeID_EN = (string)json["globalCafeID_EN"];
			
			// Cross Promotion
			if( json["crossPromotionPercent"] != null )
				m_CrossPromotionPercent = int.Parse( json["crossPromotionPercent"].ToString() );

			if( json["crossPromotionImage"] != null )
				m_CrossPromotionImage = (string)json["crossPromotionImage"];

			if( json["crossPromotionURL"] != null )
				m_CrossPromotionURL = (string)json["crossPromotionURL"];

			if( json["crossPromotionTitle"] != null )
				m_CrossPromotionTitle = (string)json["crossPromotionTitle"];
			
			// 로비 업데이트
			bool bOldValue = m_isSendHeartOn;
			// The earlier value was saved so that UpdateLobbyConfig refreshes the lobby only when
			// this flag changes.
			m_isSendHeartOn = bool.Parse( json["isSendHeartOn"].ToString() );
			
			// 새로운 공지 확인 업데이트
			if( json["isNoticeOn"] != null )
				m_isNoticeOn = bool.Parse( json["isNoticeOn"].ToString() );
			if( json["newNoticeDate"] != null )
				m_newNoticeDate = (string)json["newNoticeDate"];
			
			UpdateLobbyConfig( (bOldValue != m_isSendHeartOn) );
		}
		catch( Exception ex )
		{
			Debug.Log( ex.ToString() );
			return false;
		}
		return true;
	}

	private IEnumerator Load()
	{
		// Waits until the plugin is assigned, since zone, bundle version and quitting all go
		// through it.
		while( PluginManager.Instance.IsAssigned == false )
			yield return null;

		while( true )
		{
			// Checks once a second and never refreshes the config while a play scene is active.
			while( GameState.IsPlayScene() )
			{
				yield return new WaitForSeconds( 1.0f );
			}
			if( string.IsNullOrEmpty( m_configFile ) == false )
			{
				// The timestamp query gives each request a distinct URL, so a cache does not
				// return an earlier copy.
				string proxyFile = string.Format( "{0}/{1}?{2}", CONFIG_PROXY_URL, m_configFile, DateTime.Now.ToString( "yyyyMMddHHmmss" ) );
				WWW     wwwProxy = new WWW( proxyFile );
				yield return wwwProxy;
				
				// Before the first load, a failed download shows a notice, waits 3 seconds and
				// retries at once with continue. Later, errors fall through to the 60-second wait.
				if( string.IsNullOrEmpty( wwwProxy.error ) == false )
				{
					if( IsLoaded == false )
					{
						var localManager = LocalizeManager.Instance;
						UIModalControl.Instance.MessageOK( "Notice", localManager.GetText( 17037 ) );
						while( UIModalControl.Instance.IsActive )
							yield return null;
						yield return new WaitForSeconds( 3.0f );
						continue;
					}
				}
				else
				{
					if( ParseProxy( wwwProxy.text ) == false )
					{
						string error = string.Format( "RelayFile parse error\n\n{0}", m_configFile );
						UIModalControl.Instance.MessageOK( "Notice", error, null, "OnAppQuit" );
						while( UIModalControl.Instance.IsActive )
							yield return null;
						yield break;
					}
					
					if( string.IsNullOrEmpty( m_zone ) == false )
						PluginManager.Instance.SetZone( m_zone );

					string configFile = string.Format( "{0}/{1}?{2}", CONFIG_URL, m_configURL, DateTime.Now.ToString( "yyyyMMddHHmmss" ) );
					WWW     wwwConfig = new WWW( configFile );
					yield return wwwConfig;

					if( string.IsNullOrEmpty( wwwConfig.error ) == false )
					{
						if( IsLoaded == false )
						{
							var localManager = LocalizeManager.Instance;
							UIModalControl.Instance.MessageOK( "Notice", localManager.GetText( 17037 ) );
							while( UIModalControl.Instance.IsActive )
								yield return null;
							yield return new WaitForSeconds( 3.0f );
							continue;
						}
					}
					else
					{
						// Snapshot taken so the notice view opens only when the new config turns
						// it on.
						bool showNoticeView = m_showNoticeView;
						if( ParseConfig( wwwConfig.text ) == false )
						{
							string error = string.Format( "ConfigFile parse error\n\n{0}", m_configFile );
							UIModalControl.Instance.MessageOK( "Notice", error, null, "OnAppQuit" );
							while( UIModalControl.Instance.IsActive )
								yield return null;
							yield break;
						}
						
						// An urgent shutdown message takes precedence over a regular one;
						// otherwise a generic text is shown. Load then ends, and IsLoaded stays
						// false.
						if( m_isServerOn == false && m_isTester == false )
						{
							string serverOffMessage = LocalizeManager.Instance.GetText(16006);
							if( m_isUrgentServerOff == true )
							{
								serverOffMessage = string.Format( LocalizeManager.Instance.GetText(16033), m_serverOffStartTime, m_serverOffEndTime );
							}
							else if( m_isRegularServerOff == true )
							{
								serverOffMessage = string.Format( LocalizeManager.Instance.GetText(16034), m_serverOffStartTime, m_serverOffEndTime );
							}
							// 지력 제한에 의한 서버 접근 불가
							UIModalControl.Instance.MessageOK( "Notice", serverOffMessage, m_this, "OnAppQuit" ); // 창 껏다 켜라
							while( UIModalControl.Instance.IsActive )
								yield return null;
							yield break;
						}
						
						// A bundle version of 0 skips both version checks.
						float curVersion = float.Parse( PluginManager.Instance.GetBundleVersion() );
						if( curVersion != 0.0f )
						{
							if( curVersion < m_minVersion )
							{
								var localManager = LocalizeManager.Instance;
								UIModalControl.Instance.MessageOK( "Notice", localManager.GetText( 17008 ), m_this, "OnApplicationUpdate" );
								while( UIModalControl.Instance.IsActive )
									yield return null;
								yield break;
							}

							// Checked only before the first load. The prompt appears only when the
							// stored maxVersion preference differs from the config value; for
							// example, stored 1.3 and config 1.4 shows it. The config value is
							// saved through CommonUtility.SaveCache first. Load ends after the
							// dialog whatever the answer.
							if( curVersion < m_maxVersion && IsLoaded == false )
							{
								float maxVersion = PlayerPrefs.GetFloat( "maxVersion" );
								if( maxVersion != m_maxVersion )
								{
									CommonUtility.SaveCache<float>( "maxVersion", m_maxVersion );
									var localManager = LocalizeManager.Instance;
									UIModalControl.Instance.MessageYesNo( "Notice", localManager.GetText( 17009 ), m_this, "OnApplicationUpdate" );
									while( UIModalControl.Instance.IsActive )
										yield return null;
									yield break;
								}
							}
						}
						
						// Opens the in-game notice only when showNoticeView changes from false to
						// true.
						if( !showNoticeView && m_showNoticeView )
						{
							PluginManager.Instance.ShowInGameNoticeView();
						}
					}
				}
			}

			// First pass only: it fills the start-screen inputs from the local login file. If the
			// file is missing, it creates one from the config values and reads it back.
			if( IsLoaded == false )
			{
				string path = GetLoginConfigPath();
				if( LoadLoginConfig( path ) == false )
				{
					CreateLoginConfig( path );
					LoadLoginConfig( path );
				}
				
				if( m_isUnityBuild == true )
				{
					m_gateIP = UIStartManager.Instance.m_uiIP.text;
					m_gatePort = int.Parse( UIStartManager.Instance.m_uiPort.text );
					m_account = UIStartManager.Instance.m_uiAccount.text;
				}
				else
				{
					// The player is asked only when the local file's address differs from the
					// config, and accepting copies IP, port and account from the inputs.
					if( m_gateIP != UIStartManager.Instance.m_uiIP.text || m_gatePort.ToString() != UIStartManager.Instance.m_uiPort.text )
					{
						UIModalControl.Instance.MessageYesNo( "Notice", string.Format( "로컬 설정파일의 IP로 접속하시겠습니까?\n로컬 IP : {0}\n기본 IP : {1}", UIStartManager.Instance.m_uiIP.text, m_gateIP ), null, string.Empty, null, string.Empty, true, true );
						while( UIModalControl.Instance.IsActive )
						{
							yield return null;
						}
						if( UIModalControl.Instance.IsYes )
						{
							m_gateIP = UIStartManager.Instance.m_uiIP.text;
							m_gatePort = int.Parse( UIStartManager.Instance.m_uiPort.text );
							m_account = UIStartManager.Instance.m_uiAccount.text;
						}
					}
				}
			}
			
			// Set even when m_configFile is empty, so the first-pass setup runs once.
			IsLoaded = true;

			yield return new WaitForSeconds( 60.0f );
		}
	}
	/// <summary>
	/// iPhone uses the temporary cache, Android the persistent data path, and any other platform a
	/// Cache folder beside the data folder.
	/// </summary>
	private string GetErrorFilePath()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
			return string.Format( "{0}/{1}", Application.temporaryCachePath, ERROR_FILE );
		else if( Application.platform == RuntimePlatform.Android )
			return string.Format( "{0}/{1}", Application.persistentDataPath, ERROR_FILE );
		return string.Format( "{0}/../Cache/{1}", Application.dataPath, ERROR_FILE );
	}
	
	/// <summary>
	/// Only whether the marker file exists matters; its contents are never read.
	/// </summary>
	private bool CheckTester()
	{
		string			testerPath	= string.Empty;
		
		if( Application.platform == RuntimePlatform.IPhonePlayer )
			testerPath = string.Format( "{0}/{1}", Application.temporaryCachePath, "_Pass_.txt" );
		else if( Application.platform == RuntimePlatform.Android )
			testerPath = string.Format( "{0}/{1}", Application.persistentDataPath, "_Pass_.txt" );
		else
			testerPath = string.Format( "{0}/../Cache/{1}", Application.dataPath, "_Pass_.txt" );
		
		return File.Exists( testerPath );
	}
	
	private string GetLoginConfigPath()
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
			return string.Format( "{0}/{1}", Application.temporaryCachePath, LOGIN_CONFIG );
		else if( Application.platform == RuntimePlatform.Android )
			return string.Format( "{0}/{1}", Application.persistentDataPath, LOGIN_CONFIG );
		return string.Format( "{0}/../Cache/{1}", Application.dataPath, LOGIN_CONFIG );	
	}

	/// <summary>
	/// Desktop only. It overwrites the file with IP, port and account, one per line, in the order
	/// LoadLoginConfig reads them.
	/// </summary>
	public void SaveLoginConfig()
	{
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
			return;

		using( FileStream fs = new FileStream( GetLoginConfigPath(), FileMode.Create, FileAccess.Write ) )
		{
			using( StreamWriter sw = new StreamWriter( fs ) )
			{
				sw.WriteLine( UIStartManager.Instance.m_uiIP.text );
				sw.WriteLine( UIStartManager.Instance.m_uiPort.text );
				sw.WriteLine( UIStartManager.Instance.m_uiAccount.text );
				sw.Flush();
				sw.Close();
			}
			fs.Close();
		}
	}

	/// <summary>
	/// On Android or iPhone with no file, it fills the inputs from the config values and returns
	/// true, so Load never creates the file there. Elsewhere a missing file returns false. Missing
	/// lines give null.
	/// </summary>
	private bool LoadLoginConfig( string path )
	{
		if( File.Exists( path ) == false )
		{
			if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
			{
				UIStartManager.Instance.m_uiIP.text = m_gateIP;
				UIStartManager.Instance.m_uiPort.text = m_gatePort.ToString();
				UIStartManager.Instance.m_uiAccount.text = m_account;
				return true;
			}
			return false;
		}

		using( FileStream fs = new FileStream( path, FileMode.Open, FileAccess.Read ) )
		{
			using( StreamReader sr = new StreamReader( fs ) )
			{
				UIStartManager.Instance.m_uiIP.text = sr.ReadLine();
				UIStartManager.Instance.m_uiPort.text = sr.ReadLine();
				UIStartManager.Instance.m_uiAccount.text = sr.ReadLine();
				sr.Close();
			}
			fs.Close();
		}
		return true;
	}

	/// <summary>
	/// Writes the current config values in the same three-line layout that LoadLoginConfig reads.
	/// </summary>
	private void CreateLoginConfig( string path )
	{
		using( FileStream fs = new FileStream( path, FileMode.Create, FileAccess.Write ) )
		{
			using( StreamWriter sw = new StreamWriter( fs ) )
			{
				sw.WriteLine( m_gateIP );
				sw.WriteLine( m_gatePort.ToString() );
				sw.WriteLine( m_account );
				sw.Flush();
				sw.Close();
			}
			fs.Close();
		}
	}

	public void ApplyLoginConfig()
	{
		m_gateIP = UIStartManager.Instance.m_uiIP.text;
		// int.Parse throws if the port input is not numeric.
		m_gatePort = int.Parse( UIStartManager.Instance.m_uiPort.text );
		m_account = UIStartManager.Instance.m_uiAccount.text;
	}

	// 로비 업데이트
	public void UpdateLobbyConfig( bool bChange )
	{
		// Runs only in the lobby and only when the flag changed. It sets the heart button from the
		// account check and the new flag, closes open lobby panels, and refreshes the notice
		// indicator.
		if( GameState.IsLobbyScene() && bChange)
		{
			UILobbyManager uiLobbyManager = UILobbyManager.Instance;
			UINewLobby_Main_Button_BR uiMainButtonBR = uiLobbyManager.m_uiMainButtonBR;
			if( uiMainButtonBR != null )
			{
				uiMainButtonBR.ActiveButtonHeart( AccountManager.Instance.IsFacebookId && this.m_isSendHeartOn );
			}
			uiLobbyManager.m_uiStageInfoHelper.Close();
			uiLobbyManager.m_MainShopHelper.Close();
			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Shop, false);
			uiLobbyManager.ClosePanel_SendPresent();
			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Mail, false);
			uiLobbyManager.m_uiMainButtonBR.NoticeNewOnOff();
		}
	}
}
