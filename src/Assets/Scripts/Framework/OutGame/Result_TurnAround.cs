/*
 * Detects and shows a rank overtake, where the new score moves the player above a friend or stage
 * NPC that ranked above the best score. Check gathers NPC and friend entries into m_RankList,
 * sorts them by score with the highest first, and compares the rank of the best score with the
 * rank of the current score. Only when the current rank is better does Open show the panel and
 * start the effect. Close can then send a push notification to the overtaken friend if that option
 * is visible and checked.
 */
using UnityEngine;
using System.Collections.Generic;

// 순위 역전(월드챌, 스테이지)
public class Result_TurnAround : Result
{
	public UICheckbox		m_CheckBox;
	public Result_RankSlot	m_MySlot;
	public Result_RankSlot	m_OtherSlot;
	public GameObject		m_goPush;
	public GameObject		m_goEffect;
	
	/// <summary>
	/// Filled by _NpcRank and _FriendRank and sorted by CompareScore. Index i in the list
	/// corresponds to rank i + 1.
	/// </summary>
	private			List<_Ranker>	m_RankList = new List<_Ranker>();
	
	// 순위 역전
	public override void Open()
	{
		if(!Check())
			return;
		
		base.Open();
		
		// 순위 역전 표시
		//. Panel
		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_RankEffect, true);
		Invoke("_ExecuteEffect", 0.785f);
	}
	
	// 순위 역전
	public override void Close()
	{
		base.Close();
		PanelManager.GetInstance().Active(PanelManager.PanelType.Play_RankEffect, false);
		
		// Facebook 문구 전송
		_SendPushMessage();
	}
	
	// 순위 역전
	public override bool Check()
	{
		// 미션이 종료되지 않았다.
		if(GameState.IsGameMode_Story())
		{
			// In story mode no overtake is reported until every mission is complete. In every mode
			// the new score must also beat the best score.
			if(PlayerDataBase.Instance.m_fieldMissionDB.GetTotalMissionComplete() == false)
				return false;
		}
		
		GameData_Result resultData = GameDataBase.Instance.m_resultGameData;
		if(resultData == null || resultData.m_myTotalScore <= resultData.m_myBestScore)
			return false;
		
		return _UpdateRank();
	}
	
	// 순위 역전 Effect 그리기
	private void _ExecuteEffect()
	{
		m_goEffect.SetActive(true);
	}
	
	// 모드별 친구 랭킹 가져오기 (세팅됨)
	private void _FriendRank()
	{
		// Stage mode copies the stage's prepared friend ranking. Weekly ranking builds entries
		// from the friend list, skipping friends whose world challenge score is 0. Other modes add
		// nothing.
		switch(GameState.m_currentGameMode)
		{
		// 스테이지
		case Shared.CGameDefine.GameMode.eStage:
			List<_Ranker>	rankList = PlayerDataBase.Instance.m_fieldStageDB.m_fieldFriends.FriendList;
			for( int i = 0; i < rankList.Count; i++)
				m_RankList.Add(rankList[i]);
			break;
		// 월드챌린지
		case Shared.CGameDefine.GameMode.eWeekRanking:
			Dictionary<string, FriendInfo> worldRankList = FriendManager.GetInstance().GetFriendList();
			var rs = worldRankList.GetEnumerator();
			for (int i = 0; i < worldRankList.Count; i++)
			{
				rs.MoveNext();
				if(rs.Current.Value.WorldChallengeScore == 0)
					continue;
				
				_Ranker ranker = new _Ranker();
				ranker.UserKey = rs.Current.Value.UserKey;
				ranker.name = rs.Current.Value.NickName;
				ranker.score = rs.Current.Value.WorldChallengeScore;

				m_RankList.Add(ranker);
			}
			break;
		}
	}
	
	private void _NpcRank()
	{
		// NPC entries take part only in stage mode.
		if( GameState.m_currentGameMode != Shared.CGameDefine.GameMode.eStage )
			return;
		
		Asset_Character charTable = AssetTable.Instance.m_charTable;
		if(charTable == null)
			return;
		
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if(fieldStageDB == null)
			return;
		
		FieldStarScore	starScore = fieldStageDB.m_fieldStarScore;
		if(starScore == null)
			return;
		
		Shared.CUserData	userData = NetManager.Instance.UserData;
		if(userData == null)
			return;
		
		int		position = 1;
		
		//. 현재 캐릭터는 제외한다.
		//.NPC만 뽑는다.
		
		var charDic = charTable.m_charDic.GetEnumerator();		
		// Each character except the main one becomes an NPC entry. Position advances only for
		// added entries, so the first NPC takes the max star score of star section 1, the second
		// that of section 2, and so on.
		for (int n = 0; n < charTable.m_charDic.Count; n++)
		{
			charDic.MoveNext();
			if(string.Compare(charDic.Current.Value.m_tid, userData.MainCharID) == 0)
				continue;
			
			_Ranker	ranker = new _Ranker();
			ranker.name = LocalizeManager.Instance.GetText(charDic.Current.Value.m_nameTid, false);
			ranker.charPhoto = charDic.Current.Value.m_iconName;
			ranker.score = starScore.GetMaxStarScorePerStarSection((Asset_Common.StarSection)(position++));
			ranker.npc = true;
			
			m_RankList.Add(ranker);
		}
	}
	
	// 리스트 정리
	private bool _UpdateRank()
	{
		_NpcRank();
		_FriendRank();
		
		// Sort
		m_RankList.Sort(CompareScore);
		
		// Best점수 랭크
		int bestRank = _GetRank(GameDataBase.Instance.m_resultGameData.m_myBestScore);
		
		// 최근점수 랭크
		int currRank = _GetRank(GameDataBase.Instance.m_resultGameData.m_myTotalScore);

		// 순위 역전
		if(currRank < bestRank)
		{
			// Reached only when the current rank is better than the best rank. Example: entries
			// scoring 900, 700 and 500 with best 600 and current 800 give bestRank 3 and currRank
			// 2.
			string	charName = string.Empty;
			Asset_Character charTable = AssetTable.Instance.m_charTable;
			if(charTable != null)
			{
				Asset_CharacterData charData = charTable.GetAssetData(NetManager.Instance.UserData.MainCharID);
				if(charData != null)
					charName = charData.m_iconName;
			}
			
			// 내 슬롯 셋
			m_MySlot.SetData(AccountManager.Instance.User.userKey,
							 NetManager.Instance.UserData.TeamName,
							 currRank,
							 GameDataBase.Instance.m_resultGameData.m_myTotalScore,
							 charName);
			
			// 순위 역전된 친구 슬롯 셋
			//. 리스트 인덱스는 Rank - 1
			_Ranker ranker = m_RankList[currRank - 1];
			// currRank is below bestRank, which is at most Count + 1, so index currRank - 1 is in
			// range; it is the entry now just below the player. If that entry is the player's own,
			// no overtake is shown.
			if(string.Compare(AccountManager.Instance.User.userKey, ranker.UserKey) == 0)
				return false;
			
			// The passed entry is shown one rank lower, at currRank + 1. The push option appears
			// only for an entry with a user key and only for a Facebook account.
			m_OtherSlot.SetData(ranker.UserKey, ranker.name, currRank + 1, ranker.score, ranker.charPhoto);
			m_goPush.SetActive(string.IsNullOrEmpty(ranker.UserKey) == false && AccountManager.Instance.IsFacebookId);
			
			return true;
		}
		
		return false;
	}
	
	// 제일 처음 발견한 것이 랭크
	//. 그 다음부터는 내 점수보다 낮기 때문에 상관없다.
	private int _GetRank(int _Score)
	{
		// A score equal to an entry's score ranks below it, since only a strictly lower entry ends
		// the scan. A score below every entry ranks Count + 1.
		for(int i = 0 ; i < m_RankList.Count ; ++i)
		{
			if(m_RankList[i].score < _Score)
				return i + 1;
		}
		
		return m_RankList.Count + 1;
	}

	private void _SendPushMessage()
	{
		// Sends only when _UpdateRank showed the push option and the checkbox is checked. The
		// message is picked at random from the mode's localized message range.
		if(m_goPush.activeSelf && m_CheckBox.isChecked)
		{
			LocalizeManager		textTable = LocalizeManager.Instance;
			string				message = string.Empty;
			
			switch(GameState.m_currentGameMode)
			{
			// 스테이지
			case Shared.CGameDefine.GameMode.eStage:
				PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
				if(fieldStageDB == null)
					return;
				
				// Random.Range with int arguments excludes the upper bound, so the End value
				// itself is never picked.
				int	messageID = Random.Range((int)SNSMesseage.ePushStoryStart, (int)SNSMesseage.ePushStoryEnd);
				
				message = Asset_Common.GetReplaceTextName(textTable.GetText(messageID, false), AccountManager.Instance.User.nickname);
				message = Asset_Common.GetReplaceTextStage(message, fieldStageDB.m_fieldStage.m_currStageData.m_stageName);
				
				break;
			// 월드챌린지
			case Shared.CGameDefine.GameMode.eWeekRanking:
				messageID = Random.Range((int)SNSMesseage.ePushWorldStart, (int)SNSMesseage.ePushWorldEnd);
				
				message = Asset_Common.GetReplaceTextName(textTable.GetText(messageID, false), AccountManager.Instance.User.nickname);
				// The weekly-ranking message has its [mode] token replaced by the localized world
				// challenge name.
				message = message.Replace("[mode]", textTable.GetText((int)Asset_Common.Text.WorldChallange, false));
				break;
			}

			Debug.Log(string.Format("SendPush (My UserKey : {0} / Friend UserKey : {1} / Message : {2}", m_MySlot.m_UserKey, m_OtherSlot.m_UserKey, message));
			PluginManager.Instance.SendPushNotification(message, m_OtherSlot.m_UserKey);
		}
	}
	
	/// <summary>
	/// Orders higher scores first. List.Sort is unstable, so entries with equal scores keep no
	/// guaranteed order.
	/// </summary>
	private int CompareScore(_Ranker a, _Ranker b)
	{
		if (a.score < b.score)
			return 1;
		else if (a.score > b.score)
			return -1;
		return 0;
	}
}
