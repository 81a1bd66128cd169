/*
 * Drives the lobby's ready panel, which shows the chosen character, jetpack and two bots, locks or
 * unlocks those slots, shows hint panels and picks which start button is visible. Each time the
 * panel is enabled, CheckLockStage first sets the slot locks from the mode table. OnLocalize then
 * passes the user's main character, equipment and pet ids to the Set methods and rebuilds the hint
 * panels. A hint panel is opened by CheckSelectorMyStage or CheckMsgPanel, and Update closes it
 * about a second later using the flag and timer kept for each panel. Outside network mode most
 * methods return early and change nothing.
 */
using UnityEngine;
using LitJson;
using Shared;

public class UINewLobby_Ready_Selector : MonoBehaviour {

	public UINewLobby_Ready_Helper m_msgHelper;
	public UILabel m_labelStageInfo;
	
	public GameObject m_startButtonForNormalStage;
	public GameObject m_startButtonForTutorialStage;
	public GameObject m_startButtonForWeekRankingFree;
	public UISprite[] m_selectCharImg;
	public UILabel m_selectCharName;
	public GameObject m_selectCharObj;
	
	public GameObject m_JetLockObj;
	public GameObject m_JetUnLockObj;
	public GameObject m_noneSelectJetpackObj;
	public GameObject m_selectJetpackObj;
	public UISprite m_selectJetpackImg;
	public UILabel m_selectJetpackName;
	public GameObject m_JetLevelObj;
	public UILabel m_JetLevel;
	
	public GameObject m_Bot1LockObj;
	public GameObject m_Bot1UnLockObj;
	public GameObject m_noneSelectBot1Obj;
	public GameObject m_SelectBot1Obj;
	public UISprite m_selectBot1Img;
	public UILabel m_selectBot1Name;
	public GameObject m_Bot1ClearObj;
	public GameObject m_Bot1LevelObj;
	public UILabel m_Bot1Level;
	
	public GameObject m_Bot2LockObj;
	public GameObject m_Bot2UnLockObj;
	public GameObject m_noneSelectBot2Obj;
	public GameObject m_SelectBot2Obj;
	public UISprite m_selectBot2Img;
	public UILabel m_selectBot2Name;
	public GameObject m_Bot2ClearObj;
	public GameObject m_Bot2LevelObj;
	public UILabel m_Bot2Level;
	
	public UIPanel m_panelMsgJetpack;
	public UIPanel m_panelMsgFstBot;
	public UIPanel m_panelMsgSndBot;
	
	public UILabel m_labelJetpack;
	public UILabel m_labelFstBot;
	public UILabel m_labelSndBot;
	
	/// <summary>
	/// True while the matching hint panel is shown. Update only counts time for a panel while its
	/// flag is set.
	/// </summary>
	bool m_bIsJetMsg = false;
	bool m_bIsFstBotMsg = false;
	bool m_bIsSndBotMsg = false;
	
	/// <summary>
	/// Seconds each hint panel has been open. The Close methods reset it to zero, and Update closes
	/// the panel once it passes one second.
	/// </summary>
	float m_delayJet = 0f;
	float m_delayFstBot = 0f;
	float m_delaySndBot = 0f;

	/// <summary>
	/// Wires both bot clear buttons to OnButton and hides them until SetFstBot or SetSndBot shows
	/// them for a selected bot. Awake also makes the normal start button the default before any
	/// mode check runs.
	/// </summary>
	private void Awake()
	{
		if ( m_Bot1ClearObj != null )
		{
			UIEventListener.Get( m_Bot1ClearObj ).onClick = OnButton;
			m_Bot1ClearObj.SetActive( false );
		}
		if ( m_Bot2ClearObj != null )
		{
			UIEventListener.Get( m_Bot2ClearObj ).onClick = OnButton;
			m_Bot2ClearObj.SetActive( false );
		}

		ActiveStartButtonNormalStage();
	}

	private void OnEnable()
	{
		// Locks must be applied before OnLocalize, because the Set methods only change the
		// selection visuals, not the lock objects.
		CheckLockStage();
		OnLocalize();
	}
	
	/// <summary>
	/// Starts from the fully locked state and then unlocks slots according to the first open mode
	/// in the order BotSlot_2, EquipSlot, BotSlot_1. For example, if EquipSlot and BotSlot_1 are
	/// open but BotSlot_2 is not, the jetpack and bot 1 are unlocked and bot 2 stays locked. If no
	/// mode is open, everything stays locked from ResetLock.
	/// </summary>
	public void CheckLockStage()
	{
		if ( GameConfig.Instance.m_onNetwork )
		{
			CUserData userData = NetManager.Instance.UserData;
			if ( userData == null )
				return;
			
			// Called before the helper and table checks, so an early return below still leaves
			// every slot locked rather than in a previous state.
			ResetLock();
			
			UINewLobby_Selector_Helper selHelper = UILobbyManager.Instance.m_SelectorHelper;
			if ( selHelper == null )
				return;
			
			AssetTable_Mode assetTable = AssetTable.Instance.m_modeTable;
			if ( assetTable == null )
				return;

			bool bFirst = assetTable.IsOpenMode( CGameDefine.eModeType.BotSlot_1 );
			bool bSecond = assetTable.IsOpenMode( CGameDefine.eModeType.BotSlot_2 );
			bool bThird = assetTable.IsOpenMode( CGameDefine.eModeType.EquipSlot );
			
			
			//jet, bot1, bot2
			if ( bSecond )
			{
				m_JetLockObj.SetActive( false );
				m_JetUnLockObj.SetActive( true );
				m_Bot1LockObj.SetActive( false );
				m_Bot1UnLockObj.SetActive( true );
				m_Bot2LockObj.SetActive( false );
				m_Bot2UnLockObj.SetActive( true );
				
				if ( selHelper != null )
				{
					selHelper.m_LockTabJetpack.SetActive( false );
					selHelper.m_LockTabJetpackLabel.SetActive( false );
					selHelper.m_LockTabBot.SetActive( false );
					selHelper.m_onLabelJetpack.gameObject.SetActive( true );
					selHelper.m_onLabelBot.gameObject.SetActive( true );
				}
			}
			//jet, bot1
			else if ( bThird )
			{
				m_JetLockObj.SetActive( false );
				m_JetUnLockObj.SetActive( true );
				m_Bot1LockObj.SetActive( false );
				m_Bot1UnLockObj.SetActive( true );
				m_Bot2LockObj.SetActive( true );
				m_Bot2UnLockObj.SetActive( false );
				if ( selHelper != null )
				{
					selHelper.m_LockTabJetpack.SetActive( false );
					selHelper.m_LockTabJetpackLabel.SetActive( false );
					selHelper.m_LockTabBot.SetActive( false );
					selHelper.m_onLabelJetpack.gameObject.SetActive( true );
					selHelper.m_onLabelBot.gameObject.SetActive( true );
				}
			}
			//bot1
			else if ( bFirst )
			{
				m_JetLockObj.SetActive( true );
				m_JetUnLockObj.SetActive( false );
				m_Bot1LockObj.SetActive( false );
				m_Bot1UnLockObj.SetActive( true );
				m_Bot2LockObj.SetActive( true );
				m_Bot2UnLockObj.SetActive( false );
				
				if ( selHelper != null )
				{
					selHelper.m_LockTabBot.SetActive( false );
					selHelper.m_onLabelJetpack.gameObject.SetActive( false );
					selHelper.m_onLabelBot.gameObject.SetActive( true );
				}
			}
		}
	}
	
	/// <summary>
	/// Refreshes every slot from the user's current main ids and then rebuilds the hint panel
	/// texts. Nothing happens when there is no user data.
	/// </summary>
	void OnLocalize()
	{
		CUserData userData = NetManager.Instance.UserData;
		if ( userData == null )
			return;
		
		SetCharacter( userData.MainCharID );
		SetJetpakc( userData.MainEquipID );
		SetFstBot( userData.MainPetID1 );
		SetSndBot( userData.MainPetID2 );
		
		ResetMsgPanel();
	}
	
	/// <summary>
	/// Puts this panel and the selector helper's tabs into the all-locked state. Unlike
	/// CheckLockStage, it does not check the helper for null.
	/// </summary>
	public void ResetLock()
	{
		m_JetLockObj.SetActive( true );
		m_JetUnLockObj.SetActive( false );
		m_Bot1LockObj.SetActive( true );
		m_Bot1UnLockObj.SetActive( false );
		m_Bot2LockObj.SetActive( true );
		m_Bot2UnLockObj.SetActive( false );
		
		UINewLobby_Selector_Helper selHelper = UILobbyManager.Instance.m_SelectorHelper;
		selHelper.m_LockTabJetpack.SetActive( true );
		selHelper.m_LockTabJetpackLabel.SetActive( true );
		selHelper.m_LockTabBot.SetActive( true );
		selHelper.m_onLabelJetpack.gameObject.SetActive( false );
		selHelper.m_onLabelBot.gameObject.SetActive( false );
	}
	
	/// <summary>
	/// Routes a slot type to its hint panel opener. Any other SelectItem value opens nothing.
	/// </summary>
	public void CheckMsgPanel( Asset_Common.SelectItem eType)
	{
		if ( eType == Asset_Common.SelectItem.eFirstBot )
		{
			OpenFstBotPanel();
		}
		else if ( eType == Asset_Common.SelectItem.eSndBot )
		{
			OpenSndBotPanel();
		}
		else if ( eType == Asset_Common.SelectItem.eJetpack )
		{
			OpenJetPanel();
		}
	}
	
	/// <summary>
	/// Opens the slot's hint panel unless the user has an entry for stageNum with a MissionState of
	/// 2. Only the first entry with that stage number is checked. For example, a list holding stage
	/// 5 with state 1 opens the panel for stageNum 5, and an empty list or a stage that is missing
	/// from the list also opens it.
	/// </summary>
	public void CheckSelectorMyStage( int stageNum, Asset_Common.SelectItem eType)
	{
		if ( GameConfig.Instance.m_onNetwork )
		{
			CUserData userData = NetManager.Instance.UserData;
			
			if ( userData.StageList.Count == 0 )
			{
				CheckMsgPanel( eType );
				return;
			}
			
			for ( int i = 0; i < userData.StageList.Count; ++i )
			{
				if ( userData.StageList[i].Stage == stageNum )
				{
					if ( (userData.StageList[i].Stage == stageNum) && (userData.StageList[i].MissionState == 2) )
					{
						return;
					}
					else
					{
						//못깸.
						CheckMsgPanel( eType );
						return;
					}
				}
			}

			//못깸.
			CheckMsgPanel( eType );
		}
	}
	
	/// <summary>
	/// In story mode, the label is localized text 1012 followed by the current stage name. In other
	/// modes the label is cleared. The start button is then chosen, but only when network mode, the
	/// user data and the field stage database are all present.
	/// </summary>
	public void SetStageInfo()
	{
		if ( GameConfig.Instance.m_onNetwork )
		{
			NetManager netMng = NetManager.Instance;
			if ( netMng )
			{
				CUserData userData = netMng.UserData;
				if ( userData != null )
				{
					PlayerDataBase_FieldStage fsDB = PlayerDataBase.Instance.m_fieldStageDB;
					if ( fsDB != null )
					{
						if ( GameState.IsGameMode_Story() )
							m_labelStageInfo.text = string.Format( "{0} {1}", LocalizeManager.Instance.GetText(1012), fsDB.GetCurrentStageName() );
						else
							m_labelStageInfo.text = string.Empty;

						CheckActiveStartButton();
					}
				}
			}
		}
	}

	/// <summary>
	/// Puts the three "none selected" labels back to full opacity, so a tween that faded them out
	/// does not leave an empty slot invisible.
	/// </summary>
	public void ResetNoneSelectTween()
	{
		//jetpack
		m_noneSelectJetpackObj.GetComponent<UILabel>().alpha = 1f;
		//bot1
		m_noneSelectBot1Obj.GetComponent<UILabel>().alpha = 1f;
		//bot2
		m_noneSelectBot2Obj.GetComponent<UILabel>().alpha = 1f;
	}
	
	/// <summary>
	/// The character sprites are preassigned. The one whose spriteName equals the asset's main icon
	/// name is shown and every other one is hidden, so an icon that matches nothing hides them all.
	/// A missing table or asset leaves the previous display unchanged.
	/// </summary>
	public void SetCharacter( string charTid )
	{
		Asset_Character asset = AssetTable.Instance.m_charTable;
		if ( asset == null )
			return;
		
		Asset_CharacterData assetData = asset.GetAssetData( charTid );
		if ( assetData == null )
			return;
		
		for ( int i = 0; i < m_selectCharImg.Length; ++i )
		{
			if ( assetData.m_mainIconName == m_selectCharImg[i].spriteName )
				 m_selectCharImg[i].gameObject.SetActive( true );
			else
				m_selectCharImg[i].gameObject.SetActive( false );
		}
		
		LocalizeManager lzMng = LocalizeManager.Instance;
		lzMng.SetLabel( m_selectCharName, assetData.m_nameTid );
	}
	
	/// <summary>
	/// An empty id shows the "none selected" state. An id missing from the gear table returns
	/// without changes and keeps whatever was displayed before.
	/// </summary>
	public void SetJetpakc( string JetpackTid )
	{
		if ( string.IsNullOrEmpty( JetpackTid ) )
		{
			m_noneSelectJetpackObj.SetActive( true );
			m_selectJetpackImg.gameObject.SetActive( false );
			m_selectJetpackName.gameObject.SetActive( false );
			m_JetLevelObj.SetActive( false );
			ResetNoneSelectTween();
			return;
		}
		
		Asset_Gear asset = AssetTable.Instance.m_gearTable;
		if ( asset == null )
			return;
		
		Asset_GearData assetData = asset.GetAssetData( JetpackTid );
		if ( assetData == null )
			return;
		
		m_noneSelectJetpackObj.SetActive( false );
		m_selectJetpackImg.gameObject.SetActive( true );
		m_selectJetpackImg.spriteName = assetData.m_iconName;
		m_selectJetpackName.gameObject.SetActive( true );
		
		CUserData userData = NetManager.Instance.UserData;
		if ( userData != null )
		{
			m_JetLevelObj.SetActive( true );
			// The level label is only rewritten when the user owns a matching item. Otherwise it
			// keeps its old text even though the level object is shown.
			CEquipData equipdata = userData.EquipList.Find( (CEquipData e) => { return e.EquipID == JetpackTid; } );
			if ( equipdata != null )
				m_JetLevel.text = equipdata.Level.ToString();
		}
		
		LocalizeManager lzMng = LocalizeManager.Instance;
		// Russian names are allowed two lines and all other languages one, before the localized
		// name is set.
		if ( lzMng.GetCurrentSystemLanguage() == SystemLanguage.Russian )
			m_selectJetpackName.maxLineCount = 2;
		else
			m_selectJetpackName.maxLineCount = 1;
		
		lzMng.SetLabel( m_selectJetpackName, assetData.m_nameTid );
	}
	
	/// <summary>
	/// Mirrors SetJetpakc for the first bot slot, and also shows the clear button. An empty id
	/// additionally triggers the bot selector's select effect.
	/// </summary>
	public void SetFstBot( string botTid )
	{
		if ( string.IsNullOrEmpty( botTid ) )
		{
			m_noneSelectBot1Obj.SetActive( true );
			m_selectBot1Img.gameObject.SetActive( false );
			m_selectBot1Name.gameObject.SetActive( false );
			if ( m_Bot1ClearObj != null )
				m_Bot1ClearObj.SetActive( false );
			m_Bot1LevelObj.gameObject.SetActive( false );
			ResetNoneSelectTween();

			{
				UILobbyManager uiLobbyMng = UILobbyManager.Instance;
				uiLobbyMng.m_uiNewSelectorBot.m_botHelper.ActiveSelectEffect();
			}
			return;
		}
		
		Asset_Bot asset = AssetTable.Instance.m_botTable;
		if ( asset == null )
			return;
		
		Asset_BotData assetData = asset.GetAssetData( botTid );
		if ( assetData == null )
			return;
		
		m_noneSelectBot1Obj.SetActive( false );
		m_selectBot1Img.gameObject.SetActive( true );
		m_selectBot1Img.spriteName = assetData.m_iconName;
		m_selectBot1Name.gameObject.SetActive( true );

		if ( m_Bot1ClearObj != null )
		{
			m_Bot1ClearObj.SetActive( true );
			// Turns the collider back on because OnButton turns it off after a clear click.
			// Without this, the button would stay unclickable for the next bot.
			BoxColliderEnable( m_Bot1ClearObj, true );
		}
		
		CUserData userData = NetManager.Instance.UserData;
		if ( userData != null )
		{
			m_Bot1LevelObj.SetActive( true );
			CPetData petData = userData.PetList.Find( (CPetData e) => { return e.PetID == botTid; } );
			if ( petData != null )
				m_Bot1Level.text = petData.Level.ToString();
		}
		
		LocalizeManager lzMng = LocalizeManager.Instance;
		if ( lzMng.GetCurrentSystemLanguage() == SystemLanguage.Russian )
			m_selectBot1Name.maxLineCount = 2;
		else
			m_selectBot1Name.maxLineCount = 1;
		
		lzMng.SetLabel( m_selectBot1Name, assetData.m_nameTid );
	}
	
	/// <summary>
	/// Same flow as SetFstBot, applied to the second bot slot's objects.
	/// </summary>
	public void SetSndBot( string botTid )
	{
		if ( string.IsNullOrEmpty( botTid ) )
		{
			m_noneSelectBot2Obj.SetActive( true );
			m_selectBot2Img.gameObject.SetActive( false );
			if ( m_Bot2ClearObj != null )
				m_Bot2ClearObj.SetActive( false );
			m_Bot2LevelObj.SetActive( false );
			ResetNoneSelectTween();
			m_selectBot2Name.gameObject.SetActive( false );

			{
				UILobbyManager uiLobbyMng = UILobbyManager.Instance;
				uiLobbyMng.m_uiNewSelectorBot.m_botHelper.ActiveSelectEffect();
			}
			return;
		}
		
		Asset_Bot asset = AssetTable.Instance.m_botTable;
		if ( asset == null )
			return;
		
		Asset_BotData assetData = asset.GetAssetData( botTid );
		if ( assetData == null )
			return;
		
		m_noneSelectBot2Obj.SetActive( false );
		m_selectBot2Img.gameObject.SetActive( true );
		m_selectBot2Img.spriteName = assetData.m_iconName;
		m_selectBot2Name.gameObject.SetActive( true );
		if ( m_Bot2ClearObj != null )
		{
			m_Bot2ClearObj.SetActive( true );
			BoxColliderEnable( m_Bot2ClearObj, true );
		}
		
		CUserData userData = NetManager.Instance.UserData;
		if ( userData != null )
		{
			m_Bot2LevelObj.SetActive( true );
			CPetData petData = userData.PetList.Find( (CPetData e) => { return e.PetID == botTid; } );
			if ( petData != null )
				m_Bot2Level.text = petData.Level.ToString();
		}
		
		LocalizeManager lzMng = LocalizeManager.Instance;
		if ( lzMng.GetCurrentSystemLanguage() == SystemLanguage.Russian )
			m_selectBot2Name.maxLineCount = 2;
		else
			m_selectBot2Name.maxLineCount = 1;
		
		lzMng.SetLabel( m_selectBot2Name, assetData.m_nameTid );
	}
	
	/// <summary>
	/// A clear button sends a select request with an empty id, using 2 for the first bot slot and 3
	/// for the second. It then turns off that button's collider, so repeated clicks do not resend
	/// until a bot is set again.
	/// </summary>
	void OnButton(GameObject go)
	{
		if ( go == null )
			return;
		
		if ( go == m_Bot1ClearObj )
		{
			NetManager.Instance.C2P_RequestSelect( 2, string.Empty );
			BoxColliderEnable( m_Bot1ClearObj, false );
			return;
		}
		else if ( go == m_Bot2ClearObj )
		{
			NetManager.Instance.C2P_RequestSelect( 3, string.Empty );
			BoxColliderEnable( m_Bot2ClearObj, false );
			return;
		}
	}
	
	/// <summary>
	/// Inactive objects are switched on only long enough to change the collider, then switched
	/// back, so the caller's visibility stays the same.
	/// </summary>
	void BoxColliderEnable( GameObject Obj, bool bEnable )
	{
		if ( Obj == null )
			return;
		
		bool bActiveSel = false;
		
		if ( !Obj.activeSelf )
		{
			Obj.SetActive(true);
			bActiveSel = true;
		}
		
		BoxCollider box = Obj.GetComponent<BoxCollider>();
		if ( null != box )
		{
			box.enabled = bEnable;
		}
		
		if ( bActiveSel )
		{
			Obj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only refreshes the jetpack level while its level object is already visible, so a slot
	/// showing "none selected" stays hidden.
	/// </summary>
	public void UpdateLevelZetpack( string JetpackTid )
	{
		if ( m_JetLevelObj == null || m_JetLevelObj.activeSelf == false || m_JetLevel == null )
			return;
		
		CUserData userData = NetManager.Instance.UserData;
		if ( userData == null )
			return;
		
		m_JetLevelObj.SetActive( true );
		CEquipData equipdata = userData.EquipList.Find( (CEquipData e) => { return e.EquipID == JetpackTid; } );
		if ( equipdata == null )
			return;
		
		m_JetLevel.text = equipdata.Level.ToString();
	}
	
	/// <summary>
	/// Finds the pet by id, then writes its level to whichever main slot holds that id, checking
	/// slot 1 first. If both slots hold the same id, only slot 1 is updated.
	/// </summary>
	public void UpdateLevelBot( string botTid )
	{
		CUserData userData = NetManager.Instance.UserData;
		if ( userData == null )
			return;
		
		CPetData petData = userData.PetList.Find( (CPetData e) => { return e.PetID == botTid; } );
		if ( petData == null )
			return;

		if ( string.Compare( userData.MainPetID1, botTid ) == 0 )
		{
			m_Bot1Level.text = petData.Level.ToString();
		}
		else if ( string.Compare( userData.MainPetID2, botTid ) == 0 )
		{
			m_Bot2Level.text = petData.Level.ToString();
		}
	}
	
	/// <summary>
	/// Closes the ready panel through the lobby manager.
	/// </summary>
	void OnBackButton()
	{
		UILobbyManager.Instance.DisablePanel_Ready();
	}

	
	/// <summary>
	/// Fills each hint with localized text 3415, with the number replaced by that slot's data-log
	/// stage key from the mode table. It then hides all three panels instantly and clears their
	/// flags. When offline, it returns before even the fonts are set.
	/// </summary>
	public void ResetMsgPanel()
	{
		if ( !GameConfig.Instance.m_onNetwork )
			return;

		LocalizeManager lm = LocalizeManager.Instance;
		
		UIFont mainFont = lm.GetFont();
		m_labelJetpack.font = mainFont;
		m_labelFstBot.font = mainFont;
		m_labelSndBot.font = mainFont;
		
		AssetTable_Mode tableMode = AssetTable.Instance.m_modeTable;
		if ( tableMode == null )
			return;
		
		int fKey = tableMode.GetDataLogStageKey( CGameDefine.eModeType.BotSlot_1 );
		int sKey = tableMode.GetDataLogStageKey( CGameDefine.eModeType.BotSlot_2 );
		int jKey = tableMode.GetDataLogStageKey( CGameDefine.eModeType.EquipSlot );
		
		m_labelJetpack.text = Asset_Common.GetReplaceTextNum( lm.GetText( 3415 ), jKey.ToString() );
		m_labelFstBot.text = Asset_Common.GetReplaceTextNum ( lm.GetText( 3415 ), fKey.ToString() );
		m_labelSndBot.text = Asset_Common.GetReplaceTextNum( lm.GetText( 3415 ), sKey.ToString() );
		
		m_panelMsgJetpack.alpha = 0f;
		m_panelMsgFstBot.alpha = 0f;
		m_panelMsgSndBot.alpha = 0f;
		
		m_bIsJetMsg = false;
		m_bIsFstBotMsg = false;
		m_bIsSndBotMsg = false;
	}
	
	/// <summary>
	/// Fades the panel in over 0.2 seconds and starts Update's timer. Opening it again while it is
	/// already open does not reset the timer, so the panel still closes about one second after it
	/// first opened.
	/// </summary>
	public void OpenJetPanel()
	{
		TweenAlpha.Begin(m_panelMsgJetpack.gameObject, 0.2f, 1f);
		m_bIsJetMsg = true;
	}
	
	/// <summary>
	/// Fades the panel out over 0.2 seconds and resets its timer, so the next open counts from zero
	/// again.
	/// </summary>
	public void CloseJetPanel()
	{
		TweenAlpha.Begin(m_panelMsgJetpack.gameObject, 0.2f, 0f);
		m_bIsJetMsg = false;
		m_delayJet = 0f;
	}
	
	public void OpenFstBotPanel()
	{
		TweenAlpha.Begin(m_panelMsgFstBot.gameObject, 0.2f, 1f);
		m_bIsFstBotMsg = true;
	}
	
	public void CloseFstBotPanel()
	{
		TweenAlpha.Begin(m_panelMsgFstBot.gameObject, 0.2f, 0f);
		m_bIsFstBotMsg = false;
		m_delayFstBot = 0f;
	}
	
	public void OpenSndBotPanel()
	{
		TweenAlpha.Begin(m_panelMsgSndBot.gameObject, 0.2f, 1f);
		m_bIsSndBotMsg = true;
	}
	
	public void CloseSndBotPanel()
	{
		TweenAlpha.Begin(m_panelMsgSndBot.gameObject, 0.2f, 0f);
		m_bIsSndBotMsg = false;
		m_delaySndBot = 0f;
	}

	// Update is called once per frame
	void Update ()
	{
		// The timers add up frame time. At 0.016 seconds per frame, the total is 0.992 after 62
		// frames and 1.008 after 63, so the panel closes on the 63rd frame.
		if (m_bIsJetMsg)
		{
			m_delayJet += Time.deltaTime;
			if ( m_delayJet > 1.0f )
				CloseJetPanel();
		}
		
		if (m_bIsFstBotMsg)
		{
			m_delayFstBot += Time.deltaTime;
			if ( m_delayFstBot > 1.0f )
				CloseFstBotPanel();
		}
		
		if (m_bIsSndBotMsg)
		{
			m_delaySndBot += Time.deltaTime;
			if ( m_delaySndBot > 1.0f )
				CloseSndBotPanel();
		}
	}

	/// <summary>
	/// Story mode always gets the normal button. Week ranking gets the free button when
	/// RankFreeCount is above zero and the normal one otherwise. Any other mode leaves the current
	/// buttons unchanged.
	/// </summary>
	public void CheckActiveStartButton()
	{
		PlayerDataBase_FieldStage fsDB = PlayerDataBase.Instance.m_fieldStageDB;
		if ( fsDB == null )
			return;

		if ( GameState.IsGameMode_Story() )
		{
			ActiveStartButtonNormalStage();
		}
		else if ( GameState.IsGameMode_WeekRanking() )
		{
			CUserData userData = NetManager.Instance.UserData;
			if ( userData != null && userData.RankFreeCount > 0 )
			{
				ActiveStartButtonWeekRankingFree();
			}
			else
			{
				ActiveStartButtonNormalStage();
			}
		}
	}

	/// <summary>
	/// Like the two methods below, this shows exactly one of the three start buttons. It does
	/// nothing unless all three references are assigned.
	/// </summary>
	void ActiveStartButtonNormalStage()
	{
		if ( m_startButtonForNormalStage == null || m_startButtonForTutorialStage == null || m_startButtonForWeekRankingFree == null)
			return;
		
		m_startButtonForNormalStage.SetActive( true );
		m_startButtonForTutorialStage.SetActive( false );
		m_startButtonForWeekRankingFree.SetActive( false );
	}

	void ActiveStartButtonTutorialStage()
	{
		if ( m_startButtonForNormalStage == null || m_startButtonForTutorialStage == null || m_startButtonForWeekRankingFree == null)
			return;
		
		m_startButtonForNormalStage.SetActive( false );
		m_startButtonForTutorialStage.SetActive( true );
		m_startButtonForWeekRankingFree.SetActive( false );
	}

	void ActiveStartButtonWeekRankingFree()
	{
		if ( m_startButtonForNormalStage == null || m_startButtonForTutorialStage == null || m_startButtonForWeekRankingFree == null)
			return;

		m_startButtonForNormalStage.SetActive( false );
		m_startButtonForTutorialStage.SetActive( false );
		m_startButtonForWeekRankingFree.SetActive( true );
	}
}
