/*
 * Keeps friends keyed by user key and links them to the lobby's stage avatars.
 * C2P_RequestFriendList asks for the played buddies in batches of 50. SetFriendList turns returned
 * stage data into FriendInfo entries for known buddies and runs a friend task in the lobby. Update
 * rebuilds the stage avatar slots and fills the friend grid from the stored list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendInfo
{
  public string UserKey;
	public string NickName;
	public string ImageURL;		// 서버에 저장된 Facebook Image URL
	public int ClearStage;		// 최대 클리어 스테이지 (0 상태일 수 있다.)
	public int CurrentStage;	// 현재단계에 있는 스테이지 (최소 1이다.)
	public int Score;
	public bool MessageOff;
	public int WorldChallengeScore;
}

public class FriendManager : Singleton<FriendManager> 
{
	private Dictionary<string, FriendInfo> m_FriendList = new Dictionary<string, FriendInfo>();
		
	public Dictionary<string, FriendInfo> GetFriendList()
	{
		return m_FriendList;
	}
	
	public void C2P_RequestFriendList()
	{
		if(!GameConfig.Instance.m_onNetwork)
			return;
		
		AccountManager accountData = AccountManager.Instance;
		
		List<BuddyInfo>		buddyList = accountData.PlayedList;
		List<string>		playedList = new List<string>();
		
		if(buddyList.Count <= 0)
			return;
		
		bool	isFirst = true;
		bool	bLast = true;
		int count = 0;
		
		for(int i = 0 ; i < buddyList.Count; ++i)
		{
			playedList.Add(buddyList[i].UserKey);
			count++;
			
			// Requests go out in batches of 50 with first and last flags. Example: 120 buddies
			// send 50 (first), then 50, then the remaining 20 after the loop with last set.
			// Exactly 100 buddies send 50 (first) and 50 (last), with nothing left after the loop.
			if(playedList.Count % 50 == 0 && count < buddyList.Count)
			{
				bLast = false;
				NetManager.Instance.C2P_RequestFriendList(playedList, isFirst, bLast);				
				playedList.Clear();
				isFirst = false;
			}
			else if(playedList.Count % 50 == 0 && count == buddyList.Count)
			{
				bLast = true;
				NetManager.Instance.C2P_RequestFriendList(playedList, isFirst, bLast);				
				playedList.Clear();
			}
		}
		
		if(playedList.Count != 0)
		{
			NetManager.Instance.C2P_RequestFriendList(playedList, isFirst, true);
		}
	}


	public void SetFriendList(List<Shared.CFriendData> _FriendList)
	{
		for(int i  = 0 ; i < _FriendList.Count; ++i)
		{
			Shared.CFriendData		data = _FriendList[i];

      var BuddyList= AccountManager.Instance.BuddyList;
			// Returned entries for users missing from the account's buddy list are skipped.
			if(!BuddyList.ContainsKey(data.UserID))
				continue;

			BuddyInfo		findData = BuddyList[data.UserID];
			
			FriendInfo		input = new FriendInfo();
      input.UserKey = findData.UserKey;
      input.NickName = findData.Nickname;
      input.ImageURL = findData.ProfileImageUrl;
			// A cleared stage counts as the last cleared one and moves the friend on with score 0;
			// otherwise the previous stage is the last cleared one. Example: stage 5 cleared gives
			// ClearStage 5 and CurrentStage 6, while stage 5 not cleared gives 4 and 5 with that
			// stage's score.
			input.ClearStage = (data.StageData.MissionState == (int)Shared.CGameDefine.MissionState.Mission_Clear) ? data.StageData.Stage : data.StageData.Stage - 1;
			//. MAX보다 크거나 최소보다 작을 수 있다.
			input.CurrentStage = (data.StageData.MissionState == (int)Shared.CGameDefine.MissionState.Mission_Clear) ? data.StageData.Stage + 1 : data.StageData.Stage;
			// CurrentStage is clamped to the range 1 to 73.
			input.CurrentStage = input.CurrentStage > 73 ? 73 : input.CurrentStage;
			input.CurrentStage = input.CurrentStage <= 0 ? 1 : input.CurrentStage;
			input.Score = (data.StageData.MissionState == (int)Shared.CGameDefine.MissionState.Mission_Clear) ? 0 : data.StageData.Score;
			input.MessageOff = data.MessageOff;
			
			
			// 같은 User 가 여러개 들어올 수 있음 .ㅡ..ㅡ
      if (m_FriendList.ContainsKey(findData.UserKey))
      {
        // A repeated user replaces the earlier entry, so the last one in the list wins.
        m_FriendList.Remove(findData.UserKey);
      }
			m_FriendList.Add(findData.UserKey, input);
		}
		
		if( _FriendList.Count > 0 )
		{
			Task_Friend		newTask = new Task_Friend();
			// Outside the lobby scene the friend task is queued for the lobby through TaskManager;
			// inside the lobby it runs at once.
			if( !GameState.IsLobbyScene() )
				TaskManager.GetInstance().AddRunTask(GameState.SCENE_TYPE.Lobby, newTask);
			else
				newTask.Run();
		}
	}
	
	public FriendInfo	GetFriendInfo(string _UserKey)
	{
		// Returns null for an unknown user key.
		if(m_FriendList.ContainsKey(_UserKey))
			return m_FriendList[_UserKey];
		
		return null;
	}
	
	public void SetFriendWorldChallengeScore(string _UserKey, int _Score)
	{
    if (m_FriendList.ContainsKey(_UserKey))
    {
      m_FriendList[_UserKey].WorldChallengeScore = _Score;
    }
	}
	
	///////////////////////////////	친구와 스테이지 연동	/////////////////////////////////
	//	모든 친구 List에 대해 아바타를 보여준다.
	public void Update()
	{
		GridFriend grid = UILobbyManager.Instance.m_uiFriendGrid;
		if(grid == null)
			return;
		
		if(m_FriendList.Count == 0)
			return;
		
		// The stage slots are cleared before every friend is added again, so the stage avatars are
		// rebuilt on each call.
		StageFriendManager.GetInstance().Init();
		
		var rs = m_FriendList.GetEnumerator();
		for(int i = 0 ; i < m_FriendList.Count; ++i)
		{
			rs.MoveNext();
			
			StageFriendManager.GetInstance().AddFriend(rs.Current.Value);
			grid.AddSlot(rs.Current.Value);
		}
	}
}
