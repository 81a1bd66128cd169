/*
 * Runs the daily login reward panel. Awake collects the count labels, day labels and icon sprites
 * of each reward slot and of its matching "get" overlay, by exact child name, into lists indexed
 * by slot. OpenUI checks the user's event count, clears tween components left by the last showing
 * through Init, opens the panel, fills every slot from the event table through SetData and
 * SetIconCount, and starts a countdown that updates once per second. When next is true, GetReward
 * runs after m_punchDelayTime and punch-scales the newly earned slot, and the OK button comes back
 * 0.3 seconds after that. m_getDay, set in SetData, is the slot that GetReward and the next Init
 * act on.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shared;

/// <summary>
/// Class       : UINewLobby_NewDailyEventHelper
/// Comment     : 뉴데일리이벤트 UI 처리
/// </summary>
public class UINewLobby_NewDailyEventHelper : MonoBehaviour
{
	#region Variable
	public GameObject[]				m_reward;				// 보상 아이템들
	/// <summary>
	/// Awake reads this array with the same index as m_reward, so it needs at least as many
	/// entries.
	/// </summary>
	public GameObject[]				m_rewardGet;			// 획인 등 펀칭할 보상아이템들
	public UILabel					m_labelRemainTime;		// 리셋까지 남은 시간
	public GameObject				m_buttonOk;				// 확인

	public float 					m_punchTime; 			// 펀칭 시간
	/// <summary>
	/// GetReward is invoked after this many seconds, and the OK button is enabled 0.3 seconds
	/// later.
	/// </summary>
	public float 					m_punchDelayTime; 		// 펀칭 딜레이 시간 (동시 진행하기 때문에 작게 줬다가 풀어준다)
	public Vector3 					m_punchAmount = Vector3.zero;	// 진동 크기

	public UISprite					m_spriteAtlasLobby;		// 로비 아틀라스
	public UISprite					m_spriteAtlasBot;		// 봇 아틀라스

	public String               	m_nameGetCash = "UI_Icon_cristal"; // 보상 캐시 이미지
	public String               	m_nameGetGold = "UI_Icon_coin";	// 보상 골드 이미지
	public String               	m_nameGetHeart = "UI_Icon_heart";	// 보상 하트 이미지

	/// <summary>
	/// A zero size makes SetIconCount keep the sprite's pixel-perfect size; any other value is set
	/// as the icon's localScale.
	/// </summary>
	public Vector3 					m_sizeCash = Vector3.zero;
	public Vector3 					m_sizeGold = Vector3.zero;
	public Vector3 					m_sizeHeart = Vector3.zero;
	public Vector3 					m_sizeCharacter = Vector3.zero;
	public Vector3 					m_sizeEquip = Vector3.zero;
	public Vector3 					m_sizePet = Vector3.zero;
	public Vector3 					m_sizeItem = Vector3.zero;
	public Vector3 					m_sizeParts = Vector3.zero;

	// 데일리이벤트 보상 받은 날수
	private int						m_getDay = 0;

	// 본 UI에 해당 하는 데이터 리스트
	private List<UILabel>			m_listLabelCount = new List<UILabel>();
	/// <summary>
	/// These lists are filled in Awake in slot order, so index i matches slot i only while each
	/// slot has exactly one child with each matching name.
	/// </summary>
	private List<UILabel>			m_listLabelDays = new List<UILabel>();
	private List<UISprite>			m_listSpriteIcon = new List<UISprite>();
	
	private List<UILabel>			m_listLabelCountGet = new List<UILabel>();
	private List<UILabel>			m_listLabelDaysGet = new List<UILabel>();
	private List<UISprite>			m_listSpriteIconGet = new List<UISprite>();
	#endregion

	#region Base
	// 파괴될 때
	void OnDestroy()
	{
		if(m_listLabelCount != null)
		{
			m_listLabelCount.Clear();
			m_listLabelCount = null;
		}
		
		if(m_listLabelDays != null)
		{
			m_listLabelDays.Clear();
			m_listLabelDays = null;
		}
		
		if(m_listSpriteIcon != null)
		{
			m_listSpriteIcon.Clear();
			m_listSpriteIcon = null;
		}
		
		if(m_listLabelCountGet != null)
		{
			m_listLabelCountGet.Clear();
			m_listLabelCountGet = null;
		}
		
		if(m_listLabelDaysGet != null)
		{
			m_listLabelDaysGet.Clear();
			m_listLabelDaysGet = null;
		}
		
		if(m_listSpriteIconGet != null)
		{
			m_listSpriteIconGet.Clear();
			m_listSpriteIconGet = null;
		}

		// Ends the endless UpdateRemainTime loop together with the object.
		StopAllCoroutines();
	}
	#endregion

	#region Function public

	/// <summary>
	/// 닫기
	/// </summary>
	public void Close()
	{
		// Drops pending GetReward and ButtonActive calls so they cannot fire on a hidden panel.
		CancelInvoke();
		StopAllCoroutines();

		// 패널 닫기
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_NewDailyEvent, false);
		
		// While the lobby is opening panels automatically, control goes back to that sequence;
		// otherwise the lobby's daily event step runs next.
		if(UILobbyManager.Instance.IsAutoOpening())
		{
			UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
			return;
		}
		
		UILobbyManager.Instance.AutoDailyEvent();
	}

	/// <summary>
	/// 재초기화
	/// </summary>
	public void Init()
	{
		CancelInvoke();

		// 이전 컴포넌트 있으면 삭제
		TweenAlpha tweenAlpha = null;
		// m_getDay still holds the value from the previous SetData, so this removes the UIPanel,
		// punch and alpha components that GetReward added to that slot. When m_getDay is equal to
		// or larger than the array length, this step is skipped.
		if(m_rewardGet.Length > m_getDay)
		{
			// 컴포넌트 삭제
			UIPanel panel = m_rewardGet[m_getDay].GetComponent<UIPanel>();
			if(panel != null)
			{
				Destroy(panel);
			}

			// 이전 컴포넌트 있으면 삭제
			UICommon_TweenPunchScale2 punchScale = m_rewardGet[m_getDay].GetComponent<UICommon_TweenPunchScale2>();
			if(punchScale != null)
			{
				Destroy(punchScale);
			}
			
			// 이전 컴포넌트 있으면 삭제
			tweenAlpha = m_rewardGet[m_getDay].GetComponent<TweenAlpha>();
			if(tweenAlpha != null)
			{
				Destroy(tweenAlpha);
			}
		}
		
		// 다 꺼버림
		int length = m_rewardGet.Length;
		for(int i = 0; i < length; ++i)
		{
			// Every overlay is hidden here; SetData turns the ones for days already collected back
			// on.
			m_rewardGet[i].gameObject.SetActive(false);
		}
		
		// 잘못 들어간 가능성이 있어서 한번 더 체크
		tweenAlpha = null;
		length = m_rewardGet.Length;
		// Second pass over every slot, so a TweenAlpha on any overlay is removed, not only on the
		// m_getDay slot.
		for(int i = 0; i < length; ++i)
		{
			if(m_rewardGet[i] == null)
				continue;
			
			// 이전 컴포넌트 있으면 삭제
			tweenAlpha = m_rewardGet[i].GetComponent<TweenAlpha>();
			if(tweenAlpha != null)
			{
				Destroy(tweenAlpha);
			}
		}
	}

	/// <summary>
	/// 열기
	/// </summary>
	/// <param name="next">true면 다음 데이터 확인</param>
	/// <returns>PopupBonus 처리 중 호출 되기때문에 데이터 없으면 return false로 호출 한 곳에서  더이상 처리하지 않아서 멈춘 문제 방지</returns>
	public bool OpenUI(bool next)
	{
		// 초기화
		CUserData userData = NetManager.Instance.UserData;
		// A count of zero or less opens nothing.
		if (userData == null || userData.NewDailyEventCount <= 0)
			return false;

		// Init must run before SetData, because SetData overwrites m_getDay and Init needs the old
		// value.
		Init();

		// 패널 열기
		PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_NewDailyEvent, true);

		// 기초 데이터 세팅
		SetData(userData.NewDailyEventCount, next);

		// 남은 시간 세팅
		SetRemainTime();

		return true;

	}
	#endregion

	#region Function unity

	/// <summary>
	/// Awake
	/// </summary>
	public void Awake()
	{		
		// 프리팹 리스트 만들기
		int count = m_reward.Length;
		// For each slot, the children are scanned and sorted into lists by name. A slot that holds
		// both "1 Sprite Icon" and "2 Sprite Icon" adds two entries to the icon list and moves the
		// indices of all later slots.
		int compLen = 0;
		for(int i = 0; i < count; ++i)
		{
			if (m_reward[i] != null)
			{
				// Noti
				UILabel[] labels = m_reward[i].GetComponentsInChildren<UILabel>();
				compLen = labels.Length;
				
				for(int j = 0; j < compLen; ++j)
				{
					// 이름이 동일하면 리스트 추가
					if(string.Compare(labels[j].name, "2 Label Local IC Count") == 0)
					{
						m_listLabelCount.Add(labels[j]);
					}
					else if(string.Compare(labels[j].name, "2 Label Local IC Day") == 0)
					{
						m_listLabelDays.Add(labels[j]);
					}
				}
				
				UISprite[] sprites = m_reward[i].GetComponentsInChildren<UISprite>();
				compLen = sprites.Length;
				
				for(int j = 0; j < compLen; ++j)
				{
					if(string.Compare(sprites[j].name, "1 Sprite Icon") == 0 ||
					   string.Compare(sprites[j].name, "2 Sprite Icon") == 0)
					{
						m_listSpriteIcon.Add(sprites[j]);
					}
				}
			}
			
			// The overlay of slot i is scanned in the same way into the "Get" lists.
			if(m_rewardGet[i] != null)
			{
				// 펀칭 연출 획득
				UILabel[] labels = m_rewardGet[i].GetComponentsInChildren<UILabel>();
				compLen = labels.Length;
				
				for(int j = 0; j < compLen; ++j)
				{
					// 이름이 동일하면 리스트 추가
					if(string.Compare(labels[j].name, "2 Label Local IC Count") == 0)
					{
						m_listLabelCountGet.Add(labels[j]);
					}
					else if(string.Compare(labels[j].name, "2 Label Local IC Day") == 0)
					{
						m_listLabelDaysGet.Add(labels[j]);
					}
				}
				
				UISprite[] sprites = m_rewardGet[i].GetComponentsInChildren<UISprite>();
				compLen = sprites.Length;
				
				for(int j = 0; j < compLen; ++j)
				{
					if(string.Compare(sprites[j].name, "1 Sprite Icon") == 0 ||
					   string.Compare(sprites[j].name, "2 Sprite Icon") == 0)
					{
						m_listSpriteIconGet.Add(sprites[j]);
					}
				}
			}
		}

	}
	#endregion

	#region Function local
	/// <summary>
	/// 기초 데이터 세팅
	/// </summary>
	/// <param name="days"></param>
	/// <param name="next">true면 다음 데이터 확인</param>
	public void SetData(int days, bool next)
	{
		// 에셋 확인
		AssetTable_NewDailyEvent table = AssetTable.Instance.m_newDailyEventTable;
		if(table == null)
			return;

		// 지역화 확인
		LocalizeManager localManager = LocalizeManager.Instance;

		// 1일, 맥스일
		string firstDayStr = localManager.GetText(7001060);
		// Text 7001060 is used for the first slot's day label and 7001004 for all other slots.
		string otherDayStr = localManager.GetText(7001004);

		// If a text is missing, the method returns before m_getDay changes, so the previous slot
		// state stays.
		if(firstDayStr == null || otherDayStr == null)
			return;

		// 지급할 날
		m_getDay = next == true ? days - 1 : days;

		// Setting
		Asset_NewDailyEventData assetData = null;
		// Example: days 3 with next true gives m_getDay 2. Overlays 0 and 1 are shown, base slots
		// 2 and later are shown, and GetReward later reveals overlay 2. With next false, m_getDay
		// is 3 and overlays 0 to 2 are already on.
		int count = m_reward.Length;
		int daysCnt;

		// 획득 보상 루프
		for(int i = 0; i < count; ++i)
		{
			// 1차 체크
			assetData = table.GetData(i+1);
			// Table ids start at 1, so slot i reads id i+1. A missing row leaves that slot as it
			// was.
			if(assetData == null)
				continue;

			// 지급한 날까지 그려주기
			if(m_reward.Length > i)
				m_reward[i].SetActive(i >= m_getDay);

			// 아이템 이미지, 카운트 설정
			SetIconCount(assetData, i);

			// The day number in the label comes from the table's m_days, not from the slot
			// position.
			daysCnt = assetData.m_days;
			
			// 몇일차 텍스트
			if(m_listLabelDays.Count > i)
			{
				m_listLabelDays[i].text = Asset_Common.GetReplaceTextNum(i == 0 ? firstDayStr : otherDayStr, daysCnt.ToString()).ToUpper();
				m_listLabelDays[i].font = localManager.GetFont();
			}
			
			if(m_listLabelDaysGet.Count > i)
			{
				m_listLabelDaysGet[i].text = Asset_Common.GetReplaceTextNum(i == 0 ? firstDayStr : otherDayStr, daysCnt.ToString()).ToUpper();
				m_listLabelDaysGet[i].font = localManager.GetFont();
			}

			// 펀칭 연출 획득
			if(m_rewardGet.Length > i)
				m_rewardGet[i].SetActive(i < m_getDay);
		}
		
		// 보상 연출 딜레이 후 실행
		CancelInvoke("GetReward");
		// The reveal animation and the hidden OK button only happen when a new day is being
		// granted.
		if(next == true)
		{
			Invoke("GetReward", m_punchDelayTime);

			// 확인 버튼 비활성화
			Asset_Common.SetActivityChildUI(m_buttonOk, false);
			CancelInvoke("ButtonActive");
			Invoke("ButtonActive", m_punchDelayTime + 0.3f);
		}
	}
	
	/// <summary>
	/// 아이템 이미지 사이즈, 카운트 설정
	/// </summary>
	/// <param name="newDailyEventData"></param>
	/// <param name="index"></param>
	public void SetIconCount(Asset_NewDailyEventData newDailyEventData, int index)
	{
		// 아이템 이미지
		string iconName = string.Empty;
		string iconGetName = string.Empty;

		// 아이템 아틀라스
		UISprite atlasUI = null;

		// 아이템 크기
		Vector3 iconScale = Vector3.zero;
		// 아이템 yOffset
		float	iconYOffset = 0.0f;
		
		// Cash, gold and heart use the fixed sprite names from the inspector and the lobby atlas.
		// Character, equip and pet take the icon name from their own tables and use the bot atlas
		// with offset -1. Item and parts take the icon from the item model and use the lobby
		// atlas.
		switch(newDailyEventData.m_type)
		{
		case CGameDefine.ITEMTYPE.cash:
		{
			iconName = m_nameGetCash;
			iconGetName = m_nameGetCash;
			atlasUI = m_spriteAtlasLobby;
			iconScale = m_sizeCash;
		}
			break;
		case CGameDefine.ITEMTYPE.money:
		{
			iconName = m_nameGetGold;
			iconGetName = m_nameGetGold;
			atlasUI = m_spriteAtlasLobby;
			iconScale = m_sizeGold;
		}
			break;
		case CGameDefine.ITEMTYPE.heart:
		{
			iconName = m_nameGetHeart;
			iconGetName = m_nameGetHeart;
			atlasUI = m_spriteAtlasLobby;
			iconScale = m_sizeHeart;
		}
			break;
		case CGameDefine.ITEMTYPE.character:
		{
			Asset_CharacterData assetData = AssetTable.Instance.m_charTable.GetAssetData(newDailyEventData.m_ItemID);
			if(assetData != null)
			{
				iconName = assetData.m_iconName;
				iconGetName = assetData.m_iconName;
			}
			
			atlasUI = m_spriteAtlasBot;
			iconScale = m_sizeCharacter;
			// The offset is added along local z (Vector3.forward) to the icon's current position
			// below.
			iconYOffset = -1.0f;
		}
			break;
		case CGameDefine.ITEMTYPE.equip:
		{
			Asset_GearData assetData = AssetTable.Instance.m_gearTable.GetAssetData(newDailyEventData.m_ItemID);
			if(assetData != null)
			{
				iconName = assetData.m_iconName;
				iconGetName = assetData.m_iconName;
			}
			
			atlasUI = m_spriteAtlasBot;
			iconScale = m_sizeEquip;
			iconYOffset = -1.0f;
		}
			break;
		case CGameDefine.ITEMTYPE.pet:
		{
			Asset_BotData assetData = AssetTable.Instance.m_botTable.GetAssetData(newDailyEventData.m_ItemID);
			if(assetData != null)
			{
				iconName = assetData.m_iconName;
				iconGetName = assetData.m_iconName;
			}
			
			atlasUI = m_spriteAtlasBot;
			iconScale = m_sizePet;
			iconYOffset = -1.0f;
		}
			break;
		case CGameDefine.ITEMTYPE.item:
		{
			ItemModel model = AssetTable.Instance.m_ItemTable.GetItemModel(newDailyEventData.m_ItemID);
			if(model != null)
			{
				iconName = model.icon;
				iconGetName = model.icon;
			}
			
			atlasUI = m_spriteAtlasLobby;
			iconScale = m_sizeItem;
		}
			break;
		case CGameDefine.ITEMTYPE.parts:
		{
			ItemModel model = AssetTable.Instance.m_ItemTable.GetItemModel(newDailyEventData.m_ItemID);
			if(model != null)
			{
				iconName = model.icon;
				iconGetName = model.icon;
			}
			
			atlasUI = m_spriteAtlasLobby;
			iconScale = m_sizeParts;
		}
			break;
		}

		// 보상 갯수 설정
		if(newDailyEventData.m_amount <= 1)
		{
			// An amount of 1 or less hides both count labels; an amount of 5 shows "X5" on both.
			m_listLabelCount[index].gameObject.SetActive(false);
			m_listLabelCountGet[index].gameObject.SetActive(false);
		}
		else
		{
			m_listLabelCount[index].gameObject.SetActive(true);
			m_listLabelCountGet[index].gameObject.SetActive(true);
			
			if(m_listLabelCount.Count > index)
			{
				m_listLabelCount[index].text = string.Format("X{0}", newDailyEventData.m_amount);
			}
			
			if(m_listLabelCountGet.Count > index)
			{
				m_listLabelCountGet[index].text = string.Format("X{0}", newDailyEventData.m_amount);
			}
		}

		// 보상 이미지 설정
		if(m_listSpriteIcon.Count > index)
		{
			m_listSpriteIcon[index].atlas = atlasUI.atlas;
			m_listSpriteIcon[index].spriteName = iconName;
			// MakePixelPerfect first sets the sprite to its native size. A zero iconScale keeps
			// that size; any other value replaces the scale.
			m_listSpriteIcon[index].MakePixelPerfect();
			Vector3 pos = m_listSpriteIcon[index].transform.localPosition;
			m_listSpriteIcon[index].transform.localPosition = pos + Vector3.forward * iconYOffset;
			
			if(iconScale == Vector3.zero)
			{
				m_listSpriteIcon[index].MakePixelPerfect();
			}
			else
			{
				m_listSpriteIcon[index].transform.localScale = iconScale;
			}
		}
		
		// 보상 이미지 설정
		if(m_listSpriteIconGet.Count > index)
		{
			m_listSpriteIconGet[index].atlas = atlasUI.atlas;
			m_listSpriteIconGet[index].spriteName = iconGetName;
			m_listSpriteIconGet[index].MakePixelPerfect();
			Vector3 pos = m_listSpriteIconGet[index].transform.localPosition;
			m_listSpriteIconGet[index].transform.localPosition = pos + Vector3.forward * iconYOffset;
			
			if(iconScale == Vector3.zero)
			{
				m_listSpriteIconGet[index].MakePixelPerfect();
			}
			else
			{
				m_listSpriteIconGet[index].transform.localScale = iconScale;
			}
		}
	}

	/// <summary>
	/// 보상 아이템 얻기
	/// </summary>
	public void GetReward()
	{
		// 배열 유효성 검증
		if(m_rewardGet == null || m_rewardGet.Length <= m_getDay)
		{
			return;
		}
		
		// 띄우기
		m_rewardGet[m_getDay].SetActive(true);
		
		// The UIPanel added here is removed again by Init on the next open.
		if(m_rewardGet[m_getDay].GetComponent<UIPanel>() == null)
			m_rewardGet[m_getDay].AddComponent<UIPanel>();
		
		// 위치 조정
		Transform trans = m_rewardGet[m_getDay].transform;
		Vector3 pos = trans.localPosition;
		trans.localPosition = pos;
		
		// 보상 연출		
		UICommon_TweenPunchScale2 punchScale = m_rewardGet[m_getDay].GetComponent<UICommon_TweenPunchScale2>();
		
		// 없으면 생성
		if(punchScale == null)
			punchScale = m_rewardGet[m_getDay].AddComponent<UICommon_TweenPunchScale2>();
		
		// 없음
		if(punchScale == null)
			return;
		
		// The punch settings from the inspector are copied onto the tween before it starts, so
		// each showing uses the current values.
		punchScale.m_punchAmount = m_punchAmount;
		punchScale.m_punchTime = m_punchTime;
		punchScale.DoTweenPunchScale();
	}

	/// <summary>
	/// 확인 버튼을 킨다.
	/// </summary>
	public void ButtonActive()
	{
		Asset_Common.SetActivityChildUI(m_buttonOk, true);
	}
	#endregion

	public void SetRemainTime()
	{
		if(m_labelRemainTime == null)
			return;

		// The coroutine is stopped and started by name, so reopening the panel restarts one loop
		// instead of running two.
		StopCoroutine("UpdateRemainTime");
		StartCoroutine("UpdateRemainTime");
	}

	IEnumerator UpdateRemainTime()
	{
		if(m_labelRemainTime == null)
			yield break;

		CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
			yield break;

		// The start value is overwritten through the out parameter. If there is no event data, the
		// coroutine ends and the label keeps its old text.
		DateTime endTime = DateTime.UtcNow;

		// 5. 데일리 리셋 까지 남은 시간
		if(!EventManager.GetInstance().IsNewDailyEventData(out endTime))
			yield break;

		// 지역화
		LocalizeManager localManager = LocalizeManager.Instance;
		string remainText = localManager.GetText(7001009);
		string remainDayText = localManager.GetText(7001007);

		while (true) 
		{
			TimeSpan remainTime = endTime - DateTime.UtcNow;

			// Example: 0 days, 5 h, 7 min, 9 s left shows remainText followed by 05:07:09. 2 days
			// and any hours left shows the days text with 2 put in.
			if(remainTime.Days == 0)
				m_labelRemainTime.text = string.Format("{0} {1:00}:{2:00}:{3:00}", remainText, remainTime.Hours, remainTime.Minutes, remainTime.Seconds);
			else
				m_labelRemainTime.text = Asset_Common.GetReplaceTextNum(remainDayText, remainTime.Days.ToString());

			// The font is set again only when it differs, for example after the language changes
			// while the panel is open.
			if(m_labelRemainTime.font != localManager.GetFont())
			{
				m_labelRemainTime.font = localManager.GetFont();
			}

			// Updates once a second until SetRemainTime, Close or OnDestroy stops the coroutine.
			yield return new WaitForSeconds(1.0f);
		}
	}

}
