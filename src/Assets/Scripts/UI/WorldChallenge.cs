/*
 * Drives a ranking screen with two switchable rank lists, a detail/record panel pair, a reward
 * display, a notice icon and a start lock. Each enable shows list 0, clears the slot selection,
 * refreshes the notice icon from WorldChallengeManager and sets the lock from the mode table, and
 * disabling clears the selection again. Callers fill each list by index through ResetList,
 * SetUserCount, SetList and UpdateSlot, with m_Past passed on to the slot control. m_BeforeUserID
 * is the state kept between calls, and SelectSlot uses it to choose between the detail and the
 * record panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldChallenge : MonoBehaviour {
	
	/// <summary>
	/// m_RankSet needs at least two entries, because SelectTotalRank, SelectFriendRank and
	/// SelectSlot index elements 0 and 1 directly.
	/// </summary>
	[System.Serializable]
	public struct RankSet {
		public GameObject Button; 
		public WorldChallenge_RankSlotControl SlotControl; 
	}
	public WorldChallenge_Record m_Record;
	public WorldChallenge_Detail m_Detail;
	public RankSet[] m_RankSet;
	public bool m_Past;
	public UILabel m_LabelCash;
	public UILabel m_LabelTrophy;
	public GameObject m_GameObjectReward;
	public GameObject m_GameObjectEmpty;
	public GameObject m_GameStartLock = null;
	/// <summary>
	/// Last selected user ID, compared in SelectSlot to spot a repeat selection; it is empty after
	/// a repeat and after OnDisable.
	/// </summary>
	private string m_BeforeUserID;
	public GameObject m_NoticeIcon;
	public GameObject m_RewardButton;		// ボタン


	void OnEnable () {
		SelectTotalRank();
		SelectSlot (string.Empty);
		UpdateNoticeIcon();
		SetButtonStartLock();
	}

	void OnDisable() {
		SelectSlot (string.Empty);
	}
	
	/// <summary>
	/// Does nothing unless m_Past is set.
	/// </summary>
	void OnBackButton () {
		if (m_Past) {
			PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_LatestWorldChallenge, true);
		}
	}

	public void SelectTotalRank() {
		m_RankSet[0].Button.SetActive(true);
		m_RankSet[0].SlotControl.gameObject.SetActive(true);
		m_RankSet[1].Button.SetActive(false);
		m_RankSet[1].SlotControl.gameObject.SetActive(false);
	}

	public void SelectFriendRank() {
		m_RankSet[0].Button.SetActive(false);
		m_RankSet[0].SlotControl.gameObject.SetActive(false);
		m_RankSet[1].Button.SetActive(true);
		m_RankSet[1].SlotControl.gameObject.SetActive(true);
	}

	public void ResetList(int _Index) {
		m_RankSet[_Index].SlotControl.ResetSlot();
	}
	
	public void SetUserCount(int _Index, int _UserCount) {
		m_RankSet[_Index].SlotControl.SetUserCount(_UserCount);
	}

	public void SetList(int _Index, List<Shared.CBaseRankInfo> _RankList) {
		// The last argument is true only for index 1.
		m_RankSet[_Index].SlotControl.SetRankList(m_Past, _RankList, (_Index == 1));
	}
	
	public void UpdateSlot(int _Index, bool _Sort) {
		m_RankSet[_Index].SlotControl.UpdateSlot(_Sort, m_Past);
	}

	public void SelectSlot(string _UserID) {
		// A repeat of the stored ID or an empty ID shows the record panel; a new ID shows the
		// detail panel. For example, with "A" stored, selecting "B" passes "A" then "B" to both
		// slot controls and stores "B". Selecting "B" again instead clears the stored ID and
		// passes only "B". The first call after creation compares null with "", which does not
		// count as a repeat, so the controls receive null and then "".
		bool _Empty = (string.Compare(m_BeforeUserID, _UserID) == 0);
		bool _Init = string.IsNullOrEmpty(_UserID);
		m_Detail.gameObject.SetActive(!_Empty && !_Init);
		m_Record.gameObject.SetActive(_Empty || _Init);
		if (_Empty) {
			m_BeforeUserID = string.Empty;
		}
		else {
			m_RankSet[0].SlotControl.SelectSlot(m_BeforeUserID);
			m_RankSet[1].SlotControl.SelectSlot(m_BeforeUserID);
			m_BeforeUserID = _UserID;
		}
		m_RankSet[0].SlotControl.SelectSlot(_UserID);
		m_RankSet[1].SlotControl.SelectSlot(_UserID);
	}

	public void SetReward(int _Cash, int _Trophy) {
		// When both amounts are zero, the empty object is shown instead of them. The n0 format
		// adds group separators and no decimals, so 12345 becomes "12,345" under an English
		// culture.
		if (_Cash == 0 && _Trophy == 0) {
			m_GameObjectReward.SetActive(false);
			m_GameObjectEmpty.SetActive(true);
		}
		else {
			m_GameObjectReward.SetActive(true);
			m_GameObjectEmpty.SetActive(false);
			m_LabelCash.text = string.Format("{0:n0}", _Cash);
			m_LabelTrophy.text = string.Format("{0:n0}", _Trophy);
		}
	}

	void RequestPastRankList() {
		NetManager.Instance.C2P_RequestGetRankList(1);
		NetManager.Instance.C2P_RequestGetFriendRankList(1);
		NetManager.Instance.C2P_RequestGetDetailRankInfo(AccountManager.Instance.User.userKey, 1);
	}

	void RequestReward() {
		NetManager.Instance.C2P_RequestRewardRank(Shared.CGameDefine.RankModeType.WeekRank);
	}
	
	/// <summary>
	/// ボタンロック演出
	/// </summary>
	void SetButtonStartLock()
	{
		// Without a lock object or a mode table, the lock keeps whatever state it already has.
		if( m_GameStartLock == null ){
			return;
		}
		
		// 解放していなければロックにする
		if( AssetTable.Instance.m_modeTable == null ){
			return;
		}
		bool IsOpenMode = AssetTable.Instance.m_modeTable.IsOpenMode (Shared.CGameDefine.eModeType.GameWeekRanking,false);
		
		if (IsOpenMode){
			// 演出終了
			m_GameStartLock.SetActive(false);
		}
		else{
			// 演出開始
			m_GameStartLock.SetActive(true);
		}
	}

	public void UpdateNoticeIcon() {
		if (m_NoticeIcon == null) {
			return ;
		}
		m_NoticeIcon.SetActive(WorldChallengeManager.GetInstance().IsReward());
		if (m_RewardButton == null) {
			return ;
		}
		// This reads the icon's activeSelf, so it must run after the SetActive above.
		Asset_Common.SetActivityChildUI(m_RewardButton, m_NoticeIcon.activeSelf);
	}
}
