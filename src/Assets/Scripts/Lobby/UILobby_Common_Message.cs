/*
 * A singleton lobby component that routes messages to the lobby message UI. The text is either raw
 * or looked up by localization id. It also drives purchase confirmation dialogs. OpenMsgBox_Buy
 * stores the item type, buy id and amount in fields, then opens a panel wired by method name to
 * this GameObject's "BuyItem" and "CloseMsgBox". When the user confirms, BuyItem reads those
 * fields back and sends the matching buy request through NetManager. The fields hold state between
 * the dialog opening and its callback, so a later OpenMsgBox_Buy overwrites them. Update runs two
 * timers, one for the top popup and one for the center popup, which callers arm with
 * ResetPopup(true) and ResetCenterPopup(true).
 */
using UnityEngine;
using Shared;

public class UILobby_Common_Message : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake from UILobbyManager; ShowCenterPopup_CompleteBuy plays its top popup sound
	/// from here.
	/// </summary>
	protected UINewLobby_SoundBox m_soundBox;								// 사운드 박스
	/// <summary>
	/// Cached in Awake from UILobbyManager; every Open, Show and Close call goes through its
	/// m_message, so it must be set before any of them run.
	/// </summary>
	private UINewLobby_Message m_uiNewMessage; 			// 메시지 타입 스크립트
	/// <summary>
	/// Written by OpenMsgBox_Buy and read by BuyItem to choose the buy type sent to the server.
	/// </summary>
	protected Asset_Common.LobbyItemType m_itemType;									// 구매 타입 타입
	protected Asset_Common.SubShopType m_subItemType;								// 구매 서브 타입
	protected string m_sendUserID;
	/// <summary>
	/// Buy id stored by OpenMsgBox_Buy and passed unchanged to C2P_RequestBuy.
	/// </summary>
	protected string m_Buytid;
	/// <summary>
	/// Holds the amount argument of OpenMsgBox_Buy; as a byte it is limited to 0 to 255. BuyItem
	/// sends it only for gate, item and pet card purchases.
	/// </summary>
	byte m_bundleIndex;													// 선물할 때 패킷 번들 주번호 0 ~ 번들 최대 개수
	/// <summary>
	/// A shared text buffer, overwritten by OpenMsgBox_Buy and by the cash, gold and heart shortage
	/// dialogs.
	/// </summary>
	protected string m_comment;											// 아이템 구매 하기전 보여줄 주의사항 메시지
	/// <summary>
	/// While true, Update adds frame time to m_delayPopup. Past 1 second it hides the popup, and
	/// past 1.8 seconds it disarms itself.
	/// </summary>
	private bool m_bIsPopup = false;									// Begin/EndPopup 상태
	private float m_delayPopup = 0f;									// Begin/EndPopup InvokeStart 타이머(갱신용)
	/// <summary>
	/// Seconds before Update hides the center popup; starts at 0.8 and keeps any value set by
	/// SetDelayEndPopup for all later center popups.
	/// </summary>
	private float m_DelayEndPopup = 0.8f;
	/// <summary>
	/// Armed by ResetCenterPopup(true); m_delayCenterPopup counts up from zero while it is set.
	/// </summary>
	private bool m_bIsCenterPopup = false;								// BeginPopup 상태
	private float m_delayCenterPopup = 0f;

	/// <summary>
	/// Cleared in OnDestroy so Instance never hands out a destroyed component.
	/// </summary>
	private static UILobby_Common_Message instance = null;

	public static UILobby_Common_Message Instance
	{
		get 
		{
			// Lookup order is the cached field, then a scene search, then a new GameObject.
			// Creating one runs Awake, which reads UILobbyManager.Instance immediately.
			if( instance == null )
			{
				instance = FindObjectOfType(typeof(UILobby_Common_Message)) as UILobby_Common_Message;
				if( instance == null )
				{
					instance = new GameObject("UILobby_Common_Message", typeof(UILobby_Common_Message)).GetComponent<UILobby_Common_Message>();
				}
			}
			
			return instance;
		}
	}
	
	//=================================================================================================
	// 매니저 초기화
	void Awake()
	{
		// Copies the manager's current references once; later changes on UILobbyManager are not
		// seen here.
		m_uiNewMessage = UILobbyManager.Instance.m_uiNewMessage;
		m_soundBox = UILobbyManager.Instance.m_soundBox;
	}
	
	void OnDestroy()
	{
		// Lets the next Instance access search or create again instead of returning the destroyed
		// object.
		instance = null;
	}
	
	//=================================================================================================
	// 메시지에 @를 줄바꿈 \n string fomar로 바꾼다.
	void ReplaceTagForNewLine( ref string msg )
	{
		// Null or empty text is left as it is.
		if( string.IsNullOrEmpty( msg ) == true)
			return;
		
		// For example "Line1@Line2" becomes "Line1\nLine2".
		msg = msg.Replace("@","\n");
	}
	
	//=================================================================================================
	// 팝업 메시지를 초기화 한다.
	public void ResetPopup( bool bIsPopup )
	{
		// Passing true while a popup is already timing restarts its count at zero; passing false
		// stops Update from touching it.
		m_bIsPopup = bIsPopup;
		m_delayPopup = 0f;
	}

	// 팝업 메시지를 초기화 한다.
	public void ResetCenterPopup( bool bIsPopup )
	{
		m_bIsCenterPopup = bIsPopup;
		m_delayCenterPopup = 0f;
	}
	
	
	//=================================================================================================
	public void OpenPopupMessage( string text )
	{
		// Only shows the text; Update hides it only after ResetPopup(true) has armed the timer.
		m_uiNewMessage.m_message.ShowPopupMessage( text  );
	}
	
	//=================================================================================================
	public void OpenPopupMessage( int tid )
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_uiNewMessage.m_message.ShowPopupMessage( textManager.GetText( tid ) );
	}

	public void ShowCenterPopup(string text)
	{
		// The 0.8 second duration is handed to the UI; the separate hide in Update uses
		// m_DelayEndPopup instead.
		m_uiNewMessage.m_message.ShowCenterPopupMessage(text, 0.8f);
	}

	public void ShowCenterPopup(int tid)
	{
		m_uiNewMessage.m_message.ShowCenterPopupMessage(LocalizeManager.Instance.GetText(tid), 0.8f);
	}
	
	//=================================================================================================
	// yes 메시지 왼쪽 버튼 Yes 버튼만 있는 오픈 메시지 함수
	public void OpenMessagePanelYes(int tid, GameObject goYes, string funYes )
	{
		string text = LocalizeManager.Instance.GetText( tid );
		// goYes and funYes are the target object and method name the panel calls when Yes is
		// pressed.
		m_uiNewMessage.m_message.OpenMessagePanelYes(text, goYes, funYes);
	}
	
	//=================================================================================================
	// yesno 메시지 왼쪽 버튼 Yes, 오른쪽 버튼 No 버튼만 있는 오픈 메시지 함수
	public void OpenMessagePanelYesNo(int tid, GameObject goYes, string funYes, GameObject goNo, string funNo )
	{
		string text = LocalizeManager.Instance.GetText( tid );
		m_uiNewMessage.m_message.OpenMessagePanelYesNo(text, goYes, funYes, goNo, funNo );
	}


	/// <summary>
	/// All arguments are forwarded unchanged; this panel is closed through
	/// CloseMsgBoxShopWithdrawal rather than CloseMsgBox.
	/// </summary>
	public void OpenMessagePanelShopWithdrawal(string text, GameObject goBuy, string funBuy, GameObject goNo, string funNo, GameObject detail, string detailFunc)
	{
		m_uiNewMessage.m_message.OpenMessagePanelShopWithdrawal(text,goBuy,funBuy,goNo,funNo, detail, detailFunc);
	}
	//=================================================================================================
	// 파편 재화 구매하는 함수 메시지 및 Icon 설정
	public void OpenMsgBox_Buy(Asset_Common.LobbyItemType itemType, string buyTid, Asset_Common.PaymentType paymentType, byte amount, string price)
	{	
		LocalizeManager textManager = LocalizeManager.Instance;		
		// Stored before the panel opens because BuyItem, called later by name, has no parameters
		// and reads only these fields.
		m_Buytid = buyTid;
		m_itemType = itemType;
		m_bundleIndex = amount;
		
		// The price is set before branching, so every item type shows it. The gate branch also
		// puts it into the message text.
		m_uiNewMessage.m_message.SetPrice( price );
		
		// For character, jetpack and bot, the icon is set only for cash or gold payment. Any other
		// payment type leaves the icon as the panel last had it.
		if( itemType == Asset_Common.LobbyItemType.eCharacter || itemType == Asset_Common.LobbyItemType.eJetpack || itemType == Asset_Common.LobbyItemType.eBot )
		{
			if( paymentType == Asset_Common.PaymentType.eCash )
			{
				m_uiNewMessage.m_message.SetIcon( Asset_Common.CashIconName, Asset_Common.CashIconName );
			}
			
			if( paymentType == Asset_Common.PaymentType.eGold )
			{
				m_uiNewMessage.m_message.SetIcon( Asset_Common.GoldIconName, Asset_Common.GoldIconName );
			}

			
			m_uiNewMessage.m_message.SetButtonLabel( textManager.GetText( 3009  ));
			m_uiNewMessage.m_message.OpenMessagePanel( false, textManager.GetText( 5029 ), gameObject, "BuyItem", gameObject, "CloseMsgBox");
		} 
		else if ( itemType == Asset_Common.LobbyItemType.eCash )
		{
			m_uiNewMessage.m_message.SetIcon( Asset_Common.CashIconName, Asset_Common.CashIconName );
			// With amount 10 the text is the 3019 string, a space, "10", a space, a line break,
			// then the 5029 string.
			m_comment = string.Format("{0} {1} \n{2}",textManager.GetText(3019),amount, textManager.GetText(5029));
			
			// Two spaces separate the button label from the price, so the price is shown on the
			// button as well.
			m_uiNewMessage.m_message.SetButtonLabel( string.Format("{0}  {1}", textManager.GetText( 3009 ), price ) );
			m_uiNewMessage.m_message.OpenMessagePanel( true, m_comment, gameObject, "BuyItem", gameObject, "CloseMsgBox");
		}
		else if ( itemType == Asset_Common.LobbyItemType.eGold || itemType == Asset_Common.LobbyItemType.eHeart)
		{
			if ( itemType == Asset_Common.LobbyItemType.eGold )
			{
				m_comment = string.Format("{0} {1} \n {2}",textManager.GetText(3020), amount, textManager.GetText(5029));
				// Gold purchases pair the gold icon name with the cash icon name.
				m_uiNewMessage.m_message.SetIcon( Asset_Common.GoldIconName, Asset_Common.CashIconName);
			}
			
			if ( itemType == Asset_Common.LobbyItemType.eHeart )
				m_uiNewMessage.m_message.SetIcon( Asset_Common.HeartIconName, Asset_Common.CashIconName);
			
			// Uses the MessageType.eIcon overload rather than the bool flag taken by the other
			// branches.
			m_uiNewMessage.m_message.OpenMessagePanel( Asset_Common.MessageType.eIcon, m_comment, gameObject, "BuyItem", gameObject, "CloseMsgBox");
		}
		else if ( itemType == Asset_Common.LobbyItemType.eGateOpen )
		{
			if( paymentType == Asset_Common.PaymentType.eCash )
			{
				m_uiNewMessage.m_message.SetIcon( Asset_Common.CashIconName, Asset_Common.CashIconName );
			}
			
			// GetReplaceTextNum inserts the price into localized text 5132; the gate confirmation
			// uses a Yes/No panel.
			string text = Asset_Common.GetReplaceTextNum(textManager.GetText(5132), price);
			m_uiNewMessage.m_message.OpenMessagePanelYesNo(text, gameObject, "BuyItem", gameObject, "CloseMsgBox");
		}
		else if ( itemType == Asset_Common.LobbyItemType.eItem )
		{
			if( paymentType == Asset_Common.PaymentType.eCash )
			{
				m_uiNewMessage.m_message.SetIcon( Asset_Common.CashIconName, Asset_Common.CashIconName );
			}
			else if ( paymentType == Asset_Common.PaymentType.eGold )
			{
				m_uiNewMessage.m_message.SetIcon( Asset_Common.GoldIconName, Asset_Common.GoldIconName );
			}
			
			m_uiNewMessage.m_message.OpenMessagePanel( false, textManager.GetText( 5029 ), gameObject, "BuyItem", gameObject, "CloseMsgBox");
		}
		else if ( itemType == Asset_Common.LobbyItemType.ePetCard )
		{
			if( paymentType == Asset_Common.PaymentType.eCash )
			{
				m_uiNewMessage.m_message.SetIcon( Asset_Common.CashIconName, Asset_Common.CashIconName );
			}
			else if ( paymentType == Asset_Common.PaymentType.eGold )
			{
				m_uiNewMessage.m_message.SetIcon( Asset_Common.GoldIconName, Asset_Common.GoldIconName );
			}
			
			m_uiNewMessage.m_message.OpenMessagePanel( false, textManager.GetText( 5029 ), gameObject, "BuyItem", gameObject, "CloseMsgBox");
		}
	}
	
	// 예를 누르면 선물하던가 구매 한다.
	private void BuyItem()
	{		
		// Called by name from the confirmation panel. Character and jetpack send 0 as the third
		// argument, gold also sends 0, and gate, item and pet card send m_bundleIndex.
		if( m_itemType == Asset_Common.LobbyItemType.eCharacter )
		{
			NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.Char, m_Buytid, 0);
		}
		else if( m_itemType == Asset_Common.LobbyItemType.eJetpack )
		{
			NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.Equip, m_Buytid, 0);
		}
		else if( m_itemType == Asset_Common.LobbyItemType.eBot )
		{
		}
		else if( m_itemType == Asset_Common.LobbyItemType.eCash )
		{
		}
		else if( m_itemType == Asset_Common.LobbyItemType.eGold )
		{
			NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.Money, m_Buytid, 0);
		}
		else if( m_itemType == Asset_Common.LobbyItemType.eGateOpen )
		{
			NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.GateWay, m_Buytid, m_bundleIndex);
		}
		else if( m_itemType == Asset_Common.LobbyItemType.eItem )
		{
			NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.Item, m_Buytid, m_bundleIndex);
		}
		else if( m_itemType == Asset_Common.LobbyItemType.ePetCard )
		{
			NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.PetCard, m_Buytid, m_bundleIndex);
		}
	}
	
	/// <summary>
	/// Shared No callback for every dialog opened here; also called after a shop is opened from a
	/// shortage dialog.
	/// </summary>
	public void CloseMsgBox()
	{
		m_uiNewMessage.m_message.CloseMessagePanel();
	}


	public void CloseMsgBoxShopWithdrawal()
	{
		m_uiNewMessage.m_message.CloseMessagePanelShopWithdrawal();
	}
	
	//=================================================================================================
	// Cash 아이템이 없을 시 메시지 창
	public void OpenMsgBox_Cash()
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_comment = textManager.GetText( 5030 );
		// Turns @ markers in the localized text into line breaks before display.
		ReplaceTagForNewLine( ref m_comment );
		
		m_uiNewMessage.m_message.SetIcon( Asset_Common.CashIconName, Asset_Common.CashIconName );
		m_uiNewMessage.m_message.SetButtonLabel( textManager.GetText( 3009  ));
		// Yes opens the cash shop through OpenCashPanel; No just closes the dialog.
		m_uiNewMessage.m_message.OpenMessagePanel( true, m_comment, gameObject, "OpenCashPanel", gameObject, "CloseMsgBox");
	}
	
	private void OpenCashPanel()
	{
		// Opens the shop first and closes the dialog second, so the message panel does not stay
		// over the shop.
		UILobbyManager.Instance.m_MainShopHelper.Open(Asset_Common.LobbyItemType.eCash);
		
		CloseMsgBox();
	}
	
	//=================================================================================================
	// Gold 아이템이 없을 시 메시지 창
	public void OpenMsgBox_Gold()
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_comment = textManager.GetText( 5040 );
		ReplaceTagForNewLine( ref m_comment );
		
		m_uiNewMessage.m_message.SetIcon( Asset_Common.GoldIconName, Asset_Common.GoldIconName );
		m_uiNewMessage.m_message.SetButtonLabel( textManager.GetText( 3009  ));
		// Yes runs OpenGoldPanel, which opens the gold shop and then closes this dialog.
		m_uiNewMessage.m_message.OpenMessagePanel( true, m_comment, gameObject, "OpenGoldPanel", gameObject, "CloseMsgBox");
	}
	
	private void OpenGoldPanel()
	{
		UILobbyManager.Instance.m_MainShopHelper.Open(Asset_Common.LobbyItemType.eGold);
		
		CloseMsgBox();
	}
	
	
	//=================================================================================================
	// Recharge 아이템이 없을 시 메시지 창
	public void OpenMsgBox_Heart()
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_comment = textManager.GetText( 16015  );
		ReplaceTagForNewLine( ref m_comment );
		
		// The heart icon is paired with the gold icon name, not the cash one.
		m_uiNewMessage.m_message.SetIcon( Asset_Common.HeartIconName, Asset_Common.GoldIconName );
		m_uiNewMessage.m_message.SetButtonLabel( textManager.GetText( 3009  ));
		// Yes runs OpenHeartPanel, which opens the heart shop and then closes this dialog.
		m_uiNewMessage.m_message.OpenMessagePanel( true, m_comment, gameObject, "OpenHeartPanel", gameObject, "CloseMsgBox");
	}
	
	private void OpenHeartPanel()
	{
		UILobbyManager.Instance.m_MainShopHelper.Open(Asset_Common.LobbyItemType.eHeart);
		
		CloseMsgBox();
	}
	
	
	//=================================================================================================
	// 구매 완료 메시지
	public void ShowCenterPopup_CompleteBuy()
	{
		// Plays the top popup sound before the message and the crystal purchase sound after it;
		// the second sound is read from UILobbyManager directly, not from the cached m_soundBox.
		AudioManager.Instance.PlayCommon( m_soundBox.m_soundTopPupupMessage );
		
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_uiNewMessage.m_message.ShowCenterPopupMessage( textManager.GetText( 5038 ), 0.8f );
		
		AudioManager.Instance.PlayCommon( UILobbyManager.Instance.m_soundBox.m_soundBuyCrystal );
	}

	// 서비스가 준비되어 있지 않습니다.
	public void ShowCenterPopup_PreparingServices()
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_uiNewMessage.m_message.ShowCenterPopupMessage( textManager.GetText( 5037 ), 0.8f );
	}
	
	//=================================================================================================
	// 오픈 조건  팀 레벨 부족
	public void ShowCenterPopup_OpenConditionTeamLevel( int level )
	{
		LocalizeManager textManager = LocalizeManager.Instance;

		// GetReplaceTextNum puts the required level, as text, into localized string 8001035.
		string text = Asset_Common.GetReplaceTextNum(textManager.GetText( 8001035  ), level.ToString());
		
		m_uiNewMessage.m_message.ShowCenterPopupMessage( text, 0.8f );
	}
	
	//=================================================================================================
	// 오픈 조건  클리어 
	public void ShowCenterPopup_OpenConditionClearStage( int stage )
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		// Same pattern as the team level popup, with the stage number put into string 8001050.
		string text = Asset_Common.GetReplaceTextNum(textManager.GetText( 8001050 ), stage.ToString());
		m_uiNewMessage.m_message.ShowCenterPopupMessage( text, 0.8f );
	}
	
	
	//=================================================================================================
	public void ShowCenterPopup_GetReward()
	{
		LocalizeManager textManager = LocalizeManager.Instance;

		m_uiNewMessage.m_message.ShowCenterPopupMessage(textManager.GetText( 8001044  ), 0.8f );
	}
	
	//=================================================================================================
	public void ShowCenterPopup_GateOpen( )
	{
		LocalizeManager textManager = LocalizeManager.Instance;

		m_uiNewMessage.m_message.ShowCenterPopupMessage(textManager.GetText( 5105  ), 0.8f );
	}

	//=================================================================================================
	public void ShowCenterPopup_GetAllMessage()
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_uiNewMessage.m_message.ShowCenterPopupMessage( textManager.GetText( 5016 ), 0.8f );
	}
	
	//=================================================================================================
	public void ShowCenterPopup_GiftAllMessage()
	{
		LocalizeManager textManager = LocalizeManager.Instance;
		
		m_uiNewMessage.m_message.ShowCenterPopupMessage( textManager.GetText( 5015 ), 0.8f );
	}
	
	//=================================================================================================
	public void ShowCenterPopup_GiftMessage()
	{
		LocalizeManager textManager = LocalizeManager.Instance;

		m_uiNewMessage.m_message.ShowCenterPopupMessage( textManager.GetText( 5084 ), 0.8f );
	}

	//=================================================================================================
	public bool ShowCenterPopup_GiftMessageLevelUp(CAssetData assetData )
	{
		AssetTable assetTable = AssetTable.Instance;
		
		LocalizeManager localizeManager = LocalizeManager.Instance;
		CUserData UserData = NetManager.Instance.UserData;

		if( UserData == null )
			return false;

		string tactic = string.Empty;

		// The pet branch needs both an owned pet with this ID and a pet type. If either fails, the
		// equip branch is tried, even when a pet with the same ID exists.
		CPetData petData = UserData.PetList.Find( e => e.PetID == assetData.ID);
		if (petData != null && assetData.Type == CGameDefine.ITEMTYPE.pet.ToString())
		{
			// Level 1 shows nothing. For example, level 2 passes when the bot table has 5 level
			// rows for this ID, while level 6 fails.
			if (petData.Level > 1 && petData.Level <= assetTable.m_botTable.GetLevelDataCount(assetData.ID))
			{
				Debug.Log("petData Level : " + petData.Level);
				Asset_BotData mm = assetTable.m_botTable.GetAssetData (assetData.ID);
				if( mm != null)
				{
					tactic = localizeManager.GetText (mm.m_nameTid);
				}
			}
		}
		else
		{
			CEquipData equipData = UserData.EquipList.Find( e => e.EquipID == assetData.ID);
			if (equipData != null && assetData.Type == CGameDefine.ITEMTYPE.equip.ToString())
			{
				// The gear level count is read without an item ID, so one limit applies to all
				// equipment.
				if (equipData.Level > 1 && equipData.Level <= assetTable.m_gearTable.GetLevelDataCount())
				{
					Debug.Log("equip Level : " + equipData.Level);

					Asset_GearData gearData = assetTable.m_gearTable.GetAssetData(assetData.ID );
					if( gearData != null)
					{
						tactic = localizeManager.GetText (gearData.m_nameTid);
					}

				}
			}
		}

		// An empty name means no popup, and callers receive false.
		if (string.IsNullOrEmpty(tactic))
			return false;

		// Shown for 3 seconds, longer than the 0.8 used by the other center popups; the name is
		// put into text 3022009.
		m_uiNewMessage.m_message.ShowCenterPopupMessage(Asset_Common.GetReplaceTextRewardName(localizeManager.GetText( 3022009 ), tactic), 3f);
		return true;
	}
	
	//=================================================================================================
	public void ShowCenterPopup_AskAllMessage()
	{
		LocalizeManager textManager = LocalizeManager.Instance;

		// Shows the same localized text, 5016, as ShowCenterPopup_GetAllMessage and
		// ShowCenterPopup_AskGetAllMessage.
		m_uiNewMessage.m_message.ShowCenterPopupMessage( textManager.GetText( 5016 ), 0.8f );
	}
	
	//=================================================================================================
	public void ShowCenterPopup_AskGetAllMessage()
	{
		LocalizeManager textManager = LocalizeManager.Instance;

		m_uiNewMessage.m_message.ShowCenterPopupMessage( textManager.GetText( 5016 ), 0.8f );
	}
	
	//=================================================================================================
	public void ShowCenterPopup_SendHeart()
	{
		m_uiNewMessage.m_message.ShowCenterPopupMessage( LocalizeManager.Instance.GetText( 5061 ), 0.8f );
	}
	
	//=================================================================================================
	public void ShowCenterPopup_AskHeart()
	{
		m_uiNewMessage.m_message.ShowCenterPopupMessage( LocalizeManager.Instance.GetText( 5063 ), 0.8f );
	}
	
	//=================================================================================================
	public void ShowCenterPopup_GetHeart( string sendID )
	{
		// GetReplaceTextName puts the sender ID into text 5082.
		string text = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText( 5082), sendID );
		m_uiNewMessage.m_message.ShowCenterPopupMessage(  text, 0.8f );
	}

	//=================================================================================================
	public void ShowCenterPopup_AlreadyHeartFull()
	{
		m_uiNewMessage.m_message.ShowCenterPopupMessage( LocalizeManager.Instance.GetText( 16031 ), 0.8f );
	}

	//=================================================================================================
	public void ShowCenterPopup_SendHeart(string sendID)
	{
		// This overload uses text 5133 with the name filled in, while the parameterless one shows
		// 5061 unchanged.
		string text = Asset_Common.GetReplaceTextName(LocalizeManager.Instance.GetText( 5133), sendID );
		m_uiNewMessage.m_message.ShowCenterPopupMessage(  text, 0.8f );
	}

	//=================================================================================================
	// 매니저 프레임당 실행
	public void Update()
	{
		// 팝업 메시지 갱신
		if (m_bIsPopup)
		{
			// DisablePopup is called every frame from 1 to 1.8 seconds. After that, the timer is
			// disarmed and the UI popup is reset.
			m_delayPopup += Time.deltaTime;
			if (m_delayPopup > 1)
			{
				m_uiNewMessage.m_message.DisablePopup();
			}
			if (m_delayPopup > 1.8f)
			{
				ResetPopup(false);
				m_uiNewMessage.m_message.ResetPopup(  );
			}
		}

		// 센터 팝업 메시지 갱신
		if (m_bIsCenterPopup)
		{
			m_delayCenterPopup += Time.deltaTime;
			// With the default 0.8, the first frame past 0.8 seconds disarms the timer and hides
			// the popup once.
			if (m_delayCenterPopup > m_DelayEndPopup)
			{
				ResetCenterPopup(false);
				m_uiNewMessage.m_message.DisableCenterPopup();
			}
		}
	}

	public void SetDelayEndPopup(float _Time)
	{
		// Applies to every later center popup until changed again; the value is never reset to 0.8
		// here.
		m_DelayEndPopup = _Time;
	}
}
