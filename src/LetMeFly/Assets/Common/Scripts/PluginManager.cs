/*
 * Connects the game to a native Android activity and routes the replies back into game state. On
 * Android builds, Start stores the current activity in m_Plugin. Most public methods log their own
 * name, return a fallback when m_Plugin is null, and otherwise call the activity method of the
 * same name. Replies arrive as strings in the private On... handlers, which parse MiniJSON objects
 * or plain status words and update AccountManager, PlayerDataBase, the busy mark and modal
 * dialogs. Multi-step flows are tied together through shared state: ConnectingChannel,
 * IsRestartGame, SelectingChannel and SelectingChannelIndex, and
 * PlayerDataBase.Game.isResultOpenWeb. The single persistent instance also handles the back key,
 * reads and writes push settings on a web service, and schedules local reminder notifications when
 * the app pauses or quits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shared;

using MiniJSON;
using PacketProtocolData;



/// <summary>
/// 수정 不要
/// </summary>
public class PluginManager : MonoBehaviour
{
    /// <summary>
    /// Signature of m_SignInDelegate; connected is true after a Facebook connect succeeds and false
    /// after a Facebook disconnect succeeds.
    /// </summary>
    public delegate void FacebookSignInDelegate(bool connected);
    /// <summary>
    /// Raised only from OnConnectToChannel and OnDisconnectToChannel, and only for the Facebook
    /// channel, right after the restart dialog is shown; each raise first checks for no
    /// subscribers.
    /// </summary>
    public event FacebookSignInDelegate m_SignInDelegate;

    //====================================================
    // 수정 必要
    //====================================================
    #pragma warning disable 414

    private static PluginManager m_Instance = null;

    /// <summary>
    /// Set to this component's GameObject in Start and passed to UIModalControl as the callback
    /// target, so it is null until Start has run.
    /// </summary>
    private GameObject           m_This               = null;
    /// <summary>
    /// The one embedded web view, or null; OpenWebView refuses a second one while this is set, and
    /// Update closes it before any other back-key handling.
    /// </summary>
    private WebViewObject        m_WebViewObject      = null;
    /// <summary>
    /// Guard for ExitSendLocalPushNotification so the reminder set is scheduled once per background
    /// period; CancelLocalPushNotification clears it when the app resumes.
    /// </summary>
    private bool                 m_LocalPushRegisted  = false;
    /// <summary>
    /// The Android activity, resolved in Start only when GameConfig.m_isUnityBuild is false and the
    /// platform is Android; it stays null everywhere else, and every wrapper then returns its
    /// fallback without any native call.
    /// </summary>
    protected AndroidJavaObject  m_Plugin             = null;
    /// <summary>
    /// Stack of open dialogs for the back key: PopOpenDialog notifies the most recently added
    /// entry, and AddOpenDialog keeps each object in it at most once.
    /// </summary>
    private List<GameObject>     m_OpenDialogList     = new List<GameObject>();

    /// <summary>
    /// Key/value log payload; the JsonLogData getter hands out this same dictionary, so callers
    /// change its contents in place.
    /// </summary>
    private Dictionary<string, System.Object> m_jsonLogData = new Dictionary<string, System.Object>();
    public  Dictionary<string, System.Object> JsonLogData
    {
        get { return m_jsonLogData; }
    }
   
    //====================================================
    // 수정 不要
    //====================================================
    private void Log(string log)
    {
        // Writes to DebugLog only; unlike StatusLog it never touches the start-scene progress
        // label.
        DebugLog.GetInstance().Write( DebugLog.Type.Log, log, null );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void StatusLog(string log, float waitTime = 0.0f)
    {
        // Runs through a coroutine so an optional delay can use WaitForSeconds; the method itself
        // returns immediately.
        StartCoroutine( StatusLogCoroutine( log, waitTime ) );
    }

    //====================================================
    // 수정 不要
    //====================================================
    private IEnumerator StatusLogCoroutine(string log, float waitTime)
    {
        // A waitTime of zero or less skips the yield, so the text is written during the
        // StartCoroutine call itself.
        if( waitTime > 0f )
        {
            yield return new WaitForSeconds( waitTime );
        }
 
        DebugLog.GetInstance().Write( DebugLog.Type.Log, log, null );

        // Outside the start scene the message only reaches DebugLog; in the start scene the
        // progress label also shows it, with its font reset to LocalizeManager's current font.
        if( GameState.IsStartScene() == true )
        {
            UIStartManager uiStartManager = UIStartManager.Instance;
            UILabel uiLabel = uiStartManager.m_LabelProgressText;

            if( uiLabel != null )
            {
                uiLabel.text = log;
                uiLabel.font = LocalizeManager.Instance.GetFont();
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    public bool OpenWebView( string url )
    {
        // Only one web view at a time: a call while one is open returns false and leaves the open
        // page as it is.
        if( m_WebViewObject != null )
        {
            return false;
        }

        m_WebViewObject = new GameObject( "WebViewObject" ).AddComponent<WebViewObject>();
        // The message callback ignores everything the page sends.
        m_WebViewObject.Init
        (
            ( string msg ) =>
            {
                return;
            }
        );

        m_WebViewObject.LoadURL( url );
        // Insets the view by 50 on every side before making it visible.
        m_WebViewObject.SetMargins( 50, 50, 50, 50 );
        m_WebViewObject.SetVisibility( true );

        return true;
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void CloseWebView()
    {
        if( m_WebViewObject != null )
        {
            // Clearing the field after Destroy lets the next OpenWebView create a new view;
            // calling this with nothing open does nothing.
            Destroy( m_WebViewObject );
            m_WebViewObject = null;
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ResetOpenDialogList()
    {
        // Drops every entry without notifying any dialog.
        m_OpenDialogList.Clear();
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public void AddOpenDialog( GameObject gameObject )
    {
        // Find returns the matching GameObject or null, and Unity's implicit bool conversion turns
        // that into the duplicate test, so one object is listed at most once.
        if( m_OpenDialogList.Find( e => e.gameObject == gameObject ) ) return;

        m_OpenDialogList.Add( gameObject );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void RemoveOpenDialog( GameObject gameObject )
    {
        // Removing an object that is not listed leaves the list unchanged.
        m_OpenDialogList.Remove( gameObject );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public bool PopOpenDialog()
    {
        // An empty list returns false so Update falls through to its next back-key case.
        if( m_OpenDialogList.Count <= 0 ) return false;

        // Sends OnBackButton to the most recent dialog without requiring a receiver. The entry is
        // not removed here; it stays listed until RemoveOpenDialog or ResetOpenDialogList drops
        // it.
        m_OpenDialogList[ m_OpenDialogList.Count - 1 ].SendMessage( "OnBackButton", SendMessageOptions.DontRequireReceiver );
        return true;
    }

    //====================================================
    // 수정 不要
    //====================================================
    public string GetCertValue( string token )
    {
        // Each native wrapper below follows the same shape: log the call name, return a fallback
        // when m_Plugin is null, otherwise invoke the activity method of the same name with the
        // arguments in order. Here the fallback is null.
        Log( "GetCertValue" );

        if( m_Plugin == null ) return null;
        return m_Plugin.Call<string>( "GetCertValue", token );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void DetectAppFalsification()
    {
        Log( "DetectAppFalsification" );

        if( m_Plugin == null ) return ;
        // Fire-and-forget call; no reply handler for it appears in this class.
        m_Plugin.Call( "DetectAppFalsification" );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public string GetIP()
    {
        Log( "GetIP" );

        // Fallback is the empty string, as for most string getters in this class.
        if( m_Plugin == null ) return string.Empty;
        return m_Plugin.Call<string>( "GetIP" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void CopyToClipboard( string text )
    {
        Log( "CopyToClipboard" );

        if( m_Plugin == null ) return;
        m_Plugin.Call( "CopyToClipboard", text );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public void SetZone( string zone )
    {
        Log( "SetZone" );

        if( m_Plugin == null ) return ;
        // zone is forwarded unchanged; IsRealZone later reports the native side's view of it.
        m_Plugin.Call( "SetZone", zone );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public bool IsRealZone()
    {
        Log( "IsRealZone" );

        if( m_Plugin == null ) return false;
        // Without the plugin the zone counts as not real, so both push coroutines choose the
        // development host.
        return m_Plugin.Call<bool>( "IsRealZone" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public string GetBundleVersion()
    {
        Log( "GetBundleVersion" );

        // Fallback is the text 0.00 rather than empty, so callers without a plugin still receive a
        // version-shaped string.
        if( m_Plugin == null ) return "0.00";
        return m_Plugin.Call<string>( "GetBundleVersion" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public string GetPlayerID()
    {
        Log( "GetPlayerID" );

        if( m_Plugin == null ) return string.Empty;
        // Read by OnSignIn into User.userKey after a successful sign-in.
        return m_Plugin.Call<string>( "GetPlayerID" );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public string GetGameToken()
    {
        Log( "GetGameToken" );

        if( m_Plugin == null ) return string.Empty;
        // Read by OnSignIn into User.userToken; ShowGlobalCafe later sends that token in its URL.
        return m_Plugin.Call<string>( "GetGameToken" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public string GetCountryCode()
    {
        Log( "GetCountryCode" );

        if( m_Plugin == null ) return string.Empty;
        // Also drives the KR special cases in the push settings code; without a plugin it is
        // empty, which counts as not KR.
        return m_Plugin.Call<string>( "GetCountryCode" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public string GetLanguageCode()
    {
        Log( "GetLanguageCode" );

        if( m_Plugin == null ) return string.Empty;
        return m_Plugin.Call<string>( "GetLanguageCode" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SetLanguageCode( string languageCode )
    {
        Log( "SetLanguageCode" );

        if( m_Plugin == null ) return;
        // Called by SetLanguage with a locale code such as ko_KR or en.
        m_Plugin.Call( "SetLanguageCode", languageCode );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public void ResetSession()
    {
        Log( "ResetSession" );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "ResetSession" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SignIn()
    {
        // Shows localized text 17019 on the start-scene label before the native sign-in; the reply
        // arrives in OnSignIn.
        StatusLog( LocalizeManager.Instance.GetText( 17019 ), 0.0f );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "SignIn" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ConnectToFacebook()
    {
        Log( "ConnectToFacebook" );

        if( m_Plugin == null ) return ;
        // ConnectingChannel is set before the native call so that OnConnectToChannel accepts the
        // reply and CheckConnectingChannel can time it out. Without a plugin, neither is set and
        // no busy mark appears.
        ConnectingChannel = "Facebook";
        m_Plugin.Call( "ConnectToFacebook" );
        // The busy mark stays up until a reply or the resume timeout: OnConnectToChannel hides it
        // for TIMEOUT, for failures and for non-Facebook OK, but re-shows it for NEW and USED
        // while NetManager continues.
        UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ConnectToGooglePlus()
    {
        Log( "ConnectToGooglePlus" );

        if( m_Plugin == null ) return ;
        // Same sequence as ConnectToFacebook under the name GooglePlus, which is also the name
        // shown in timeout messages.
        ConnectingChannel = "GooglePlus";
        m_Plugin.Call( "ConnectToGooglePlus" );
        UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ConnectToAppleGameCenter()
    {
        Log( "ConnectToAppleGameCenter" );

        if( m_Plugin == null ) return ;
        // Same sequence under the name AppleGameCenter; a TIMEOUT for this channel gets its own
        // text in OnConnectToChannel.
        ConnectingChannel = "AppleGameCenter";
        m_Plugin.Call( "ConnectToAppleGameCenter" );
        UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SelectChannelConnectOption( int index )
    {
        Log( "SelectChannelConnectOption" );

        if( m_Plugin == null ) return ;
        // index is passed through unchanged. In OnSelectChannelConnectOption an OK for index 0
        // only hides the busy mark, while other indexes may lead to the restart dialog.
        m_Plugin.Call( "SelectChannelConnectOption", index );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void DisconnectToFacebook()
    {
        Log( "DisconnectToFacebook" );

        if( m_Plugin == null ) return ;
        // DisconnectingChannel stays true until OnDisconnectToChannel clears it at the end of
        // either outcome.
        DisconnectingChannel = true;
        m_Plugin.Call( "DisconnectToFacebook" );
        UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void DisconnectToGooglePlus()
    {
        Log( "DisconnectToGooglePlus" );

        if( m_Plugin == null ) return ;
        DisconnectingChannel = true;
        // Same flag and busy-mark handling as DisconnectToFacebook; a successful reply for this
        // channel disconnects GameCenterManager instead of restarting.
        m_Plugin.Call( "DisconnectToGooglePlus" );
        UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void DisconnectToAppleGameCenter()
    {
        Log( "DisconnectToAppleGameCenter" );

        if( m_Plugin == null ) return ;
        DisconnectingChannel = true;
        // Same as the other disconnects; success leads to GameCenterManager.Disconnect in
        // OnDisconnectToChannel.
        m_Plugin.Call( "DisconnectToAppleGameCenter" );
        UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public string GetFacebookID()
    {
        Log( "GetFacebookID" );

        if( m_Plugin == null ) return string.Empty;
        // Re-read after every sign-in, connect, select and disconnect reply to keep
        // User.facebookID in step with the native side.
        return m_Plugin.Call<string>( "GetFacebookID" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public string GetGooglePlusID()
    {
        Log( "GetGooglePlusID" );

        if( m_Plugin == null ) return string.Empty;
        return m_Plugin.Call<string>( "GetGooglePlusID" );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public string GetAppleGameCenterID()
    {
        Log( "GetAppleGameCenterID" );
        
        if( m_Plugin == null ) return string.Empty;
        return m_Plugin.Call<string>( "GetAppleGameCenterID" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowMainPromotionView( bool isFullScreen )
    {
        Log( "ShowPromotionView" );

        if( m_Plugin == null ) return ;
        // PlayerDataBase.Game.isResultOpenWeb is a one-at-a-time lock shared by every native view
        // opener in this class: while it is true, the request is dropped without any message.
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }
        
        // Set before the native call and cleared only by the matching OnShow... handler on
        // onClosed, onFailed or onRewarded; until one of these arrives, every opener returns
        // early.
        PlayerDataBase.Game.isResultOpenWeb = true;
        // The number selects the promotion type: 1 here, 2 in ShowEventPromotionView, 3 in
        // ShowEtcPromotionView. All three variants log the same name.
        m_Plugin.Call( "ShowPromotionView", 1, isFullScreen );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public void ShowEventPromotionView( bool isFullScreen )
    {
        Log( "ShowPromotionView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }
        
        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowPromotionView", 2, isFullScreen );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public void ShowEtcPromotionView( bool isFullScreen )
    {
        Log( "ShowPromotionView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }
        
        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowPromotionView", 3, isFullScreen );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowIntroNoticeView()
    {
        Log( "ShowNoticeView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        // 1 selects the intro notice; ShowInGameNoticeView passes 2 to the same native method.
        m_Plugin.Call( "ShowNoticeView", 1 );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowInGameNoticeView()
    {
        Log( "ShowNoticeView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowNoticeView", 2 );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowCustomerSupportHome()
    {
        Log( "ShowCustomerSupportHome" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowCustomerSupportHome" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowCustomerSupportGuide()
    {
        Log( "ShowCustomerSupportGuide" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowCustomerSupportGuide" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowGameReviewView()
    {
        Log( "ShowGameReviewView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowGameReviewView" );

        // Unlike the other openers, the review view switches the lobby control box on right away,
        // and again when onOpened arrives.
        if( GameState.IsLobbyScene() == true )
        {
            UILobbyManager.Instance.ActiveControlBox_PlugIn(true);
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowCouponView()
    {
        Log( "ShowCouponView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowCouponView" );
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    public void ShowFreeChargeView()
    {
        Log( "ShowFreeChargeView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        m_Plugin.Call( "ShowFreeChargeView" );
    }
    //====================================================
    // 수정 不要
    //====================================================
    public void ShowCafeView( string cafeID )
    {
        Log( "ShowCafeView" );

        if( m_Plugin == null ) return ;
        if ( PlayerDataBase.Game.isResultOpenWeb == true )
        {
            return ;
        }

        PlayerDataBase.Game.isResultOpenWeb = true;
        // cafeID is forwarded unchanged; ShowGlobalCafe is a separate path that opens a browser
        // URL instead.
        m_Plugin.Call( "ShowCafeView", cafeID );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void GetUsePushNotification()
    {
        Log( "GetUsePushNotification" );

        if( m_Plugin == null ) return ;
        // The answer comes back in OnGetUsePushNotification, which stores it in
        // AccountManager.IsPushEnabled.
        m_Plugin.Call( "GetUsePushNotification" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SetUsePushNotification( bool use )
    {
        Log( "SetUsePushNotification" );

        if( m_Plugin == null ) return ;
        // After an OK, OnSetUsePushNotification re-reads the setting, so IsPushEnabled reflects
        // the native state rather than this argument.
        m_Plugin.Call( "SetUsePushNotification", use );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SendPushNotification( string message, string toPlayerID )
    {
        Log( "SendPushNotification" );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "SendPushNotification", message, toPlayerID );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SendLocalPushNotification( string message, int delayTime, int requestCode )
    {
        Log( "SendLocalPushNotification" );

        if( m_Plugin == null ) return ;
        // delayTime is given in seconds, as ExitSendLocalPushNotification computes it from
        // TotalSeconds; that method passes request codes 0 to 4, one per reminder.
        m_Plugin.Call( "SendLocalPushNotification", message, delayTime, requestCode );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void CancelLocalPushNotification()
    {
        // The guard is cleared before the null check, so the next pause can schedule again even
        // when no plugin is present.
        m_LocalPushRegisted = false;

        Log( "CancelLocalPushNotification" );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "CancelLocalPushNotification" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void RequestFacebookProfile()
    {
        // Starts the chain that follows a sign-in with Facebook: profile, then friends, then
        // inviters, each step triggered by the previous reply and ending in OnStart.
        StatusLog( LocalizeManager.Instance.GetText( 17020 ), 0.0f );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "RequestFacebookProfile" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void RequestFacebookFriend()
    {
        StatusLog( LocalizeManager.Instance.GetText( 17021 ), 0.0f );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "RequestFacebookFriend" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void InviteFacebookFriend( string title, string message )
    {
        Log( "InviteFacebookFriend" );

        if( m_Plugin == null ) return ;
        // The outcome is only logged, in OnInviteFacebookFriend.
        m_Plugin.Call( "InviteFacebookFriend", title, message );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void RequestFacebookInviter()
    {
        // Text 17022 is shown on the start-scene label; the reply goes to
        // OnRequestFacebookInviter, which always finishes with OnStart.
        StatusLog( LocalizeManager.Instance.GetText( 17022 ), 0.0f );

        if( m_Plugin == null ) return;
        m_Plugin.Call( "RequestFacebookInviter" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void DeleteFacebookInviter( string inviter )
    {
        Log( "DeleteFacebookInviter" );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "DeleteFacebookInviter", inviter );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void PostFacebookStatusUpdate( string message, string name, string picture, string link, string caption, string description )
    {
        Log( "PostFacebookStatusUpdate" );

        if( m_Plugin == null ) return ;
        // All six strings are forwarded unchanged in the order given.
        m_Plugin.Call( "PostFacebookStatusUpdate", message, name, picture, link, caption, description );
    }

	//====================================================
    // 수정 不要
    //====================================================
    public void SendGameLog( int logID, int detailID, string pcSeq, string logData )
    {
		Log( "SendGameLog" );
		
        if( m_Plugin == null ) return ;
        // Arguments are forwarded unchanged in the order logID, detailID, pcSeq, logData.
        m_Plugin.Call( "SendGameLog", logID, detailID, pcSeq, logData );
	}

    //====================================================
    // 수정 不要
    //====================================================
    public void ShowExitView( string gameLinkUrl )
    {
        Log( "ShowExitView" );

        // No native call here: shows a yes/no dialog with text 17011, naming OnAppQuit for yes and
        // OnResume for no on this object; gameLinkUrl is not read.
        UIModalControl.Instance.MessageYesNo("Notice", LocalizeManager.Instance.GetText(17011), m_This, "OnAppQuit", m_This, "OnResume", false, true, false);
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void CrittercismBreadcrumb( string value )
    {
        Log( "CrittercismBreadcrumb" );

        if( m_Plugin == null ) return ;
        // Forwards value unchanged to the native method of the same name.
        m_Plugin.Call( "CrittercismBreadcrumb", value );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void GrowMobileReport( string key, string value )
    {
        Log( "GrowMobileReport" );

        if( m_Plugin == null ) return ;
        m_Plugin.Call( "GrowMobileReport", key, value );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void GrowMobileBilling( string currency, string amount )
    {
        Log( "GrowMobileBilling" );

        if( m_Plugin == null ) return ;
        // currency and amount are both strings and are passed as given, with no formatting here.
        m_Plugin.Call( "GrowMobileBilling", currency, amount );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void GetRegistrationID()
    {
        Log( "GetRegistrationID" );

        if( m_Plugin == null ) return ;
        // The ID returns through OnGetRegistrationID, which stores it and resumes GetPushOption.
        m_Plugin.Call( "GetRegistrationID" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void GetPushOption()
    {
        // The push service cannot be queried without a registration ID, so this asks the plugin
        // for one and stops; OnGetRegistrationID calls GetPushOption again once a non-empty ID
        // arrives.
        if( string.IsNullOrEmpty( AccountManager.Instance.RegistrationID ) )
        {
            GetRegistrationID();
            return;
        }

        StartCoroutine( GetPushOptionCoroutine() );
    }

    //====================================================
    // 수정 不要
    //====================================================
    private IEnumerator GetPushOptionCoroutine()
    {
        // IsRealZone picks the live host over the development host; without a plugin it is always
        // the development host.
        string host = IsRealZone() == true ? "http://mpush.push-service.example" : "http://cpdev-mpush.push-service.example";
        string url = String.Format( "{0}/v1/push/allow?userKey={1}&serviceCode={2}&registrationId={3}",
                                    host, AccountManager.Instance.User.userKey, CGameDefine.FenretoGameCode, AccountManager.Instance.RegistrationID );

        WWW www = new WWW( url );
        // Yielding the WWW suspends the coroutine until the request finishes.
        yield return www;

        // Any transport error ends the coroutine without a message, leaving the stored flags
        // untouched.
        if( string.IsNullOrEmpty( www.error ) == false )
        {
            yield break;
        }

        try
        {
            // Parsing and all casts sit inside try, so a malformed body or a missing success field
            // only logs the exception.
            System.Collections.IDictionary deserial = (System.Collections.IDictionary)MiniJSON.Json.Deserialize( www.text );
            bool success = (bool)deserial[ "success" ];

            if( success == true )
            {
                // resultData is read through the non-generic IDictionary, whose indexer yields
                // null for a missing key; the null checks below keep a missing flag from throwing
                // when it is unboxed.
                System.Collections.IDictionary data = (System.Collections.IDictionary)deserial[ "resultData" ];

                if( data[ "allowNoticePush" ] != null )
                {
                    AccountManager.Instance.IsNoticePushEnabled = (bool)data[ "allowNoticePush" ];
                }

                if( data[ "allowGamePush" ] != null )
                {
                    AccountManager.Instance.IsGamePushEnabled = (bool)data[ "allowGamePush" ];
                }

                if( data[ "allowNightNoticePush" ] != null )
                {
                    AccountManager.Instance.IsNightNoticePushEnabled = (bool)data[ "allowNightNoticePush" ];
                }

                // APN 초기화
                Singleton<OptionManager>.GetInstance().SetAlarm( true, AccountManager.Instance.IsGamePushEnabled, AccountManager.Instance.IsNoticePushEnabled, AccountManager.Instance.IsNightNoticePushEnabled );

                // Until PlayerPrefs holds init_push, the server answer is followed by sending
                // defaults: game and notice push on, and night push on except for country code KR.
                // Example: a KR device sends true, true, false.
                if( PlayerPrefs.HasKey( "init_push") == false )
                {
                    if( PluginManager.Instance.GetCountryCode() == "KR" )
                    {
                        SetPushOption( true, true, false );
                    }
                    else
                    {
                        SetPushOption( true, true, true );
                    }
                }
            }
        }
        catch( Exception e )
        {
            Debug.Log( e.ToString() );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SetPushOption( bool isGamePushEnabled, bool isNoticePushEnabled, bool isNightNoticePushEnabled )
    {
        if( string.IsNullOrEmpty( AccountManager.Instance.RegistrationID ) )
        {
            GetRegistrationID();
            return;
        }

        // Outside KR the night flag is forced to match the notice flag. Example: country US with
        // arguments true, false, true sends notice false and night false.
        isNightNoticePushEnabled = GetCountryCode() == "KR" ? isNightNoticePushEnabled : isNoticePushEnabled;

        StartCoroutine( SetPushOptionCoroutine( isGamePushEnabled, isNoticePushEnabled, isNightNoticePushEnabled ) );
    }

    //====================================================
    // 수정 不要
    //====================================================
    private IEnumerator SetPushOptionCoroutine( bool isGamePushEnabled, bool isNoticePushEnabled, bool isNightNoticePushEnabled )
    {
        // A JSON POST to the same allow endpoint that the GET reads; the body is the MiniJSON
        // serialization of param.
        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add( "Content-Type", "application/json" );

        Dictionary<string, System.Object> param = new Dictionary<string, System.Object>();
        param.Add( "serviceCode", CGameDefine.FenretoGameCode );
        param.Add( "registrationId", AccountManager.Instance.RegistrationID );
        param.Add( "userKey", AccountManager.Instance.User.userKey );
        param.Add( "allowNoticePush", isNoticePushEnabled );
        param.Add( "allowGamePush", isGamePushEnabled );
        param.Add( "allowNightNoticePush", isNightNoticePushEnabled );

        // Encoding.Default turns the JSON text into bytes using the platform's default encoding.
        byte[] postData = System.Text.Encoding.Default.GetBytes ( MiniJSON.Json.Serialize( param ) );
        string host = IsRealZone() == true ? "http://mpush.push-service.example" : "http://cpdev-mpush.push-service.example";
        string url = String.Format( "{0}/v1/push/allow", host );
        
        WWW www = new WWW( url, postData, header );
        yield return www;

        // On a transport error the request is abandoned and AccountManager keeps its previous
        // flags.
        if( string.IsNullOrEmpty( www.error ) == false )
        {
            yield break;
        }

        try
        {
            System.Collections.IDictionary deserial = (System.Collections.IDictionary)MiniJSON.Json.Deserialize( www.text );
            bool success = (bool)deserial[ "success" ];

            if( success == true )
            {
                // Local flags change only after the server answers success; on an error or a
                // failure they keep their old values.
                AccountManager.Instance.IsNoticePushEnabled = isNoticePushEnabled;
                AccountManager.Instance.IsGamePushEnabled = isGamePushEnabled;
                AccountManager.Instance.IsNightNoticePushEnabled = isNightNoticePushEnabled;

                // APN 초기화
                Singleton<OptionManager>.GetInstance().SetAlarm( false, isGamePushEnabled, isNoticePushEnabled, isNightNoticePushEnabled );

                // Records init_push after the first successful save; GetPushOptionCoroutine sends
                // defaults only while PlayerPrefs has no init_push key.
                if( PlayerPrefs.HasKey( "init_push" ) == false )
                {
                    CommonUtility.SaveCache<int>( "init_push", 0 );
                }
            }
        }
        catch( Exception e )
        {
            Debug.Log( e.ToString() );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    void OnDestroy()
    {
        // Clearing the static lets Instance find or create a manager again later; IsDestroyed
        // stays true, since nothing in this class resets it.
        m_Instance    = null;
        IsDestroyed   = true;
    }

    //====================================================
    // 수정 不要
    //====================================================
    void OnApplicationPause( bool pause )
    {
        // Only a mobile resume takes the early-return branch. A mobile pause, and any pause change
        // on other platforms, goes on to ExitSendLocalPushNotification.
        if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
        {
            // APP -> GAME
            if( pause == false )
            {
                if( GameState.IsLobbyScene() == true )
                {
                    // In the lobby, a resume sends ReliableWritePlayServer with a null payload and
                    // 128.
                    NetManager.Instance.ReliableWritePlayServer(null, 128);
                }

                // Notification Center를 지워준다.
                CancelLocalPushNotification();

                // A channel connect was still pending when the app came back, so
                // CheckConnectingChannel waits ten more seconds for the reply before reporting a
                // failure.
                if( ConnectingChannel != null )
                {
                    StartCoroutine( CheckConnectingChannel() );
                }
                // Returning here keeps a resume from scheduling the reminders.
                return;
            }
        }

        ExitSendLocalPushNotification();
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void ExitSendLocalPushNotification()
    {
        // Nothing is scheduled while game push is off.
        if( AccountManager.Instance.IsGamePushEnabled == false ) return ;

        if( Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android )
        {
            // Already scheduled during this background period, for example by a pause followed by
            // OnApplicationQuit; returning avoids duplicate reminders.
            if( m_LocalPushRegisted == true ) return ;

            m_LocalPushRegisted = true;

            // 다음날 오후 12시
            DateTime next12H = DateTime.Now.AddHours( 12 - DateTime.Now.Hour );
            // next12H is today with the hour set to 12 and the minutes kept. Example: at 15:20 it
            // is 12:20 today, so time1 is tomorrow 12:20 minus now, which is 21 hours or 75600
            // seconds; time2 and time3 fall two and six days after time1.
            int time1 = (int)(next12H.AddDays( 1.0f ) - DateTime.Now).TotalSeconds;
            int time2 = (int)(next12H.AddDays( 3.0f ) - DateTime.Now).TotalSeconds;
            int time3 = (int)(next12H.AddDays( 7.0f ) - DateTime.Now).TotalSeconds;

            // Request codes 0, 1 and 2 carry localized texts 24001 to 24003.
            SendLocalPushNotification( LocalizeManager.Instance.GetText( 24001 ), time1, 0 );
            SendLocalPushNotification( LocalizeManager.Instance.GetText( 24002 ), time2, 1 );
            SendLocalPushNotification( LocalizeManager.Instance.GetText( 24003 ), time3, 2 );

            // 하트 지급 시간
            if( NetManager.Instance.IsValid() == true )
            {
                // The number of missing hearts times HeartRefillTime gives the delay until full.
                // Example: a maximum of 5 with 2 held gives fillCount 3 and a delay of 3 ×
                // HeartRefillTime; a full stock schedules nothing.
                int fillCount = PlayerDataBase.Instance.GetMaxHeart() - NetManager.Instance.UserData.Heart;

                if( fillCount > 0 )
                {
                    // The int overload of Random.Range excludes its upper bound, so the text is
                    // one of 24101 to 24110.
                    SendLocalPushNotification( LocalizeManager.Instance.GetText( UnityEngine.Random.Range( 24101, 24111 ) ), fillCount * CGameDefine.HeartRefillTime, 3 );
                }
            }
            //보물상자 메세지
            int initday = ( (GameConfig.Instance.m_WeekInitDay - 1 ) + 7 )%7;
            // initday is the day before m_WeekInitDay, wrapped into 0 to 6: 0 gives 6 and 3 gives
            // 2. Adding initday minus today's UTC day-of-week lands on that weekday near today,
            // which may already be past.
            DateTime weekDay = DateTime.UtcNow.AddDays( ( initday -(int)DateTime.UtcNow.DayOfWeek ) );
            weekDay = weekDay.ToLocalTime();
            
            // Moves weekDay to 12:00:00 local on that day by subtracting the current local hour,
            // minute and second; if that moment has passed, the one a week later is used.
            weekDay = weekDay.AddHours( 12 - DateTime.Now.Hour ).AddMinutes( -DateTime.Now.Minute ).AddSeconds( -DateTime.Now.Second );
            if( weekDay <= DateTime.Now ) weekDay = weekDay.AddDays( 7 );
			
            // nextTreasureDay is m_WeekInitDay at hour m_WeekInitHour UTC with the current minutes
            // kept, converted to local time and moved a week ahead if already past.
            DateTime nextTreasureDay = DateTime.UtcNow.AddDays( ( GameConfig.Instance.m_WeekInitDay - (int)DateTime.UtcNow.DayOfWeek ) ) ;
			nextTreasureDay = nextTreasureDay.AddHours ( ( GameConfig.Instance.m_WeekInitHour - DateTime.UtcNow.Hour ) );
			nextTreasureDay = nextTreasureDay.ToLocalTime ();
            if( nextTreasureDay <= DateTime.Now ) nextTreasureDay = nextTreasureDay.AddDays( 7 );
            
            // The message states the whole hours between the reminder and that reset, truncated:
            // 21.5 hours apart gives 21.
            string msg1 = string.Format( LocalizeManager.Instance.GetText( 8001060 ), LocalizeManager.Instance.GetText( 7001032 ), (int)(nextTreasureDay - weekDay).TotalHours);

            // Request code 4; the delay is the number of seconds from now until weekDay.
            SendLocalPushNotification( msg1, (int)(weekDay - DateTime.Now).TotalSeconds, 4 );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private IEnumerator CheckConnectingChannel()
    {
        // A fixed ten-second grace period after a resume.
        yield return new WaitForSeconds( 10.0f );

        // If OnConnectToChannel answered in the meantime it already cleared ConnectingChannel and
        // this does nothing; otherwise clearing it here makes any later reply be ignored.
        if( ConnectingChannel != null )
        {
            string channel = ConnectingChannel;
            ConnectingChannel = null;
            
            UIBusyMark.Instance.Hide( true );

            // Text 17013 is formatted with the channel name, the same message OnConnectToChannel
            // shows for a TIMEOUT on most channels.
            string text = string.Format( LocalizeManager.Instance.GetText( 17013 ), channel );
            UIModalControl.Instance.MessageOK( "Notice", text, null, string.Empty, true, true, false );
        }
    }

    void Awake()
    {
        // Keeps the manager alive across scene loads, so Instance keeps returning the same object
        // and its coroutines survive scene changes.
        GameObject.DontDestroyOnLoad( gameObject );
    }

    //====================================================
    // 수정 不要
    //====================================================
    IEnumerator Start()
    {
        // m_This is set before any other step so dialogs can use it as their callback target.
        m_This = gameObject;

        Log( "Plugin Manager Start" );

        if( GameConfig.Instance.m_isUnityBuild == false && Application.platform == RuntimePlatform.Android )
        {
            // Attaches the current thread to the JVM before AndroidJavaClass is used.
            AndroidJNI.AttachCurrentThread();
            using( AndroidJavaClass androidJavaClass = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
            {
                if( androidJavaClass != null )
                {
                    // The activity itself serves as the plugin: every m_Plugin.Call names a method
                    // on it.
                    m_Plugin = androidJavaClass.GetStatic<AndroidJavaObject>( "currentActivity" );
                }
            }
        }

        // IsAssigned means m_Plugin has been resolved, possibly to null; IsLoaded is set only
        // after GameConfig has loaded and the language has been pushed.
        IsAssigned = true;

        while( GameConfig.Instance.IsLoaded == false ) yield return 0;

        // Needs GameConfig to be loaded first; SetLanguage itself acts only on Android and iOS.
        SetLanguage( LocalizeManager.Instance.GetCurrentSystemLanguage() );

        IsLoaded = true;
    }

    //====================================================
    // 수정 不要
    //====================================================
    void Update()
    {
        // The back key is ignored while either loading flag is set.
        if( GameState.IsLoading == true ||
            GameState.IsLoadingExt == true ) return ;

        // Android Back key input
        if( Input.GetKeyDown( KeyCode.Escape ) )
        {
            // Back-key priority: web view, modal dialog, lobby tutorial (key swallowed), dialog
            // stack, play scene (key swallowed), and finally the exit confirmation.
            if( m_WebViewObject != null )
            {
                CloseWebView();
                return;
            }

            if( UIModalControl.Instance.IsActive == true )
            {
                UIModalControl.Instance.OnBackButton();
                return;
            }

            // An open lobby tutorial panel consumes the key without doing anything.
            if( GameState.IsLobbyScene() == true && UILobbyManager.Instance.m_uiLobbyTutorial.IsOpenPanel() == true )
            {
                return;
            }

            if( PopOpenDialog() == true )
            {
                return;
            }

            // In the play scene, a back key not handled above does nothing rather than offering to
            // quit.
            if( GameState.IsPlayScene() == true )
            {
                return ;
            }

            ShowExitView( null );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SetLanguage( SystemLanguage language )
    {
        // Both the mapping and the server report happen only on Android and iOS; elsewhere the
        // call has no effect.
        if( Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer )
        {
            // Maps the language to a plugin locale code. Example: Thai sends th_TH. Any language
            // not listed here sends en.
            switch( language )
            {
                case SystemLanguage.Korean:
                {
                    PluginManager.Instance.SetLanguageCode( "ko_KR" );
                    break;
                }
                case SystemLanguage.Chinese:
                {
                    PluginManager.Instance.SetLanguageCode( "zh_CN" );
                    break;
                }
                case SystemLanguage.Japanese:
                {
                        PluginManager.Instance.SetLanguageCode( "ja_JP" );
                    break;
                }
                case SystemLanguage.Thai:
                {	
                    PluginManager.Instance.SetLanguageCode( "th_TH" );
                    break;
                }
                default:
                {
                    PluginManager.Instance.SetLanguageCode( "en" );
                    break;
                }
            }
            // The user record stores the enum name, for example Korean, not the ko_KR code sent to
            // the plugin.
            AccountManager.Instance.User.languageCode = language.ToString();

            if ( GameState.IsLobbyScene() == true )
            {
                // The language is reported to the server only when already in the lobby.
                NetManager.Instance.C2P_ReportLanguageCode( AccountManager.Instance.User.languageCode );
            }
        }
    }

    //====================================================
    // 수정 必要
    //====================================================
    public void ShowGlobalCafe()
    {
        // Opens the external browser with the token, game code, player key and cafe id. The KR
        // cafe id is used only when the plugin reports ko_KR, so without a plugin the EN id is
        // chosen.
        Application.OpenURL( String.Format( "{0}/gateway/login?gameToken={1}&gameCode={2}&playerId={3}&cafeId={4}",
                                             GameConfig.Instance.m_GlobalCafeURL,
                                             AccountManager.Instance.User.userToken,
                                             CGameDefine.FenretoGameCode,
                                             AccountManager.Instance.User.userKey,
                                             GetLanguageCode() == "ko_KR" ? GameConfig.Instance.m_GlobalCafeID_KR : GameConfig.Instance.m_GlobalCafeID_EN ) );
    }

    //====================================================
    // 수정 不要
    //====================================================
    void OnApplicationQuit()
    {
        // Schedules the reminders on quit; m_LocalPushRegisted prevents a second schedule if the
        // pause handler already ran.
        ExitSendLocalPushNotification();
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void OnAppQuit()
    {
        // Yes target of the exit dialog: schedules the reminders before quitting.
        ExitSendLocalPushNotification();
        Application.Quit();
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnRestartGame()
    {
        // Clears the flag before restarting so the next channel flow starts without it.
        IsRestartGame = false;
        GameState.Instance.RestartGame();
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnSignIn( string message )
    {
        // Replies are JSON objects whose fields are cast directly, so a missing key throws
        // KeyNotFoundException and a message that is not an object leaves obj null.
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnSignIn : {0}", result ) );

        // OK copies the IDs and tokens from the plugin into AccountManager, then either runs the
        // Facebook chain, which ends in OnStart, or calls OnStart directly.
        if( result == "OK" )
        {
            AccountManager.Instance.IsSignIn       = true;
            AccountManager.Instance.User.userKey   = GetPlayerID();
            AccountManager.Instance.User.userToken = GetGameToken();

            AccountManager.Instance.User.countryCode      = GetCountryCode();
            AccountManager.Instance.User.facebookID       = GetFacebookID();
            AccountManager.Instance.User.googlePlusID     = GetGooglePlusID();
            AccountManager.Instance.User.appleGameCenterID = GetAppleGameCenterID();

            GetUsePushNotification();

            // With a Facebook ID, OnStart is deferred until the profile, friend and inviter
            // requests have finished.
            if( AccountManager.Instance.IsFacebookId == true )
            {
                RequestFacebookProfile();
                return;
            }
            OnStart();
        }
        else if( result == "MODIFIED" )
        {
            // MODIFIED carries the channel and an index sent as a string; the index is parsed and
            // handed to ContinueChannel.
            string channel = (string)obj[ "channel" ];
            int index = int.Parse( (string)obj[ "index" ] );

            ContinueChannel( channel, index );
        }
        else
        {
            // Any other result shows text 17036 and names SignIn as the dialog callback on this
            // object, so confirming retries the sign-in.
            UIModalControl.Instance.MessageOK( "Notice", LocalizeManager.Instance.GetText( 17036 ), m_This, "SignIn", true, true, false );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void ContinueChannel( string channel, int index )
    {
        // Marks the flow so OnSelectChannelConnectOption shows the restart dialog for a non-zero
        // index; channel is not consulted here.
        IsRestartGame = true;
        SelectChannelConnectOption( index );
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void ChangeCannel( bool change )
    {
        // For AppleGameCenter only a yes answer acts, and declining leaves IsRestartGame
        // untouched. For other channels both answers set IsRestartGame: no selects option 0, yes
        // selects the stored SelectingChannelIndex.
        if( SelectingChannel == "AppleGameCenter" )
        {
            if( change == true )
            {
                IsRestartGame = true;
                SelectChannelConnectOption( SelectingChannelIndex );
            }
        }
        else
        {
            IsRestartGame = true;

            if( change == false )
            {
                SelectChannelConnectOption( 0 );
            }
            else
            {
                SelectChannelConnectOption( SelectingChannelIndex );            
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    IEnumerator ChangeChannelCoroutine()
    {
        // Dialog-driven form of ChangeCannel: it waits until the yes/no dialog closes, then
        // applies the same choice rules using IsYes.
        IsRestartGame = true;

        string text = string.Format( LocalizeManager.Instance.GetText( 17039 ), SelectingChannel );

        // Text 17040 is used when any of the three channel IDs is already linked, otherwise 17039;
        // both are formatted with SelectingChannel.
        if( AccountManager.Instance.IsFacebookId == true || AccountManager.Instance.IsGooglePlusId == true || AccountManager.Instance.IsAppleGameCenterId == true )
        {
            text = string.Format( LocalizeManager.Instance.GetText( 17040 ), SelectingChannel );
        }

        UIModalControl.Instance.MessageYesNo( "Notice", text, null, string.Empty, null, string.Empty, true, true, false );
        while( UIModalControl.Instance.IsActive ) yield return 0;

        if( SelectingChannel == "AppleGameCenter" )
        {
            if( UIModalControl.Instance.IsYes == true )
            {
                SelectChannelConnectOption( SelectingChannelIndex );
            }
        }
        else
        {
            if( UIModalControl.Instance.IsYes == false )
            {
                SelectChannelConnectOption( 0 );
            }
            else
            {
                SelectChannelConnectOption( SelectingChannelIndex );
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnConnectToChannel( string message )
    {
        // Replies with no connect pending, including those arriving after CheckConnectingChannel
        // gave up, are dropped; otherwise the pending flag is consumed before parsing.
        if( ConnectingChannel == null ) return ;
        ConnectingChannel = null;

        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        // The result string is kept in ConnectChannelResult, where other code can read it after
        // this handler returns.
        ConnectChannelResult = (string)obj[ "result" ];

        Log( string.Format( "OnConnectToChannel : {0}", ConnectChannelResult ) );

        string channel = (string)obj[ "channel" ];

        if( "OK" == ConnectChannelResult )
        {
            // On OK all three IDs are re-read from the plugin, not only the one for the connected
            // channel.
            AccountManager.Instance.User.facebookID        = GetFacebookID();
            AccountManager.Instance.User.googlePlusID      = GetGooglePlusID();
            AccountManager.Instance.User.appleGameCenterID = GetAppleGameCenterID();

            // Facebook shows the restart dialog and raises the delegate with true; other channels
            // hide the busy mark and connect GameCenterManager with no restart.
            if( channel == "Facebook" )
            {
                UIModalControl.Instance.MessageOK( "Notice", LocalizeManager.Instance.GetText( 17038 ), m_This, "OnRestartGame", true, true, false );

                if( m_SignInDelegate != null )
                {
                    m_SignInDelegate( true );
                }
            }
            else
            {
                UIBusyMark.Instance.Hide( true );
                GameCenterManager.GetInstance().Connect();
            }
        }
        else if( "NEW" == ConnectChannelResult )
        {
            // NEW and USED store the channel and index for ChangeCannel and
            // ChangeChannelCoroutine, and keep a busy mark up while NetManager carries on.
            SelectingChannel      = channel;
            SelectingChannelIndex = int.Parse( (string)obj[ "index" ] );

            UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );
            
            // 연동되지 않은 계정
            NetManager.Instance.P2C_ResultFindAccount( Packet_Result.Result.UserIDError, string.Empty, string.Empty, 0, 0, -1.0f, 0 );
        }
        else if( "USED" == ConnectChannelResult )
        {
            SelectingChannel      = channel;
            SelectingChannelIndex = int.Parse( (string)obj[ "index" ] );

            UIBusyMark.Instance.Show( LocalizeManager.Instance.GetText( 17018 ), 0f );

            // 연동된 다른 계정
            NetManager.Instance.C2P_RequestFindAccount( (string)obj[ "playerID" ] );
        }
        else if( "TIMEOUT" == ConnectChannelResult )
        {
            UIBusyMark.Instance.Hide( true );

            string text = string.Format( LocalizeManager.Instance.GetText( 17013 ), channel );

            // AppleGameCenter uses its own text 17014 instead of the channel-formatted 17013.
            if( channel == "AppleGameCenter" )
            {
                text = string.Format( LocalizeManager.Instance.GetText( 17014 ) );
            }

            UIModalControl.Instance.MessageOK( "Notice", text, null, string.Empty, true, true, false );
        }
        else
        {
            UIBusyMark.Instance.Hide( true );

            // A Facebook failure just closes the busy mark; other channels show the native message
            // field.
            if( channel != "Facebook" )
            {
                string error = (string)obj[ "message" ];
                UIModalControl.Instance.MessageOK( "Notice", error, null, string.Empty, true, true, false );
            }
        }
    }

    private void Check_Logout_GameCenter()
    {
        // If a stored Google Plus ID no longer matches the one the plugin reports,
        // GameCenterManager is disconnected. An empty stored ID skips the check.
        if( string.IsNullOrEmpty( AccountManager.Instance.User.googlePlusID ) == false )
        {
            if(string.Compare(AccountManager.Instance.User.googlePlusID,GetGooglePlusID()) != 0)
            {
                //구글플러스에서 로그아웃 할 경우
                GameCenterManager.GetInstance().Disconnect();
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnSelectChannelConnectOption( string message )
    {
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnSelectChannelConnectOption : {0}", result ) );

        string channel = (string)obj[ "channel" ];

        // Runs before the OK branch overwrites User.googlePlusID; afterwards the two IDs would
        // always match.
        Check_Logout_GameCenter();
        if( "OK" == result )
        {
            AccountManager.Instance.User.facebookID        = GetFacebookID();

            AccountManager.Instance.User.googlePlusID      = GetGooglePlusID();
            AccountManager.Instance.User.appleGameCenterID = GetAppleGameCenterID();

            // Index 0 only hides the busy mark. Any other index shows the restart dialog when
            // IsRestartGame was set by ContinueChannel or ChangeCannel, and otherwise just hides
            // it.
            int index= int.Parse( (string)obj[ "index" ] );
            if( index == 0 )
            {
                UIBusyMark.Instance.Hide( true );
            }
            else
            {
                if( IsRestartGame == false )
                {
                    UIBusyMark.Instance.Hide( true );
                }
                else
                {
                    UIModalControl.Instance.MessageOK( "Notice", LocalizeManager.Instance.GetText( 17038 ), m_This, "OnRestartGame", true, true, false );
                }
            }
        }
        else
        {
            UIBusyMark.Instance.Hide( true );

            // The failure message is text 17013 formatted with the channel name.
            string error = string.Format( LocalizeManager.Instance.GetText( 17013 ), channel );
            UIModalControl.Instance.MessageOK( "Notice", error, null, string.Empty, true, true, false );
        }

        // Reset after every reply, success or failure, so a restart request never carries into the
        // next selection.
        IsRestartGame = false;
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnDisconnectToChannel( string message )
    {
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnDisconnectToChannel : {0}", result ) );

        string channel = (string)obj[ "channel" ];

        // On OK all three IDs are re-read, which blanks the one that was just disconnected if the
        // plugin reports it empty.
        if( "OK" == result )
        {
            AccountManager.Instance.User.facebookID        = GetFacebookID();
            AccountManager.Instance.User.googlePlusID      = GetGooglePlusID();
            AccountManager.Instance.User.appleGameCenterID = GetAppleGameCenterID();

            if( channel == "Facebook" )
            {
                // A Facebook disconnect clears the profile name and image, the played, buddy and
                // friend lists, and reloads PlayerDataBase before offering the restart.
                AccountManager.Instance.User.nickname        = string.Empty;
                AccountManager.Instance.User.profileImageUrl = string.Empty;

                AccountManager.Instance.PlayedList.Clear();
                AccountManager.Instance.BuddyList.Clear();

                PlayerDataBase.Instance.Reload();
				Singleton<FriendManager>.GetInstance().GetFriendList().Clear();
                
                UIModalControl.Instance.MessageOK( "Notice", LocalizeManager.Instance.GetText( 17038 ), m_This, "OnRestartGame", true, true, false );

                if( m_SignInDelegate != null )
                {
                    m_SignInDelegate( false );
                }
            }
            else
            {
                UIBusyMark.Instance.Hide( true );
                // Other channels only disconnect GameCenterManager, with no restart.
                GameCenterManager.GetInstance().Disconnect();
            }
        }
        else
        {
            UIBusyMark.Instance.Hide( true );

            // The failure message is text 17015 formatted with the channel name.
            string error = string.Format( LocalizeManager.Instance.GetText( 17015 ), channel );
            UIModalControl.Instance.MessageOK( "Notice", error, null, string.Empty, true, true, false );
        }

        // Cleared for success and failure alike.
        DisconnectingChannel = false;
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnShowPromotionView( string message )
    {
        // A plain status word, not JSON. onOpened enables the lobby control box; onClosed,
        // onFailed and onRewarded release isResultOpenWeb and disable it; any other word is only
        // logged. The notice, support, review, coupon, free-charge and cafe handlers below follow
        // the same pattern.
        string result = message;

        Log( string.Format( "OnShowPromotionView : {0}", result ) );

        if( string.Compare( result, "onOpened" ) == 0 )
        {
			if(GameState.IsLobbyScene() == true)
            {
				UILobbyManager.Instance.ActiveControlBox_PlugIn(true);
            }
        }
        else if( string.Compare( result, "onClosed" ) == 0 )
        {
            // Releasing the lock here is what allows the next view opener in this class to run.
            PlayerDataBase.Game.isResultOpenWeb = false;

			if(GameState.IsLobbyScene() == true)
            {
				UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onFailed" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

			if(GameState.IsLobbyScene() == true)
            {
				UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onRewarded" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;
			
			if(GameState.IsLobbyScene() == true)
            {
				UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnShowNoticeView( string message )
    {
        string result = message;

        Log( string.Format( "OnShowNoticeView : {0}", result ) );

        if( string.Compare( result, "onOpened" ) == 0 )
        {
            if( GameState.IsLobbyScene() == true )
            {
                UILobbyManager lobby = UILobbyManager.Instance;
                lobby.ActiveControlBox_PlugIn(true);
                // Also stores the UTC open time as text under LastNoticeOpenTime and refreshes the
                // notice button.
                CommonUtility.SaveCache<string>( "LastNoticeOpenTime", DateTime.UtcNow.ToString() );
                lobby.m_uiMainButtonBR.NoticeNewOnOff();
            }
        }
        else if( string.Compare( result, "onClosed" ) == 0 )
        {
            // Same release as in OnShowPromotionView; outside the lobby only the lock changes.
            PlayerDataBase.Game.isResultOpenWeb = false;

            if(GameState.IsLobbyScene() == true)
            {
                UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onFailed" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;
			
			if(GameState.IsLobbyScene() == true)
            {
				UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
		}
        else if( string.Compare( result, "onRewarded" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;
			
            if( GameState.IsLobbyScene() == true )
            {
			    UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnShowCustomerSupportView( string message )
    {
        string result = message;

        Log( string.Format( "OnShowCustomerSupportView : {0}", result ) );

        if( string.Compare( result, "onOpened" ) == 0 )
        {
            if( GameState.IsLobbyScene() == true )
            {
                UILobbyManager.Instance.ActiveControlBox_PlugIn(true);
            }
        }
        else if( string.Compare( result, "onClosed" ) == 0 )
        {
            // Releases the lock for the support view; the IsBlockUser check below runs whichever
            // word arrived.
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
			    UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onFailed" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
			    UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onRewarded" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
			    UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }

        // Checked after every message, whatever its word: a blocked user's app quits as soon as
        // the support view reports back.
        if (IsBlockUser)
        {
            Application.Quit();
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnShowGameReviewView( string message )
    {
        string result = message;

        Log( string.Format( "OnShowGameReviewView : {0}", result ) );

        if( string.Compare( result, "onOpened" ) == 0 )
        {
            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(true);
            }
        }
        else if( string.Compare( result, "onClosed" ) == 0 )
        {
            // Releases the lock that ShowGameReviewView set; that method also turned the control
            // box on when it opened the view.
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onFailed" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onRewarded" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnShowCouponView( string message )
    {
        string result = message;

        Log( string.Format( "OnShowCouponView : {0}", result ) );

        if( string.Compare( result, "onOpened" ) == 0 )
        {
            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(true);
            }
        }
        else if( string.Compare( result, "onClosed" ) == 0 )
        {
            // Same lock release and lobby control box handling as the other view handlers.
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onFailed" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onRewarded" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
                UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnShowFreeChargeView( string message )
    {
        string result = message;

        Log( string.Format( "OnShowFreeChargeView : {0}", result ) );

        if( string.Compare( result, "onOpened" ) == 0 )
        {
            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(true);
            }
        }
        else if( string.Compare( result, "onClosed" ) == 0 )
        {
            // Same lock release and lobby control box handling as the other view handlers.
            PlayerDataBase.Game.isResultOpenWeb = false;
            
            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onFailed" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onRewarded" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
                UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
    }
    //====================================================
    // 수정 不要
    //====================================================
    private void OnShowCafeView( string message )
    {
        string result = message;

        Log( string.Format( "OnShowCafeView : {0}", result ) );

        if( string.Compare( result, "onOpened" ) == 0 )
        {
            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(true);
            }
        }
        else if( string.Compare( result, "onClosed" ) == 0 )
        {
            // Same lock release and lobby control box handling as the other view handlers.
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onFailed" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
        		UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
        else if( string.Compare( result, "onRewarded" ) == 0 )
        {
            PlayerDataBase.Game.isResultOpenWeb = false;

            if( GameState.IsLobbyScene() == true )
            {
                UILobbyManager.Instance.ActiveControlBox_PlugIn(false);
            }
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnGetUsePushNotification( string message )
    {
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnGetUsePushNotification : {0}", result ) );

        // OK stores the use flag; a missing or non-bool value throws on the cast.
        if( "OK" == result )
        {
            AccountManager.Instance.IsPushEnabled = (bool)obj[ "use" ];
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnSetUsePushNotification( string message )
    {
        string result = message;

        Log( string.Format( "OnSetUsePushNotification : {0}", result ) );

        // The reply is a plain word; on OK the setting is re-read instead of trusting the
        // requested value.
        if( "OK" == result )
        {
            GetUsePushNotification();
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnSendPushNotification( string message )
    {
        string result = message;

        Log( string.Format( "OnSendPushNotification : {0}", result ) );
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnGetRegistrationID( string message )
    {
        // Stored even when null or empty; GetPushOption runs only for a non-empty ID, which ends
        // the request cycle between GetRegistrationID and GetPushOption or SetPushOption.
        AccountManager.Instance.RegistrationID = message;

        Log( string.Format( "OnGetRegistrationID : {0}", message ) );

        // 구버전은 registrationID가 null인 경우가 있어 체크
        if( string.IsNullOrEmpty( AccountManager.Instance.RegistrationID ) == false )
        {
            GetPushOption();
        }
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    private void OnRequestFacebookProfile( string message )
    {
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnRequestFacebookProfile : {0}", result ) );

        if( "OK" == result )
        {
            // user must be a JSON object; it goes to AccountManager.SetUserInfo before the friend
            // list is requested.
            Dictionary<string, object> me = (Dictionary<string, object>)obj[ "user" ];

            AccountManager.Instance.SetUserInfo( me );

            RequestFacebookFriend();
        }
        else
        {
            UIBusyMark.Instance.Hide( true );

            // Failure clears facebookID, and the dialog names OnStart, so confirming continues
            // startup without Facebook data.
            AccountManager.Instance.User.facebookID = null;

            UIModalControl.Instance.MessageOK( "Notice", LocalizeManager.Instance.GetText( 17016 ), base.gameObject, "OnStart", true, true, false );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnRequestFacebookFriend( string message )
    {
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnRequestFacebookFriend : {0}", result ) );

        if( "OK" == result )
        {
            // On OK, friendList must be present and must be an array.
            List<object> friendList = (List<object>)obj[ "friendList" ];
            AccountManager.Instance.SetBuddyList( friendList );

            RequestFacebookInviter();
        }
        else
        {
            UIBusyMark.Instance.Hide( true );

            // Failure also continues to OnStart through the dialog callback.
            UIModalControl.Instance.MessageOK( "Notice", LocalizeManager.Instance.GetText( 17017 ), base.gameObject, "OnStart", true, true, false );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnInviteFacebookFriend( string message )
    {
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnInviteFacebookFriend : {0}", result ) );

        if( "OK" == result )
        {
            int count = int.Parse( (string)obj[ "count" ] );
        }
    }
    
    //====================================================
    // 수정 不要
    //====================================================
    private void OnRequestFacebookInviter( string message ) 
    {
        Dictionary<string, object> obj = new Dictionary<string, object>();
        obj = Json.Deserialize( message ) as Dictionary<string, object>;

        string result = (string)obj[ "result" ];

        Log( string.Format( "OnRequestFacebookInviter : {0}", result ) );

        if( "OK" == result )
        {
            // A missing inviterList counts as empty, so the loop and OnStart still run.
            List<object> inviterList = obj.ContainsKey( "inviterList" ) ? (List<object>)obj[ "inviterList" ] : null;
            if( inviterList == null ) inviterList = new List<object>();

            foreach( Dictionary<string, object> item in inviterList )
            {
                // Each playerID is appended; entries from earlier replies are kept.
                AccountManager.Instance.InviterList.Add( (string)item[ "playerID" ] );
            }

            // Invites are sent at once only when already in the lobby.
            if( GameState.IsLobbyScene() )
            {
                SendRequestInvite();
            }
        }

        // Reached for every result, so startup continues even when the inviter request fails.
        OnStart();
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnDeleteFacebookInviter( string message )
    {
        string result = message;

        Log( string.Format( "OnDeleteFacebookInviter : {0}", result ) );
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnPostFacebookStatusUpdate( string message )
    {
        string result = message;

        Log( string.Format( "OnPostFacebookStatusUpdate : {0}", result ) );
    }

    //====================================================
    // 수정 不要
    //====================================================
    private void OnStart()
    {
        // Continues according to the current scene: the start scene allows starting, the restart
        // scene logs in again, the lobby reloads itself; any other scene does nothing.
        if( GameState.IsStartScene() == true )
        {
            IsStartPossible = true;
        }
        else if( GameState.IsReStartScene() == true )
        {
            UIReStartManager.Instance.NetLogin();
        }
        else if( GameState.IsLobbyScene() == true )
        {
            GameState.Instance.LoadLevelAsync( GameState.SCENE_TYPE.Lobby, 0f, true );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void SendRequestInvite()
    {
        // Sends only when a Facebook ID is linked and at least one inviter is known.
        if( AccountManager.Instance.IsFacebookId == true && AccountManager.Instance.InviterList.Count > 0 )
        {
            NetManager.Instance.C2P_RequestInvite( AccountManager.Instance.InviterList );
        }
    }

    //====================================================
    // 수정 不要
    //====================================================
    public void CheckReview(int stage)
    {
        // Opens the native review view directly, subject to the isResultOpenWeb lock.
        Instance.ShowGameReviewView();
    }

    //====================================================
    // 수정 不要
    //====================================================
    private IEnumerator CheckReviewCoroutine( int stage )
    {
        // Asks with text 5055; a no reports the stage to the server, a yes reports 10000.
        UIModalControl.Instance.MessageYesNo("Notice", LocalizeManager.Instance.GetText(5055), null, string.Empty, null, string.Empty, true, true, false);
        while( UIModalControl.Instance.IsActive ) yield return 0;

        if( UIModalControl.Instance.IsYes == false )
        {
            NetManager.Instance.C2P_ReportReview(stage);
        }
        else
        {
            NetManager.Instance.C2P_ReportReview(10000);
        }
    }

    public void StartCoroutineSignIn()
    {
        // Started by name, so StopCoroutine can also stop it by that name.
        StartCoroutine( "SignInCoroutine" );
    }

    //====================================================
    // 수정 不要
    //====================================================
    private IEnumerator SignInCoroutine()
    {
        // Closes both server connections and waits until NetManager is no longer connecting before
        // starting the native sign-in.
        UIBusyMark.Instance.Hide( true );

        NetManager.Instance.CloseGateServer();
        NetManager.Instance.ClosePlayServer();
        while( NetManager.Instance.IsConnecting ) yield return 0;
            
        PluginManager.Instance.SignIn();
    }
    
    public static bool IsDestroyed { get; set; }
    /// <summary>
    /// Lazily finds an existing manager in the scene, or creates a GameObject named Manager Plugin
    /// carrying one; OnDestroy clears the cache, so the next access repeats this.
    /// </summary>
    public static PluginManager Instance
	{
		get{
            if( m_Instance == null )
				{
					m_Instance = (PluginManager)FindObjectOfType( typeof( PluginManager ) );

					if( m_Instance == null )
					{
						GameObject go = new GameObject( "Manager Plugin" );
						go.AddComponent(typeof( PluginManager ) );
						m_Instance = go.GetComponent<PluginManager>();
					}
				}
				return m_Instance;
		}
	}

    /// <summary>
    /// Set in Start once m_Plugin has been resolved, even when it resolved to null.
    /// </summary>
    public bool IsAssigned { get; set; }

    /// <summary>
    /// Set in Start after GameConfig has loaded and the language has been applied.
    /// </summary>
    public bool IsLoaded { get; set; }

    /// <summary>
    /// Set by OnStart when the start scene is current.
    /// </summary>
    public bool IsStartPossible { get; set; }

    public bool IsReStartPossible { get; set; }

    /// <summary>
    /// Set by ContinueChannel, ChangeCannel and ChangeChannelCoroutine; cleared by
    /// OnSelectChannelConnectOption after every reply and by OnRestartGame.
    /// </summary>
    public bool IsRestartGame { get; set; }

    /// <summary>
    /// Name of the channel whose connect reply is pending, or null; set by the ConnectTo methods,
    /// cleared by OnConnectToChannel or CheckConnectingChannel.
    /// </summary>
    private string ConnectingChannel{ get; set; }

    /// <summary>
    /// True from a DisconnectTo call until OnDisconnectToChannel handles the reply.
    /// </summary>
    public bool DisconnectingChannel { get; set; }

    public string ConnectChannelResult { get; set; }

    /// <summary>
    /// Stored from NEW and USED connect replies for the later channel choice.
    /// </summary>
    public string SelectingChannel { get; set; }

    /// <summary>
    /// Index that goes with SelectingChannel, parsed from the reply's index string.
    /// </summary>
    public int SelectingChannelIndex { get; set; }

    /// <summary>
    /// Read by OnShowCustomerSupportView, which quits the app when it is true.
    /// </summary>
    public bool IsBlockUser { get; set; }
}
