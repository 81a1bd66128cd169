/*
 * Runs one shop slot that buys gold with in-game cash. InitSlot, called from Awake, reads the
 * table entry for m_goldTid, shows the amount and buy label, and passes the cash value to
 * SetPrice. SetPrice stores the price in effect in m_price, using the sale price when a sale event
 * applies. CheckMoney compares the user's cash with m_price and swaps to the buy button after the
 * tween. BuyMoney sends the Money buy request only from that buy state.
 */
using UnityEngine;
using System.Collections;

public class UINewLobby_Gold_SlotHelper : MonoBehaviour
{
	public GameObject m_tweenButton;
	public UIButtonMessage m_priceButton;
	public UIButtonMessage m_buyButton;
	
	public string m_goldTid;
	public UILabel m_labelBuy;
	public UILabel m_labelAmount;
	public UILabel m_labelPrice;
	public GameObject m_Sale;
	public UILabel m_labelSale;
	
	/// <summary>
	/// Overwritten by SetPrice; this is the amount CheckMoney compares with the user's cash.
	/// </summary>
	public int m_price;

	protected Asset_Common.ButtonState m_buttonState;
	protected Asset_GoldData m_goldData;

	// Use this for initialization
	public void Awake()
	{		
		InitSlot();		
	}

	public void InitSlot()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return;
		}
		
		if (string.IsNullOrEmpty(m_goldTid))
		{
			return;
		}

		if (AssetTable.Instance.m_goldTable == null)
		{
			return;
		}

		Asset_GoldData assetGoldData = AssetTable.Instance.m_goldTable.GetAssetData(m_goldTid);
		if (assetGoldData == null)
		{
			return;
		}
		// Cached only after every lookup succeeds, so an early return keeps any earlier entry.
		m_goldData = assetGoldData;


		LocalizeManager localizeManager = LocalizeManager.Instance;
		m_labelAmount.text = string.Format("{0:n0}", m_goldData.m_goldAmount);
		localizeManager.SetLabel(m_labelBuy, 3009);
		
		SetPrice(m_goldData.m_cashValue);
	}

	/// <summary>
	/// Like the heart slot, but it also records the price in effect. A cash value of 50 with a sale
	/// value of 40 sets m_price to 40 and shows "50" as the sale label. Without a main shop helper,
	/// it returns before m_price is changed.
	/// </summary>
	public void SetPrice(int iPrice)
	{
		MainShop_Helper mainShopHelper = UILobbyManager.Instance.m_MainShopHelper;
		if (mainShopHelper == null)
		{
			return;
		}
		
		int eventValue = EventManager.GetInstance().GetSaleEventValue(m_goldTid, iPrice);
		if (eventValue > 0)
		{
			m_price = eventValue;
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
			m_price = iPrice;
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

	public void OnTween()
	{
		TweenScale tweenScale = m_tweenButton.GetComponent<TweenScale>();
		tweenScale.enabled = true;
		tweenScale.duration = 0.1f;
		tweenScale.from = new Vector3(0.7f, 0.7f, 0.7f);
		tweenScale.to = Vector3.one;		
		tweenScale.eventReceiver = m_tweenButton;
		tweenScale.callWhenFinished = "DoTweenPunchScale";		
		tweenScale.Reset();
	}

	public IEnumerator OffTween()
	{
		TweenScale tween = m_tweenButton.GetComponent<TweenScale>();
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
	
	public void SwapButton()
	{
		if (m_buttonState == Asset_Common.ButtonState.ePrice)
		{
			m_priceButton.gameObject.SetActive(true);
			m_buyButton.gameObject.SetActive(false);
		}
		else
		if (m_buttonState == Asset_Common.ButtonState.eBuy)
		{
			m_priceButton.gameObject.SetActive(false);
			m_buyButton.gameObject.SetActive(true);
		}
	}
	
	public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
	{
		yield return new WaitForSeconds(0.1f);
		SwapButton();
	}
	
	/// <summary>
	/// The tween and the gold button refresh run before the cash check. If cash is below m_price, a
	/// cash message box opens and the state stays unchanged.
	/// </summary>
	public void CheckMoney()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return;
		}
		
		StartCoroutine(OffTween());
		UILobbyManager.Instance.m_MainShopHelper.RefreshGoldButton(m_goldTid);		
		
		Shared.CUserData userData = NetManager.Instance.UserData;
		int nowHaveCash = userData.Cash;		
		if (nowHaveCash < m_price)
		{
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
			return;
		}
		
		m_buttonState = Asset_Common.ButtonState.eBuy;
		StartCoroutine(SetButtonData(m_buttonState));
	}
	
	/// <summary>
	/// The first tap only swaps the buttons; the request is sent on a tap made in the eBuy state.
	/// </summary>
	public void BuyMoney()
	{
		if (m_buttonState == Asset_Common.ButtonState.eBuy)
		{
			//구입에 대한 요청
			NetManager.Instance.C2P_RequestBuy(type: (byte) Packet_C2P.BuyType.Money, uid: m_goldTid, menu_pos: 0);
		}
	}

	/// <summary>
	/// Moves any state other than ePrice back to ePrice, with the button scale reset to 1.
	/// </summary>
	public void ResetButtonstate()
	{
		if (m_buttonState == Asset_Common.ButtonState.ePrice)
		{
			return;
		}
		
		m_buttonState = Asset_Common.ButtonState.ePrice;
		m_tweenButton.transform.localScale = Vector3.one;
		SwapButton();		
	}
}
