/*
 * Drives one item slot in the lobby item list: the item's name, count, lock overlay, use mark and
 * selection mark, plus the shared info panel when the slot is selected. Init loads the item's
 * model and count. It then restores the saved "use this item" flag, which is stored under a key
 * built from the format string and m_tid. The info panel's Buy and Use buttons are bound by method
 * name to PurchaseLobbyItem and UseLobbyItem. CheckLockType decides whether the item may be used
 * and shows or hides the lock as it does. Using, auto-using and clearing all write 1 or 0 under
 * the same key, so the choice persists between visits.
 */
using UnityEngine;

public class UINewLobby_LobbyItem : MonoBehaviour
{
	/// <summary>
	/// Only eJetpack and eDelivery add a usage check in CheckLockType; eNone, like any other value,
	/// counts as always usable.
	/// </summary>
	public enum LockType
	{
		eNone	   = 0,
		eJetpack   = 1,
		eDelivery  = 2,
		eMax
	};

	public string m_tid;
	public Asset_Common.ItemUsageCondition m_usageCondition;
	public UINewLobby_LobbyItem.LockType m_lockType;
	public GameObject m_goLock;
	public UINewLobby_LobbyItemCommon m_itemCommon;
	public UINewLobby_LobbyItemInfo m_itemInfo;
	public UILabel m_labelItemName;
	public UILabel m_labelItemCount;
	public GameObject m_goItemCountMark;
	public GameObject m_goItemSelectMark;
	public GameObject m_goItemUseMark;
	public GameObject m_goItemInfo;
	public GameObject m_goComingSoon;

	[System.NonSerialized]
	public Shared.CItemData m_itemData;				//< 아이템 데이타
	[System.NonSerialized]
	public ItemModel m_itemModel;

	[System.NonSerialized]
	public bool m_checkUsing;						//< 아이템 사용 유무
	[System.NonSerialized]
	public bool m_isSelected;						//< 선택 유무

	/// <summary>
	/// Count shown and checked by this slot; forced to 0 whenever m_itemData is null or holds zero.
	/// </summary>
	private int m_itemCount;
	/// <summary>
	/// Key for the persisted auto-use flag (1 = use, 0 = not). Init builds it from
	/// Asset_Common.AutoUsingItem and m_tid.
	/// </summary>
	private string KeepAutoUsingKey;

	private Transform m_transform;
	/// <summary>
	/// Select-mark transform and the parent it is moved under; both are cached on the first
	/// selection by ActiveSelectMark.
	/// </summary>
	private Transform m_tsm;
	private Transform m_tpsm;


	//--------------------------------------------------------------------------
	// UINewLobby_LobbyItem 초기화
	//
	//--------------------------------------------------------------------------
	public void Init(int itemCount, bool reset)
	{
		m_transform = this.transform;

		// 아이템 사용 마킹 UI 활성화 체크
		this.CheckUseItemMarking(false);

		// 아이템 카운트 갱신
		this.SetItemCount(itemCount);

		// 유료 아이템 마크 체크
		this.SetPayMark();

		// 아이템 정보 표시창 비활성
		if( m_itemInfo != null ) {
			m_itemInfo.ActiveItemInfo(false);
		}

		if( m_goItemSelectMark != null ) {
			m_goItemSelectMark.SetActive(false);
		}

		// 사용중 잠금 체크
		bool checkUsing = false;
		// The key is built before CheckLockType runs, because the delivery check may write 0 under
		// it.
		this.KeepAutoUsingKey = string.Format(Asset_Common.AutoUsingItem, m_tid);
		// The lock check and the restore of the saved flag only happen in story or weekly ranking
		// mode; in other modes the stored flag is not read here.
		if( GameState.IsGameMode_Story() ||
			GameState.IsGameMode_WeekRanking() ) {
			checkUsing = this.CheckLockType();
		}

		// Reset clears both the in-memory flag and the stored flag; the use mark was already
		// cleared at the top of Init.
		if( reset ) {
			// 초기화
			m_checkUsing = false;
			this.KeepAutoUsingKey = string.Format(Asset_Common.AutoUsingItem, m_tid);
			CommonUtility.SaveCache<int>(KeepAutoUsingKey, 0);
		}
		else if( checkUsing ) {
			// 사용 상태
			this.KeepAutoUsingKey = string.Format(Asset_Common.AutoUsingItem, m_tid);
			// Only a stored value of exactly 1 restores use; a missing key reads as 0.
			int use = PlayerPrefs.GetInt(KeepAutoUsingKey);
			if( use == 1 ) {
				this.AutoUseLobbyItem();
			}
		}
	}


	//--------------------------------------------------------------------------
	private void OnEnable()
	{
		m_isSelected = false;
	}


	//--------------------------------------------------------------------------
	// 게임모드 체크
	//
	//--------------------------------------------------------------------------
	public void CheckUsingGameMode()
	{
		if( m_itemModel == null ) {
			m_itemModel = AssetTable.Instance.m_ItemTable.GetItemModel(m_tid);
		}
		if( m_itemModel == null ) {
			return;
		}

		// Only the story and common-rank cases are handled; for any other useGameMode value, both
		// the info object and the coming-soon object keep their current state.
		Asset_Common.UsingGameMode gameModel = (Asset_Common.UsingGameMode)m_itemModel.useGameMode;
		switch( gameModel ) {
		case Asset_Common.UsingGameMode.eStory:
			{
				bool isStory = GameState.IsGameMode_Story();
				if( m_goItemInfo != null ) {
					m_goItemInfo.SetActive(isStory);
				}

				if( m_goComingSoon != null ) {
					m_goComingSoon.SetActive(!isStory);
				}
			}
			break;

		case Asset_Common.UsingGameMode.eCommonRank:
			{
				bool isCommonRank = GameState.IsGameMode_WeekRanking() ||
									GameState.IsGameMode_DailyRanking();
				if( m_goItemInfo != null ) {
					m_goItemInfo.SetActive(isCommonRank);
				}

				if( m_goComingSoon != null ) {
					m_goComingSoon.SetActive(!isCommonRank);
				}
			}
			break;
		}
	}


	//--------------------------------------------------------------------------
	// UINewLobby_LobbyItem 갱신
	//
	//--------------------------------------------------------------------------
	public void Refresh(int itemCount)
	{
		// 아이템 카운트 갱신
		this.SetItemCount(itemCount);

		// 사용 조건 체크
		this.CheckLockType();
	}


	//--------------------------------------------------------------------------
	public void SetAutoUse()
	{
		// Marks the item for use and stores 1 only when CheckLockType allows it; a locked item is
		// left untouched.
		if( this.CheckLockType() ) {
			this.AutoUseLobbyItem();
			CommonUtility.SaveCache<int>(this.KeepAutoUsingKey, 1);
		}
	}


	//--------------------------------------------------------------------------
	// 로비 아이템 선택 (인포 창에서 부름)
	//
	//--------------------------------------------------------------------------
	public void OnSelectLobbyItem()
	{
		if( m_itemModel == null ) {
			m_itemModel = AssetTable.Instance.m_ItemTable.GetItemModel(m_tid);
		}
		if( m_itemModel == null ) {
			return;
		}

		if( m_transform == null ) {
			m_transform = this.transform;
		}

		// Copies this slot's usage condition onto the shared model so the info panel and later
		// consumers see it.
		m_itemModel.m_usageCondition = m_usageCondition;

		// UIInfo 세팅
		if( m_itemInfo != null ) {
			m_itemInfo.m_selectedItem = m_itemModel;

			LocalizeManager local = LocalizeManager.Instance;
			if( m_itemInfo.m_labelItemName != null ) {
				m_itemInfo.m_labelItemName.text = local.GetText(m_itemModel.nameTextTid).ToUpper();
				m_itemInfo.m_labelItemName.font = local.GetFont();
			}

			local.SetLabel(m_itemInfo.m_labelItemDesc, m_itemModel.descTextTid);

			// Buy 버튼 바인딩
			m_itemInfo.m_btnMsgPurchase.target = this.gameObject;
			// The button sends a message by method name, so these strings must match the private
			// PurchaseLobbyItem and UseLobbyItem methods below.
			m_itemInfo.m_btnMsgPurchase.functionName = "PurchaseLobbyItem";

			// Use 버튼 바인딩
			m_itemInfo.m_btnMsgUse.target = this.gameObject;
			m_itemInfo.m_btnMsgUse.functionName = "UseLobbyItem";

			// Use 버튼 활성화 체크
			if( m_itemCount == 0 || !this.CheckLockType() ) {
				m_itemInfo.ActiveUseButton(false);
			}
			else {
				m_itemInfo.ActiveUseButton(true);
			}

			// Use 버튼 라벨 설정
			if( PlayerPrefs.GetInt(KeepAutoUsingKey) == 1 ) {
				m_itemInfo.ChangeUseButtonLabel(true);
			}
			else {
				m_itemInfo.ChangeUseButtonLabel(m_checkUsing);
			}
		}

		// Must run before ActiveSelectMark: it compares the mark's current parent with m_tpsm,
		// which ActiveSelectMark later changes.
		this.CheckValidSelectFlag();

		// 아이템 선택 체마킹 UI 활성화 체크
		this.ActiveSelectMark(m_isSelected);
	}


	//--------------------------------------------------------------------------
	// 유료 아이템 마크 체크
	//
	//--------------------------------------------------------------------------
	private void SetPayMark()
	{
		if( m_itemModel == null ) {
			m_itemModel = AssetTable.Instance.m_ItemTable.GetItemModel(m_tid);
		}

		if( m_itemModel != null ) {
			LocalizeManager local = LocalizeManager.Instance;

			// 이름
			if( m_labelItemName != null ) {
				m_labelItemName.text = local.GetText(m_itemModel.nameTextTid).ToUpper();
				m_labelItemName.font = local.GetFont();
			}
		}
	}


	//--------------------------------------------------------------------------
	// 아이템 개수 갱신
	//
	//--------------------------------------------------------------------------
	private void SetItemCount(int itemCount)
	{
		// With no item data, or a count of zero, the itemCount argument is ignored and the count
		// is treated as 0.
		if( m_itemData == null ) {
			if( m_goItemCountMark != null ) {
				m_goItemCountMark.SetActive(false);
			}
			m_itemCount = 0;
			return;
		}

		if( m_itemData.Count == 0 ) {
			if( m_goItemCountMark != null ) {
				m_goItemCountMark.SetActive(false);
			}
			m_itemCount = 0;
			return;
		}

		if( m_goItemCountMark != null && !m_goItemCountMark.activeSelf ) {
			m_goItemCountMark.SetActive(true);
		}

		m_itemCount = itemCount;
		m_labelItemCount.text = m_itemCount.ToString();

		// 사용 버튼 체크
		if( m_itemInfo != null && m_itemInfo.m_selectedItem != null &&
			m_itemData != null && m_itemInfo.m_selectedItem.tid == m_itemData.ItemID ) {

			if( m_itemCount == 0 ) {
				m_itemInfo.ActiveUseButton(false);
			}
			else {
				m_itemInfo.ActiveUseButton(true);
			}
		}
	}


	//--------------------------------------------------------------------------
	// 선택 됐는지 체크
	//
	//--------------------------------------------------------------------------
	private void CheckValidSelectFlag()
	{
		// If the select mark is already under this slot's parent, a repeat tap toggles the
		// selection (on, then off on the next tap). If the mark sits under any other parent, or
		// m_tpsm is not yet cached, selection is forced on.
		if( m_goItemSelectMark.transform.parent == m_tpsm ) {
			m_isSelected = !m_isSelected;
		}
		else {
			m_isSelected = true;
		}
	}


	//--------------------------------------------------------------------------
	// 아이템 선택 마킹 UI 활성화 체크
	//
	//--------------------------------------------------------------------------
	private void ActiveSelectMark(bool active)
	{
		if( active ) {
			if( !m_goItemSelectMark.activeSelf ) {
				m_goItemSelectMark.SetActive(true);
			}

			// First selection caches the mark's transform and takes the count mark's parent as the
			// mark's new parent; if m_goItemCountMark is null, m_tpsm stays null.
			if( m_tsm == null ) {
				// 초기화
				m_tsm  = m_goItemSelectMark.transform;
				if( m_goItemCountMark != null ) {
					m_tpsm = m_goItemCountMark.transform.parent;
				}
			}
			
			if( m_tsm ) {
				// Reparents the mark to this slot and resets its local position, rotation and
				// scale so it lines up with this slot.
				m_tsm.parent = m_tpsm;
				m_tsm.localPosition = Vector3.zero;
				m_tsm.localRotation = Quaternion.identity;
				m_tsm.localScale    = Vector3.one;
			}

			if( m_itemInfo != null ) {
				m_itemInfo.ActiveItemInfo(true);
			}
		}
		else {
			if( m_goItemSelectMark.activeSelf ) {
				m_goItemSelectMark.SetActive(false);
			}

			if( m_itemInfo != null ) {
				m_itemInfo.ActiveItemInfo(false);
			}
		}
	}


	//--------------------------------------------------------------------------
	// UIInfo에 따른 미션미니 체킹
	//
	//--------------------------------------------------------------------------
	private void HideMissionMiniUI(bool hide)
	{
		// true closes the mission mini panel, false opens it.
		if (hide) UINewLobby_Ready_MissionMini.Instance.ClosePanel();
		else UINewLobby_Ready_MissionMini.Instance.OpenPanel();
	}


	//============================  아이템상점 이벤트 처리 ============================
	#region -- UIEvent --

	//--------------------------------------------------------------------------
	// 아이템 구매
	//
	//--------------------------------------------------------------------------
	private void PurchaseLobbyItem()
	{
		// A bundleTID of -1 means there is no purchase bundle, so nothing opens.
		if( m_itemModel == null ||
			m_itemModel.bundleTID == -1 ) {
			return;
		}

		ItemBundle ib = AssetTable.Instance.m_ItemTable.GetItemBundle(m_itemModel.bundleTID);
		if( ib == null ) {
			return;
		}

		// The shop receives the model, the current count and the bundle before its panel is
		// activated.
		UILobbyManager.Instance.m_uiItemShop.SetItemInfo(m_itemModel, m_itemCount, ib);

		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Item, true);
	}


	//--------------------------------------------------------------------------
	// 아이템 사용 처리
	//
	//--------------------------------------------------------------------------
	private void UseLobbyItem()
	{
		// 잠금 체크
		if( m_itemCount == 0 || !this.CheckLockType() ) {
			m_checkUsing = false;
			this.CheckUseItemMarking(m_checkUsing);
			if( m_itemInfo != null ) {
				m_itemInfo.ChangeUseButtonLabel(false);
			}
			return;
		}

		// Each successful press toggles use. For example, off becomes on and stores 1, and the
		// next press turns it off and stores 0.
		m_checkUsing = !m_checkUsing;

		// 로비 아이템 마킹 체크
		this.CheckUseItemMarking(m_checkUsing);

		// 로비 아이템 사용 상태 저장
		CommonUtility.SaveCache<int>(KeepAutoUsingKey, m_checkUsing ? 1 : 0);

		// 사용 전, 후  UI 세팅
		if( m_itemInfo != null ) {
			m_itemInfo.ChangeUseButtonLabel(m_checkUsing);
		}
	}


	//--------------------------------------------------------------------------
	// 아이템 사용 개수 실시간 엡데이트 // 레벨 시작 전, 레벨 시작 후
	//
	//--------------------------------------------------------------------------
	private void CheckUseItemCount()
	{
		if( m_checkUsing ) {
			// While the item is marked for use, the label shows one less than the count. For
			// example, a count of 3 displays "2".
			m_labelItemCount.text = string.Format("{0}", m_itemCount - 1);
		}
		else {
			m_labelItemCount.text = string.Format("{0}", m_itemCount);
		}
	}


	//--------------------------------------------------------------------------
	// 아이템 자동 사용
	//
	//--------------------------------------------------------------------------
	private void AutoUseLobbyItem()
	{
		// A zero count clears any saved auto-use (stores 0) instead of marking the item.
		if( m_itemCount == 0 ) {
			this.ClearUse();
			return;
		}

		// 데이타 체크
		if( m_itemModel == null ) {
			m_itemModel = AssetTable.Instance.m_ItemTable.GetItemModel(m_tid);
		}
		if( m_itemModel == null ) {
			return;
		}

		// 자동 사용준비 체크
		CommonUtility.SaveCache<int>(KeepAutoUsingKey, 1);

		m_itemModel.m_usageCondition = m_usageCondition;
		this.CheckUseItemMarking(true);

		m_checkUsing = true;

		if( m_itemInfo != null ) {
			m_itemInfo.ChangeUseButtonLabel(true);
		}
	}


	//--------------------------------------------------------------------------
	// 아이템 사용 해제
	//
	//--------------------------------------------------------------------------
	private void ClearUse()
	{
		// 자동 사용준비 체크 해제
		CommonUtility.SaveCache<int>(KeepAutoUsingKey, 0);

		this.CheckUseItemMarking(false);
		m_checkUsing = false;

		if( m_itemInfo != null ) {
			m_itemInfo.ChangeUseButtonLabel(false);
		}
	}


	//--------------------------------------------------------------------------
	// 사용할 아이템 마킹
	//
	//--------------------------------------------------------------------------
	private void CheckUseItemMarking(bool checkUse)
	{
		// 아이템 사용 아이콘 표시
		if( m_goItemUseMark != null ) {
			m_goItemUseMark.SetActive(checkUse);
		}

		// 스타트 버튼 클릭 후 사용 가능 하도록
		if( checkUse ) {
			LocalizeManager local = LocalizeManager.Instance;

			// 이름
			if( m_labelItemName != null ) {
				// While marked for use, the name label shows localized text 3317 in the "use"
				// colour; unmarking restores the item's own name.
				m_labelItemName.text = local.GetText(3317).ToUpper();
				m_labelItemName.font = local.GetFont();
				m_labelItemName.color = m_itemCommon.m_colorUseLable;
			}

			// 갯수//
			if( m_labelItemCount != null ) {
				m_labelItemCount.color = m_itemCommon.m_colorUseLable;
			}
		}
		else {
			LocalizeManager local = LocalizeManager.Instance;

			// 이름
			if( m_labelItemName != null && m_itemModel != null ) {
				m_labelItemName.text = local.GetText(m_itemModel.nameTextTid).ToUpper();
				m_labelItemName.font = local.GetFont();
				m_labelItemName.color = m_itemCommon.m_colorNormalLable;
			}

			// 갯수//
			if( m_labelItemCount != null ) {
				m_labelItemCount.color = m_itemCommon.m_colorNormalLable;
			}
		}
	}

	#endregion

	
	//--------------------------------------------------------------------------
	// 아이템 사용 가능 체크
	//
	//--------------------------------------------------------------------------
	public bool CheckLockType()
	{
		// Returns false only in two cases: a jetpack item when the user has no main equipment, or
		// a delivery item in story mode when the current stage has no m_stageDistanceDZ. Each
		// result also toggles the lock overlay and name label to match. Missing user or stage data
		// falls through to true.
		switch( m_lockType ) {
		case LockType.eJetpack:
			{
				// 제트팩 사용 가능 체크
				Shared.CUserData userData = NetManager.Instance.UserData;
				if( userData != null ) {
					// 장비 미착용
					if( string.IsNullOrEmpty(userData.MainEquipID) ) {
						// 잠금 활성
						if( m_goLock != null ) {
							m_goLock.SetActive(true);
						}

						if( m_labelItemName != null ) {
							m_labelItemName.enabled = false;
							// A locked item hides and empties its name label; unlocking re-enables
							// the label but does not restore its text.
							m_labelItemName.text = string.Empty;
						}
						return false;
					}

					// 잠금 비활성
					if( m_goLock != null ) {
						m_goLock.SetActive(false);
					}

					if( m_labelItemName != null ) {
						m_labelItemName.enabled = true;
					}

					return true;
				}
			}
			break;

		case LockType.eDelivery:
			{
				// 배달 가능 체크
				if( GameState.IsGameMode_Story() ) {
					PlayerDataBase_FieldStage pdb = PlayerDataBase.Instance.m_fieldStageDB;
					if( pdb != null &&
						pdb.m_fieldStage != null &&
						pdb.m_fieldStage.m_currStageData != null ) {

						if( pdb.m_fieldStage.m_currStageData.m_stageDistanceDZ == null ) {
							// Clears the stored auto-use flag, so a delivery item cannot be
							// restored as in use on a stage without m_stageDistanceDZ.
							CommonUtility.SaveCache<int>(KeepAutoUsingKey, 0);
							if( m_goLock != null ) {
								m_goLock.SetActive(true);
							}

							if( m_labelItemName != null ) {
								m_labelItemName.enabled = false;
								m_labelItemName.text = string.Empty;
							}
							return false;
						}

						if( m_goLock != null ) {
							m_goLock.SetActive(false);
						}

						if( m_labelItemName != null ) {
							m_labelItemName.enabled = true;
						}

						return true;
					}
				}
				else {
					// Outside story mode, delivery items are always usable.
					if( m_goLock != null ) {
						m_goLock.SetActive(false);
					}

					if( m_labelItemName != null ) {
						m_labelItemName.enabled = true;
					}
					return true;
				}
			}
			break;
		}

		return true;
	}

}
