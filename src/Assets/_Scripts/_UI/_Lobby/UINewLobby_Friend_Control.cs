/*
 * Records which stage each network friend has reached and places one friend marker per stage on
 * the lobby stage map. CheckFriendInfo stores each friend's stage in m_friendDataDic and adds the
 * caller's per-stage friend counts into m_stageFriednInfoDic. MakeFriendPositionSlot then walks
 * those counts and, for each stage, either reuses the registered marker or instantiates one at the
 * position stored in m_stageInfoDic. The marker then gets the stage number and count.
 * m_stageInfoDic must be filled and CheckFriendInfo called before MakeFriendPositionSlot, and
 * DestroyAll nulls the three private or stage dictionaries, so no method here may run after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewLobby_Friend_Control : MonoBehaviour 
{
	public Transform m_friendPrefab ;
	private Transform m_thisTrans = null;

	[HideInInspector]
	public Dictionary<int, UINewLobby_Friend_Info> m_friendGroupDic = new Dictionary<int, UINewLobby_Friend_Info>();
	/// <summary>
	/// Friend ID to the stage that friend has reached.
	/// </summary>
	private Dictionary<string, int> m_friendDataDic = new Dictionary<string, int>();
	/// <summary>
	/// Stage number to the accumulated number of friends on it.
	/// </summary>
	private Dictionary<int, int> m_stageFriednInfoDic = new Dictionary<int, int>();

	//관문 정보
	public Dictionary<int, Vector3> m_stageInfoDic = new Dictionary<int, Vector3>();

	void Awake()
	{
		m_thisTrans = transform;
	}

	void OnDestroy()
	{
		DestroyAll();
	}

	/// <summary>
	/// Called from OnDestroy; the dictionaries are cleared and then set to null.
	/// </summary>
	public void DestroyAll()
	{
		m_friendPrefab = null;
		m_thisTrans = null;

		m_friendDataDic.Clear();
		m_friendDataDic = null;

		m_stageFriednInfoDic.Clear();
		m_stageFriednInfoDic = null;

		m_stageInfoDic.Clear();
		m_stageInfoDic = null;
	}

	public void CheckFriendInfo(Dictionary<int,int> dic)
	{
		// Offline play keeps no friend data, so nothing is recorded.
		if ( !GameConfig.Instance.m_onNetwork )
		{
			return;
		}
		
		PlayerDataBase playerDataBase = PlayerDataBase.Instance;
		Shared.CFriendData friendData = null;

		//	유저 친구 정보
		Dictionary<string, Shared.CFriendData> dic_array = playerDataBase.m_myFriendDataDic;
		if ( dic_array == null || dic_array.Count == 0 )
		{
			return;
		}
		// The server list gives the order; every entry must also be a key of m_myFriendDataDic, or
		// the indexer below throws.
		List<string> list_array = playerDataBase.m_myFriendList_Server;
		if ( list_array == null || list_array.Count == 0 )
		{
			return;
		}

		for ( int i = 0, iCount = list_array.Count; i < iCount; ++i )
		{
			friendData = dic_array[list_array[i]];
			if (friendData == null)
			{
				continue;
			}
			
			Shared.CStageData stage = friendData.StageData;

			if ( stage == null )
			{
				continue;
			}
			// A stage of zero or less is recorded as stage 1.
			if ( stage.Stage <= 0 )
			{
				if (!m_friendDataDic.ContainsKey(list_array[i]))
				{
					m_friendDataDic.Add(list_array[i], 1 );
				}
			}
			else
			{
				if (!m_friendDataDic.ContainsKey(list_array[i]))
				{
					m_friendDataDic.Add(list_array[i], stage.Stage );
				}
				else if (m_friendDataDic[list_array[i]] != stage.Stage)
				{
					m_friendDataDic[list_array[i]] = stage.Stage;
				}
			}
		}

		// The counts are added rather than replaced, so repeated calls accumulate: stage 3 passed
		// with 2 and later with 1 ends at 3.
		var en_Key = dic.GetEnumerator();
		for ( int i = 0, iCount = dic.Count; i < iCount; ++i) 
		{
			en_Key.MoveNext();
			if (!m_stageFriednInfoDic.ContainsKey(en_Key.Current.Key))
			{
				m_stageFriednInfoDic.Add(en_Key.Current.Key, en_Key.Current.Value);
			}
			else
			{
				m_stageFriednInfoDic[en_Key.Current.Key] = m_stageFriednInfoDic[en_Key.Current.Key] + en_Key.Current.Value;
			}
		}
	}
	
	//친구 아이콘 위치 생성
	public void MakeFriendPositionSlot()
	{
		if (m_friendPrefab == null)
		{
			Debug.LogError("[Error] 친구 위치슬롯 프리팹이 등록되지 않았음.");
			return;
		}

		if ( GameConfig.Instance.m_onNetwork )
		{
			// With no recorded friend stages no markers are built, even if stage counts were
			// added.
			if (m_friendDataDic.Count <= 0 )
			{
				return;
			}
			Transform objTransform = null;
			var en_Key = m_stageFriednInfoDic.GetEnumerator();
			for ( int i = 0, stageFriednInfoDicCount = m_stageFriednInfoDic.Count; i < stageFriednInfoDicCount; ++i)
			{
				en_Key.MoveNext();
				UINewLobby_StageMapManager stageMapManager = UILobbyManager.Instance.m_uiStageMapManager;
				if ( stageMapManager == null ) return;

				// A stage that already has a marker only has its count and friend list refreshed.
				if (m_friendGroupDic.ContainsKey(en_Key.Current.Key) )
				{
					UINewLobby_Friend_Info friendInfo = m_friendGroupDic[en_Key.Current.Key];
					friendInfo.m_stageNum = en_Key.Current.Key;
					friendInfo.CheckFriendCount( en_Key.Current.Key, en_Key.Current.Value);
					friendInfo.CheckFriendList();
				}
				else
				{
					// The marker is parented and placed only when the stage has a known map
					// position; otherwise it keeps the prefab's own transform.
					GameObject obj = (GameObject)Instantiate(m_friendPrefab.gameObject) as GameObject;
					if (obj != null)
					{
						if (m_stageInfoDic.ContainsKey(en_Key.Current.Key) )
						{
							objTransform = obj.transform;
							objTransform.parent = m_thisTrans;
							Vector3 scPos = m_stageInfoDic[en_Key.Current.Key];
							objTransform.localPosition = scPos;
							objTransform.localRotation = Quaternion.identity;
							objTransform.localScale = Vector3.one;
						}
					}
				
					UINewLobby_Friend_Info friendInfo = obj.GetComponent<UINewLobby_Friend_Info>();
					if ( friendInfo == null ) return;
					friendInfo.m_stageNum = en_Key.Current.Key;
					friendInfo.CheckFriendCount( en_Key.Current.Key, en_Key.Current.Value);
					friendInfo.CheckFriendList();
					// Registering the marker makes the next call take the refresh branch instead
					// of creating a duplicate.
					if ( m_friendGroupDic.ContainsKey(en_Key.Current.Key) == false )
					{
						m_friendGroupDic.Add(en_Key.Current.Key, friendInfo );
					}
				}
			}
		}
	}

	/// <summary>
	/// Closes every open group except the one for stageNum, so only one stage's friend group stays
	/// expanded.
	/// </summary>
	public void ResetFriendGroup( int stageNum )
	{
		var en_Key = m_friendGroupDic.GetEnumerator();
		for ( int i = 0, iCount = m_friendGroupDic.Count; i < iCount; ++i)
		{
			en_Key.MoveNext();
			if ( en_Key.Current.Key == stageNum )
				continue;
			
			if ( m_friendGroupDic[en_Key.Current.Key].m_bIsOpenGroupSlot )
			{
				m_friendGroupDic[en_Key.Current.Key].TweenCloseGroup();
			}
		}
	}
}
