/*
 * Drives the lobby's stage-ready selector: it switches between the character, jetpack and bot
 * selection pages, locks the jetpack and bot pages until the player has reached a stage, and fills
 * the detail pane for the chosen character or jetpack from the asset tables and the network user
 * data. ActiveDetail is the entry point. It records the requested type, opens one selector and
 * closes the others, refreshes the grids, then sets the tab highlights and info panes and
 * activates the stage-ready panel. SetJetpackDetailInfo stores m_JetTid, which BtnLevelUp later
 * hands to the level-up panel. Awake routes clicks on the two detail buttons and the background
 * collider to OnButton.
 */
using UnityEngine;
using Shared;

public class UINewLobby_Selector_Helper : MonoBehaviour
{
	[System.NonSerialized]
	public Asset_Common.SelectItem m_selectType;
	public UINewLobby_Selector_Char m_SelectorCharacter;
	public UINewLobby_Selector_Jetpack m_SelectorJetpack;
	public UINewLobby_Selector_Bot m_SelectorBot;
	public BoxCollider m_boxCollCharacter;
	public BoxCollider m_boxCollJetPack;
	public BoxCollider m_boxCollBot;
	public GameObject m_boxCollider;

	//핵심부분
	public GameObject m_onTabChar;
	public GameObject m_onTabJetpack;
	public GameObject m_onTabeBot;

	public GameObject m_LockTabJetpack;
	public GameObject m_LockTabJetpackLabel;
	public GameObject m_LockTabBot;

	public UILabel m_onLabelJetpack;
	public UILabel m_onLabelBot;


	// 상세보기 버튼
	public GameObject m_buttonDetailChar;
	public GameObject m_buttonDetailJet;

	// 캐릭터
	public GameObject m_CharBG;
	public GameObject m_CharInfo;
	public UILabel m_CharName;
	public UISprite m_CharIcon;
	/// <summary>
	/// Indexed by the character's slot value cast to int, so it needs an entry for every slot value
	/// a character can have.
	/// </summary>
	public float[] m_CharRatio;
	/// <summary>
	/// SetLifeCount uses these two arrays by matching index: full hearts first, then at most one
	/// half heart right after them.
	/// </summary>
	public GameObject[] m_HeartList;
	public GameObject[] m_HalfHeartList;
	public UILabel m_labelCharSkill;

	// 제트팩
	public GameObject m_JetInfo;
	public GameObject m_JetNameObj;
	public UILabel m_JetName;
	public UISprite m_JetIcon;
	public GameObject m_JetNoneObj;
	public UILabel m_labelnoneSelectJet;
	public GameObject m_JetSelectInfoObj;
	public GameObject m_JetSelectObj;
	public UISprite m_JetDatailBtn;
	public UISprite[] m_ChargeList;
	public UILabel m_labelJetSkill;
	public GameObject[] m_DifficultList;
	public UILevelHelper m_JetLevelUpHelper;
	/// <summary>
	/// Holds the last non-empty tid passed to SetJetpackDetailInfo and stays null until then;
	/// BtnLevelUp sends it to the level-up panel.
	/// </summary>
	private string m_JetTid;



	void Awake()
	{
		// All three listeners share OnButton, which tells them apart by comparing the sender.
		UIEventListener.Get(m_buttonDetailChar).onClick = OnButton;
		UIEventListener.Get(m_buttonDetailJet).onClick = OnButton;
		UIEventListener.Get(m_boxCollider).onClick = OnButton;
		// Stays hidden until a jetpack is shown.
		if (m_JetLevelUpHelper != null)
			m_JetLevelUpHelper.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{
		if (GameConfig.Instance.m_onNetwork == true)
		{
			if (NetManager.Instance.UserData == null)
				return;
			// With no main equip, this shows the jetpack pane's "none" state. Offline mode or
			// missing user data skips this.
			if (NetManager.Instance.UserData.MainEquipID == string.Empty)
				SetJetpackDetailInfo(string.Empty);
			if (NetManager.Instance.UserData.MainPetID1 == string.Empty)
				SetBotDetailInfo(string.Empty);
			if (NetManager.Instance.UserData.MainPetID2 == string.Empty)
				SetBotDetailInfo(string.Empty);

		}
	}

	void OnBackButton()
	{
		m_SelectorJetpack.Close();
		m_SelectorCharacter.Close();
		m_SelectorBot.Close();
	}

	void ActivityUI(bool _Active)
	{
		Asset_Common.SetActivityChildUI(m_buttonDetailChar, _Active);
		Asset_Common.SetActivityChildUI(m_buttonDetailJet, _Active);
	}

	void OnButton(GameObject go)
	{
		if (go == m_buttonDetailChar) {
			UILobbyManager.Instance.OpenPanel_LevelUp();
			// Reads the character selector's m_selectSlotTid, which ActiveDetail sets to the main
			// character.
			UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailCharacter(UILobbyManager.Instance.m_uiNewSelectorChar.m_selectSlotTid);
		}
		else if (go == m_buttonDetailJet) {
			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Jetpack_Movie, true);
		}
		else if( go == m_boxCollider )
		{
			// A tap on the background collider refreshes all three grids with an empty tid.
			UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.RefreshBotButton(string.Empty);
			UILobbyManager.Instance.m_uiNewSelectorChar.m_charGrid.RefreshCharButton(string.Empty);
			UILobbyManager.Instance.m_uiNewSelectorJetpack.m_jetGrid.RefreshJetButton(string.Empty);
		}
	}

	/// <summary>
	/// Turns every tab highlight on; ActiveDetail leaves only the selected one on.
	/// </summary>
	public void ResetOnTab()
	{
		m_onTabChar.SetActive(true);
		m_onTabJetpack.SetActive(true);
		m_onTabeBot.SetActive(true);
	}

	//핵심
	public void ActiveDetail(Asset_Common.SelectItem _Type, bool _OpenSelectorTip = true)
	{
		m_selectType = _Type;

		switch (_Type) {
		case Asset_Common.SelectItem.eCharacter:
			{
				// The character page always starts on the main character, not on the last one
				// browsed.
				string selectCharTid = NetManager.Instance.UserData.MainCharID;
				SetCharDetailInfo(selectCharTid);
				
				// 계열 선택창에서는 일단 항상 메인 캐릭터로 선택
				m_SelectorCharacter.m_selectSlotTid = selectCharTid;
				m_SelectorCharacter.m_charGrid.RefreshCharData();
				m_SelectorCharacter.m_charGrid.SelectCharSlot(selectCharTid);

				m_buttonDetailChar.SetActive(true);
				m_buttonDetailJet.SetActive(false);

				m_SelectorCharacter.Open();
				m_SelectorJetpack.Close();
				m_SelectorBot.Close();

			}
			break;
		case Asset_Common.SelectItem.eJetpack:
			{

				CUserData Userdata = NetManager.Instance.UserData;
				if (Userdata == null)
					return;

				AssetTable_Mode _tmp_ModeTable = AssetTable.Instance.m_modeTable;

				if (_tmp_ModeTable == null) return;
				int iStageOpen = _tmp_ModeTable.GetDataDBStageKey (Shared.CGameDefine.eModeType.EquipSlot);
				int jCurStage = 0; 
				if (Userdata != null && Userdata.StageList.Count > 0) {
					// Progress is the Stage of the last StageList entry, and an empty list counts
					// as 0. Example: unlock stage 5 and last entry 3 gives 3 < 5, so the page
					// stays locked.
					jCurStage = Userdata.StageList [Userdata.StageList.Count - 1].Stage;
				} else {
					jCurStage = 0;
				}

				// 스테이지 개방 여부 확인
				if (jCurStage < iStageOpen) {
					// Unlike the bot case, this tip is shown whatever _OpenSelectorTip says. The
					// return leaves tabs, panes and the panel as they were.
					UILobbyManager.Instance.m_StageReadyHelper.m_Selector.CheckSelectorMyStage( iStageOpen , Asset_Common.SelectItem.eJetpack);
					return;
				}


				// 아뒤에 리프레시
				UILobbyManager.Instance.m_uiNewSelectorJetpack.m_jetGrid.RefreshJetpackData();

				// 메뉴 On
				m_buttonDetailChar.SetActive(false);
				m_buttonDetailJet.SetActive(true);

				// 제트팩 선택해제 불가능..ㅋ
				if (!string.IsNullOrEmpty(NetManager.Instance.UserData.MainEquipID))
				{
					string selectJetTid = NetManager.Instance.UserData.MainEquipID;
					SetJetpackDetailInfo(selectJetTid);
					m_SelectorJetpack.m_selectSlotTid = selectJetTid;
					m_SelectorJetpack.m_jetGrid.SelectJetpackSlot (selectJetTid);

					m_JetLevelUpHelper.gameObject.SetActive(true);
					m_JetNameObj.SetActive(true);
					m_JetIcon.gameObject.SetActive(true);
				}
				else
				{
					m_JetLevelUpHelper.gameObject.SetActive(false);
					m_JetNameObj.SetActive(false);
					m_JetIcon.gameObject.SetActive(false);
				}

				m_SelectorCharacter.Close();
				m_SelectorJetpack.Open();
				m_SelectorBot.Close();
			}
			break;
		case Asset_Common.SelectItem.eFirstBot:
		case Asset_Common.SelectItem.eSndBot:
			{
				// 열림 체크

				CUserData Userdata = NetManager.Instance.UserData;
				if (Userdata == null)
					return;

				AssetTable_Mode _tmp_ModeTable = AssetTable.Instance.m_modeTable;

				if (_tmp_ModeTable == null) return;
				int iStageOpenSlot1 = _tmp_ModeTable.GetDataDBStageKey (Shared.CGameDefine.eModeType.BotSlot_1);
				int iStageOpenSlot2 = _tmp_ModeTable.GetDataDBStageKey (Shared.CGameDefine.eModeType.BotSlot_2);
				int jCurStage = 0; 
				if (Userdata != null && Userdata.StageList.Count > 0) {
					jCurStage = Userdata.StageList [Userdata.StageList.Count - 1].Stage;
				} else {
					jCurStage = 0;
				}

				// 스테이지 개방 여부 확인
				int iStageNeedOpenNow = (_Type == Asset_Common.SelectItem.eFirstBot) ? iStageOpenSlot1 : iStageOpenSlot2;
				if(jCurStage < iStageNeedOpenNow)
				{
					// Passing false lets a caller test the lock without showing the tip.
					if(_OpenSelectorTip) UILobbyManager.Instance.m_StageReadyHelper.m_Selector.CheckSelectorMyStage( iStageNeedOpenNow, _Type);

					return;
				}

				// 메뉴 On
				m_buttonDetailChar.SetActive(false);
				m_buttonDetailJet.SetActive(false);
				// Tells the bot helper which slot is being edited before the selector opens.
				m_SelectorBot.m_botHelper.m_selectBotSlotType = _Type;

				m_SelectorCharacter.Close();
				m_SelectorJetpack.Close();
				m_SelectorBot.Open();

				// 토글 후에
				if(m_SelectorBot.m_botGrid != null)
					m_SelectorBot.m_botGrid.RefreshBotData();
			}
			break;
		}


		// Reached only when the chosen case did not return.
		m_onTabChar.SetActive( _Type == Asset_Common.SelectItem.eCharacter ? true : false);
		m_onTabJetpack.SetActive( _Type == Asset_Common.SelectItem.eJetpack ? true : false);
		m_onTabeBot.SetActive( ((_Type == Asset_Common.SelectItem.eFirstBot) || (_Type == Asset_Common.SelectItem.eSndBot)) ? true : false);

		// The character background is shared by the character and jetpack pages and hidden for
		// both bot slots.
		m_CharBG.SetActive( (_Type == Asset_Common.SelectItem.eCharacter || _Type == Asset_Common.SelectItem.eJetpack) ? true : false);

		m_CharInfo.SetActive(_Type == Asset_Common.SelectItem.eCharacter ? true : false);
		m_JetInfo.SetActive(_Type == Asset_Common.SelectItem.eJetpack ? true : false);

        // This runs after the selectors' Open/Close calls. They check whether this panel is
        // already active to choose between an instant alpha change and a fade.
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReadySelect, true);
	}

	/// <summary>
	/// lifecount is counted in half hearts. Example: 5 gives HeartCount 2, so hearts 0 and 1 show,
	/// and because 5 is odd the half heart at index 2 shows. A count of 4 shows two hearts and no
	/// half heart.
	/// </summary>
	void SetLifeCount(int lifecount) {
		int HeartCount = lifecount / 2;
		for (int i = 0; i < m_HeartList.Length; ++i) {
			if (i < HeartCount) {
				m_HeartList[i].SetActive (true);
			} else {
				m_HeartList[i].SetActive (false);
			}
		}
		for (int i = 0; i < m_HalfHeartList.Length; i++) {
			if (lifecount % 2 == 1) {
				if (i == HeartCount) {
					m_HalfHeartList [i].SetActive (true);
				} else
					m_HalfHeartList [i].SetActive (false);
			} else {
				m_HalfHeartList [i].SetActive (false);
			}
		}
	}

	public void SetCharDetailInfo(string tid)
	{
		Asset_Character _tmp_charTable = AssetTable.Instance.m_charTable;
		if (_tmp_charTable == null)
			return;

		Asset_CharacterData _charData = _tmp_charTable.GetAssetData(tid);
		if (_charData == null)
			return;

		Asset_Buff _tmp_BuffTable = AssetTable.Instance.m_buffTable;
		if (_tmp_BuffTable == null)
			return;

		LocalizeManager _Lmng = LocalizeManager.Instance;

		_Lmng.SetLabel(m_CharName, _charData.m_nameTid);

		m_CharIcon.spriteName = _charData.m_mainIconName;
		m_CharIcon.MakePixelPerfect();

		// Multiplies the icon's local scale by the ratio for the character's slot after the
		// pixel-perfect resize.
		m_CharIcon.transform.localScale *= m_CharRatio[(int)_charData.m_slot];

		SetLifeCount(_charData.m_lifeCount);

		// An empty buff tid clears the skill text; otherwise the text is the buff description at
		// level 1.
		if(_charData.m_buffTID == string.Empty)
		{
			m_labelCharSkill.text = string.Empty;
		}
		else
		{
			// 캐릭터 스킬 버프 레벨
			m_labelCharSkill.text = _tmp_BuffTable.GetBuffDesc(1, _charData.m_buffTID);
			m_labelCharSkill.font = _Lmng.GetFont();
		}
	}

	/// <summary>
	/// Each non-null entry is hidden first, then entries below chargeCount are shown with the
	/// energy type's sprite. Example: capacity 3 with 5 entries shows 0–2 and hides 3–4; null
	/// entries are skipped.
	/// </summary>
	public void SetChargepack(Asset_Common.EnergyType type, int chargeCount)
	{
		for (int i = 0; i < m_ChargeList.Length; ++i )
		{
			if (m_ChargeList[i] == null)
				continue;
			m_ChargeList[i].gameObject.SetActive(false);

			if(i < chargeCount)
			{
				m_ChargeList[i].gameObject.SetActive(true);
				m_ChargeList[i].spriteName = Asset_Common.GetEnergyBallSpriteName(type);
			}
		}
	}

	/// <summary>
	/// Shows the main equip's level. The button sprite turns to the master variant once the level
	/// reaches the gear table's level count. Example: with a count of 10, level 9 keeps the normal
	/// sprite and level 10 gets the master one.
	/// </summary>
	public void UpdateJetpackLevel( )
	{
		CUserData Userdata = NetManager.Instance.UserData;
		if (Userdata == null)
			return;

		if (m_JetLevelUpHelper != null)
		{
			m_JetLevelUpHelper.gameObject.SetActive (true);

			CEquipData tempEquip = Userdata.EquipList.Find ((e) => e.EquipID == Userdata.MainEquipID);
			if (tempEquip != null)
			{
				m_JetLevelUpHelper.SetLevel (tempEquip.Level);

				// 업 상태 변환
				if (tempEquip.Level < AssetTable.Instance.m_gearTable.GetLevelDataCount ()) {
					m_JetDatailBtn.spriteName = "UI_Btn_Bot_info";
				} else {
					m_JetDatailBtn.spriteName = "UI_Btn_Bot_Master_info";
				}
			}
		}
	}

	public void SetJetpackDetailInfo(string tid)
	{
		// The early return happens before m_JetTid is set, so BtnLevelUp keeps using the previous
		// jetpack.
		if(tid == string.Empty) {
			m_JetNoneObj.SetActive(true);
			m_JetSelectInfoObj.SetActive(false);
			return;
		}
		m_JetTid = tid;
		m_JetNoneObj.SetActive(false);
		m_JetSelectInfoObj.SetActive(true);

		Asset_Gear _tmp_Table = AssetTable.Instance.m_gearTable;
		if (_tmp_Table == null)
			return;

		Asset_GearData _jetData = _tmp_Table.GetAssetData(tid);
		if (_jetData == null)
			return;

		Asset_Buff _tmp_BuffTable = AssetTable.Instance.m_buffTable;
		if (_tmp_BuffTable == null)
			return;

		LocalizeManager _Lmng = LocalizeManager.Instance;

		// Russian names get two lines; every other language gets one.
		if (_Lmng.GetCurrentSystemLanguage () == SystemLanguage.Russian) {
			m_JetName.maxLineCount = 2;
		} else {
			m_JetName.maxLineCount = 1;
		}
		_Lmng.SetLabel(m_JetName, _jetData.m_nameTid);
		m_JetIcon.spriteName = _jetData.m_iconName;
		m_JetIcon.MakePixelPerfect();

		// 강화용이 아닌, 레벨 표시용
		m_JetLevelUpHelper.gameObject.SetActive(true);
		m_JetNameObj.SetActive(true);
		m_JetIcon.gameObject.SetActive(true);

		m_labelJetSkill.font = _Lmng.GetFont();

		if (m_JetLevelUpHelper != null)
		{
			// Looks up the player's owned equip by table tid. If found, the level is shown, the up
			// button is routed to this object's BtnLevelUp, and the skill text describes the buff
			// at that level. If not, the helper is hidden and the gear's function text is shown.
			CEquipData tempEquip = NetManager.Instance.UserData.EquipList.Find ((e) => e.EquipID == _jetData.m_tid);
			if (tempEquip != null)
			{
				m_JetLevelUpHelper.gameObject.SetActive (true);
				m_JetLevelUpHelper.SetData (tempEquip.Level, _tmp_Table.GetLevelDataCount(), false);
				m_JetLevelUpHelper.SetBtnUp (gameObject, "BtnLevelUp");

				// 제트팩 스킬 버프 레벨
				string desc = string.Empty;
				AssetTable.Instance.m_buffTable.GetBuffDescForGear2( tid , tempEquip.Level, ref desc);
				m_labelJetSkill.text = desc;
			} else {
				m_JetLevelUpHelper.gameObject.SetActive (false);

				m_labelJetSkill.text = _jetData.GetGearFunctionText();
			}
		}

		// Runs only when the gear table, the gear data and the buff table all exist; the earlier
		// returns skip it.
		SetDifficultList(_jetData.m_difficultCount);
		SetChargepack(_jetData.m_energyType, _jetData.m_chargePackCapacity);
	}

	/// <summary>
	/// Shows the first iCount entries and hides the rest; zero or a negative count hides all. Null
	/// entries are skipped.
	/// </summary>
	public void SetDifficultList(int iCount)
	{
		// 난이도 표시
		for (int i = 0; i < m_DifficultList.Length; i++)
		{
			if (m_DifficultList [i] == null)
				continue;

			if(i >= iCount)
			{
				m_DifficultList [i].SetActive (false);
			}
			else
			{
				m_DifficultList [i].SetActive (true);
			}
		}
	}

	public void BtnLevelUp()
	{
		// Does nothing when the mode table reports that equip enchant is not open.
		if(AssetTable.Instance.m_modeTable.IsOpenModeNoticePopup(CGameDefine.eModeType.EquipEnchant) == false)
		{
			return;
		}

		UILobbyManager.Instance.OpenPanel_LevelUp();
		// Closes the bot detail view before loading the gear data for m_JetTid.
		UILobbyManager.Instance.m_uiLevelUpHelper.m_BotHelper.ClosePanelDetail();
		UILobbyManager.Instance.m_uiLevelUpHelper.SetDataGear (m_JetTid);
	}


	/// <summary>
	/// The body is empty, so the calls from Start change nothing.
	/// </summary>
	public void SetBotDetailInfo(string tid)
	{
		
	}

}
