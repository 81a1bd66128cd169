/*
 * Groups friend avatars by stage. Each CurrentStage value gets one StageFriends slot created from
 * m_Prefab, and later friends on that stage are added to the same slot. Adding a friend enables
 * the component, so the next Update refreshes every slot once and then disables itself. ActiveSlot
 * toggles the previously active slot and then the new one.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageFriendManager : MonoBehaviour 
{
	public	GameObject	m_Prefab;

	private	StageFriends m_BeforeSlot;
	private Dictionary<int, StageFriends>		m_StageFriendList = new Dictionary<int, StageFriends>();

	#region [싱글톤]
	static StageFriendManager m_Instance = null;
	
	public static StageFriendManager GetInstance()
	{
		// Only finds an existing scene instance and returns null if there is none.
		if(m_Instance == null)
			m_Instance = FindObjectOfType(typeof(StageFriendManager)) as StageFriendManager;
		
		return m_Instance;
	}	
	#endregion

	void OnDestroy()
	{
		if(m_StageFriendList != null)
		{
			m_StageFriendList.Clear();
			m_StageFriendList = null;
		}

		m_Prefab = null;
		m_Instance = null;
	}
	void Update()
	{
		var rs = m_StageFriendList.GetEnumerator();
		for(int i = 0 ; i < m_StageFriendList.Count; ++i)
		{
			rs.MoveNext();
			rs.Current.Value.UpdateSlot();
		}

		enabled = false;
	}

	// 초기화
	public void Init()
	{
		var rs = m_StageFriendList.GetEnumerator();

		for(int i = 0 ; i < m_StageFriendList.Count; ++i)
		{
			rs.MoveNext();
			// Each slot is cleared before the dictionary and the remembered active slot are reset.
			rs.Current.Value.ClearSlot();
		}

		m_StageFriendList.Clear();
		m_BeforeSlot = null;
	}

	public void AddFriend(FriendInfo _FriendInfo)
	{
		if(m_StageFriendList.ContainsKey(_FriendInfo.CurrentStage) == true)
		{
			m_StageFriendList[_FriendInfo.CurrentStage].Add(_FriendInfo);
			enabled = true;
		}
		else
		{
			GameObject	go = Instantiate(m_Prefab) as GameObject;

			StageFriends slot = go.GetComponent<StageFriends>();
			// If the prefab has no StageFriends component, the friend is not added and the created
			// object is not registered.
			if(slot == null)
				return;

			slot.SetStage(_FriendInfo.CurrentStage);
			slot.Add(_FriendInfo);

			m_StageFriendList.Add(_FriendInfo.CurrentStage, slot);
			enabled = true;
		}
	}

	public void ActiveSlot(StageFriends _StageFriends)
	{
		if(m_BeforeSlot != null)
		{
			m_BeforeSlot.ActiveSlot();
		}

		if(_StageFriends != null)
		{
			_StageFriends.ActiveSlot();
		}

		m_BeforeSlot = _StageFriends;
	}
}
