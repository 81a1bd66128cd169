/*
 * A friend-list row that shows a friend's name and picture and drives two heart groups, send and
 * ask. SetInfo must run first, since every check reads the stored friend's key; it then checks
 * both cooldowns once. While enabled, a coroutine repeats the check each second for whichever
 * group is active, swapping between a locked button with a countdown and an unlocked button.
 * SendHeart and RequestHeart set a pending flag that keeps the checks from re-enabling the
 * unlocked button's children until the matching Refresh call clears it.
 */
using UnityEngine;

public class FriendSlot : MonoBehaviour
{
	public UILabel m_TextName;

	public GameObject m_Send;
	public GameObject m_SendLockButton;
	public GameObject m_SendUnlockButton;
	public UILabel m_SendLockLabel;
	public UISprite m_SendHeartIcon;
	/// <summary>
	/// True from SendHeart until RefreshSendState; while true, CheckSendTime leaves the unlocked
	/// button's and send group's children alone.
	/// </summary>
	private bool m_SendState;

	public GameObject m_Request;
	public GameObject m_RequestLockButton;
	public GameObject m_RequestUnlockButton;
	public UILabel m_RequestLockLabel;
	public UISprite m_RequestHeartIcon;
	private bool m_RequestState;

	public Color m_cloroDefault = new Color( 0.47f, 0.37f, 0.27f, 1f );
	
	/// <summary>
	/// Static, so shared by every slot; the two on-scales differ per icon, and m_vScaleOff is used
	/// whenever the friend has MessageOff set.
	/// </summary>
	public static Vector3 m_vSendScaleOn = new Vector3( 40f, 30f, 1f );
	public static Vector3 m_vRequestScaleOn = new Vector3( 40f, 40f, 1f );
	public static Vector3 m_vScaleOff = new Vector3( 32f, 32f, 1f );




	private FriendInfo m_UserInfo = null;
	/// <summary>
	/// Null until SetInfo has stored a friend.
	/// </summary>
	public string FriendUserKey
	{
		get
		{
			if( m_UserInfo == null )
				return null;
			return m_UserInfo.UserKey;
		}
	}

	public void OnDisable()
	{
		// Stops the CheckTime loop along with any other coroutine on this behaviour, so hidden
		// rows stop polling.
		StopAllCoroutines();
	}
	public void OnEnable()
	{
		// Started by name, so a re-enabled row resumes its one-second checks.
		StartCoroutine( "CheckTime" );
	}
	private void CheckSendTime()
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		// With no list, or no entry for this friend below, the buttons keep whatever state they
		// already had.
		if( userData == null || userData.SendHeartList == null || userData.SendHeartList.Count <= 0 )
			return;
		Shared.CSendHeartData info = userData.SendHeartList.Find( ( Shared.CSendHeartData e ) => { return e.FriendID == m_UserInfo.UserKey; } );
		if( info != null ) {
			// SendDate is compared against UTC now, so the lock lasts until that moment.
			if( System.DateTime.UtcNow > info.SendDate ) {
				//	전송 가능.
				if( m_SendLockButton.activeSelf ) {
					RefreshSendState();
				}
				m_SendLockButton.SetActive( false );
				m_SendUnlockButton.SetActive( true );

				if( !m_SendState ) {
					Asset_Common.SetActivityChildUI( m_SendUnlockButton, true );
				}
				FriendInfo friendInfo;
				if( FriendManager.GetInstance().GetFriendList().TryGetValue( m_UserInfo.UserKey, out friendInfo ) ) {
					if( friendInfo.MessageOff ) {
						m_SendHeartIcon.spriteName = "UI_icon_heart_sendOff_S";
						m_SendHeartIcon.transform.localScale = m_vScaleOff;
						Asset_Common.SetActivityChildUI( m_Send, false );
					} else {
						m_SendHeartIcon.spriteName = "UI_icon_heart_ask";
						m_SendHeartIcon.transform.localScale = m_vSendScaleOn;
						if( !m_SendState ) {
							Asset_Common.SetActivityChildUI( m_Send, true );
						}
						m_SendLockLabel.color = m_cloroDefault;
					}
				}
			} else {
				m_SendLockButton.SetActive( true );
				m_SendUnlockButton.SetActive( false );

				System.TimeSpan span = info.SendDate - System.DateTime.UtcNow;
				// Uses Hours rather than TotalHours, so 25h 3m 4s left shows as "01:03:04".
				m_SendLockLabel.text = string.Format( "{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds );
			}
		}
	}
	private void CheckRequestTime()
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		if( userData == null || userData.AskHeartList == null || userData.AskHeartList.Count <= 0 )
			return;
		Shared.CAskHeartData info = userData.AskHeartList.Find( ( Shared.CAskHeartData e ) => { return e.FriendID == m_UserInfo.UserKey; } );
		if( info != null ) {
			if( System.DateTime.UtcNow > info.SendDate ) {
				//	전송 가능.
				if( m_RequestLockButton.activeSelf ) {
					RefreshRequestState();
				}
				m_RequestLockButton.SetActive( false );
				m_RequestUnlockButton.SetActive( true );

				if( !m_RequestState ) {
					Asset_Common.SetActivityChildUI( m_RequestUnlockButton, true );
				}

				FriendInfo friendInfo;
				if( FriendManager.GetInstance().GetFriendList().TryGetValue( m_UserInfo.UserKey, out friendInfo ) ) {
					if( friendInfo.MessageOff ) {
						m_RequestHeartIcon.spriteName = "UI_icon_heart_sendOff_S";
						m_RequestHeartIcon.transform.localScale = m_vScaleOff;
						Asset_Common.SetActivityChildUI( m_Request, false );
					} else {
						m_RequestHeartIcon.spriteName = "UI_Icon_heart_half_S";
						m_RequestHeartIcon.transform.localScale = m_vRequestScaleOn;
						if( !m_RequestState ) {
							Asset_Common.SetActivityChildUI( m_Request, true );
						}
						m_RequestLockLabel.color = m_cloroDefault;
					}
				}
			} else {
				m_RequestLockButton.SetActive( true );
				m_RequestUnlockButton.SetActive( false );

				System.TimeSpan span = info.SendDate - System.DateTime.UtcNow;
				m_RequestLockLabel.text = string.Format( "{0:00}:{1:00}:{2:00}", span.Hours, span.Minutes, span.Seconds );
			}
		}
	}
	/// <summary>
	/// Runs forever until OnDisable stops it; WaitForSeconds counts scaled game time. Only the
	/// group that ActiveButton left active is checked.
	/// </summary>
	private System.Collections.IEnumerator CheckTime()
	{
		while( true ) {
			if( m_Send.activeSelf ) {
				CheckSendTime();
			}
			if( m_Request.activeSelf ) {
				CheckRequestTime();
			}

			yield return new WaitForSeconds( 1.0f );
		}
	}	
	/// <summary>
	/// _Info must be non-null; its key is stored before the checks below, which need it.
	/// </summary>
	public void SetInfo( FriendInfo _Info )
	{
		m_UserInfo = _Info;
		m_TextName.font = LocalizeManager.Instance.GetFont();
		m_TextName.text = _Info.NickName;
		m_TextName.MakeEllipse();

		SNSManager.Instance.AttachTexture( gameObject, _Info.UserKey, _Info.ImageURL );

		CheckSendTime();
		CheckRequestTime();
	}
	/// <summary>
	/// Shows one group and hides the other; unlike the timer checks, it ignores the pending flags
	/// and enables the group's children whenever messages are on. Other states change nothing.
	/// </summary>
	public void ActiveButton( PanelFriend.HEARTPANELSTATE _State )
	{
		if( _State == PanelFriend.HEARTPANELSTATE.eSend ) {
			m_Send.SetActive( true );
			m_Request.SetActive( false );
			FriendInfo friendInfo;
			// If the friend is missing from FriendManager's list, the icon and group are left
			// untouched.
			if( FriendManager.GetInstance().GetFriendList().TryGetValue( m_UserInfo.UserKey, out friendInfo ) ) {
				if( friendInfo.MessageOff ) {
					m_SendHeartIcon.spriteName = "UI_icon_heart_sendOff_S";
					m_SendHeartIcon.transform.localScale = m_vScaleOff;
					Asset_Common.SetActivityChildUI( m_Send, false );

				} else {
					m_SendHeartIcon.spriteName = "UI_icon_heart_ask";
					m_SendHeartIcon.transform.localScale = m_vSendScaleOn;
					Asset_Common.SetActivityChildUI( m_Send, true );
					m_SendLockLabel.color = m_cloroDefault;
				}
			}
		} else if( _State == PanelFriend.HEARTPANELSTATE.eAsk ) {
			m_Send.SetActive( false );
			m_Request.SetActive( true );
			FriendInfo friendInfo;
			if( FriendManager.GetInstance().GetFriendList().TryGetValue( m_UserInfo.UserKey, out friendInfo ) ) {
				if( friendInfo.MessageOff ) {
					m_RequestHeartIcon.spriteName = "UI_icon_heart_sendOff_S";
					m_RequestHeartIcon.transform.localScale = m_vScaleOff;
					Asset_Common.SetActivityChildUI( m_Request, false );
				} else {
					m_RequestHeartIcon.spriteName = "UI_Icon_heart_half_S";
					m_RequestHeartIcon.transform.localScale = m_vRequestScaleOn;
					Asset_Common.SetActivityChildUI( m_Request, true );
					m_RequestLockLabel.color = m_cloroDefault;
				}
			}
		}
	}
	/// <summary>
	/// Marks a send as pending and hides the unlocked button's children so it can't be pressed
	/// again, then mails the enum name SendHeart to this friend.
	/// </summary>
	public void SendHeart()
	{
		m_SendState = true;
		Asset_Common.SetActivityChildUI( m_SendUnlockButton, false );
		NetManager.Instance.C2P_RequestSendMail( Asset_Common.eMailType.SendHeart.ToString(), m_UserInfo.UserKey );
	}
	/// <summary>
	/// Ask counterpart of SendHeart, mailing the enum name AskHeart.
	/// </summary>
	public void RequestHeart()
	{
		m_RequestState = true;
		Asset_Common.SetActivityChildUI( m_RequestUnlockButton, false );
		NetManager.Instance.C2P_RequestSendMail( Asset_Common.eMailType.AskHeart.ToString(), m_UserInfo.UserKey );	
	}

	/// <summary>
	/// Called by CheckSendTime when the lock lifts; public so other code can clear the flag too.
	/// </summary>
	public void RefreshSendState()
	{
		m_SendState = false;		
	}
	public void RefreshRequestState()
	{
		m_RequestState = false;		
	}
}
