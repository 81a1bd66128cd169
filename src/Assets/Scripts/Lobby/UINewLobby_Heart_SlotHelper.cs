/*
 * Runs one shop slot that buys hearts with in-game cash. It shows the slot's price, using a sale
 * price when one applies, and handles a two-tap flow. The first tap plays a shrink-and-grow tween,
 * checks the user's cash and swaps the price button for the buy button. The second tap sends the
 * buy request. m_buttonState links CheckMoney, SwapButton and ResetButtonState. For the
 * IncreaseMaxHeart buy type, CheckIncreaseMaxHeart locks the slot once the user's flag is on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UINewLobby_Heart_SlotHelper : MonoBehaviour
{
	public GameObject m_buttonTween;
	public UIButtonMessage m_buttonPrice;
	public UIButtonMessage m_buttonBuy;	
	
	public UILabel m_labelPrice;
	public UILabel m_labelBuy;
	public UISprite m_imgBuy;

	/// <summary>
	/// Not serialized, so these are only set at runtime, through SetHeartSlotInfo.
	/// </summary>
	[System.NonSerialized] public byte m_slotBuyType;
	[System.NonSerialized] public int m_slotBuyPrice;

	public string m_heartTid;
	public GameObject m_Sale;
	public UILabel m_labelSale;
	
	/// <summary>
	/// ePrice shows the price button and eBuy shows the buy button. eNone marks a locked
	/// IncreaseMaxHeart slot, which ResetButtonState leaves alone.
	/// </summary>
	protected Asset_Common.ButtonState m_buttonState;

	private void Awake()
	{	
	}	
	
	/// <summary>
	/// The plain price label written here can be replaced right away, because CheckIncreaseMaxHeart
	/// calls SetPrice or locks the slot.
	/// </summary>
	public void SetHeartSlotInfo(byte slotBuyType, int slotPrice)
	{
		m_slotBuyType = slotBuyType;
		m_slotBuyPrice = slotPrice;
		if (m_labelPrice)
		{
			m_labelPrice.text = string.Format("{0}", slotPrice);
		}
		CheckIncreaseMaxHeart();
	}

	/// <summary>
	/// Only hides the sale badge, and does nothing when the lobby has no main shop helper.
	/// </summary>
	public void InitSale()
	{
		MainShop_Helper mainShopHelper = UILobbyManager.Instance.m_MainShopHelper;
		if (mainShopHelper == null)
		{
			return;
		}
		if (m_Sale != null)
		{
			m_Sale.SetActive(false);				
		}
	}

	/// <summary>
	/// A positive event value is treated as the sale price. For example, iPrice 100 with event
	/// value 80 shows "100" in the sale label and "80" as the price. Zero or less hides the badge
	/// and shows iPrice.
	/// </summary>
	public void SetPrice(int iPrice)
	{
		MainShop_Helper mainShopHelper = UILobbyManager.Instance.m_MainShopHelper;
		if (mainShopHelper == null)
		{
			return;
		}

		int eventValue = EventManager.GetInstance().GetSaleEventValue(m_heartTid, iPrice);
		if (eventValue > 0)
		{
			if (m_Sale != null)
			{
				m_Sale.SetActive(true);				
			}
		
			if (m_labelSale != null)
			{
				m_labelSale.text = iPrice.ToString();
			}

			if (m_labelPrice != null)
			{
				m_labelPrice.text = eventValue.ToString();
			}			
		}
		else
		{
			if (m_Sale != null)
			{
				m_Sale.SetActive(false);				
			}
		
			if (m_labelSale != null)
			{
				m_labelSale.text = string.Empty;
			}

			if (m_labelPrice != null)
			{
				m_labelPrice.text = iPrice.ToString();
			}
		}
	}

	/// <summary>
	/// Grows the button from 0.7 to full scale in 0.1 s, then has m_buttonTween receive
	/// DoTweenPunchScale. Reset restarts the tween with these settings.
	/// </summary>
	public void OnTween()
	{
		TweenScale tweenScale = m_buttonTween.GetComponent<TweenScale>();
		tweenScale.enabled = true;
		tweenScale.duration = 0.1f;
		tweenScale.from = new Vector3(0.7f, 0.7f, 0.7f);
		tweenScale.to = Vector3.one;
		tweenScale.eventReceiver = m_buttonTween;
		tweenScale.callWhenFinished = "DoTweenPunchScale";
		tweenScale.Reset();
	}

	/// <summary>
	/// Clears the finish callback so the shrink half does not trigger the punch. It shrinks to 0.7,
	/// waits the same 0.1 s, then grows back through OnTween.
	/// </summary>
	public IEnumerator OffTween()
	{
		TweenScale tween = m_buttonTween.GetComponent<TweenScale>();
		tween.eventReceiver = null;
		tween.callWhenFinished = string.Empty;
		tween.enabled = true;
		tween.duration = 0.1f;		
		tween.from = Vector3.one;
		tween.to = new Vector3(0.7f, 0.7f, 0.7f);
		
		tween.Reset();
		yield return new WaitForSeconds(0.1f);
		OnTween();
	}
	
	/// <summary>
	/// Only ePrice and eBuy change visibility; any other state leaves both buttons as they are.
	/// </summary>
	public void SwapButton()
	{
		if (m_buttonState == Asset_Common.ButtonState.ePrice)
		{
			m_buttonPrice.gameObject.SetActive(true);
			m_buttonBuy.gameObject.SetActive(false);
		}
		else
		if (m_buttonState == Asset_Common.ButtonState.eBuy)
		{
			m_buttonPrice.gameObject.SetActive(false);
			m_buttonBuy.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// The 0.1 s wait matches the shrink in OffTween, so the swap happens while the button is
	/// small. It swaps by m_buttonState.
	/// </summary>
	public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
	{
		yield return new WaitForSeconds(0.1f);
		SwapButton();
	}
	
	/// <summary>
	/// First-tap handler. Before the cash check, the IncreaseMaxHeart price goes through
	/// GetEventDiscount. When cash is short, a message box opens and the state stays unchanged. The
	/// tween starts before user data is checked.
	/// </summary>
	public void CheckMoney()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return;
		}
		
		StartCoroutine(OffTween());
		
		Shared.CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
			return;
		}
		
		UILobbyManager.Instance.m_MainShopHelper.RefreshHeartButton(m_slotBuyType);
		
		int price = m_slotBuyPrice;
		if (m_slotBuyType == (byte)Packet_C2P.BuyType.IncreaseMaxHeart)
		{
			price = EventManager.GetInstance().GetEventDiscount(m_slotBuyPrice);
		}
		
		int nowHaveCash = userData.Cash;		
		if (nowHaveCash < price)
		{
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
			return;
		}

		m_buttonState = Asset_Common.ButtonState.eBuy;
		StartCoroutine(SetButtonData(m_buttonState));
	}

	/// <summary>
	/// Returns a slot in the buy state to the price state. It stops early if CheckIncreaseMaxHeart
	/// reports a locked slot. The scale is reset to 1 to undo any tween in progress.
	/// </summary>
	public void ResetButtonState()
	{
		if (m_buttonState == Asset_Common.ButtonState.ePrice || m_buttonState == Asset_Common.ButtonState.eNone)
		{
			return;
		}
		

		if (CheckIncreaseMaxHeart())
		{
			return;
		}
		
		m_buttonState = Asset_Common.ButtonState.ePrice;
		m_buttonTween.transform.localScale = Vector3.one;
		SwapButton();

		m_buttonPrice.gameObject.SetActive(true);
		m_buttonBuy.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns true only for an IncreaseMaxHeart slot whose flag is on. In that case it hides the
	/// sale badge, sets eNone and shows a disabled buy button with text 3018. Otherwise it
	/// refreshes the price, and for IncreaseMaxHeart it re-enables the buy visuals with text 3009.
	/// </summary>
	public bool CheckIncreaseMaxHeart()
	{
		if (m_slotBuyType == (byte)Packet_C2P.BuyType.IncreaseMaxHeart)
		{
			Shared.CUserData pUserData = NetManager.Instance.UserData;
			if (pUserData != null && pUserData.IncreaseMaxHeartFlag == (int)Shared.CGameDefine.FLAG_ON)
			{
				InitSale();
				m_buttonState = Asset_Common.ButtonState.eNone;
				LocalizeManager.Instance.SetLabel(m_labelBuy, 3018);
				m_buttonPrice.gameObject.SetActive(false);
				m_buttonBuy.gameObject.SetActive(true);

				Asset_Common.SetActivityUI(m_buttonBuy.gameObject, false);
				Asset_Common.SetActivityUI(m_labelBuy.gameObject, false);
				Asset_Common.SetActivityUI(m_imgBuy.gameObject, false);
				return true;
			}
			else
				SetPrice(m_slotBuyPrice);
		
			LocalizeManager.Instance.SetLabel(m_labelBuy, 3009);
			Asset_Common.SetActivityUI(m_buttonBuy.gameObject, true);
			Asset_Common.SetActivityUI(m_labelBuy.gameObject, true);
			Asset_Common.SetActivityUI(m_imgBuy.gameObject, true);
		}
		else
		{
			SetPrice(m_slotBuyPrice);
		}

		return false;
	}

	public void OnRefillMaxHeart()
	{
		// Sends the request without a local cash check; the uid is empty and the menu position is
		// 0.
		NetManager.Instance.C2P_RequestBuy((byte) Packet_C2P.BuyType.RefillMaxHeart, string.Empty, 0);
	}

	public void OnIncreaseMaxHeart()
	{
		NetManager.Instance.C2P_RequestBuy((byte) Packet_C2P.BuyType.IncreaseMaxHeart, string.Empty, 0);
	}
}
