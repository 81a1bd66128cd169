/*
 * Sorts the server mailbox into three tabs (heart mail, gifts and a GM/event mailbox) and keeps
 * one cloned UI slot per mail id in each tab's dictionary. CheckMail rebuilds and sorts the three
 * CMailData lists, and MakeSlotContents then clones a prefab under m_thisTransform for each entry,
 * showing only the slots of the current tab. The OnMail, OnGift and OnGM toggles switch m_currType
 * and show or hide that tab's slots. The Read* methods destroy single slots once the server
 * confirms a read. Every layout change goes through a coroutine that waits one frame, repositions
 * the grid and turns scrolling on or off by slot count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Shared;
using MongoDB.Bson;
using UnityEngine;

/// <summary>
/// UILobbyManager.cs에서 사용 중.
/// </summary>
public class UINewLobby_Mail_Grid : MonoBehaviour
{
    /// <summary>
    /// Cloned once per heart mail and once per gift by MakeSlotContents; m_gmSlotPrefab is cloned
    /// per mailbox entry. If either is null, MakeSlotContents builds nothing.
    /// </summary>
    public	Transform	m_mailSlotPrefab;										// 메일 슬릇
    public	Transform	m_gmSlotPrefab;											// 메일 슬릇

	/// <summary>
	/// Repositioned one frame after slots change; the draggable panel is reset and disabled when
	/// the current tab has too few slots to scroll.
	/// </summary>
	public	UIGrid				m_grid;					// UILobbyManager.cs에서 셋팅해 준다.
	public	UIDraggablePanel	m_draggablePanel;		// UILobbyManager.cs에서 셋팅해 준다.
	
	/// <summary>
	/// Parent of every cloned slot. It must be set before MakeSlotContents, which places each child
	/// at this transform's local origin.
	/// </summary>
	public	Transform										m_thisTransform;
	public	Color											m_colorMsgSend;		// 입력 메시지 색상
	/// <summary>
	/// Keys are built fresh from ObjectId.ToByteArray on every lookup, so matching depends on the
	/// supplied comparer, not on array reference equality.
	/// </summary>
	public	Dictionary<byte[], UINewLobby_Mail_SlotHelper>		m_mailSlotDic = new Dictionary<byte[], UINewLobby_Mail_SlotHelper>(new ByteArrayComparer());
	public	Dictionary<byte[], UINewLobby_Mail_SlotHelper>		m_giftSlotDic = new Dictionary<byte[], UINewLobby_Mail_SlotHelper>(new ByteArrayComparer());
	public	Dictionary<byte[], UINewLobby_Mail_GM_SlotHelper>	m_gmSlotDic = new Dictionary<byte[], UINewLobby_Mail_GM_SlotHelper>(new ByteArrayComparer());

    /// <summary>
    /// Filled by CheckMail and sorted there; the slot dictionaries above are built from these
    /// lists, but reading a mail later removes only its slot, not its list entry.
    /// </summary>
    [HideInInspector]
	public	List<CMailData>		m_MailList = new List<CMailData> ();					// 메일 리스트
	[HideInInspector]
	public	List<CMailData>		m_GiftList = new List<CMailData>();					// 메일 리스트
	[HideInInspector]
	public	List<CMailData>		m_MailBoxList = new List<CMailData>();				// 메일 리스트

	/// <summary>
	/// Decides which dictionary's slots start active, which thresholds the grid coroutines apply
	/// and which list ReadAllMail sends; it changes only when a tab toggle is switched on.
	/// </summary>
	private UIMailType			m_currType	= UIMailType.Mail;						// 처음 들어왔을 때 나타낼 메일(기본은 하트 메일이다)

	public	UIMailType GetMailType				{	get {	return m_currType;	}	}					// 메일 타입을 리턴한다.
	public	bool	   IsMail					{	get {	return m_currType == UIMailType.Mail;	}	}
	public	bool	   IsGift					{	get {	return m_currType == UIMailType.Gift;	}	}
	public	bool	   IsGM						{	get {	return m_currType == UIMailType.MailBox;	}	}

    void OnDestroy()
    {
        DestroyAll();
    }
    
    public void OnDisable()
    {
        // Stopping the coroutines first keeps a pending relayout from running against slots
        // destroyed on the next line; the lists are kept, so MakeSlotContents can rebuild after
        // re-enabling.
        StopAllCoroutines();
        InitSlotContents();
    }

	/// <summary>
	/// DestroyAll
	/// OnDestory에서 호출
	/// </summary>
	public void		DestroyAll()
	{
        m_mailSlotPrefab = null;
        m_gmSlotPrefab = null;

		m_grid				= null;
		m_draggablePanel	= null;
		m_thisTransform		= null;

		// Slots are destroyed while the lists still exist; once the lists are set to null below,
		// CheckMail, ClearSlot, MakeSlotContents and ReadAllMail can no longer be used on this
		// component.
		InitSlotContents();

		if(m_MailList != null)
		{
			m_MailList.Clear();
			m_MailList = null;
		}

		if(m_GiftList != null)
		{
			m_GiftList.Clear();
			m_GiftList = null;
		}

		if(m_MailBoxList != null)
		{
			m_MailBoxList.Clear();
			m_MailBoxList = null;
		}
	}
	
	/// <summary>
	/// ClearSlot
	/// </summary>
	public void		ClearSlot()
	{
		// Unlike InitSlotContents, this forgets the slot objects without deactivating or
		// destroying them, and it also empties the three data lists.
		m_mailSlotDic.Clear();
		m_giftSlotDic.Clear();
		m_gmSlotDic.Clear();

		m_MailList.Clear();
		m_GiftList.Clear();
		m_MailBoxList.Clear();
	}

	void CheckMailType_ComparisonDate(CMailData mailDate)
	{
	}

	void OnLocalize()
	{
		// Walking Count steps with MoveNext visits each entry once; the dictionaries must not
		// change during the loop or the enumerator throws.
		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator	mailenumerator = m_mailSlotDic.GetEnumerator();
		for(int i = 0, __count = m_mailSlotDic.Count; i < __count; i++)
		{
			mailenumerator.MoveNext();
			UINewLobby_Mail_SlotHelper	slot = mailenumerator.Current.Value;
			if(slot)
				slot.SetMailInfo(slot.m_mailData);
		}

		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator	giftenumerator = m_giftSlotDic.GetEnumerator();
		for(int i = 0, __count = m_giftSlotDic.Count; i < __count; i++)
		{
			giftenumerator.MoveNext();
			UINewLobby_Mail_SlotHelper	slot = giftenumerator.Current.Value;
			if(slot)
				slot.SetMailInfo(slot.m_mailData);
		}

		Dictionary<byte[], UINewLobby_Mail_GM_SlotHelper>.Enumerator	gmenumerator = m_gmSlotDic.GetEnumerator();
		for(int i = 0, __count = m_gmSlotDic.Count; i < __count; i++)
		{
			gmenumerator.MoveNext();
			UINewLobby_Mail_GM_SlotHelper	slot = gmenumerator.Current.Value;
			if(slot)
				slot.SetMailInfo(m_MailBoxList.Find(e => e._id == slot.m_mailId));
		}
	}

	/// <summary>
	/// 서버 우편함 데이터를 이용한 분류
	/// 대부분 이 함수 이용
	/// </summary>
	public	void	CheckMail()
	{
		// Both guards return before anything is cleared, so when offline or without mailbox data
		// the previous lists stay as they were.
		if(GameConfig.Instance.m_onNetwork == false)			//! 네트워크가 안되어 있다면 처리하지 않는다.
			return;
		
		if(NetManager.Instance.MailboxData == null)
			return;

		Dictionary<byte[], CMailData>	mailList = NetManager.Instance.MailboxData.MailList;
		
		m_MailList.Clear();
		m_GiftList.Clear();
		m_MailBoxList.Clear();
		
		Dictionary<byte[], CMailData>.Enumerator	enumerator = mailList.GetEnumerator();
		
		while(enumerator.MoveNext() == true)
			CheckMailType(enumerator.Current.Value);

		// Each list gets its own order; see the comparison methods at the end of the class.
		m_MailList.Sort(comparisonMail);
		m_GiftList.Sort(comparisonGift);
		m_MailBoxList.Sort(comparisonGM);
	}


	private	void	CheckMailType(CMailData mailData)
	{
		// Enum.Parse throws when Type names no MailType member, which aborts CheckMail partway
		// through filling the lists.
		CGameDefine.MailType	type = (CGameDefine.MailType)System.Enum.Parse(typeof(CGameDefine.MailType), mailData.Type);
		switch(type)
		{
		// GMNotice and any type not listed below go into no list, so such mail gets no slot in any
		// tab.
		case CGameDefine.MailType.GMNotice :
			break;
		case CGameDefine.MailType.RescueReward :
			m_GiftList.Add(mailData);		// 선물 탭
			break;
		case CGameDefine.MailType.AskHeart :	// 하트 탭
		case CGameDefine.MailType.HeartGet :
			m_MailList.Add(mailData);
			break;
		case CGameDefine.MailType.GMGift :	// GM 답장 탭(이벤트)
		case CGameDefine.MailType.LoginEvent :
		case CGameDefine.MailType.FriendInviteReward :
		case CGameDefine.MailType.FirstFaceBookLogin :
		case CGameDefine.MailType.StageClearEvent :
		case CGameDefine.MailType.BuyItemEvent :
		case CGameDefine.MailType.ShopDisCountEvent :
		case CGameDefine.MailType.LevelUpEvent :
        case CGameDefine.MailType.NovicePakage:
        case CGameDefine.MailType.DailyEvent:
		case CGameDefine.MailType.FirstGooglePlusLogin :
		case CGameDefine.MailType.FirstAppleGameCenterLogin :
		case CGameDefine.MailType.GameCenterQuestReward :
		case CGameDefine.MailType.GMMessage :
		case CGameDefine.MailType.NewDailyEvent :
			m_MailBoxList.Add(mailData);
			break;
		}
	}

	/// <summary>
	/// Deactiveate All Slot and Destroy All Slot
	/// </summary>
	public	void	InitSlotContents()
	{
		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator	mailenumerator = m_mailSlotDic.GetEnumerator();
		while(mailenumerator.MoveNext() == true)
		{
			// Deactivating first hides the slot at once, because Unity's destroy only takes effect
			// after the current frame.
			mailenumerator.Current.Value.gameObject.SetActive(false);
			UnityEngine.Object.DestroyObject(mailenumerator.Current.Value.gameObject);
		}
		// The dictionary is cleared after the loop, since removing entries while enumerating would
		// invalidate the enumerator.
		m_mailSlotDic.Clear();

		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator	giftenumerator = m_giftSlotDic.GetEnumerator();
		while(giftenumerator.MoveNext() == true)
		{
			giftenumerator.Current.Value.gameObject.SetActive(false);
			UnityEngine.Object.DestroyObject(giftenumerator.Current.Value.gameObject);
		}
		m_giftSlotDic.Clear();

		Dictionary<byte[], UINewLobby_Mail_GM_SlotHelper>.Enumerator	gmenumerator = m_gmSlotDic.GetEnumerator();
		while(gmenumerator.MoveNext() == true)
		{
			gmenumerator.Current.Value.gameObject.SetActive(false);
			UnityEngine.Object.DestroyObject(gmenumerator.Current.Value.gameObject);
		}
		m_gmSlotDic.Clear();
	}

	public void		MakeSlotContents()
	{
		// Any failed guard leaves the dictionaries untouched and creates no slots.
		if(m_mailSlotPrefab == null || m_gmSlotPrefab == null)
			return;
		
		if(GameConfig.Instance.m_onNetwork == false)			//! 네트워크가 안되어 있다면 처리하지 않는다.
			return;

		NetManager netManager = NetManager.Instance;
		if (netManager == null)
		{

			return;
		}

		CUserData userData = netManager.UserData;
		if (userData == null)
		{
			return;
		}
		
		Transform	childTransform = null;
		GameObject	gm = null;
		
		//! 편지
		for(int i = 0, __count = m_MailList.Count; i < __count; i++)
		{
			gm = (GameObject)UnityEngine.Object.Instantiate(m_mailSlotPrefab.gameObject);
			// An id already in the dictionary gets no set-up and no entry, so each mail id maps to
			// at most one slot per tab.
			if (gm && !m_mailSlotDic.ContainsKey(m_MailList[i]._id.ToByteArray()))
			{
				childTransform = gm.transform;
				// The local transform is reset after parenting so the slot starts at the grid
				// origin with unit scale until UIGrid.Reposition lays it out.
				childTransform.parent = m_thisTransform;
				childTransform.localPosition = Vector3.zero;
				childTransform.localRotation = Quaternion.identity;
				childTransform.localScale = Vector3.one;

				SetupDragPanelContents(gm);

                UINewLobby_Mail_SlotHelper helper = gm.GetComponent<UINewLobby_Mail_SlotHelper>();
				if(helper)
				{
					helper.SetMailInfo(m_MailList[i]);
					helper.SetMailPhoto(m_MailList[i]);
					// The entry is added only when the clone has the helper component; a clone
					// without one is still parented and set up but is not tracked.
					m_mailSlotDic.Add(m_MailList[i]._id.ToByteArray(), helper);
				}

				UIPanel panel = gm.GetComponent<UIPanel>();
				// With NGUI, widgets are drawn by the nearest UIPanel above them, so removing the
				// clone's own panel leaves it drawn by the list's panel.
				if(panel) { UnityEngine.Object.DestroyObject(panel); }

				// Only the tab that is current at build time shows its slots; the tab toggles flip
				// the others later.
				gm.SetActive(IsMail);
			}
		}

		//! 선물
		for(int i = 0, __count = m_GiftList.Count; i < __count; i++)
		{
			gm = (GameObject)UnityEngine.Object.Instantiate(m_mailSlotPrefab.gameObject);
			if (gm && !m_giftSlotDic.ContainsKey(m_GiftList[i]._id.ToByteArray()))
			{
				childTransform = gm.transform;
				childTransform.parent = m_thisTransform;
				childTransform.localPosition = Vector3.zero;
				childTransform.localRotation = Quaternion.identity;
				childTransform.localScale = Vector3.one;

				SetupDragPanelContents(gm);

                UINewLobby_Mail_SlotHelper helper = gm.GetComponent<UINewLobby_Mail_SlotHelper>();
				if(helper)
				{
					helper.SetMailInfo(m_GiftList[i]);
					helper.SetMailPhoto(m_GiftList[i]);
					m_giftSlotDic.Add(m_GiftList[i]._id.ToByteArray(), helper);
				}

				UIPanel panel = gm.GetComponent<UIPanel>();
				if(panel != null) { UnityEngine.Object.DestroyObject(panel); }

				gm.SetActive(IsGift);
			}
		}

		// GM으로부터 온 메시지
		for(int i = 0, __count = m_MailBoxList.Count; i < __count; i++)
		{
			// GM entries use their own prefab and helper type, and unlike mail and gift slots they
			// get no photo call.
			gm = (GameObject)UnityEngine.Object.Instantiate(m_gmSlotPrefab.gameObject);
			if (gm && !m_gmSlotDic.ContainsKey(m_MailBoxList[i]._id.ToByteArray()))
			{
				childTransform = gm.transform;
				childTransform.parent = m_thisTransform;
				childTransform.localPosition = Vector3.zero;
				childTransform.localRotation = Quaternion.identity;
				childTransform.localScale = Vector3.one;

				SetupDragPanelContents(gm);

                UINewLobby_Mail_GM_SlotHelper helper = gm.GetComponent<UINewLobby_Mail_GM_SlotHelper>();
				if(helper)
				{
					helper.SetMailInfo(m_MailBoxList[i]);
					m_gmSlotDic.Add(m_MailBoxList[i]._id.ToByteArray(), helper);
				}

				UIPanel panel = gm.GetComponent<UIPanel>();
				if(panel != null) { UnityEngine.Object.DestroyObject(panel); }

				gm.SetActive(IsGM);
			}
		}
	}
	
	private	void	SetupDragPanelContents(GameObject goSlot)
	{
		// UIScrollView와 Collider가 있는 오브젝트가 상호 충돌한다.
		// 사라진 컴포넌트를 추가한다.
		UIDragPanelContents	scrollViewContents = goSlot.GetComponent<UIDragPanelContents>();
		if(scrollViewContents == null)
		{
			scrollViewContents = goSlot.AddComponent<UIDragPanelContents>();
			if(scrollViewContents == null)
				return;
		}

		// Runs for every slot, whether the component was found or just added, so each slot refers
		// to the current m_draggablePanel.
		scrollViewContents.draggablePanel = m_draggablePanel;
	}

	/// <summary>
	/// 편지함 눌렀을 경우
	/// </summary>
	public	void	OnMail(bool bIsOn)
    {
		// Called with false when the tab is left: the type is kept, the slots are hidden and no
		// relayout runs. Called with true, the type is switched first so UpdateGrid applies this
		// tab's rules.
		if(bIsOn)
		{ m_currType = UIMailType.Mail; }
		
		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator	enumerator = m_mailSlotDic.GetEnumerator();
		for(int i = 0, __count = m_mailSlotDic.Count; i < __count; i++)
		{
			enumerator.MoveNext();
			enumerator.Current.Value.gameObject.SetActive(bIsOn);
		}

		if(bIsOn)
		{ UpdateGridState(); }
	}

	/// <summary>
	/// 선물함 눌렀을 경우
	/// </summary>
	/// <param name="bIsOn"></param>
	public	void	OnGift(bool bIsOn)
    {
		if(bIsOn)
		{ m_currType = UIMailType.Gift; }

		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator	enumerator = m_giftSlotDic.GetEnumerator();
		for(int i = 0, __count = m_giftSlotDic.Count; i < __count; i++)
		{
			enumerator.MoveNext();
			enumerator.Current.Value.gameObject.SetActive(bIsOn);
		}

		if(bIsOn)
		{ UpdateGridState(); }
	}

	public	void	OnGM(bool bIsOn)
    {
		// Same toggle pattern as OnMail, for the GM mailbox slots and UIMailType.MailBox.
		if(bIsOn)
		{ m_currType = UIMailType.MailBox;	}

		Dictionary<byte[], UINewLobby_Mail_GM_SlotHelper>.Enumerator	enumerator = m_gmSlotDic.GetEnumerator();
		for(int i = 0, __count = m_gmSlotDic.Count; i < __count; i++)
		{
			enumerator.MoveNext();
			enumerator.Current.Value.gameObject.SetActive(bIsOn);
		}
		
		if(bIsOn)
		{ UpdateGridState(); }
	}
	
	public void RefreshSendMailButtonState(string friendID)
	{
		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator mailenumerator = m_mailSlotDic.GetEnumerator();
		for (int i = 0, __count = m_mailSlotDic.Count; i < __count; i++)
		{
			mailenumerator.MoveNext();

			UINewLobby_Mail_SlotHelper slot = mailenumerator.Current.Value;
            // A null slot met before the match ends the whole scan without updating any button.
            if (slot == null)
            {
                return;
            }
			// Only the first slot whose sender equals friendID is updated; any later slot from the
			// same sender keeps its old button state.
			if (slot.m_mailData.SendID == friendID)
			{
				slot.CheckSendHeartButtonState(friendID);
				break;
			}
		}
	}
	
	/// <summary>
	/// 친구 하트 보낸 시간 체크
	/// </summary>
	public void RefreshSendMailButtonState()
	{
		Dictionary<byte[], UINewLobby_Mail_SlotHelper>.Enumerator mailenumerator = m_mailSlotDic.GetEnumerator();
		for (int i = 0, __count = m_mailSlotDic.Count; i < __count; i++)
		{
			mailenumerator.MoveNext();
			
			UINewLobby_Mail_SlotHelper slot = mailenumerator.Current.Value;
            if (slot == null)
            {
                return;
            }
			// Unlike the overload above, every heart slot has its button and time display
			// refreshed.
			slot.CheckSendHeartButtonState(slot.m_mailData.SendID);
			slot.SetTimeObj();
		}
	}

	/// <summary>
	/// 읽은 편지
	/// 서버로부터 응답 받으면 실행된다.
	/// </summary>
	/// <param name="mailObjID"></param>
	public	void	ReadMail(ObjectId mailObjID)
	{
		////! 삭제 데이터 담아놓을 곳
		byte[]		findKey = null;
		// Only the slot is removed; m_MailList still holds the mail until the next CheckMail. An
		// id with no slot just triggers a relayout.
		if(m_mailSlotDic.ContainsKey(mailObjID.ToByteArray()) == true)
		{
			m_mailSlotDic[mailObjID.ToByteArray()].gameObject.SetActive(false);
			findKey = mailObjID.ToByteArray();
		}

		// 이미 읽은 편지는 리스트에서 보여주지 않는다.
		if(findKey != null)
		{
			UnityEngine.Object.DestroyObject(m_mailSlotDic[findKey].gameObject);
			m_mailSlotDic.Remove(findKey);
		}

		// The Re variant does not reset the scroll position first, so the list stays where the
		// user scrolled.
		UpdateGridStateRe();
	}
	
	/// <summary>
	/// 선물
	/// </summary>
	/// <param name="giftObjID"></param>
	public	void	ReadGiftMail(ObjectId giftObjID)
	{
		////! 삭제 데이터 담아놓을 곳
		byte[]		findKey = null;
		if(m_giftSlotDic.ContainsKey(giftObjID.ToByteArray()) == true)
		{
			m_giftSlotDic[giftObjID.ToByteArray()].gameObject.SetActive(false);
			findKey = giftObjID.ToByteArray();
		}
		
		// 이미 읽은 편지는 리스트에서 보여주지 않는다.
		if(findKey != null)
		{
			UnityEngine.Object.DestroyObject(m_giftSlotDic[findKey].gameObject);
			m_giftSlotDic.Remove(findKey);
		}

		UpdateGridStateRe();
	}

	public	void	ReadGMMail(ObjectId gmObjID)
	{
		////! 삭제 데이터 담아놓을 곳
		byte[]		findKey = null;
		// Same removal pattern as ReadMail, applied to the GM dictionary.
		if(m_gmSlotDic.ContainsKey(gmObjID.ToByteArray()) == true)
		{
			m_gmSlotDic[gmObjID.ToByteArray()].gameObject.SetActive(false);
			findKey = gmObjID.ToByteArray();
		}
		
		// 이미 읽은 편지는 리스트에서 보여주지 않는다.
		if(findKey != null)
		{
			UnityEngine.Object.DestroyObject(m_gmSlotDic[findKey].gameObject);
			m_gmSlotDic.Remove(findKey);
		}

		UpdateGridStateRe();
	}

	public	void	UpdateGridStateRe()
	{
		// StopCoroutine with a name stops only coroutines started by that name, so the start uses
		// the string too; repeated calls within one frame collapse into a single relayout.
		StopCoroutine("UpdateGridRe");
		StartCoroutine("UpdateGridRe");
	}

	private	IEnumerator	UpdateGridRe()
	{
        // 한 프레임 쉬고 싶다.
        // 이런 식으로 하면 한 프레임 이전의 데이터를 읽는 문제를 방지 가능하다.
        yield return null;
        // Runs one frame later so the grid sees slots that were just destroyed or activated.
        m_grid.Reposition();

        if (m_currType == UIMailType.Mail)
        {
            // Example: 3 heart slots is below 4, so the panel snaps back and scrolling is
            // disabled; a 4th slot turns scrolling back on.
            if (m_mailSlotDic.Count < 4)
            {
                m_draggablePanel.ResetPosition();
                m_draggablePanel.enabled = false;
            }
            else
            {
                m_draggablePanel.enabled = true;
            }
            UILobbyManager.Instance.m_uiMailHelper.EmptyMail();
        }
        else if(m_currType == UIMailType.Gift)
        {
            if (m_giftSlotDic.Count < 4)
            {
                m_draggablePanel.ResetPosition();
                m_draggablePanel.enabled = false;
            }
            else
            {
                m_draggablePanel.enabled = true;
            }
            UILobbyManager.Instance.m_uiMailHelper.EmptyGift();

        }
        else if (m_currType == UIMailType.MailBox)
        {
			// The limit depends on folding: with no unfolded GM slot, fewer than 3 slots disables
			// scrolling; with any slot unfolded, the limit drops to fewer than 2. So 2 slots with
			// one unfolded can scroll, while 2 folded slots cannot.
			int unFoldCount = GetGMMessageUnFoldCount();

			if(GetGMMessageUnFoldCount() == 0)
			{   
	            if (m_gmSlotDic.Count < 3)
	            {
	                m_draggablePanel.ResetPosition();
	                m_draggablePanel.enabled = false;
	            }
	            else
	            {
	                m_draggablePanel.enabled = true;
	            }
			}
            else
            {
                if (m_gmSlotDic.Count < 2)
                {
                    m_draggablePanel.ResetPosition();
                    m_draggablePanel.enabled = false;
                }
                else
                {
                    m_draggablePanel.enabled = true;
                }
			}
			UILobbyManager.Instance.m_uiMailHelper.EmptyGM();
        }
	}

	public	void	UpdateGridState()
	{
		StopCoroutine("UpdateGrid");
		StartCoroutine("UpdateGrid");
	}
	
	private	IEnumerator	UpdateGrid()
	{
		yield return null;
		
		m_grid.Reposition();
		// Unlike UpdateGridRe, the scroll position is reset before the checks, so switching tabs
		// opens the list at its start.
		m_draggablePanel.ResetPosition();

        if (m_currType == UIMailType.Mail)
        {
            if (m_mailSlotDic.Count < 4)
            {
                m_draggablePanel.ResetPosition();
                m_draggablePanel.enabled = false;
            }
            else
            {
                m_draggablePanel.enabled = true;
            }
            UILobbyManager.Instance.m_uiMailHelper.EmptyMail();
        }
        else if (m_currType == UIMailType.Gift)
		{
            if (m_giftSlotDic.Count < 4)
            {
                m_draggablePanel.ResetPosition();
                m_draggablePanel.enabled = false;
            }
            else
            {
                m_draggablePanel.enabled = true;
            }
            UILobbyManager.Instance.m_uiMailHelper.EmptyGift();
        }
		else if (m_currType == UIMailType.MailBox)
		{
			int unFoldCount = GetGMMessageUnFoldCount();

			if(GetGMMessageUnFoldCount() == 0)
			{   
	            if (m_gmSlotDic.Count < 3)
	            {
	                m_draggablePanel.ResetPosition();
	                m_draggablePanel.enabled = false;
	            }
	            else
	            {
	                m_draggablePanel.enabled = true;
	            }
			}
            else
            {
                if (m_gmSlotDic.Count < 2)
                {
                    m_draggablePanel.ResetPosition();
                    m_draggablePanel.enabled = false;
                }
                else
                {
                    m_draggablePanel.enabled = true;
                }
			}
			UILobbyManager.Instance.m_uiMailHelper.EmptyGM();
		}
	}
	
	public	void	UpdateGridRepositionState()
	{
		StopCoroutine("UpdateGridReposition");
		StartCoroutine("UpdateGridReposition");
	}
	
	/// <summary>
	/// UpdateGrid
	/// </summary>
	private	IEnumerator	UpdateGridReposition()
	{
		yield return null;
		
		// The GM thresholds apply whatever tab is current, and the grid is repositioned only after
		// the panel is handled.
		int unFoldCount = GetGMMessageUnFoldCount();
		
		if(GetGMMessageUnFoldCount() == 0)
		{   
			if (m_gmSlotDic.Count < 3)
			{
				m_draggablePanel.ResetPosition();
				m_draggablePanel.enabled = false;
			}
			else
			{
				m_draggablePanel.enabled = true;
			}
		}
		else
		{
			if (m_gmSlotDic.Count < 2)
			{
				m_draggablePanel.ResetPosition();
				m_draggablePanel.enabled = false;
			}
			else
			{
				m_draggablePanel.enabled = true;
			}
		}
		
		m_grid.Reposition();
	}
	
	public	void	ReadAllMail()
	{
		if(m_currType == UIMailType.Mail)
		{
			List<ObjectId>	mailAllIDs = new List<ObjectId>();
			for(int i = 0, __count = m_MailList.Count; i < __count; i++)
			{
				CMailData	mailData = m_MailList[i];
				// Only HeartGet mail is sent, compared by enum name, so AskHeart mail in the same
				// tab is left unread.
				if(String.Compare(mailData.Type, CGameDefine.MailType.HeartGet.ToString()) == 0)	//! 타입 체크
				{
					// 리스트에 담고
					mailAllIDs.Add(mailData._id);
					
					// 50이 되면 서버로 보낸다.
					if(mailAllIDs.Count >= 50)
					{
						// Requests hold at most 50 ids. Example: 120 HeartGet mails send 50, then
						// 50, then the remaining 20 after the loop.
						NetManager.Instance.C2P_RequestReadMailAll(mailAllIDs);
						mailAllIDs.Clear();
					}
				}
			}

			// This sends the last partial batch; an empty tab sends no request.
			if(mailAllIDs.Count != 0)
				NetManager.Instance.C2P_RequestReadMailAll(mailAllIDs);

		}
		else if(m_currType == UIMailType.Gift)
		{
			List<ObjectId>	mailAllIDs = new List<ObjectId>();
			for(int i = 0, __count = m_GiftList.Count; i < __count; i++)
			{
				CMailData	mailData = m_GiftList[i];
				
				// 리스트에 담고
				mailAllIDs.Add(mailData._id);
				
				// 50이 되면 서버로 보낸다.
				if(mailAllIDs.Count >= 50)
				{
					// Every gift is sent with no type filter, in the same batches of at most 50.
					NetManager.Instance.C2P_RequestReadMailAll(mailAllIDs);
					mailAllIDs.Clear();
				}
			}

			if(mailAllIDs.Count != 0)
				NetManager.Instance.C2P_RequestReadMailAll(mailAllIDs);

		}
		else if(m_currType == UIMailType.MailBox)
		{
			List<ObjectId>	mailAllIDs = new List<ObjectId>();
			for(int i = 0, __count = m_MailBoxList.Count; i < __count; i++)
			{
				CMailData	mailData = m_MailBoxList[i];
				
				if (mailData == null)
				{
					continue;	
				}

				// Mailbox entries whose first asset has an empty type are skipped; AssetList must
				// hold at least one element here, or indexing throws.
				if(string.IsNullOrEmpty(mailData.AssetList[0].Type))
					continue;

				
				// 리스트에 담고
				mailAllIDs.Add(mailData._id);
				
				// 50이 되면 서버로 보낸다.
				if(mailAllIDs.Count >= 50)
				{
					NetManager.Instance.C2P_RequestReadMailAll(mailAllIDs);
					mailAllIDs.Clear();
				}
			}

			if(mailAllIDs.Count != 0)
				NetManager.Instance.C2P_RequestReadMailAll(mailAllIDs);
		}
	}
	
	public	int	GetGMMessageUnFoldCount()
	{
		int	unFoldCount = 0;
		
		Dictionary<byte[], UINewLobby_Mail_GM_SlotHelper>.Enumerator	enumerator = m_gmSlotDic.GetEnumerator();
		for(int i = 0, __count = m_gmSlotDic.Count; i < __count; i++)
		{
			enumerator.MoveNext();
			
			UINewLobby_Mail_GM_SlotHelper	helper = enumerator.Current.Value;
			// Counts tracked GM slots whose unfold object is itself active (activeSelf ignores its
			// parents); null helpers are skipped.
			if(helper == null || helper.m_goUnFold.activeSelf == false)
				continue;
			
			unFoldCount++;
		}
		
		return	unFoldCount;
	}
	
	/// <summary>
	/// 기본 메일 comparison
	/// </summary>
	private static	int		comparisonMail(CMailData a, CMailData b)
	{
		// Heart mail order: AskHeart comes before every other type; within a group, later
		// ExpireDate comes first. Example: an AskHeart mail expiring sooner still sorts above a
		// HeartGet mail that expires later.
		CGameDefine.MailType	typeA = (CGameDefine.MailType)System.Enum.Parse(typeof(CGameDefine.MailType), a.Type);
		CGameDefine.MailType	typeB = (CGameDefine.MailType)System.Enum.Parse(typeof(CGameDefine.MailType), b.Type);
		if(typeA == CGameDefine.MailType.AskHeart && typeB != CGameDefine.MailType.AskHeart)
			return -1;
		else if(typeA != CGameDefine.MailType.AskHeart && typeB == CGameDefine.MailType.AskHeart)
			return 1;
		
		if(a.ExpireDate > b.ExpireDate)
			return -1;
		else if(a.ExpireDate < b.ExpireDate)
			return 1;
		
		return  0;
	}

	/// <summary>
	/// 기본 선물 comparison
	/// </summary>
	private static	int		comparisonGift(CMailData a, CMailData b)
	{
		CGameDefine.MailType	typeA = (CGameDefine.MailType)System.Enum.Parse(typeof(CGameDefine.MailType), a.Type);
		CGameDefine.MailType	typeB = (CGameDefine.MailType)System.Enum.Parse(typeof(CGameDefine.MailType), b.Type);
		// Non-RescueReward gifts sort before RescueReward ones, then newer Date comes first. Since
		// CheckMail adds only RescueReward mail to this list, the date decides the order for lists
		// it builds.
		if(typeA == CGameDefine.MailType.RescueReward && typeB != CGameDefine.MailType.RescueReward)
			return 1;
		else if(typeA != CGameDefine.MailType.RescueReward && typeB == CGameDefine.MailType.RescueReward)
			return -1;
		
		if(a.Date > b.Date)
			return -1;
		else if(a.Date < b.Date)
			return 1;

		return  0;
	}

	/// <summary>
	/// 기본 GM comparison
	/// </summary>
	private static	int		comparisonGM(CMailData a, CMailData b)
	{
		// Newest Date first; equal dates return 0, and List.Sort is not stable, so their order is
		// unspecified.
		if(a.Date > b.Date)
			return -1;
		else if(a.Date < b.Date)
			return 1;

		return  0;
	}
}
