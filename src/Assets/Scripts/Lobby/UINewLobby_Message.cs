using UnityEngine;

[System.Serializable] 
public class UINewLobby_Message_SoundBox 
{
	public string m_audioCenterMessage;							// 센터 메시지 오픈 사운드
}

/// <summary>
/// These are inspector-assigned NGUI references. Apart from m_panelBackground and the two checked
/// labels, methods use them without a null check.
/// </summary>
[System.Serializable] 
public class UINewLobby_Message_Type 
{
	public UINewLobby_Message_SoundBox m_soundBox;
	
	public UIPanel m_panelBackground;							// 뒤쪽에 깔리는 배경 UIPanel
	public UIPanel m_panelPopup;								// 팝업 메시지가 표시되는 UIPanel
	public UILabel m_popupMessage;								// 팝업 메시지 UILabel
	public UIPanel m_panelCenterPopup;							// 중앙에 표시되는 메시지 패널
	public UILabel m_CenterPopupMessage;						// 중앙에 표세니는 메시지
	public UIPanel m_panelMessage;								// 메시지를 표시 해주는 UIPanel
	public UIPanel m_panelShopWithdrawal;						// 뽑기에 들어가기 전에 철회 못한다는 패널	
	public UIButtonMessage m_buttonClose;						// 구매 창 종료 버튼
	
	public GameObject m_IconMessage;							// 재화 메시지 표시 UIWidget
	public GameObject m_NormalMessage;							// 일반 Ok/Cancel 표시 UIWidget
	
	public GameObject m_buttonIcon;								// 재화 메시지 버튼 표시 UIWidget	예) Yes/No
	public UISprite m_spriteButton;								// 재화 메시지 버튼 표시 UISprite
	public UILabel m_labelbutton;								// 재화 메시지 버튼 표시 UILabel
	public UILabel m_labelbuttonPrice;							// 재화 메시지 버튼 표시 UILabel
	public UISprite m_spriteMessage;							// 재화 메시지 중앙 표시 UISprite
	public UILabel m_labelIcon;									// 재화 메시지 중앙 표시 UILabel
	
	public GameObject m_buttonNormal;							// 일반 메시지 버튼 표시 UIWidget
	public UILabel m_labelNormalMessage;						// 일반 메시지 중앙 표시 UILabel
	public UILabel m_labelNormalbutton;							// 일반 메시지 버튼 표시 UILabel
	
	public UIButtonMessage m_message;							// 열 함수와 메시지
	
	public GameObject m_ButtonCancel;							// 취소
	
	// YesButton이 1개인 경우
	public UIButtonMessage m_ButtonMessageOk;					// Yes Message
	public GameObject m_ButtonOk;
	
	// YesButton, NoButton 이 있는 경우
	public GameObject m_ButtonYesNo;
	public UIButtonMessage m_ButtonYes;							// Yes Message
	public UIButtonMessage m_ButtonNo;							// No Message

	// BuyButton이 있는 경우 처리
	public UILabel m_labelBuyItem;
	public UIButtonMessage m_ButtonMessageBuy;					// Buy Message(money 구매 버튼 )
	public UIButtonMessage m_ButtonMessageNoBuy;				// noBuy Message(취소 버튼 )

	public UIButtonMessage m_ButtonDetail;						// Detail Message(디테일 보기 버튼)
	
	// 팝업 메시지 좌표 및 트윈 시간들
	protected Vector3 m_showPosition = new Vector3( 0f, -70f, -300f );
	/// <summary>
	/// Shown and hidden positions differ only in y (-70 and 35), so the popup slides vertically at
	/// the same depth.
	/// </summary>
	protected Vector3 m_disablePosition = new Vector3( 0f, 35f, -300f );
	public float m_tweenAlphaDuration = 0.2f;
	public float m_tweenDuration = 0.4f;
	public float m_tweenDurationPopup = 0.2f;
	
	
	//=================================================================================================
	// 메시지 텍스트 변수들을 리셋하고 트윈을 돌려서 메시지를 끈다.
	public void ResetPopup()
	{
		// 팝업 메시지 UI 를 초기화 한다.
		m_panelPopup.transform.localPosition = m_disablePosition;
		m_popupMessage.text = string.Empty;
	}
	
	//=================================================================================================
	// 팝업 메시지를 활성화 한다.
	public void ShowPopupMessage( string text )
	{
		// The panel snaps to the hidden position first, so the show tween always starts from
		// m_disablePosition.
		ResetPopup();
		
		LocalizeManager textManager = LocalizeManager.Instance;
		
		UIFont font = textManager.GetFont();
		m_popupMessage.font = font;
		
		m_popupMessage.text = text;
		
		TweenPosition.Begin( m_panelPopup.gameObject, m_tweenDurationPopup, m_showPosition);

		UILobbyManager.Instance.m_uiCommonMessage.ResetPopup( true );

	}
	
	// 팝업 메시지를 비활성화 한다.
	public void DisablePopup()
	{
		TweenPosition.Begin( m_panelPopup.gameObject, m_tweenDurationPopup, m_disablePosition);
	}


	// 팝업 메시지 텍스트 변수를 초기화 한다.
	public void ResetCenterPopup()
	{
		m_CenterPopupMessage.text = string.Empty;
	}
	
	// 팝업메시지를 활성화 시킨다.
	public void ShowCenterPopupMessage( string text, float _DelayTime = 0.8f )
	{
		// The common message decides when the center popup ends. The default delay is 0.8f.
		UILobbyManager.Instance.m_uiCommonMessage.SetDelayEndPopup( _DelayTime );

		LocalizeManager textManager = LocalizeManager.Instance;
		
		UIFont font = textManager.GetFont();
		m_CenterPopupMessage.font = font;
		
		m_CenterPopupMessage.text = text;

		// 센터 메시지창을 활성화 한다.
		if (m_panelBackground !=null)
			TweenAlpha.Begin( m_panelBackground.gameObject, m_tweenAlphaDuration, 1f );

		TweenAlpha.Begin( m_panelCenterPopup.gameObject, m_tweenAlphaDuration,1f);
		// The scale tween uses a fixed 0.15f and does not follow m_tweenAlphaDuration.
		TweenScale.Begin( m_panelCenterPopup.gameObject, 0.15f, Vector3.one);

		UILobbyManager.Instance.m_uiCommonMessage.ResetCenterPopup( true );
		
		AudioManager.Instance.PlayCommon(m_soundBox.m_audioCenterMessage);
	}
	
	// 센터 팝업 메시지를 비활성화 시킨다. 
	public void DisableCenterPopup()
	{
		// The background panel is optional and may be left unassigned.
		if (m_panelBackground !=null)
			TweenAlpha.Begin( m_panelBackground.gameObject, m_tweenAlphaDuration, 0.0f );

		TweenAlpha.Begin( m_panelCenterPopup.gameObject, m_tweenAlphaDuration, 0.0f );
		TweenScale.Begin( m_panelCenterPopup.gameObject, 0.15f, Vector3.zero);
	}

	// 메시지 창을 열기 위한 메시지 텍스트 리셋 함수
	public void ResetMessageText()
	{
		// These labels are optional. The Unity bool check is false when a label is unassigned or
		// destroyed.
		if(m_labelIcon)
			m_labelIcon.text = string.Empty;
		
		if(m_labelNormalMessage)
			m_labelNormalMessage.text = string.Empty;
	}

	// 메시지 창을 닫는데 메시지 셋팅도 리셋한다.
	public void ResetMessages()
	{
		if(m_message)
		{
			m_message.target = null;
			m_message.functionName = string.Empty;
		}
	}
	
	// 메시지 창을 닫는다.
	public void CloseMessagePanel()
	{
		// Only m_message is cleared. m_buttonClose and the Yes, No, Buy and Detail buttons keep
		// their last targets until the next open call overwrites them.
		ResetMessages();
		TweenAlpha.Begin( m_panelMessage.gameObject, 0.2f, 0.0f );

		PluginManager.Instance.RemoveOpenDialog(UILobbyManager.Instance.gameObject);
	}

	public void CloseMessagePanelShopWithdrawal()
	{
		TweenAlpha.Begin( m_panelShopWithdrawal.gameObject, 0.2f, 0.0f );

		PluginManager.Instance.RemoveOpenDialog(UILobbyManager.Instance.gameObject);
	}

	// 팝업 메시지 관련 오브젝트 활성화 한다.
	public void ActivePopupObject()
	{
		m_IconMessage.SetActive( false );
		m_NormalMessage.SetActive( false );
	}
	
	// 메시지 관련 오브젝트 활성화 한다.
	public void ActiveMessageObject( bool bIconMsg )
	{
		// Only ActiveMessageShopWithdrawal calls CloseMessagePanel; this path keeps the m_message
		// target that OpenMessagePanel has just set. The closes also make sure only one message UI
		// is visible at a time.
		DisablePopup();
		DisableCenterPopup();
		CloseMessagePanelShopWithdrawal();
		
		TweenAlpha.Begin( m_panelMessage.gameObject, 0.2f, 1f );

		// The body and the button are always of the same kind here. Compare
		// ActiveMixMessageObject.
		m_IconMessage.SetActive( bIconMsg );
		m_buttonIcon.SetActive( bIconMsg );

		m_NormalMessage.SetActive( !bIconMsg );
		m_buttonNormal.SetActive( !bIconMsg );
		

		// CloseMessagePanelShopWithdrawal has just called RemoveOpenDialog, so opening over the
		// withdrawal panel still leaves exactly one registration.
		PluginManager.Instance.AddOpenDialog(UILobbyManager.Instance.gameObject);
	}

	//아이템 구매 종류에 따라 금액지불을 텍스트로 보이게 할지 아이콘으로 보이게 할지.
	public void ActiveMixMessageObject( bool bIsIconMsg )
	{
		DisablePopup();
		DisableCenterPopup();
		CloseMessagePanelShopWithdrawal();
		
		TweenAlpha.Begin( m_panelMessage.gameObject, 0.2f, 1f );
		
		m_IconMessage.SetActive( bIsIconMsg );
		// The pairing is crossed here: when bIsIconMsg is true, the icon body is shown with the
		// normal button, and otherwise the normal body with the icon button.
		m_buttonIcon.SetActive( !bIsIconMsg );
		
		m_NormalMessage.SetActive( !bIsIconMsg );
		m_buttonNormal.SetActive( bIsIconMsg );
		
		
		PluginManager.Instance.AddOpenDialog(UILobbyManager.Instance.gameObject);
	}

	//예/아니요메시지의 왼쪽은 예에 오른쪽은 상세보기 가운데는 아니요
	public void ActiveMessageShopWithdrawal()
	{
		DisablePopup();
		DisableCenterPopup();
		// CloseMessagePanel also clears m_message's target and function, so any callback for it
		// has to be assigned after this call.
		CloseMessagePanel();
		
		TweenAlpha.Begin( m_panelShopWithdrawal.gameObject, 0.2f, 1f );
		
		m_IconMessage.SetActive( false );
		m_buttonIcon.SetActive( false );
		
		m_NormalMessage.SetActive( false );
		m_buttonNormal.SetActive( false );
		
		
		PluginManager.Instance.AddOpenDialog(UILobbyManager.Instance.gameObject);
	}
	
	// 버튼 및 아이콘 설정
	public void SetIcon( string msgIcon, string buttonIcon )
	{
		m_spriteButton.spriteName = buttonIcon;
		m_spriteMessage.spriteName = msgIcon;
		
		m_spriteMessage.MakePixelPerfect();
		
		// The known currency icons use fixed scales. Any other sprite is sized from its own
		// pixels.
		if( buttonIcon == Asset_Common.CashIconName )
		{
			m_spriteButton.gameObject.transform.localScale = Asset_Common.CashIconScale;
		}
		else if( buttonIcon == Asset_Common.GoldIconName )
		{
			m_spriteButton.gameObject.transform.localScale = Asset_Common.GoldIconScale;
		}
		else if( buttonIcon == Asset_Common.HeartIconName )
		{
			m_spriteButton.gameObject.transform.localScale = Asset_Common.HeartIconScale;
		}
		else
		{
			m_spriteButton.MakePixelPerfect();
		}
	}
	
	// 버튼 레이블 설정
	public void SetButtonLabel( string buttonText )
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		m_labelNormalbutton.font = textManager.GetFont();
		m_labelNormalbutton.text = buttonText;
	}

	// 버튼 레이블 설정
	public void SetPrice( string pay )
	{
		// A string argument ignores the "n0" specifier, so pay is shown exactly as passed and must
		// already be formatted.
		m_labelbuttonPrice.text = string.Format( "{0:n0}", pay );
	}

	// 메시지 창을 타입따라서 활성화 시키고 텍스트를 세팅한다.
	public void OpenMessagePanel( Asset_Common.MessageType msgType, string message, GameObject goOk, string funcNameOk, GameObject goClose, string funcNameClose)
	{
		m_ButtonYesNo.SetActive(false);
		m_ButtonOk.SetActive(true);
		m_ButtonCancel.SetActive(true);
		
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_message.target = goOk;
		m_message.functionName = funcNameOk;
		m_buttonClose.target = goClose;
		m_buttonClose.functionName = funcNameClose;
		
		if( msgType == Asset_Common.MessageType.eIcon )
		{
			ActiveMessageObject( true );
			
			m_labelIcon.font = textManager.GetFont();
			m_labelIcon.text = message;
		}
		
		// For any msgType other than eIcon or eNormal, the callbacks are still set but no panel is
		// opened.
		if( msgType == Asset_Common.MessageType.eNormal )
		{
			ActiveMessageObject( false );

			m_labelNormalMessage.font = textManager.GetFont();
			m_labelNormalMessage.text = message;
		}
	}
	
	
	//=================================================================================================
	public void OpenMessagePanel( bool bIsIconMessage, string message, GameObject goOk, string funcNameOk, GameObject goClose, string funcNameClose)
	{
		m_ButtonYesNo.SetActive(false);
		m_ButtonOk.SetActive(true);
		m_ButtonCancel.SetActive(true);
		
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_message.target = goOk;
		m_message.functionName = funcNameOk;
		m_buttonClose.target = goClose;
		m_buttonClose.functionName = funcNameClose;
		
		// 금액지불이 아이콘일때
		ActiveMixMessageObject( bIsIconMessage );

		if( bIsIconMessage )
		{
			m_labelIcon.font = textManager.GetFont();
			m_labelIcon.text = message;
		}
		else // 금액지불이 텍스트 일때
		{

			m_labelNormalMessage.font = textManager.GetFont();
			m_labelNormalMessage.text = message;
		}
	}
	
	
	//=================================================================================================
	// 메시지창을 열고 버튼 함수 설정
	public void OpenMessagePanel( Asset_Common.MessageType msgType, string message)
	{
		// Only ePopup and eCenterPopup are handled. Other types do nothing.
		if( msgType == Asset_Common.MessageType.ePopup )
		{
			ActivePopupObject();
			
			ShowPopupMessage( message );
			
			// 팝업창이 표시되고 있는 상황에서는 덮어 씌우지 않는다.
			if( m_panelPopup.gameObject.transform.localPosition == m_showPosition )
			{
				// Here the slower m_tweenDuration tween moves the panel back to the hidden
				// position.
				TweenPosition.Begin( m_panelPopup.gameObject, m_tweenDuration, m_disablePosition);
			}
		}
		if( msgType == Asset_Common.MessageType.eCenterPopup )
		{
			ActivePopupObject();
			
			ShowCenterPopupMessage( message );
		}
	}
	
	// Yes만 있는 메시지 창
	public void OpenMessagePanelYes(string message,GameObject goOk, string okFunc)
	{
		m_ButtonYesNo.SetActive(false);
		m_ButtonOk.SetActive(true);
		// The Yes-only dialog hides Cancel and reports through m_ButtonMessageOk, not m_message.
		m_ButtonCancel.SetActive(false);
		
		ActiveMessageObject(false);
		
		m_labelNormalMessage.font = LocalizeManager.Instance.GetFont();
		m_labelNormalMessage.text = message;
		
		m_ButtonMessageOk.target =goOk;
		m_ButtonMessageOk.functionName = okFunc;
	}
	
	// YES NO가 있는 메시지 창
	public void OpenMessagePanelYesNo(string message, GameObject yes, string yesFunc, GameObject no, string noFunc)
	{		
		// m_ButtonCancel is left in whatever state the previous call set.
		m_ButtonYesNo.SetActive(true);
		m_ButtonOk.SetActive(false);
		
		ActiveMessageObject(false);
		
		m_labelNormalMessage.font = LocalizeManager.Instance.GetFont();
		m_labelNormalMessage.text = message;
		
		m_ButtonYes.target =yes;
		m_ButtonYes.functionName = yesFunc;
		m_ButtonNo.target = no;
		m_ButtonNo.functionName = noFunc;
	}


	// 구매, 취소, 상세보기 버튼이 있는 메시지 창
	public void OpenMessagePanelShopWithdrawal(string message, GameObject buy, string buyFunc, GameObject no, string noFunc, GameObject detail, string detailFunc)
	{	
		// This must run before the buttons are assigned, because it closes the other panels and
		// resets m_message.
		ActiveMessageShopWithdrawal();

		m_labelNormalMessage.font = LocalizeManager.Instance.GetFont();
		m_labelBuyItem.text = message;
		
		m_ButtonMessageBuy.target =buy;
		m_ButtonMessageBuy.functionName = buyFunc;
		m_ButtonMessageNoBuy.target = no;
		m_ButtonMessageNoBuy.functionName = noFunc;

		m_ButtonDetail.target = detail;
		m_ButtonDetail.functionName = detailFunc;
	}
}

[System.Serializable] 
public class UINewLobby_Message 
{
	public UINewLobby_Message_Type m_message;

	//-----------------------------------------------------------------------------
	public void Init() 
	{
		
	}
}
