/*
 * Returns the game to the start screen after a session ends. On Start it closes both server
 * connections, waits for them to finish, and clears the previous user's data and managers. It then
 * logs in again, directly for Unity builds or through the plugin sign-in otherwise. The touch
 * handler and StartGameStateLobby fade the starter panel out and the loading panel in, then load
 * the Lobby scene, the latter after m_LoadLobbydelayTime via Invoke. NetLogin is throttled through
 * m_StartTime, and NetLoginCoroutine repeats the close, wait and login sequence.
 */
using UnityEngine;
using System.Collections;
using System;
using PathologicalGames;
using AI;
using System.Collections.Generic;


public class UIReStartManager : MonoBehaviour {

	// Singleton
    private static UIReStartManager instance = null;
    /// <summary>
    /// Lazily finds an existing instance in the scene, or creates a new game object carrying one.
    /// </summary>
    public static UIReStartManager Instance
	{
		get
		{
			if (instance == null)
	        {
	            instance = FindObjectOfType(typeof(UIReStartManager)) as UIReStartManager;
	            if (instance == null)
	            {
	                instance = new GameObject("UIReStartManager", typeof(UIReStartManager))
	                    .GetComponent<UIReStartManager>();
	            }
	        }
	        return instance;
		}
	}	
	#region instance member
	// ------------------------------------------------------------

	[HideInInspector]
	public GameObject m_Login = null;	// login component..

	//-----------------------------------------------------
	// start panel
	public UIPanel	m_panelStarter = null;
	public UIPanel	m_panelNextLoading = null;

	public float 		m_LoadLobbydelayTime;


	[HideInInspector]
	public DateTime m_StartTime = DateTime.MinValue;

	public UILabel   m_LabelZone = null;
	
	#endregion

    void OnDestroy() {

		m_Login = null;

		// 20150727 touch progress
		m_panelStarter = null;
		m_panelNextLoading = null;

	}

	IEnumerator Start() {
		
		UIBusyMark.Instance.Hide();	// assuming kind of things lost...


		GameState.IsLoadingExt = false;
		GameState.Instance.UpdateGameState(); // force update by triggered..
		GameState.m_currentGameMode = Shared.CGameDefine.GameMode.eNone;

		NetManager.Instance.CloseGateServer();
		NetManager.Instance.ClosePlayServer();
		// Waits frame by frame until NetManager reports no connection in progress, so the clearing
		// and the new login start only after closing settles.
		while(NetManager.Instance.IsConnecting)
			yield return null;

		//-------------------------------------------------
		// clear pre-user data..
		NetManager.Instance.UserData = null;
		NetManager.Instance.MailboxData = null;
		AccountManager.Reinstance();
		PlayerDataBase.Instance.Reload();
		QuestManager.GetInstance().Clear();
		EventManager.GetInstance().Clear();
		(Singleton<FriendManager>.GetInstance()).GetFriendList().Clear();

		// Unity builds take the account key from GameConfig and call NetLogin at once; other
		// builds leave login to the plugin sign-in.
		if(GameConfig.Instance.m_isUnityBuild) {
			// net
			AccountManager.Instance.User.userKey = GameConfig.Instance.m_account;
			AccountManager.Instance.SetDummyBuddyList();

			NetLogin();
		}
		else {
			// plugin auto login
			PluginManager.Instance.SignIn();
		}


		//-------------------------------------------------
		// 20150619 For Real Zone
		if(PluginManager.Instance.IsRealZone()) {
			(m_LabelZone as UILabel).gameObject.SetActive(false);
		}
		else {
			(m_LabelZone as UILabel).gameObject.SetActive(true);
			(m_LabelZone as UILabel).text = "Dev";
		}


	}	

	public void NetLogin() {



		// prevent repeat when subsequent input process..
		if( (DateTime.Now - m_StartTime).TotalMilliseconds <= 1000 )return;
		m_StartTime = DateTime.Now;

		//-------------------------------------------------
		if(GameConfig.Instance.m_isUnityBuild) {
			// send key to server...
			NetManager.Instance.CertType = null;
			NetManager.Instance.ReliableWritePlayServer();
		}
		else {

			NetManager.Instance.CertType = "fenreto";
			NetManager.Instance.ReliableWritePlayServer();
		}
	}


	public void OnTouchStarterClick() {

		// reconnect..
		if(GameState.IsReconnect()) {
			return;
		}


		if( NetManager.Instance.IsWithdrawal ) {
			
			// Withdrawn accounts get a yes/no prompt instead, which is given this object and the
			// WithdrawalCancle method name; the lobby is not loaded.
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
			TweenAlpha.Begin(m_panelStarter.gameObject, 0.1f, 1f).method = UITweener.Method.EaseOut;
		}
		else {
			PluginManager.Instance.StatusLog(LocalizeManager.Instance.GetText(17018), 0.2f);
			TweenAlpha.Begin(m_panelStarter.gameObject, 0.1f, 0f).method = UITweener.Method.EaseIn;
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

		ActiveTouchStarter(false);	// 20150727 touch progress
		ActiveNextLoading();	// 20150727 touch progress

		// Cancelling first keeps only one pending lobby load when this is called repeatedly.
		CancelInvoke("SetGameStateLobby");
		Invoke("SetGameStateLobby", m_LoadLobbydelayTime);
	}


	public void SetGameStateLobby() {
		GameState.Instance.LoadLevelAsync(GameState.SCENE_TYPE.Lobby);
	}

	public void WithdrawalCancle() {
		
		NetManager.Instance.C2P_RequestRevivalAccount();
	}

	//-----------------------------------------------------
	// Net
	public void StartCoroutineNetLogin() {

		// --------------------------------------
		// Close all net and begin again...
		StartCoroutine("NetLoginCoroutine");

	}

	IEnumerator NetLoginCoroutine() {

		// Same close, wait and login sequence as Start, but without clearing user data.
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
