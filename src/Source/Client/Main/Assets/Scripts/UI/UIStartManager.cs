using UnityEngine;
using System.Collections;
using System;
using PathologicalGames;
using AI;
using System.Collections.Generic;


public class UIStartManager : MonoBehaviour {

	#region instance member
	// ------------------------------------------------------------

	public bool m_holdStartScene = false;	 // for dbg..

	//-----------------------------------------------------
	// login
	public UIStart_Login m_uiLoginHelper = null;
	public UIPanel	 m_uiLoginPanel;
	
	[HideInInspector]
	public GameObject m_Login = null;	// login component..
		
	[HideInInspector]
	public UILabel m_clientVersion = null;
	[HideInInspector]
	public UILabel m_uiIP = null;
	[HideInInspector]
	public UILabel m_uiPort = null;
	[HideInInspector]
	public UILabel m_uiAccount = null;



	//-----------------------------------------------------
	// start panel
	public UILabel   m_LabelProgressText = null;
	public UILabel   m_LabelProgressPercent = null;
	public UISlider   m_ProgressSlider = null;


	// 20150727 touch progress
	public UILabel   m_LabelStarter = null;
	public UIPanel	m_panelStarter = null;
	public UIPanel	m_panelNextLoading = null;

	public float 		m_LoadLobbydelayTime;		

	public AssetTable m_AssetTable = null;


	[HideInInspector]
	public DateTime m_StartTime = DateTime.MinValue;
	
	public UILabel   m_LabelZone = null;

	public Clause_Controller m_Clause = null;

	#endregion


	// Singleton
    private static UIStartManager instance = null;
    public static UIStartManager Instance
	{
		get
		{
			if (instance == null)
	        {
	            instance = FindObjectOfType(typeof(UIStartManager)) as UIStartManager;
	            if (instance == null)
	            {
	                instance = new GameObject("UIStartManager", typeof(UIStartManager))
	                    .GetComponent<UIStartManager>();
	            }
	        }
	        return instance;
		}
	}
	
	void Awake() {
		// Memory Management..
		Resources.UnloadUnusedAssets();
	}
	
	IEnumerator Start() {
		
		

		//------------------------------------------------------------
		// subordinate plugin.. 

		while(!PluginManager.Instance.IsLoaded) {
			yield return null;
		}

		if(Singleton<PatchManager>.GetInstance().m_bPatch) {
			var userInfo = AccountManager.Instance.User;
			var pluginMgr = PluginManager.Instance;
			
			var logData = pluginMgr.JsonLogData;
			logData.Clear();
			logData.Add("Now", DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss:ff"));
			logData.Add("LanguageCD", LocalizeManager.Instance.GetCurrentSystemLanguage().ToString());
			logData.Add("OS", (Application.platform == RuntimePlatform.Android)?1:0);
			logData.Add("PatchCount", PlayerPrefs.GetInt("patchCount", 0)+1);		// it will be added when patch complete.
			
			pluginMgr.SendGameLog(1, 6, userInfo.userKey, MiniJSON.Json.Serialize(logData));
		}
		//-----------------------------------------------------
		if(PluginManager.Instance.GetCountryCode() == "KR" && !PlayerPrefs.HasKey("Install") && !m_Clause.GetSkip() )
		{
			PanelManager.GetInstance().Active(PanelManager.PanelType.Start_Clause);
			while(!m_Clause.GetSkip())
				yield return null;
		}
		//------------------------------------------------------------

		if( !GameConfig.Instance.m_isUnityBuild ){
			// 20140418 Local push clear
			if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ) {
				PluginManager.Instance.CancelLocalPushNotification();

				//-----------------------------------------------------
				// partial plugin
				PluginManager.Instance.SignIn();
			}
		}
		//-----------------------------------------------------
		// patch..
		if(GameState.IsPreStartSceneLoaded) {



			//-----------------------------------------------------
			// patch operating..
			yield return StartCoroutine( Singleton<PatchManager>.GetInstance().Start() );
			

			// 2014.02.14 lookup-table
			PatchManager.BundleType Type = PatchManager.BundleType.Tables;
			while(Type < PatchManager.BundleType.MAX) {
				yield return StartCoroutine( Singleton<PatchManager>.GetInstance().LoadData(Type) );
				Type = Type + 1;
			}

			LocalizeManager.Instance.LoadTable();

			m_AssetTable.Init();




		}
		
		// 2014.02.14 restart. subsequent manually on inspector for dbg purpose.. 
		if(!GameConfig.Instance.m_onNetwork) {

			// hide p2p 
			m_uiLoginPanel.alpha = 0.0f;
		
			LoadLobbyStage();	// force skip..

			// force
			NetManager.Instance.gameObject.SetActive(false);
		}



		//------------------------------------------------------------
		// active login or auto login..
		
		if(GameConfig.Instance.m_isUnityBuild) {
				
			//-----------------------------------------------------
			// for unity-editor..
			m_Login.SetActive(true);
			
		}
		else {
			// wait for additional action..
			while(!PluginManager.Instance.IsStartPossible) 
				yield return null;

			//-----------------------------------------------------
			PluginManager.Instance.ShowMainPromotionView(true);

			NetLogin();
		}



		// client version
		// print preprocess
		(m_clientVersion as UILabel).text = string.Format("Ver  {0}", PluginManager.Instance.GetBundleVersion());


		//-----------------------------------------------------
		// 20150619 For Real Zone
		if(PluginManager.Instance.IsRealZone()) {
			(m_LabelZone as UILabel).gameObject.SetActive(false);
		}
		else {
			(m_LabelZone as UILabel).gameObject.SetActive(true);
			(m_LabelZone as UILabel).text = "Dev";
		}


	}


	void OnDestroy() {

		m_uiLoginPanel = null;
		m_Login = null;

		// 20150727 touch progress
		m_panelStarter = null;
		m_panelNextLoading = null;

		m_uiLoginHelper = null;

		m_clientVersion = null;
		m_uiIP = null;
		m_uiPort = null;
		m_uiAccount = null;

		instance = null;


		// this may lead an error to get a cancel method.
		CancelInvoke(); 

	}

	void OnDisable() {
		// use method on 'disable'
		CancelInvoke(); 	
	}
	
		
	// trans to stage
	public void LoadLobbyStage() {

		if( m_holdStartScene )return;	// hold for debug

		GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Lobby);
	}

	//-----------------------------------------------------
	// button event
	// subordinate.. ignoring the P2P case..
	void NetLoginButtonMessage() {

		if(!GameConfig.Instance.m_onNetwork)return;

		if( NetManager.Instance.IsConnecting )return;


		// first touch..
		GameConfig.Instance.ApplyLoginConfig();
		
		if( GameConfig.Instance.m_account == "Your Name" ) {
			UIModalControl.Instance.MessageOK("Notice", "Please insert your name.");
			return;
		}

		// txtBox here..
		GameConfig.Instance.SaveLoginConfig();
		AccountManager.Instance.User.userKey = GameConfig.Instance.m_account;
		AccountManager.Instance.SetDummyBuddyList();
	

		// send key to server...
		// 20130916 only NetLogin call from here...
		NetManager.Instance.CertType = null;
		NetManager.Instance.ReliableWritePlayServer();


		
		// close login..
		m_uiLoginHelper.HideLoginUI();
	}

	//-----------------------------------------------------
	// Net
	void NetLogin() {
		
		// prevent repeat when subsequent input process..
		if( (DateTime.Now - m_StartTime).TotalMilliseconds <= 1000 )return;
		m_StartTime = DateTime.Now;
		
		// send key to server...
		NetManager.Instance.CertType = "fenreto";
		NetManager.Instance.ReliableWritePlayServer();
	}

	public void OnTouchStarterClick() {

		// reconnect..
		if(GameState.IsReconnect()) {
			return;
		}

		if( NetManager.Instance.IsWithdrawal ) {

			UIModalControl.Instance.MessageYesNo("Notice", LocalizeManager.Instance.GetText(3022004), gameObject, "WithdrawalCancle", null);	// "Would you like to revival the account that was withdrawaled?"
			return;

		}


		//-------------------------------------------------
		// to connect gamecenter for gpge or game center.
		// at first time of inapp billing, game center sign-in poup would be dislpayed. 
		if(AccountManager.Instance.IsGooglePlusId || AccountManager.Instance.IsAppleGameCenterId) {
			GameCenterManager.GetInstance().Connect();
		}
		//-------------------------------------------------


		ActiveTouchStarter(false);	// 20150727 touch progress
		ActiveNextLoading();	// 20150727 touch progress
		GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Lobby);
	}

	// 20150727 touch progress
	public void ActiveTouchStarter(bool active=true) {
		if(active) {
			PluginManager.Instance.StatusLog("UIStart : ActiveTouchStarter", 0.0f);
			TweenAlpha.Begin(m_ProgressSlider.transform.parent.gameObject, 0.1f, 0f);
			TweenAlpha.Begin(m_panelStarter.gameObject, 0.1f, 1f);

			// localize for language changed..
			ChangeLanguage comp = m_LabelStarter.GetComponent<ChangeLanguage>();
			if(comp != null) {
				comp.OnLocalize();
			}
		}
		else {
			PluginManager.Instance.StatusLog(LocalizeManager.Instance.GetText(17018), 0.2f);
			TweenAlpha.Begin(m_panelStarter.gameObject, 0.1f, 0f);
		}
	}
	public void ActiveNextLoading(bool active=true) {
		if(active) {
			TweenAlpha.Begin(m_panelNextLoading.gameObject, 0.1f, 1f).method = UITweener.Method.EaseOut;
		}
		else {
			TweenAlpha.Begin(m_panelNextLoading.gameObject, 0.1f, 0f).method = UITweener.Method.EaseIn;
		}
	}


	public void StartGameStateLobby() {


		// reconnect..
		if(GameState.IsReconnect()) {
			return;
		}

		//-------------------------------------------------
		// to connect gamecenter for gpge or game center.
		// at first time of inapp billing, game center sign-in poup would be dislpayed. 
		if(AccountManager.Instance.IsGooglePlusId || AccountManager.Instance.IsAppleGameCenterId) {
			GameCenterManager.GetInstance().Connect();
		}
		//-------------------------------------------------

		ActiveTouchStarter(false);	// 20150727 touch progress
		ActiveNextLoading();	// 20150727 touch progress

		CancelInvoke("SetGameStateLobby");
		Invoke("SetGameStateLobby", m_LoadLobbydelayTime);
	}


	public void SetGameStateLobby() {
		GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Lobby);
	}

	public void OpenCheatUI() {
		if( PluginManager.Instance.IsRealZone() == true )
			return;

		// 20151124 cheat...
		PanelManager.GetInstance().Active(PanelManager.PanelType.Start_Edit, true);
	}

	public void WithdrawalCancle() {

		NetManager.Instance.C2P_RequestRevivalAccount();
	}
	//-----------------------------------------------------
	// coroutine member..
	
	//-----------------------------------------------------
	// Net
	public void StartCoroutineNetLogin() {
		
		StartCoroutine("NetLoginCoroutine");

	}
	
	IEnumerator NetLoginCoroutine() {

		UIBusyMark.Instance.Hide();	// assuming kind of things lost...

		// Close All Net
		NetManager.Instance.CloseGateServer();
		NetManager.Instance.ClosePlayServer();

		// kind of delay..
		while(NetManager.Instance.IsConnecting)
			yield return null;


		NetLogin();
		
	}

}
