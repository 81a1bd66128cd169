/*
 * Builds and tracks the friend slot list under a grid, with one slot per user key. AddSlot creates
 * a prefab copy under this object, registers its FriendSlot component in the dictionary and
 * repositions the grid. The empty-list placeholder and the text content are toggled from the slot
 * count. The other public methods walk the registered slots, either switching every slot's buttons
 * to a heart mode or refreshing the slot that matches a user key.
 */
using System.Collections.Generic;
using UnityEngine;

public class GridFriend : MonoBehaviour
{
	public GameObject m_FriendPrefab;
	// Empty Friend List
	public GameObject m_EmptyFriend;
	public GameObject m_TextContent;

	public UIGrid m_Grid;

	private Transform m_Transform;
	private Dictionary<string, FriendSlot> m_FriendSlots = new Dictionary<string, FriendSlot>();



	private void OnEnable()
	{
		// This is set only here, and AddSlot parents new slots to it, so AddSlot relies on
		// OnEnable having run first.
		m_Transform = gameObject.transform;
		SetEmptyFriend( m_FriendSlots.Count == 0 ); 
	}
	
	public void AddSlot( FriendInfo _FriendInfo )
	{
		// A user key that is already present is ignored, which also keeps the Dictionary.Add in
		// _SetFriendSlot from throwing.
		if( m_FriendSlots.ContainsKey( _FriendInfo.UserKey ) )
			return;
		GameObject FriendSlot = UnityEngine.Object.Instantiate( m_FriendPrefab ) as GameObject;
		if( FriendSlot == null )
			return;
		Transform transform = FriendSlot.transform;
		transform.parent = m_Transform;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;

		// The copy's own UIPanel is destroyed, so the slot has no panel of its own inside the
		// grid.
		UIPanel panel = FriendSlot.GetComponent<UIPanel>();
		if( panel != null )
			DestroyObject( panel );
		_SetFriendSlot( FriendSlot, _FriendInfo );
		
		m_Grid.Reposition();
		SetEmptyFriend( m_FriendSlots.Count == 0 ); 
	}
	private void _SetFriendSlot( GameObject _FriendSlot, FriendInfo _Info )
	{
		FriendSlot slot = _FriendSlot.GetComponent<FriendSlot>();
		if( slot == null )	return;
		
		slot.SetInfo( _Info );
		
		// Only copies that carry a FriendSlot component are counted, so the empty-list check
		// counts just these.
		m_FriendSlots.Add( _Info.UserKey, slot );
	}

	public void ActiveButton( PanelFriend.HEARTPANELSTATE _State )
	{
		var enume = m_FriendSlots.GetEnumerator();
		for( int i = 0, count = m_FriendSlots.Count; i < count; ++i ) {
			enume.MoveNext();
			enume.Current.Value.ActiveButton( _State );
		}
	}

	public void SetEmptyFriend( bool bActive )
	{
		if( m_EmptyFriend != null && m_EmptyFriend.activeSelf != bActive )
			m_EmptyFriend.SetActive( bActive );
		if( m_TextContent != null && m_TextContent.activeSelf == bActive )
			m_TextContent.SetActive( !bActive );
	}

	public void RefreshSendState( string userKey )
	{
		var enume = m_FriendSlots.GetEnumerator();
		for( int i = 0, count = m_FriendSlots.Count; i < count; ++i ) {
			enume.MoveNext();
			if( !string.Equals( enume.Current.Value.FriendUserKey, userKey ) )	continue;
			enume.Current.Value.RefreshSendState();
		}
	}
	public void RefreshRequsetState( string userKey )
	{
		var enume = m_FriendSlots.GetEnumerator();
		for( int i = 0, count = m_FriendSlots.Count; i < count; ++i ) {
			enume.MoveNext();
			if( !string.Equals( enume.Current.Value.FriendUserKey, userKey ) )	continue;
			enume.Current.Value.RefreshRequestState();
		}
	}
}
