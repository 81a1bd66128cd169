/*
 * Keeps an inspector-assigned array of lobby item slots in step with the user's item data.
 * InitLobbyItems binds each slot to its data and count. In story mode it also resets the slots
 * when the current stage differs from the last one cached. The two network refresh methods update
 * only slots whose tid matches. ReadySetLobbyItem and GetReadyLobbyItemList both collect the slots
 * with m_checkUsing set: the first to send a use request, the second to fill a caller's list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UINewLobby_LobbyItemControl : MonoBehaviour
{
    public UINewLobby_LobbyItem[] m_lobbyItemList;  //< 로비 아이템 리스트



    //--------------------------------------------------------------------------
    // 로비 아이템 초기화
    //
    //--------------------------------------------------------------------------
    public void InitLobbyItems()
    {
        Shared.CUserData userData = NetManager.Instance.UserData;
        // Without user data or field stage data nothing is bound, so the slots keep their previous
        // state.
        if( userData == null ) {
            return;
        }

		PlayerDataBase_FieldStage pdb = PlayerDataBase.Instance.m_fieldStageDB;
		if( pdb == null ) {
			return;
		}

        // 스토리의 경우 현재 스테이지가 변경되면 초기화
		bool reset = false;
        if( GameState.IsGameMode_Story() ) {
			int currSataeDBKey	   = pdb.GetCurrentStageDBKey();
			int prevSelectStageKey = PlayerPrefs.GetInt(Asset_Common.PrevSelectStage);
			reset = !(currSataeDBKey == prevSelectStageKey);
			CommonUtility.SaveCache<int>(Asset_Common.PrevSelectStage, currSataeDBKey);
		}

		int nCount = m_lobbyItemList.Length;
		for( int i=0; i<nCount; ++i ) {
			UINewLobby_LobbyItem li = m_lobbyItemList[i];

			// 아이템 데이타 연결
			li.m_itemData = userData.GetItemData(li.m_tid);
			// A tid with no item data gives a count of 0 instead of dereferencing null.
			int itemCount = li.m_itemData == null ? 0 : li.m_itemData.Count;
			li.Init(itemCount, reset);
		}
    }


	//--------------------------------------------------------------------------
	// 아이템 갯수 갱신 및 가능하면 자동 사용 / 이미 알고 있는 아이템인 경우만 갱신
	// 서버 리턴
	//--------------------------------------------------------------------------
	public void RefreshLobbyItemCountByNet(string tid, int itemCount)
	{
		int nCount = m_lobbyItemList.Length;
		for( int i=0; i<nCount; ++i ) {
			UINewLobby_LobbyItem li = m_lobbyItemList[i];
			// The comparison ignores case, so "ABC" matches "abc". Every matching slot is updated,
			// not just the first.
			if( string.Compare(li.m_tid, tid, true) != 0 ) {
				continue;
			}

			// 아이템 데이타 갱신
			Shared.CUserData userData = NetManager.Instance.UserData;
			if( userData != null ) {
				li.m_itemData = userData.GetItemData(tid);
				li.Refresh(itemCount);
			}
		}
	}


	//--------------------------------------------------------------------------
	// 아이템 갱신 / 구매 해서 처음 얻었을 경우인 경우대비
	// 서버 리턴(임팩트 등 로비 아템증 구매 지급 아템 사용 흐름)
	//--------------------------------------------------------------------------
	public void RefreshLobbyItemByNet(string tid)
	{
		int nCount = m_lobbyItemList.Length;
		for( int i=0; i<nCount; ++i ) {
			UINewLobby_LobbyItem li = m_lobbyItemList[i];
			if( string.Compare(li.m_tid, tid, true) != 0 ) {
				continue;
			}

			// 아이템 데이타 갱신
			Shared.CUserData userData = NetManager.Instance.UserData;
			if( userData != null ) {
				li.m_itemData = userData.GetItemData(tid);
				li.SetAutoUse();
			}
		}

		// The lobby item panel is hidden after the loop even when no slot matched tid.
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Item, false);
	}


	//--------------------------------------------------------------------------
	// 레디 서버로 회신할 아이템 갱신
	//
	//--------------------------------------------------------------------------
	public void ReadySetLobbyItem()
	{
		PlayerDataBase pdb = PlayerDataBase.Instance;
		// Clearing first means the request carries only the slots checked now, not entries from an
		// earlier call.
		pdb.m_lobbyItems.Clear();

		int nCount = m_lobbyItemList.Length;
		for( int i=0; i<nCount; ++i ) {
			UINewLobby_LobbyItem li = m_lobbyItemList[i];
			if( !li.m_checkUsing ) {
				continue;
			}

			pdb.m_lobbyItems.AddLobbyItem(li.m_itemModel.m_usageCondition, li.m_tid);
		}

		pdb.m_lobbyItems.C2P_RequestUseItems();
	}


	//--------------------------------------------------------------------------
	// 자동 사용된 아이템 리스트
	//
	//--------------------------------------------------------------------------
	public void GetReadyLobbyItemList(List<string> itemList)
	{
		int nCount = m_lobbyItemList.Length;
		for( int i=0; i<nCount; ++i ) {
			UINewLobby_LobbyItem li = m_lobbyItemList[i];
			if( !li.m_checkUsing ) {
				continue;
			}

			// Appends to the caller's list without clearing it, so existing entries are kept.
			itemList.Add(li.m_tid);
		}
	}

}
