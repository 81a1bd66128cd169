/*
 * Builds and shows a stage ranking board from server scores plus one NPC entry per other playable
 * character. SetListRanker fills m_listRanker with server entries and appends the NPC entries from
 * SetNpcRankList. Nothing is sorted until CalculateTopRanking or CalculateMyRanking sorts the list
 * by descending score and writes entries into the fixed pool of m_rankSlotList rows. Each row is
 * filled by the same chain of setters, after its m_UserID is assigned. SetDragAmountY then either
 * resets the drag panel to the top or scrolls it so the player's row is in view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shared;

public class UINewLobby_StageInfo_Ranking_Control : MonoBehaviour
{

	#region Public Enum
	#endregion

	#region Public Property
	#endregion

	#region Public variable
	/// <summary>
	/// Fixed pool of row widgets; no rows are ever created, so at most this many entries appear,
	/// and CalculateMyRanking reserves the first three for the top ranks.
	/// </summary>
	public UINewLobby_StageInfo_Ranking[] m_rankSlotList;	// 랭커들

	public Color m_colorNameF;	// 이름색[여성]
	public Color m_colorNameM;	// 이름색[남성]
	public Color m_colorScoreF;	// 점수색[여성]
	public Color m_colorScoreM;	// 점수색[남성]

	/// <summary>
	/// Scale given to the heart sprite when it shows the ask icon; the send-off icon uses
	/// MakePixelPerfect instead.
	/// </summary>
	public Vector3 m_vScaleOn;	// 하트 버튼 ON 사이즈

	public Color m_colorLineMe;	// 내 컬러
	public Color m_colorLine;	// 다른 사람 컬러
	#endregion

	#region Private variable
	/// <summary>
	/// Server entries followed by NPC entries; the Calculate methods sort it in place, so indices
	/// are rank order only after a sort.
	/// </summary>
	protected List<_Ranker> m_listRanker = new List<_Ranker>();
	/// <summary>
	/// Rebuilt by SetNpcRankList, which never sets UserKey on these entries.
	/// </summary>
	protected List<_Ranker> m_listRankerNpc = new List<_Ranker>();	// NPC
	#endregion

	#region Public Method
	/// <summary>
	/// NPC 랭킹 리스트
	/// </summary>
	public void SetNpcRankList()
	{
		if (m_listRankerNpc == null)
			return;

		// 초기화
		m_listRankerNpc.Clear();

		// 캐릭터 에셋
		Asset_Character character = AssetTable.Instance.m_charTable;
		if (character == null)
			return;

		// 스타 스코어
		PlayerDataBase_FieldStage fieldStageDB = PlayerDataBase.Instance.m_fieldStageDB;
		if (fieldStageDB == null)
			return;

		// 필드 로비 스타 점수 평가에 따른 보상
		FieldStarScore starScore = fieldStageDB.m_fieldStarScore;
		if (starScore == null)
			return;

		// 유저 데이터 읽기
		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
			return;

		// 로컬라이즈
		LocalizeManager localizeManager = LocalizeManager.Instance;

		// Each NPC that is not skipped takes the next section, so the first kept character gets
		// section 1, the second section 2, and so on.
		int iIter = 1;	// 스타 스테이지 1 ~ 3

		// 캐릭터 테이블 숫자만큼 돌아감.
		for (byte i = 0, max = (byte)character.m_charDic.Count; i < max; ++i)
		{
			// IDs are looked up as 0 to count-1. A missing ID, or the player's own main character,
			// is skipped without using up a star section.
			Asset_CharacterData data = character.GetAssetDataByID(i);
			if (data == null)
				continue;

			// 자신의 캐릭터 id이면 skip
			if (string.Compare(data.m_tid, userData.MainCharID) == 0)
				continue;

			// 임시 저장 리스트
			_Ranker _ranker;
			_ranker = new _Ranker();

			_ranker.name = localizeManager.GetText(data.m_nameTid);
			_ranker.charPhoto = data.m_iconName;
			// The score is the maximum star score of that section, so the third kept character is
			// scored against section 3.
			_ranker.score = starScore.GetMaxStarScorePerStarSection((Asset_Common.StarSection)(iIter++));
			// The npc flag later selects the sprite icon, the plain name and a hidden heart button
			// for this row.
			_ranker.npc = true;

			m_listRankerNpc.Add(_ranker);
		}
	}

	/// <summary>
	/// 랭커 리스트
	/// </summary>
	public void SetListRanker(List<CStageInfoData> listStageInfo)
	{
		// ClearAll empties both lists and SetNpcRankList rebuilds the NPC list, so calling this
		// repeatedly does not pile up entries.
		ClearAll();
		
		SetNpcRankList();

		// Server entries keep their incoming order; only UserID and Score are taken, and names and
		// photos are resolved per row later.
		for (int i = 0, max_i = listStageInfo.Count; i < max_i; ++i)
		{
			// 임시 저장 리스트
			_Ranker _ranker;
			_ranker = new _Ranker();

			_ranker.UserKey = listStageInfo[i].UserID;
			_ranker.score = listStageInfo[i].Score;
			_ranker.npc = false;

			m_listRanker.Add(_ranker);
		}

		// 원래 캐릭 리스트 랭킹에 NPC 넣어주기
		for (int i = 0, max_i = m_listRankerNpc.Count; i < max_i; ++i)
		{
			// NPC entries sit after the server entries until a Calculate method sorts the list.
			m_listRanker.Add(m_listRankerNpc[i]);
		}
	}

	/// <summary>
	/// 초기화
	/// </summary>
	public void ClearAll()
	{
		// Row widgets are only touched in the lobby scene, while the lists are cleared in any
		// scene.
		ClearRankingList();

		if (m_listRanker != null)
			m_listRanker.Clear();

		if (m_listRankerNpc != null)
			m_listRankerNpc.Clear();
	}

	/// <summary>
	/// 로그인 상태
	/// </summary>
	public void CheckLoginState()
	{
	}
	#endregion

	#region Private Method
	/// <summary>
	/// AWAKE
	/// </summary>
	private void Awake()
	{
		// The board is cleared on wake only when networking is on.
		if (GameConfig.Instance.m_onNetwork)
		{
			ClearAll();
		}
	}

	/// <summary>
	/// 랭킹 리스트 삭제
	/// </summary>
	private void ClearRankingList()
	{
		// Outside the lobby the rows are left untouched.
		if (GameState.m_CurrentScene != GameState.SCENE_TYPE.Lobby)
			return;

		for (int i = 0, max_i = m_rankSlotList.Length; i < max_i; ++i)
		{
			// 유저 슬롯 Data 삭제 및 초기화.
			UINewLobby_StageInfo_Ranking _Ranking = m_rankSlotList[i];

			// 이름
			if (_Ranking.m_labelName)
				_Ranking.m_labelName.text = string.Empty;

			// 점수
			if (_Ranking.m_labelScore)
				_Ranking.m_labelScore.text = string.Empty;

			// 순위
			if (_Ranking.m_labelRank)
				_Ranking.m_labelRank.text = string.Empty;

            // 이미지
			_Ranking.SetActiveTexture(false);

			// 이미지 초기화
			_Ranking.InitPhotoIcon();
		
			// 오브젝트 활성화 설정
			_Ranking.gameObject.SetActive(false);
		}

		// Hiding rows changes the grid layout, so the grid is asked to reposition.
		UILobbyManager.Instance.m_uiStageInfoHelper.m_uiDragRankGrid.repositionNow = true;
	}

	/// <summary>
	/// 점수 내림 차순
	/// </summary>
	private static int SortingByScore(_Ranker d1, _Ranker d2)
	{
		// sort key - score
		int score1 = d1.score;
		int score2 = d2.score;

		// The arguments are reversed to give descending order: scores 500 and 300 compare as
		// 300.CompareTo(500) = -1, so 500 comes first. List.Sort is not stable, so tied scores can
		// land in any order.
		return (score2.CompareTo(score1));
	}

	/// <summary>
	/// 유저 슬롯내 배경 활성화 설정
	/// </summary>
	private void SetBackground(UISprite sprite, string userID)
	{
		if (sprite == null)
			return;

		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
            sprite.spriteName = "UI_Ranking_List_Slice_All_bg";
			return;
		}

        // The player's own row gets the Me background and every other row the shared one.
        sprite.spriteName = (string.Compare(userID, userData.UserID) == 0) ? "UI_Ranking_List_Slice_Me_bg" : "UI_Ranking_List_Slice_All_bg";
	}

	/// <summary>
	/// 유저 슬롯내 배경(윗선) 활성화 설정 
	/// </summary>
	private void SetLine(UISprite sprite, string userID)
	{
		if (sprite == null)
			return;

		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
            sprite.spriteName = "UI_Ranking_List_Slice_All_bg";
			return;
		}

		// Unlike SetBackground, this tints the line sprite rather than swapping it.
		sprite.color = (string.Compare(userID, userData.UserID) == 0) ? m_colorLineMe : m_colorLine;
	}

	/// <summary>
	/// 유저 슬롯내 유저 닉네임 설정
	/// </summary>
	private void SetLabelName(UILabel _LabelName, string _UserID , string _Name, bool bNpc)
	{
		if (_LabelName == null)
			return;

		// 로컬라이즈 폰트
        LocalizeManager _LocalizeManager = LocalizeManager.Instance;
		UIFont localizeFont = _LocalizeManager.GetFont();

		// 이름 세팅
		if (string.Compare(_UserID, NetManager.Instance.UserData.UserID) == 0)
		{
			// On the player's own row the nickname falls back to userKey when empty. It is shown
			// only for a Facebook account; otherwise localized text 3121 is shown.
			string _userName = AccountManager.Instance.User.nickname;
            if(string.IsNullOrEmpty(_userName))
            {
                _userName = AccountManager.Instance.User.userKey;
            }
			_LabelName.font = localizeFont;
			if (AccountManager.Instance.IsFacebookId)
				_LabelName.text = _userName;
			else
				_LabelName.text = _LocalizeManager.GetText(3121);
			// The own name uses the M color, and every other row uses the F color.
			_LabelName.color = m_colorNameM;
			_LabelName.MakeEllipse();
		}
		else
		{
			BuddyInfo _info = null;
			// Buddies are looked up by user ID, and an empty ID skips the lookup.
			if (!string.IsNullOrEmpty(_UserID) && AccountManager.Instance.BuddyList.TryGetValue(_UserID, out _info))
			{
				string _nickName = _info.Nickname;
                if (string.IsNullOrEmpty(_nickName))
                {
                    // A buddy with no nickname shows the ranker's own name.
                    _nickName = _Name;
                }

				_LabelName.font = localizeFont;
				_LabelName.text = _nickName;
				_LabelName.color = m_colorNameF;
                _LabelName.MakeEllipse();
			}
			else
			{
				_LabelName.font = localizeFont;

				// Outside the buddy list, NPCs show their localized character name and other users
				// show localized text 3416.
				if(bNpc)
					_LabelName.text = _Name;
				else
					_LabelName.text = _LocalizeManager.GetText(3416);

				_LabelName.color = m_colorNameF;
                _LabelName.MakeEllipse();
			}
		}
	}

	/// <summary>
	/// 유저 슬롯내 유저 순위 설정
	/// </summary>
	private void SetLabelRank(UILabel rank, string userRank, string userID)
	{
		if (rank == null)
			return;

		rank.text = string.Format("{0}", userRank);

		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
			return;

		// The rank number reuses the score colors, with the M color on the player's own row.
		if (string.Compare(userID, userData.UserID) == 0)
			rank.color = m_colorScoreM;
		else
			rank.color = m_colorScoreF;
	}

	/// <summary>
	/// 유저 슬롯내 유저 점수 설정
	/// </summary>
	private void SetLabelScore(UILabel score, int userScore, string userID)
	{
		if (score == null)
			return;

		// n0 adds group separators and no decimals, so 1234567 becomes 1,234,567 under a culture
		// that groups with commas.
		score.text = string.Format("{0:n0}", userScore);

		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
			return;

		if (string.Compare(userID, userData.UserID) == 0)
			score.color = m_colorScoreM;
		else
			score.color = m_colorScoreF;
	}

	/// <summary>
	/// 유저 슬롯내 하트 버튼 설정
	/// </summary>
	private void SetHeartState(GameObject Obj, UISprite uiSprite, string userID, bool bNpc)
	{
		if (Obj == null || uiSprite == null)
			return;

		// 하트
		if (!GameConfig.Instance.m_isSendHeartOn)
		{
			// With heart sending turned off globally, every row hides its heart button.
			Obj.SetActive(false);
			return;
		}

		if (bNpc)
		{
			Obj.SetActive(false);
			return;
		}
		else
		{
			Obj.SetActive(true);
		}

		CUserData userData = NetManager.Instance.UserData;
		// Without user data the button stays active with whatever sprite it already had.
		if (userData == null)
			return;

		// 자기 자신 일때는 하트 버튼 삭제
		if (string.Compare(userID, userData.UserID) == 0)
		{
			Obj.SetActive(false);
			return;
		}
		else
		{
			Obj.SetActive(true);
		}

		// 서버에서 받은 하트 요청 정보.
		CSendHeartData sendHeartData = userData.SendHeartList.Find(e => e.FriendID == userID);

		// The pending send record for this user is fetched first so that the ask branch can test
		// its SendDate.
		FriendInfo friendInfo;

		// Only friends can receive a heart. A friend with MessageOff, and any non-friend, gets the
		// send-off sprite with the box collider turned off.
		if (FriendManager.GetInstance().GetFriendList().TryGetValue(userID, out friendInfo))
		{
			if (friendInfo.MessageOff)
			{
				uiSprite.spriteName = "UI_icon_heart_sendOff";
				uiSprite.MakePixelPerfect();
				Asset_Common.SetActivityBoxColl(Obj, false);
			}
			else if (!friendInfo.MessageOff)
			{
				uiSprite.spriteName = "UI_icon_heart_ask";
				uiSprite.transform.localScale = m_vScaleOn;
				// With no pending record the button is usable at once.
				if (sendHeartData == null)
				{
					Asset_Common.SetActivityBoxColl(Obj, true);
					Asset_Common.SetActivityUI(uiSprite.gameObject, true);
				}
				else
				{
					// With a record, the button and sprite are active only once SendDate is
					// earlier than the current UTC time; a SendDate one hour ahead passes false to
					// both calls.
					System.DateTime dtNow = System.DateTime.UtcNow;
					Asset_Common.SetActivityBoxColl(Obj, sendHeartData.SendDate < dtNow);
					Asset_Common.SetActivityUI(uiSprite.gameObject, sendHeartData.SendDate < dtNow);
				}
			}
		}
		else
		{
			uiSprite.spriteName = "UI_icon_heart_sendOff";
			uiSprite.MakePixelPerfect();
			Asset_Common.SetActivityBoxColl(Obj, false);
		}
	}

	/// <summary>
	/// 유저 슬롯내 이미지.
	/// </summary>
	private void SetPhotoIcon(UINewLobby_StageInfo_Ranking uIRanking, _Ranker _ranker)
	{
		if (uIRanking == null)
			return;

        // NPC rows hide the photo texture and show the character sprite named in charPhoto.
        if (_ranker.npc)
        {
            uIRanking.SetActiveTexture(false);
            uIRanking.m_icon.spriteName = _ranker.charPhoto;
        }
        else 
        {
            CUserData userData = NetManager.Instance.UserData;

            // This depends on the caller setting uIRanking.m_UserID first. The player's own row
            // without Facebook shows the main character's icon, or the default photo if that
            // character is missing from the table.
            if (string.Compare(uIRanking.m_UserID, userData.UserID) == 0
                && AccountManager.Instance.IsFacebookId == false)
            {
                uIRanking.SetActiveTexture(false);
                Asset_CharacterData characterData = AssetTable.Instance.m_charTable.GetAssetData(userData.MainCharID);
                if (characterData != null)
                {
                    uIRanking.m_icon.spriteName = characterData.m_iconName;
                }
                else
                {
                    uIRanking.InitPhotoIcon();
                }
            }
            else
            {
                // Every other user gets the default photo first, then a texture requested for
                // their UserKey.
                uIRanking.InitPhotoIcon();
                uIRanking.SetTexture(_ranker.UserKey);
            }
        }
	}

	/// <summary>
	/// 내 순위.
	/// </summary>
	private int CheckMyRank(List<_Ranker> listRanker)
	{
		// Returns the 1-based position of the player's entry in the list's current order, or 0
		// when the entry is absent or the list is empty; this is a rank only after sorting.
		if (listRanker == null || listRanker.Count == 0)
			return 0;

		CUserData userData = NetManager.Instance.UserData;
		for (int i = 0, max_i = listRanker.Count; i < max_i; ++i)
		{
			if (string.Compare(listRanker[i].UserKey, userData.UserID) == 0)
				return (i + 1);
		}

		return 0;
	}

	/// <summary>
	/// 점수 체크
	/// </summary>
	private int CheckMyScore(List<_Ranker> listRanker)
	{
		// Returns 1 when the player's entry has a non-zero score and 0 otherwise; the result is a
		// flag, not the score.
		if (listRanker == null || listRanker.Count == 0)
			return 0;

		CUserData userData = NetManager.Instance.UserData;
		for (int i = 0, max_i = listRanker.Count; i < max_i; ++i)
		{
			if (string.Compare(listRanker[i].UserKey, userData.UserID) == 0)
			{
				if (listRanker[i].score != 0)
					return 1;
			}
		}

		return 0;
	}

    /// <summary>
    /// Fills the first three rows with the top three entries, then the following rows with entries
    /// from startIndex onward, so the board shows the top three plus a window around the player.
    /// Expects listRanker sorted and holding at least three entries.
    /// </summary>
    private void SetMyRank(int myRank, int startIndex, List<_Ranker> listRanker)
    {
        int iSt = 0;
        for (int i = 0; i < 3; ++i)
        {
            // 유저 슬롯 Data 할당
            m_rankSlotList[iSt].m_UserID = listRanker[i].UserKey;

            // 배경 색상 조정
            SetBackground(m_rankSlotList[iSt].m_ImgBg, listRanker[i].UserKey);

            SetLine(m_rankSlotList[iSt].m_imgLine, listRanker[i].UserKey);

            // label 수치 세팅
            SetLabelName(m_rankSlotList[iSt].m_labelName, listRanker[i].UserKey, listRanker[i].name, listRanker[i].npc);
            SetLabelRank(m_rankSlotList[iSt].m_labelRank, string.Format("{0}", (i + 1)), listRanker[i].UserKey);
            SetLabelScore(m_rankSlotList[iSt].m_labelScore, listRanker[i].score, listRanker[i].UserKey);
            SetHeartState(m_rankSlotList[iSt].m_BtnHeart, m_rankSlotList[iSt].m_imgHeart, listRanker[i].UserKey, listRanker[i].npc);
            m_rankSlotList[iSt].gameObject.SetActive(true);

            // 유저 이미지
            SetPhotoIcon(m_rankSlotList[iSt], listRanker[i]);

            ++iSt;
        }

        // 100% 보정
        startIndex = startIndex < 3 ? 3 : startIndex;

        // startIndex is raised to at least 3 so the window never repeats the top three; for
        // example myRank 2 gives -2, which becomes 3. The loop stops when the rows run out.
        for (int i = startIndex, max_i = listRanker.Count; i < max_i; ++i)
        {
            if (iSt >= m_rankSlotList.Length)
                break;

            // 유저 슬롯 Data 할당
            m_rankSlotList[iSt].m_UserID = listRanker[i].UserKey;

            // 배경 색상 조정
            SetBackground(m_rankSlotList[iSt].m_ImgBg, listRanker[i].UserKey);

            SetLine(m_rankSlotList[iSt].m_imgLine, listRanker[i].UserKey);

            // label 수치 세팅
            SetLabelName(m_rankSlotList[iSt].m_labelName, listRanker[i].UserKey, listRanker[i].name, listRanker[i].npc);
            SetLabelRank(m_rankSlotList[iSt].m_labelRank, string.Format("{0}", (i + 1)), listRanker[i].UserKey);
            SetLabelScore(m_rankSlotList[iSt].m_labelScore, listRanker[i].score, listRanker[i].UserKey);
            SetHeartState(m_rankSlotList[iSt].m_BtnHeart, m_rankSlotList[iSt].m_imgHeart, listRanker[i].UserKey, listRanker[i].npc);
            m_rankSlotList[iSt].gameObject.SetActive(true);

            // 유저 이미지
            SetPhotoIcon(m_rankSlotList[iSt], listRanker[i]);

            ++iSt;
        }

        // Passes the player's 1-based row number: myRank 20 with startIndex 16 puts entry index 19
        // in slot 3 + 3 = 6, which is row 7.
        SetDragAmountY(myRank - startIndex + 3);
    }

	/// <summary>
	/// Scrolls the rank panel so the given 1-based row comes into view; for non-Facebook accounts
	/// iCurr is first raised by one.
	/// </summary>
	public void SetDragAmountY(int iCurr)
	{
		UINewLobby_StageInfo_Helper uiSIH = UILobbyManager.Instance.m_uiStageInfoHelper;
		if (uiSIH == null)
			return;

		if (!AccountManager.Instance.IsFacebookId)
		{
			++iCurr;
		}

		// 최상위권이라면..
		if (iCurr < 2)
		{
			// A row below 2 after that adjustment simply resets the panel to the top.
			uiSIH.m_uiDragPanel.ResetPosition();
			uiSIH.m_uiDragRankGrid.repositionNow = true;
			return;
		}

		// panelHeight
		float fPanel = uiSIH.m_panelRank.clipRange.w;

		// cellHeight
		float fGridCell = uiSIH.m_uiDragRankGrid.cellHeight;

		// bottom border
		float fBottom = uiSIH.m_uiDragPanel.dragBottom;
		if (fBottom < 0f)
			fBottom *= -1f;

		// The scroll distance needed is divided by the absolute drag range. For example,
		// cellHeight 100, iCurr 7, panel height 400 and dragBottom -600 give (700 - 400) / 600 =
		// 0.5.
		float fDY = fGridCell * iCurr - fPanel;
		float fDtY = fDY / fBottom;

		// set amount
		uiSIH.m_uiDragPanel.SetDragAmount(0f, fDtY, false);	// 0f ~ 1f
		uiSIH.m_uiDragRankGrid.repositionNow = true;
	}

    public void RefreshTopRank()
    {
        CalculateTopRanking(false);
    }

    public bool RefreshMyRank()
    {
		// m_listRanker may still be unsorted here; both checks only test that the player is
		// present with a non-zero score.
		int rank	= CheckMyRank(m_listRanker);
		int score = CheckMyScore(m_listRanker);

		// 리스트에 내가 있는지 체크
		if (rank == 0)
			return false;

		// 점수가 0이면 모든 데이터 초기화.
		if (score == 0)
			return false;

        CalculateMyRanking();
        return true;
    }

	/// <summary>
	/// 내 주변 랭킹(100% 페이스북/ 70% 페이스북X)
	/// </summary>
	public void CalculateMyRanking()
    {
		if (m_rankSlotList.Length == 0)
			return;

        // 랭커 카운트
        int iCount = m_listRanker.Count;
        // When every entry fits in the rows there is no window to build, so the full list is shown
        // and scrolled to the player.
        if (iCount <= m_rankSlotList.Length)
        {
            CalculateTopRanking(true);
            return;
        }

        ClearRankingList();

		if (iCount > 1)
		{
            // 점수 우선 정렬
            m_listRanker.Sort(SortingByScore);
		}

		// 랭크 체크
		int _myRank = CheckMyRank(m_listRanker);
		// If the player is absent from the list, the board stays cleared.
		if (_myRank == 0)
			return;

        // Rows after the top three form the window. With 10 rows, endIndex is 7 and myRank 20
        // gives startIndex 20 - 3 - 1 = 16, so ranks 17 to 23 fill rows 4 to 10 with the player in
        // the middle.
        int endIndex = m_rankSlotList.Length - 3;   // ex) -2, 분할: (-1 : 활성화 처리)(+1 : 활성화 처리)
        SetMyRank(_myRank, _myRank - endIndex / 2 - 1, m_listRanker);
    }

	/// <summary>
	/// 상위 랭킹(100% 페이스북O / 70% 페이스북X)
	/// </summary>
    public void CalculateTopRanking(bool bMyRank = false)
    {
		if (m_rankSlotList.Length == 0)
			return;

        ClearRankingList();

        // 랭커 카운트
        int iCount = m_listRanker.Count;
        if (iCount > 1)
        {
            // 점수 우선 정렬
            m_listRanker.Sort(SortingByScore);
        }

        // Row i always shows sorted entry i, and entries beyond the row count are ignored. A
        // zero-score entry leaves its row as ClearRankingList left it.
        for (int i = 0; i < iCount; ++i)
		{
			if (i < m_rankSlotList.Length)
			{
                // 0점 예외 처리
                if (m_listRanker[i].score == 0)
                    continue;

				// 유저 슬롯 Data 할당
				m_rankSlotList[i].m_UserID = m_listRanker[i].UserKey;

				// 배경 색상 조정
				SetBackground(m_rankSlotList[i].m_ImgBg, m_listRanker[i].UserKey);

                SetLine(m_rankSlotList[i].m_imgLine, m_listRanker[i].UserKey);

				// label 수치 세팅
				SetLabelName(m_rankSlotList[i].m_labelName, m_listRanker[i].UserKey, m_listRanker[i].name, m_listRanker[i].npc);
				SetLabelRank(m_rankSlotList[i].m_labelRank, string.Format("{0}", (i+1)), m_listRanker[i].UserKey);
				SetLabelScore(m_rankSlotList[i].m_labelScore, m_listRanker[i].score, m_listRanker[i].UserKey);
				SetHeartState(m_rankSlotList[i].m_BtnHeart, m_rankSlotList[i].m_imgHeart, m_listRanker[i].UserKey, m_listRanker[i].npc);
				m_rankSlotList[i].gameObject.SetActive(true);

				// 유저 이미지
				SetPhotoIcon(m_rankSlotList[i], m_listRanker[i]);
			}
		}

        // A plain top view resets the scroll through the deferred UpdateGrid. A call from
        // CalculateMyRanking scrolls to the player instead, and myRank 0 falls into
        // SetDragAmountY's reset branch.
        if (!bMyRank)
        {
            StartUpdateGrid();
        }
        else
        {
            int myRank  = CheckMyRank(m_listRanker);
            SetDragAmountY(myRank);
        }
    }

	public void StartUpdateGrid()
	{
		// Stopping by name first keeps only one UpdateGrid running.
		StopCoroutine("UpdateGrid");
		StartCoroutine("UpdateGrid");
	}

	private IEnumerator UpdateGrid()
	{
		// Waits one frame, then resets the panel and repositions the grid.
		yield return null;

		UINewLobby_StageInfo_Helper _StageInfoHelper = UILobbyManager.Instance.m_uiStageInfoHelper;
		if (_StageInfoHelper == null)
			yield break;

		_StageInfoHelper.m_uiDragPanel.ResetPosition();
		_StageInfoHelper.m_uiDragRankGrid.repositionNow = true;
		yield break;
	}

    public void CalculateNpcRanking()
    {
        // Only blanks the rows; both lists are kept.
        ClearRankingList();
    }

	public void UpdateHeart(string userID)
	{
		// Refreshes only the first active row holding this user ID, and treats that row as a
		// non-NPC.
		for (int i = 0; i < m_rankSlotList.Length; ++i)
		{
			if (!m_rankSlotList[i].gameObject.activeSelf)
				continue;

			if (string.Compare(m_rankSlotList[i].m_UserID, userID) != 0)
				continue;

			SetHeartState(m_rankSlotList[i].m_BtnHeart, m_rankSlotList[i].m_imgHeart, userID, false);
			break;
		}
	}

	public void UpdateHeart()
	{
		for (int i = 0; i < m_rankSlotList.Length; ++i)
		{
			if (!m_rankSlotList[i].gameObject.activeSelf)
				continue;

			// An empty row user ID is taken to mean an NPC row, so its heart is hidden.
			SetHeartState(m_rankSlotList[i].m_BtnHeart, m_rankSlotList[i].m_imgHeart, m_rankSlotList[i].m_UserID, string.IsNullOrEmpty(m_rankSlotList[i].m_UserID));
		}
	}

    /// <summary>
    /// 페이스북 초대
    /// </summary>
    private void FacebookInvite()
    {
        // The caption is localized text 5118 with the account nickname put into its format slot;
        // text 5117 goes in as the other invite argument.
        LocalizeManager localizeManager = LocalizeManager.Instance;
        string _caption = string.Format(localizeManager.GetText(5118), AccountManager.Instance.User.nickname);
        PluginManager.Instance.InviteFacebookFriend(localizeManager.GetText(5117), _caption);
    }
	#endregion

	#region Protected Method
	#endregion
}
