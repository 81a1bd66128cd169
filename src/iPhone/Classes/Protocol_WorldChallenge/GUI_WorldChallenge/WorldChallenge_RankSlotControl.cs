/*
 * Builds the world-challenge ranking list as row objects under a UI grid. SetRankList merges
 * server entries into m_RankSlots, skipping user IDs already present, and shows the pinned
 * own-rank slot only when the player's ID is among them. UpdateSlot then sorts the entries, fills
 * in missing ranks and creates one row per entry, plus empty rows for rank gaps. It also adds a
 * Facebook login or invite row for current friend rankings and enables dragging only for long
 * lists. UpdateSlot creates new objects on every call without removing earlier ones, and ResetSlot
 * destroys them and empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shared;

public class WorldChallenge_RankSlotControl : MonoBehaviour
{
public WorldChallenge_RankSlotControl()
{
	
}

void OnDestroy()
{
	m_PrefabRankSlot		= null;
    m_PrefabCurtailSlot     = null;
    m_PrefabFacebookLogin   = null;
	m_PrefabFacebookInvite  = null;
	
	ResetSlot();
}

/// <summary>
/// Destroys every row object recorded in m_RankSlots, including the empty gap rows, and then the
/// Facebook row, so the next SetRankList and UpdateSlot pass starts from nothing.
/// </summary>
public void ResetSlot()
{
	for ( int i = 0 ; i < m_RankSlots.Count ; ++i )
		Destroy( m_RankSlots[i].gameObject );
	
	m_RankSlots.Clear();
	
	if ( m_GameObjectFacebook != null )
	{
        Destroy( m_GameObjectFacebook );
        m_GameObjectFacebook = null;
	}
}

public void SetUserCount( int _UserCount )
{
	m_UserCount = _UserCount;
}

/// <summary>
/// Only records entries; no objects exist until UpdateSlot runs. m_FriendRank is stored even for an
/// empty list, and an empty list leaves the own-rank slot's visibility unchanged.
/// </summary>
public void SetRankList( bool _Past, List<CBaseRankInfo> _RankList, bool _FriendRank )
{
	m_FriendRank = _FriendRank;
	
	if ( _RankList.Count == 0 )
		return;
	
	AccountManager aAccountManager	= AccountManager.Instance;
	
	for ( int i = 0 ; i < _RankList.Count ; ++i )
	{
        // Entries are keyed by user ID, so a user fed twice keeps the rank and score of the first
        // entry.
        if ( m_RankSlots.Exists (delegate(WorldChallenge_SlotInfo e) { return e.UserID == _RankList[i].UserID; } )  )
            continue;
	
        WorldChallenge_SlotInfo aSlotInfo = new WorldChallenge_SlotInfo();
        aSlotInfo.MyRank                        = ( string.Compare( _RankList[i].UserID, aAccountManager.User.userKey ) == 0 ? true : false );
		aSlotInfo.UserID                        = _RankList[i].UserID;
		aSlotInfo.NickName                      = _RankList[i].NickName;
		aSlotInfo.Rank                          = _RankList[i].Rank; //서버데이터로 변경
		aSlotInfo.Score                         = _RankList[i].Score;
		aSlotInfo.NationCode                    = _RankList[i].Nation;
		m_RankSlots.Add( aSlotInfo );
		
		// 세션 서버에 친구 점수를 갱신한다.
		if ( _Past == false && _FriendRank == true )
			Singleton<FriendManager>.GetInstance().SetFriendWorldChallengeScore( _RankList[i].UserID, _RankList[i].Score );
	}
	
    m_MyRankSlot.gameObject.SetActive(
		m_RankSlots.Exists( delegate( WorldChallenge_SlotInfo e) { return e.UserID == AccountManager.Instance.User.userKey; })
	);
}

public void UpdateSlot( bool _NeedSort, bool _Past )
{
    int nFacebook = 0;
	// A friend ranking for the current period gets a login row when the account is not
	// Facebook-linked; linked accounts get the invite row after all others instead.
	if ( m_FriendRank == true && _Past == false && AccountManager.Instance.IsFacebookId == false )
	{
		_CreateFacebookLoginSlot();
        nFacebook++;
	}

    if (m_RankSlots.Count == 0)
    {
        EnableDragPanel(nFacebook);
        return;
    }
 
    // CompareScore orders by descending score, and List.Sort is not stable, so tied scores may
    // swap places.
    if (_NeedSort == true)
        m_RankSlots.Sort(CompareScore);

    int nOldRank = 1;

    // max is read once, so the loop does not visit the empty rows that _CreateEmptySlot appends to
    // m_RankSlots along the way.
    for (int i = 1, max = m_RankSlots.Count; i <= max; i++)
    {
        WorldChallenge_SlotInfo aSlotInfo = m_RankSlots[i - 1];

        // A zero rank gets the entry's 1-based position after sorting; for example, the third
        // entry becomes rank 3.
        if (aSlotInfo.Rank == 0)
            aSlotInfo.Rank = i;

        // 순위가 빌경우 비워주기 위해서 추가 
        if (aSlotInfo.Rank - nOldRank > 1)
        {
            // Example: ranks 1, 2, 5 give a difference of 3 at rank 5, so one empty row is created
            // just before that row; consecutive ranks create none.
            _CreateEmptySlot();
        }

        _CreateSlot(ref aSlotInfo);
        // Written back because _CreateSlot stores the new GameObject on the ref copy, and that
        // copy also holds any filled-in rank.
        m_RankSlots[i - 1] = aSlotInfo;

        nOldRank = aSlotInfo.Rank;

    }

	// m_UserCount comes from SetUserCount and must be set before this call; at 0 no trailing empty
	// row is ever added.
	if ( m_FriendRank == false )
	{
		// 일반 랭크의 경우는 항상 항상 제한된 유저수까지만 보여준다.
		if ( m_RankSlots[m_RankSlots.Count - 1].Rank < m_UserCount )
			_CreateEmptySlot();
	}

    if (m_FriendRank == true && _Past == false &&	AccountManager.Instance.IsFacebookId == true){
		_CreateFacebookInviteSlot();
        nFacebook++;
	}
	
	m_Grid.repositionNow = true;
    // The drag count includes the empty gap rows, because they were appended to m_RankSlots, plus
    // any Facebook row.
    EnableDragPanel(m_RankSlots.Count + nFacebook);
}

void _CreateSlot( ref WorldChallenge_SlotInfo _SlotInfo )
{
    GameObject aSlotObj     = Instantiate(m_PrefabRankSlot) as GameObject;
	WorldChallenge_RankSlot	aRankSlot	= aSlotObj.GetComponent<WorldChallenge_RankSlot>();
	
	if ( _SlotInfo.MyRank == true )
		m_MyRankSlot.SetInfo( _SlotInfo.UserID, _SlotInfo.Rank, _SlotInfo.NickName, _SlotInfo.Score, _SlotInfo.NationCode, m_FriendRank, m_UserCount );
	
	aRankSlot.SetInfo( _SlotInfo.UserID, _SlotInfo.Rank, _SlotInfo.NickName, _SlotInfo.Score, _SlotInfo.NationCode, m_FriendRank, m_UserCount );

    Transform aTransform = aRankSlot.transform;
    // The prefab's local position is captured and reapplied because assigning Transform.parent
    // keeps the world position. Scale and rotation are reset for the same reason.
    Vector3 pos = aTransform.localPosition;

    aTransform.parent = m_Grid.transform;
    aTransform.localPosition   = pos;
    aTransform.localScale      = Vector3.one;
    aTransform.localRotation   = Quaternion.identity;

    UIPanel uiPanel = aSlotObj.GetComponent<UIPanel>();
    if (uiPanel != null) DestroyObject(uiPanel);

    _SlotInfo.gameObject = aSlotObj;
}

void _CreateEmptySlot()
{
    GameObject aCurtailtSlot = Instantiate(m_PrefabCurtailSlot) as GameObject;

    Transform aTransform = aCurtailtSlot.transform;
    Vector3 pos = aTransform.localPosition;

    aTransform.parent = m_Grid.transform;
    aTransform.localPosition = pos;
    aTransform.localScale = Vector3.one;
    aTransform.localRotation = Quaternion.identity;

    UIPanel uiPanel = aCurtailtSlot.GetComponent<UIPanel>();
    if (uiPanel != null) DestroyObject(uiPanel);

    WorldChallenge_SlotInfo aInfo = new WorldChallenge_SlotInfo();
    aInfo.gameObject       = aCurtailtSlot;

    m_RankSlots.Add(aInfo);
}

void _CreateFacebookLoginSlot()
{	
    m_GameObjectFacebook		= Instantiate(m_PrefabFacebookLogin) as GameObject;

    Transform aTransform = m_GameObjectFacebook.transform;
    Vector3 pos = aTransform.localPosition;

    aTransform.parent = m_Grid.transform;
    aTransform.localPosition = pos;
    aTransform.localScale = Vector3.one;
    aTransform.localRotation = Quaternion.identity;
	
    UIPanel uiPanel = m_GameObjectFacebook.GetComponent<UIPanel>();
    if (uiPanel != null) DestroyObject(uiPanel);
}

void _CreateFacebookInviteSlot()
{
    m_GameObjectFacebook = Instantiate(m_PrefabFacebookInvite) as GameObject;

    Transform aTransform = m_GameObjectFacebook.transform;
    Vector3 pos = aTransform.localPosition;

    aTransform.parent = m_Grid.transform;
    aTransform.localPosition = pos;
    aTransform.localScale = Vector3.one;
    aTransform.localRotation = Quaternion.identity;
	
    UIPanel uiPanel = m_GameObjectFacebook.GetComponent<UIPanel>();
    if (uiPanel != null) DestroyObject(uiPanel);
}

/// <summary>
/// Highlights the row for the given user and, for the player, the pinned own-rank slot as well.
/// Unknown IDs and rows without a WorldChallenge_RankSlot component are ignored.
/// </summary>
public void SelectSlot( string _UserID )
{	
	if ( m_RankSlots.Exists( delegate( WorldChallenge_SlotInfo e) { return e.UserID == _UserID; } ) == false )
		return;
	
	WorldChallenge_SlotInfo defaultSlot			= m_RankSlots.Find( delegate( WorldChallenge_SlotInfo e) { return e.UserID == _UserID; } );
	WorldChallenge_RankSlot selectSlot			= defaultSlot.gameObject.GetComponent<WorldChallenge_RankSlot>() as WorldChallenge_RankSlot;
	
	if ( selectSlot == null )
		return;
	
	if ( string.Compare( _UserID, AccountManager.Instance.User.userKey ) == 0 )
		m_MyRankSlot.SelectSlot();
	selectSlot.SelectSlot();
}

int CompareScore ( WorldChallenge_SlotInfo a, WorldChallenge_SlotInfo b )
{
	if ( a.Score < b.Score )
		return 1;
	else if ( a.Score > b.Score )
		return -1;
	else
		return 0;
}

void EnableDragPanel( int _count )
{
    // Dragging is on only with more than m_EnableDragCount rows (5 by default): 6 rows enable it
    // and 5 do not. Without a drag panel nothing happens.
    if (m_dragPanel == null)
        return;

    if (_count > m_EnableDragCount)
        m_dragPanel.enabled = true;
    else
        m_dragPanel.enabled = false;
}

public GameObject m_PrefabRankSlot;
public GameObject m_PrefabCurtailSlot;
public GameObject m_PrefabFacebookLogin;
public GameObject m_PrefabFacebookInvite;
public UIDraggablePanel m_dragPanel;

public UIGrid m_Grid;
public WorldChallenge_RankSlot m_MyRankSlot;
	
List<WorldChallenge_SlotInfo> m_RankSlots		= new List<WorldChallenge_SlotInfo>();

GameObject m_GameObjectFacebook;

int m_EnableDragCount = 5;

bool m_FriendRank;
	
int m_UserCount;
};
