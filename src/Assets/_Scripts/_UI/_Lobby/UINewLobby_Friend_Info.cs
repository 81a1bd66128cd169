/*
 * Drives one stage marker holding up to three friend slots. Awake hides the slots and wires
 * clicks: every slot calls SendGift, and the first also calls OnSlotGroup. CheckFriendCount caps
 * the count at three and shows that many slots. CheckFriendList then fills them in order with
 * friends on this stage through SetFriendInfo. Clicking the first slot of a multi-friend group
 * tweens slots 1 and 2 outward and closes other stages' groups; TweenCloseGroup tweens them back,
 * and ResetGroupSlot snaps them to their rest spots when the close tween ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewLobby_Friend_Info : MonoBehaviour 
{
	public int m_stageNum;

	[System.NonSerialized]
	protected int m_stageTid;

	//관문 친구들
	public GameObject[] m_friendSlot;

	protected int m_friendCount;
	protected int m_setInfoCount;
	/// <summary>
	/// Rest, folded and spread local positions for slot 1; the Trd values below serve slot 2.
	/// </summary>
	protected Vector3 m_SndResetPos = new Vector3(89f, -52f, 0f);
	protected Vector3 m_SndFromPos = new Vector3(89f, -59f, 0f);
	protected Vector3 m_SndToPos = new Vector3(146f, -59f, 0f);
	protected Vector3 m_TrdResetPos = new Vector3(97f, -45f, 0f);
	protected Vector3 m_TrdFromPos = new Vector3(97f, -59f, 0f);
	protected Vector3 m_TrdToPos = new Vector3(211f, -59f, 0f);

	[HideInInspector]
	public bool m_bIsOpenGroupSlot = false;

	void Awake()
	{
		for ( int i = 0; i < m_friendSlot.Length; ++i )
		{
			m_friendSlot[i].SetActive( false );
			//선물보내기
			UIEventListener.Get( m_friendSlot[i] ).onClick = SendGift;
		}

		m_setInfoCount = 0;

		// Added after the SendGift assignment above, so a click on the first slot runs both
		// handlers.
		UIEventListener.Get( m_friendSlot[0] ).onClick += OnSlotGroup;
	}

	void SendGift( GameObject go )
	{
		// With two or more friends the group must be opened first; a single friend's slot opens
		// the gift panel directly.
		if ( m_friendCount > 1 && m_bIsOpenGroupSlot == false)
			return;

		UINewLobby_Friend_InfoHelper slot = go.GetComponent<UINewLobby_Friend_InfoHelper>();
		if (slot == null) return;

		UILobbyManager.Instance.OpenPanel_SendPresent();
		UILobbyManager.Instance.m_uiSendPresentHelper.SetFriendID(slot.m_userID, slot.m_nickName);
	}

	void OnSlotGroup(GameObject go)
	{
		if ( m_friendCount > 1)
		{
			TweenOpenGroup();
		}

		UILobbyManager.Instance.m_uiFriendInfo.ResetFriendGroup( m_stageNum );
	}

	public void TweenOpenGroup()
	{
		// Already open: skipping avoids restarting the tweens.
		if ( m_bIsOpenGroupSlot ) return;

		for ( int i = 0; i < m_friendSlot.Length; ++i )
		{
			if ( i == 0 )
			{
				m_friendSlot[i].collider.enabled = true;
			}
			else
			{
				TweenPosition friendSlotTween = m_friendSlot[i].GetComponent<TweenPosition>();
				// A slot without a TweenPosition stops the loop early and leaves the group marked
				// closed.
				if ( friendSlotTween == null ) return;
				
				if ( i == 1 )
				{
					friendSlotTween.from = m_SndFromPos;
					friendSlotTween.to = m_SndToPos;
				}
				else if ( i == 2 )
				{
					friendSlotTween.from = m_TrdFromPos;
					friendSlotTween.to = m_TrdToPos;
				}
				
				friendSlotTween.enabled = true;
				// Opening clears the finish callback left by TweenCloseGroup, so slots are not
				// snapped back after opening.
				friendSlotTween.eventReceiver = null;
				friendSlotTween.callWhenFinished = string.Empty;
				friendSlotTween.Reset();
				m_friendSlot[i].collider.enabled = true;
			}
		}

		m_bIsOpenGroupSlot = true;

	}

	public void TweenCloseGroup()
	{
		for ( int i = 0; i < m_friendSlot.Length; ++i )
		{
			if ( i == 0 ) continue;

			TweenPosition friendSlotTween = m_friendSlot[i].GetComponent<TweenPosition>();
			if ( friendSlotTween == null ) return;
			
			if ( i == 1 )
			{
				friendSlotTween.from = m_SndToPos;
				friendSlotTween.to = m_SndFromPos;
			}
			else if ( i == 2 )
			{
				friendSlotTween.from = m_TrdToPos;
				friendSlotTween.to = m_TrdFromPos;
			}
			

			friendSlotTween.enabled = true;
			friendSlotTween.eventReceiver = gameObject;
			// When the close tween finishes, ResetGroupSlot is invoked by name on this object.
			friendSlotTween.callWhenFinished = "ResetGroupSlot";
			friendSlotTween.Reset();
			// Slots 1 and 2 stop taking clicks while folded; slot 0 stays clickable to reopen the
			// group.
			m_friendSlot[i].collider.enabled = false;
		}
		m_bIsOpenGroupSlot = false;
	}

	public void ResetGroupSlot()
	{
		for ( int i = 0; i < m_friendSlot.Length; ++i )
		{
			if ( i == 1 )
			{
				m_friendSlot[i].transform.localPosition = m_SndResetPos;
			}
			else if ( i == 2 )
			{
				m_friendSlot[i].transform.localPosition = m_TrdResetPos;
			}
		}
	}

	public void CheckFriendCount( int stageTid, int friendCount  )
	{
		m_stageTid = stageTid;
		// Only three slots are used: a count of 5 becomes 3, and a count of 2 stays 2.
		if ( friendCount > 2 )
		{
			m_friendCount = 3;
		}
		else
		{
			m_friendCount = friendCount;
		}

		// Assumes m_friendSlot holds at least m_friendCount entries.
		for ( int i = 0; i < m_friendCount; ++i )
		{
			if ( i == 0 )
			{
				m_friendSlot[0].collider.enabled = true;
			}
			m_friendSlot[i].SetActive(true);
		}

	}

	public void CheckFriendList()
	{
		PlayerDataBase playerDataBase = PlayerDataBase.Instance;
		Shared.CFriendData friendData = null;

		//	유저 친구 정보
		Dictionary<string, Shared.CFriendData> dic_array = playerDataBase.m_myFriendDataDic;
		if ( dic_array == null || dic_array.Count == 0 )
		{
			return;
		}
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
			// Friends with no stage are matched to stage 1, as CheckFriendInfo in the control
			// records them.
			if ( stage.Stage <= 0 )
			{
				if (m_stageTid == 1)
				{
					SetFriendInfo( friendData );
				}
			}
			else
			{
				if (m_stageTid == stage.Stage)
				{
					SetFriendInfo( friendData );
				}
			}
		}
	}

	public void SetFriendInfo( Shared.CFriendData friendInfo )
	{
		// Slots fill in order. Once m_setInfoCount reaches m_friendCount, further friends are
		// ignored: with a count of 2, a third matching friend is dropped.
		if ( m_friendCount == m_setInfoCount ) return;
		UINewLobby_Friend_InfoHelper slot = m_friendSlot[m_setInfoCount].GetComponent<UINewLobby_Friend_InfoHelper>();
		if ( slot == null ) return;
		
		slot.m_userID = friendInfo.UserID;
		// The nickname falls back to the user ID unless a buddy entry supplies a name and profile
		// image.
		slot.m_nickName = friendInfo.UserID;
		
		BuddyInfo buddyInfo = null;
		if (AccountManager.Instance.BuddyList.TryGetValue(friendInfo.UserID, out buddyInfo))
		{
			slot.m_nickName = buddyInfo.Nickname;
			slot.SetTexture(buddyInfo.UserKey, buddyInfo.Nickname, 	buddyInfo.ProfileImageUrl);
		}

		m_setInfoCount++;
	}
}
