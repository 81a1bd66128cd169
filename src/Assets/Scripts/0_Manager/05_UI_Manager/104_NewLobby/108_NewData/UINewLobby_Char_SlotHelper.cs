/*
 * Drives one character slot in the lobby list: an icon pair, selection marks, price labels, and
 * the payment, buy and equip buttons. SetCharInfo stores the table row and tid and fills the
 * labels. When the network is on, it shows an owned character through CheckNetMainChar or puts an
 * unowned one into cash price mode. ButtonCash and ButtonMoney check the balance, play a
 * shrink-and-grow tween, and after 0.1 seconds switch the slot to the buy confirmation state.
 * ButtonBuy and the equip click send requests through NetManager. Selecting a slot goes through
 * the lobby manager to the character grid, which updates every slot.
 */
using UnityEngine;
using System;
using System.Collections;

public class UINewLobby_Char_SlotHelper : MonoBehaviour
{
	public UISprite				m_spriteCharIcon		=	null;	// 캐릭터 아이콘
	public UISprite				m_spriteCharOwnIcon		=	null;
	
	public GameObject			m_selectedObj			=	null;	// 선택했을때 표시되는 Object
	public GameObject			m_selectObj				=	null;
	public GameObject			m_ObjBtnBg				=	null;
	
	public GameObject				m_ObjBuy			=	null;
	public UIButtonMessage			m_buttonCash		=	null;	//캐쉬 아이템전용
	public UILabel					m_labelCash			=	null;
	
	public UIButtonMessage			m_buttonBuy			=	null;
	public UIButtonMessage			m_buttonMoney		=	null;	//일반 아이템 전용
	public UILabel					m_labelMoney		=	null;
	
	public GameObject			m_buttonUse				=	null;	//장착하기버튼
	public GameObject			m_ObjLock				=	null;	//자물쇠잠금장치
	public UILabel				m_labelOpen				=	null;	//아이템 해제 방법
	
	protected Asset_CharacterData m_charData			=	null;	// 캐릭터 Table Data
	protected string			m_charTID				=	null;	// Character TID
	protected Transform			m_thisTransform			=	null;	// 자신
		
	/// <summary>
	/// Read by SwapButton: ePrice shows the payment button, and eBuy shows the buy confirmation
	/// button.
	/// </summary>
	private Asset_Common.ButtonState	m_buttonState;	// 버튼 상태
	/// <summary>
	/// Set to eCash for every unowned character by SetCharInfo and ResetPriceButton, so SwapButton
	/// shows the cash button for them.
	/// </summary>
	private Asset_Common.PaymentType	m_buttonPayment;	// 결제방식 (현금 = 0, 캐쉬 = 1)
	

	// Get function
	public string GetCharTid()		{ return m_charTID; }
	
	private string	ReplaceOffIconName(string cdMainIconName)
	{
		// Derives the off sprite name by replacing "_Full", so "Hero_Full" becomes "Hero_Off". A
		// name without "_Full" comes back unchanged.
		return cdMainIconName.Replace("_Full", "_Off");
	}
	
	private string ReplaceOnIconName(string cdMainIconName)
	{
		return cdMainIconName.Replace("_Full", "_On");
	}
	
	//#########################################################################//
	//-----------------------------------//
	//           Unity Functions         //
	//-----------------------------------//
	
	/// <summary>
	/// [AWAKE]
	/// </summary>
	private void Awake()
	{
		// 자신
		m_thisTransform		= base.transform;
										
		// Icon 비활성화
		m_spriteCharOwnIcon.gameObject.SetActive(false);
		
		// 선택하면 Selected 보임.
		m_selectedObj.SetActive(false);
		
		m_selectObj.SetActive(false);
		
		if (m_ObjBtnBg != null)
			m_ObjBtnBg.SetActive(true);
		
		// Equip clicks go to OnButton. All purchase and equip buttons start hidden until
		// SetCharInfo or a refresh decides which to show.
		UIEventListener.Get(m_buttonUse, false).onClick	= OnButton;
		
		m_buttonBuy.gameObject.SetActive(false);
		m_buttonCash.gameObject.SetActive(false);
		m_buttonMoney.gameObject.SetActive(false);
		m_buttonUse.SetActive(false);
	}
	
	void OnEnable()
	{
		if (m_charData == null)
			return;
		
		// While the character is still locked, shows its first unlock condition in the current
		// localized font. m_charData stays null until SetCharInfo runs, so an enable before that
		// does nothing.
		if (!Asset_Common.CheckUnlock(m_charData.m_unlockDic))
		{
			m_labelOpen.text	= Asset_Common.GetFirstUnlockText(m_charData.m_unlockDic);
			m_labelOpen.font	= LocalizeManager.Instance.GetFont();
		}
	}

	/// <summary>
	/// Hides the lock and all purchase buttons. The equip button appears only when bIsActive is
	/// false, so the main character never offers equip.
	/// </summary>
	public void ActiveSlot(bool bIsActive)
	{
		m_ObjLock.SetActive(false);
		m_buttonBuy.gameObject.SetActive(false);
		m_buttonCash.gameObject.SetActive(false);
		m_buttonMoney.gameObject.SetActive(false);
		m_buttonUse.SetActive(!bIsActive);
	}
	
	/// <summary>
	/// Character Slot의 Character 정보 셋팅
	/// </summary>
	public void SetCharInfo(Asset_CharacterData tableCharData)
	{
		// 테이블의 캐릭터 정보 보관.
		m_charData = tableCharData;
		// The row and tid are kept for later passes: GetCharTid, the balance checks and the grid
		// refreshes read them.
		m_charTID	= m_charData.m_tid;
		
		// 획득 가능한 캐릭터일 때만 아래 수행
		if (Asset_Common.CheckUnlock(tableCharData.m_unlockDic))
		{
			// 머니 정보 보여줌
			m_labelMoney.text	= string.Format("{0:n0}", tableCharData.m_money);
		}
		else
		{
			// For a locked character, the cash price label is filled instead of the money label.
			m_labelCash.text	= string.Format("{0:n0}", tableCharData.m_cash);
		}
		
		// Icon 이미지 변경
		m_spriteCharIcon.spriteName		= ReplaceOffIconName(m_charData.m_mainIconName);
		
		// Icon 이미지 변경
		m_spriteCharOwnIcon.spriteName		= ReplaceOnIconName(m_charData.m_mainIconName);
		
		// With the network on, an owned character goes through CheckNetMainChar with all purchase
		// buttons hidden. An unowned one gets cash payment, and ResetButtonstate turns that into a
		// visible cash button. With the network off, only the labels and icons are set.
		if(GameConfig.Instance.m_onNetwork)
		{
			Shared.CCharData	userCharData	= NetManager.Instance.UserData.GetCharData(m_charTID);
			
			if (userCharData != null)
			{
				CheckNetMainChar();
				m_buttonMoney.gameObject.SetActive(false);
				m_buttonBuy.gameObject.SetActive(false);
				m_buttonCash.gameObject.SetActive(false);
				m_ObjLock.SetActive(false);
			}
			else
			{		
				m_buttonMoney.gameObject.SetActive(false);
				m_buttonPayment		= Asset_Common.PaymentType.eCash;
				ResetButtonstate();
				m_ObjLock.SetActive(false);
				m_labelCash.text	= string.Format("{0:n0}", m_charData.m_cash);
			}
		}
	}
	
	public void SelectSlot()
	{
		// Updates the detail panel first, then has the grid mark this slot and records the tid on
		// the selector.
		UILobbyManager.Instance.m_SelectorHelper.SetCharDetailInfo(m_charTID);
		
		UINewLobby_Char_Grid	charGrid			= UILobbyManager.Instance.m_uiNewSelectorChar.m_charGrid;
		if (charGrid == null)
			return;
		
		charGrid.SelectCharSlot(m_charTID);
		UILobbyManager.Instance.m_uiNewSelectorChar.m_selectSlotTid	= m_charTID;
	}
	
	public void CheckNetMainChar()
	{
		Shared.CUserData pUserData	= NetManager.Instance.UserData;
		if (pUserData == null)
			return;
		
		// The main character shows its owned icon and selected mark, hides the button background
		// and equip button, and refreshes the detail panel. Any other slot goes back to the plain
		// icon and shows the equip button through ActiveSlot(false).
		if (m_charTID == pUserData.MainCharID)
		{
			// 기본 아이콘 꺼줌
			m_spriteCharIcon.gameObject.SetActive(false);
			m_spriteCharOwnIcon.gameObject.SetActive(true);			
			
			// 선택 표시 하기.
			m_selectedObj.SetActive(true);
			if (m_ObjBtnBg != null)
				m_ObjBtnBg.SetActive(false);
						
			ActiveSlot(true);
			
			UILobbyManager.Instance.m_SelectorHelper.SetCharDetailInfo(m_charTID);
		}
		else
		{
			m_spriteCharIcon.gameObject.SetActive(true);
			m_spriteCharOwnIcon.gameObject.SetActive(false);
			
			m_selectedObj.SetActive(false);
			if (m_ObjBtnBg != null)
				m_ObjBtnBg.SetActive(true);
			
			ActiveSlot(false);
		}
	}	
	
	/// <summary>
	/// Returns true only when the network is on and the money covers the price. For example, a
	/// balance of 500 against a price of 800 opens the gold message box and returns false.
	/// </summary>
	private bool CheckMoney()
	{
		if(!GameConfig.Instance.m_onNetwork)
			return false;
		
		Shared.CUserData	pUserData	= NetManager.Instance.UserData;
		if (pUserData == null)
			return false;
		
		if (pUserData.Money < m_charData.m_money)
		{
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Gold();
			return	false;
		}
		return	true;
	}
	
	/// <summary>
	/// Same check against the cash balance and cash price. A shortfall opens the cash message box
	/// instead.
	/// </summary>
	private bool CheckCash()
	{
		if(!GameConfig.Instance.m_onNetwork)
			return false;
		Shared.CUserData	pUserData	= NetManager.Instance.UserData;
		if (pUserData == null)
			return false;
		
		if (pUserData.Cash < m_charData.m_cash)
		{
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
			return	false;
		}
		return	true;
	}
	
	/// <summary>
	/// Applies the same owned and unowned split as the online part of SetCharInfo, and also hides
	/// the equip button. The grid calls it on slots that lose the selection.
	/// </summary>
	public void ResetPriceButton()
	{
		Shared.CCharData	userCharData	= NetManager.Instance.UserData.GetCharData(m_charTID);

		if (userCharData != null)
		{
			m_buttonMoney.gameObject.SetActive(false);
			m_buttonBuy.gameObject.SetActive(false);
			m_buttonCash.gameObject.SetActive(false);
			m_ObjLock.SetActive(false);
		}
		else
		{
			m_buttonMoney.gameObject.SetActive(false);
			m_buttonPayment		= Asset_Common.PaymentType.eCash;
			ResetButtonstate();
			m_ObjLock.SetActive(false);
			m_labelCash.text	= string.Format("{0:n0}", m_charData.m_cash);
		}
		
		m_buttonUse.SetActive(false);
	}
	
	/// <summary>
	/// Shows the owned icon and hides every button on the slot.
	/// </summary>
	public void RefreshSlotByNet()
	{
		m_spriteCharOwnIcon.gameObject.SetActive(true);
		m_buttonUse.SetActive(false);
		m_ObjLock.SetActive(false);
		m_buttonBuy.gameObject.SetActive(false);
		m_buttonCash.gameObject.SetActive(false);
		m_buttonMoney.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Leaves only the equip button visible.
	/// </summary>
	public void RefreshSlotActive()
	{
		m_buttonUse.SetActive(true);
		m_ObjLock.SetActive(false);
		m_buttonBuy.gameObject.SetActive(false);
		m_buttonCash.gameObject.SetActive(false);
		m_buttonMoney.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Grows m_ObjBuy from 0.7 to full scale over 0.1 seconds, and the tween then calls
	/// DoTweenPunchScale on it. m_ObjBuy needs a TweenScale component.
	/// </summary>
	public void OnTween()
	{
		if (m_ObjBuy == null)
			return;
		
		TweenScale	tween	= m_ObjBuy.GetComponent<TweenScale>();
		tween.enabled		= true;
		tween.duration		= 0.1f;
		tween.from			= new Vector3(0.7f, 0.7f, 0.7f);
		tween.to			= Vector3.one;
		tween.eventReceiver	= m_ObjBuy;
		tween.callWhenFinished = "DoTweenPunchScale";
		tween.Reset();
	}
	
	/// <summary>
	/// Shrinks m_ObjBuy to 0.7 with the finish callback cleared, waits out the same 0.1 seconds,
	/// then grows it back through OnTween.
	/// </summary>
	public IEnumerator OffTween()
	{
		if (m_ObjBuy == null)
			yield break;
		
		TweenScale	tween	= m_ObjBuy.GetComponent<TweenScale>();
		tween.eventReceiver		= null;
		tween.callWhenFinished	= string.Empty;
		tween.enabled			= true;
		tween.duration			= 0.1f;
		tween.from				= Vector3.one;
		tween.to				= new Vector3(0.7f, 0.7f, 0.7f);
		tween.Reset();
		yield return new WaitForSeconds(0.1f);
		
		OnTween();
	}
	
	/// <summary>
	/// Button 상태에 따른 타입별 설정
	/// </summary>
	public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
	{
		// The state is stored at once, but the buttons swap only after the same 0.1 seconds that
		// OffTween uses for its shrink.
		m_buttonState = buttonState;
		yield return	new WaitForSeconds(0.1f);	
		SwapButton();
	}	
	
	/// <summary>
	/// Only a character that is neither the main one nor in CharList (matched by CharID) returns to
	/// price state. Owned slots are left as they are.
	/// </summary>
	public void ResetButtonstate()
	{
		Shared.CUserData	pUserData	= NetManager.Instance.UserData;
		if (pUserData == null)
			return;
		
		if (m_charTID == pUserData.MainCharID)
			return;
		
		if (pUserData.CharList.Exists(e => {return e.CharID == m_charTID;}) == true)
			return;
		
		m_buttonState	= Asset_Common.ButtonState.ePrice;
		SwapButton();
	}
	
	/// <summary>
	/// ePrice hides the buy button and shows the button for m_buttonPayment, and eBuy does the
	/// reverse; any other state changes nothing. Only the button for the current payment type is
	/// toggled, so the other payment button keeps its state.
	/// </summary>
	public void SwapButton()
	{
		// 버튼 상태가 구입 버튼 일 때,
		if(m_buttonState == Asset_Common.ButtonState.ePrice)
		{
			// 구입 스프라이트 활성화
			m_buttonBuy.gameObject.SetActive(false);
			
			// 버튼의 결제 타입이 캐쉬 방식일 때
			if (m_buttonPayment == Asset_Common.PaymentType.eCash)
			{
				if(m_buttonCash != null)
				{
					// 캐쉬 스프라이트 활성화
					m_buttonCash.gameObject.SetActive(true);
				}
			}
			// 버튼의 결제 타입이 현금 방식 일 때
			else if(m_buttonPayment == Asset_Common.PaymentType.eGold)
			{
				if(m_buttonMoney != null)
				{
					// 현금 스프라이트 활성화
					m_buttonMoney.gameObject.SetActive(true);						
				}
			}
		}
		// 버튼 상태가 확정 버튼일 때
		else if(m_buttonState == Asset_Common.ButtonState.eBuy)
		{
			// 구입 스프라이트 활성화
			m_buttonBuy.gameObject.SetActive(true);
			
			// 버튼의 결제 타입이 캐쉬 방식일 때
			if (m_buttonPayment == Asset_Common.PaymentType.eCash)
			{
				if (m_buttonCash != null)
				{
					// 캐쉬 스프라이트 비활성화
					m_buttonCash.gameObject.SetActive(false);
				}
			}
			// 버튼의 결제 타입이 현금 방식 일 때
			else if(m_buttonPayment == Asset_Common.PaymentType.eGold)
			{
				if(m_buttonMoney != null)
				{
					// 현금 스프라이트 비활성화
					m_buttonMoney.gameObject.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Any click selects this slot. A click on the equip button also sends a select request for
	/// this tid and hides the button until a refresh shows it again.
	/// </summary>
	private void OnButton(GameObject	go)
	{
		SelectSlot();
		if (go == m_buttonUse)
		{
			// 장착하기 버튼
			NetManager.Instance.C2P_RequestSelect(0, m_charTID);
			m_buttonUse.SetActive(false);
			return;
		}
	}
		
	/// <summary>
	/// 캐쉬 버튼 클릭 시 행동 핸들
	/// </summary>
	private void ButtonCash()
	{
		// Selection and the press tween happen even when the cash check fails. Only a sufficient
		// balance moves the slot to the buy state.
		SelectSlot();
			
		StartCoroutine(OffTween());
		
		if(!CheckCash())
			return;
		
		// 버튼 구입 모드로 전환
		StartCoroutine(SetButtonData(Asset_Common.ButtonState.eBuy));
	}
	
	/// <summary>
	/// 구입 버튼 클릭 시 행동 핸들
	/// </summary>
	private void ButtonBuy()
	{
		// Confirms the purchase of this tid through NetManager after selecting the slot.
		SelectSlot();
		NetManager.Instance.C2P_RequestBuy(2, m_charTID, 0);
	}
	
	/// <summary>
	/// 현금 버튼 클릭 시 행동 핸들
	/// </summary>
	private void ButtonMoney()
	{
		// Same flow as ButtonCash, but checked against the money balance and price.
		SelectSlot();
		StartCoroutine(OffTween());
		
		if(!CheckMoney())
			return;
		
		// 버튼 구입 모드로 전환
		StartCoroutine(SetButtonData(Asset_Common.ButtonState.eBuy));
	}
}
