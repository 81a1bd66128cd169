/*
 * Runs one real-money shop slot, set by m_type to either a cash pack or a VIP subscription.
 * InitSlot fills the labels from the cash table on Start, OnEnable and OnLocalize. A VIP slot
 * switches between a buy view and an active view with days remaining, and Update refreshes it once
 * the VIP period ends. Buying depends on the country code. With "KR", a withdrawal confirmation
 * opens whose buttons call BuyMoney, BuyCancel and Detail on this object by name. Otherwise the
 * two-tap price-to-buy swap is used, and BuyMoney starts the billing purchase.
 */
using UnityEngine;
using System.Collections;

public class UINewLobby_Cash_SlotHelper : MonoBehaviour
{
	/// <summary>
	/// With None, InitSlot does nothing.
	/// </summary>
	public enum eType
	{
		None,
		Cash,
		Vip
	}
	public eType m_type = eType.None;

	public string m_cashTid;
	public GameObject m_tweenButton;	
	public GameObject m_ButtonBg;
	public GameObject m_priceButton;
	public GameObject m_buyButton;
	public UILabel m_labelAmount;
	public UILabel m_labelPrice;
	
	public GameObject m_Bonus;
	public UISprite m_imgBonus;
	public UILabel m_labelBonus;
	
	public UILabel m_labelVipRemain;
	public UILabel m_labelDays;
	
	public GameObject m_goBuy;
	public UILabel m_labelVipCashCount;
	public UILabel m_labelVipCashDailyCountBuy;	
	public GameObject m_goResult;
	public UILabel m_labelVipCashDailyCountResult;
	public UILabel m_labelVipExpCount;

	protected Asset_Common.ButtonState m_buttonState;
	/// <summary>
	/// True while VIP was active at the last InitSlotVip; Update only polls for expiry while it is
	/// set.
	/// </summary>
	private bool m_buyVip = false;

	// Use this for initialization
	public void Awake()
	{
		if (m_priceButton != null)
		{
			UIButtonScale uIButtonScale = m_priceButton.GetComponent<UIButtonScale>();
			if (uIButtonScale != null)
			{				
				uIButtonScale.enabled = PluginManager.Instance.GetCountryCode() == "KR";
			}
		}
	}

	// Use this for initialization
	public void Start()
	{
		InitSlot();		
	}

	/// <summary>
	/// Refreshes labels and VIP state each time the slot is re-enabled, in addition to Start.
	/// </summary>
	public void OnEnable()
	{
		InitSlot();
	}	

	/// <summary>
	/// Once VipEndDate passes, InitSlotVip clears m_buyVip, so the refresh happens once and polling
	/// stops.
	/// </summary>
	public void Update()
	{		
		if (m_buyVip == false || m_type != eType.Vip)
		{
			return;
		}

		Shared.CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
			return;
		}
		if (userData.VipEndDate < System.DateTime.UtcNow)
		{
			InitSlotVip();
		}
	}

	/// <summary>
	/// Received as a message; rebuilds all slot texts so the localized strings are fetched again.
	/// </summary>
	private void OnLocalize()
	{
		InitSlot();
	}

	public void InitSlot()
	{
		if (m_type == eType.Cash)
		{
			InitSlotCash();	
		}
		else
		if (m_type == eType.Vip)
		{
			InitSlotVip();
		}		
	}

	/// <summary>
	/// Returns silently if offline, or if user data, the table or the VIP entry is missing. The buy
	/// view is shown when the current UTC time is after VipEndDate; otherwise the active view is
	/// shown with the days remaining.
	/// </summary>
	public void InitSlotVip()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return;
		}
		
		Shared.CUserData userData = NetManager.Instance.UserData;
		if (userData == null)
		{
			return;
		}

		Asset_Cash assetCash = AssetTable.Instance.m_cashTable;
		if (assetCash == null)
		{
			return;
		}

		Asset_VipData assetVipData = assetCash.GetAssetVipData(m_cashTid);
		if (assetVipData == null)
		{
			return;
		}

		LocalizeManager localizeManager = LocalizeManager.Instance;
		if (m_labelPrice != null)
		{	
			string strDollar = string.Format("{0}", assetVipData.m_doller);
			m_labelPrice.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(3017), strDollar);
		}

		if (m_labelDays != null)
		{			
			m_labelDays.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(7001004), assetVipData.m_days.ToString());
		}

		System.DateTime startTime = System.DateTime.UtcNow;		
		if (startTime > userData.VipEndDate)
		{
			m_buyVip = false;
			if (m_buyButton != null)
			{
				m_buyButton.SetActive(true);
			}

			if (m_goBuy != null)
			{
				m_goBuy.SetActive(true);
			}

			if (m_goResult != null)
			{
				m_goResult.SetActive(false);
			}			
		}
		else
		{
			m_buyVip = true;
			if (m_buyButton != null)
			{
				m_buyButton.SetActive(false);
			}
			
			if (m_goBuy != null)
			{
				m_goBuy.SetActive(false);
			}
			
			if (m_goResult != null)
			{
				m_goResult.SetActive(true);								
			}
			
			if (m_labelVipRemain != null)
			{
				m_labelVipRemain.font = localizeManager.GetFont();
				System.TimeSpan timeSpan = userData.VipEndDate - startTime;
				// TimeSpan.Days truncates, so 2 days 5 hours shows 2, and anything under one day
				// shows 1 instead of 0.
				if (timeSpan.Days < 1)
				{					
					m_labelVipRemain.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(7001007), 1.ToString());	
				}
				else
				{
					m_labelVipRemain.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(7001007), timeSpan.Days.ToString());	
				}			
			}
		}

		SetRewardValue(m_labelVipCashCount, assetVipData.m_amount);
		SetRewardValue(m_labelVipCashDailyCountBuy, assetVipData.m_cashCount);		
		SetRewardValue(m_labelVipCashDailyCountResult, assetVipData.m_cashCount);		
		// Multiplying by 100.0f produces a float, so the float overload is used; 0.25 would show
		// as "  25".
		SetRewardValue(m_labelVipExpCount, assetVipData.m_expCount * 100.0f);		
	}

	/// <summary>
	/// Null labels are skipped. The n0 format adds group separators and no decimals, so 1500 shows
	/// as "X 1,500" under a culture that uses commas.
	/// </summary>
	public void SetRewardValue(UILabel _label, int _value)
	{
		if (_label == null)
		{
			return;
		}
		_label.text = string.Format("X {0:n0}", _value);
	}

	public void SetRewardValue(UILabel _label, float _value)
	{
		if (_label == null)
		{
			return;
		}
		_label.text = string.Format("  {0:f0}", _value);	
	}

	/// <summary>
	/// Shows the dollar price through text 3017 and the cash amount with group separators, then
	/// sets the bonus badge.
	/// </summary>
	public void InitSlotCash()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return;
		}
		
		if (string.IsNullOrEmpty(m_cashTid))
		{
			return;
		}
		
		Asset_Cash assetCash = AssetTable.Instance.m_cashTable;
		if (assetCash == null)
		{
			return;
		}
		
		Asset_CashData assetCashData = assetCash.GetAssetData(m_cashTid);
		if (assetCashData == null)
		{
			return;
		}
		
		LocalizeManager localizeManager = LocalizeManager.Instance;
		string strDollar = string.Format("{0}", assetCashData.m_dollar);
		m_labelPrice.text = Asset_Common.GetReplaceTextNum(localizeManager.GetText(3017), strDollar);
		m_labelAmount.text = string.Format("{0:n0}", assetCashData.m_cashAmount);
		SetBonus();
	}

	/// <summary>
	/// The badge appears only for a bonus event of type money or cash. A money type selects the
	/// second sprite and the helper's money color and scale; cash selects the cash ones. int.Parse
	/// throws if the event value is not an integer. No event, or any other type, hides the badge
	/// and clears its label.
	/// </summary>
	public void SetBonus()
	{
		MainShop_Helper mainShopHelper = UILobbyManager.Instance.m_MainShopHelper;
		if (mainShopHelper == null)
		{
			return;
		}
		Shared.CAssetData eventValue = EventManager.GetInstance().GetBonusEventValue(m_cashTid);
		if (eventValue != null)
		{	
			if (string.Compare(eventValue.Type, Shared.CGameDefine.ITEMTYPE.money.ToString()) == 0 ||
			    string.Compare(eventValue.Type, Shared.CGameDefine.ITEMTYPE.cash.ToString()) == 0)
			{
				if (m_Bonus != null)
				{
					m_Bonus.SetActive(true);
				}
				
				bool bMoney = (string.Compare(eventValue.Type, Shared.CGameDefine.ITEMTYPE.money.ToString()) == 0);
				
				if (m_imgBonus != null)
				{
					m_imgBonus.spriteName = bMoney ? "UI_Event_Bonus_Txt2" : "UI_Event_Bonus_Txt1";
					m_imgBonus.MakePixelPerfect();
				}
				
				if (m_labelBonus != null)
				{				
					m_labelBonus.text = string.Format("+{0:n0}", int.Parse(eventValue.Value));
					m_labelBonus.color = bMoney ? mainShopHelper.m_colorMoney : mainShopHelper.m_colorCash;
					m_labelBonus.transform.localScale = bMoney ? mainShopHelper.m_vScaleMoney : mainShopHelper.m_vScaleCash;
				}
				return;
			}
		}
		
		if (m_Bonus != null)
		{
			m_Bonus.SetActive(false);
		}
		if (m_labelBonus != null)
		{
			m_labelBonus.text = string.Empty;
		}
	}

	public void OnTween()
	{
		if (m_tweenButton == null)
		{
			return;
		}

		TweenScale tweenScale = m_tweenButton.GetComponent<TweenScale>();
		tweenScale.enabled = true;
		tweenScale.duration = 0.1f;
		tweenScale.from = new Vector3(0.7f, 0.7f, 0.7f);
		tweenScale.to = Vector3.one;		
		tweenScale.eventReceiver = m_tweenButton;
		tweenScale.callWhenFinished = "DoTweenPunchScale";		
		tweenScale.Reset();
	}

	/// <summary>
	/// Stops at once when there is no tween button; otherwise it shrinks, waits 0.1 s and grows
	/// back through OnTween.
	/// </summary>
	public IEnumerator OffTween()
	{
		if (m_tweenButton == null)
		{
			yield break;
		}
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
	
	/// <summary>
	/// Does nothing unless both button objects are assigned.
	/// </summary>
	public void SwapButton()
	{
		if (m_priceButton == null || m_buyButton == null)
		{
			return;
		}
		if (m_buttonState == Asset_Common.ButtonState.ePrice)
		{
			m_priceButton.SetActive(true);
			m_buyButton.SetActive(false);
		}
		else
		if (m_buttonState == Asset_Common.ButtonState.eBuy)
		{
			m_priceButton.SetActive(false);
			m_buyButton.SetActive(true);
		}
	}
	
	public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
	{
		yield return new WaitForSeconds(0.1f);
		SwapButton();
	}
	
	/// <summary>
	/// First-tap handler. Nothing happens offline, before billing is created, or while VIP is still
	/// active. With "KR", the amount text is built from texts 3019 and 3004 and the confirmation
	/// dialog opens. Otherwise the slot moves to eBuy with no balance check, since payment goes
	/// through billing.
	/// </summary>
	public void CheckMoney()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return;
		}
		if (BillingManager.Instance.IsCreated == false)
		{
			return;
		}
		
		if (m_type == eType.Vip)
		{
			//VIP가 유효하면 이미 구매한 상태..
			Shared.CUserData userData = NetManager.Instance.UserData;
			if (userData != null && userData.VipEndDate > System.DateTime.UtcNow)
			{
				return;
			}
		}

		if (PluginManager.Instance.GetCountryCode() == "KR")
		{
			Asset_Cash assetCash = AssetTable.Instance.m_cashTable;
			if (assetCash == null)
			{
				return;
			}
			
			Asset_CashData assetCashData = assetCash.GetAssetData(m_cashTid);
			if (assetCashData == null)
			{
				return;
			}
			
			LocalizeManager localizeManager = LocalizeManager.Instance;
			string withdrawalText = string.Format("{0} {1:n0}{2}", localizeManager.GetText(3019), assetCashData.m_cashAmount, localizeManager.GetText(3004));
			UILobbyManager.Instance.m_uiCommonMessage.OpenMessagePanelShopWithdrawal(withdrawalText, gameObject, "BuyMoney", gameObject, "BuyCancel", gameObject, "Detail");
		}
		else
		{
			StartCoroutine(OffTween());
			UILobbyManager.Instance.m_MainShopHelper.RefreshCashButton(m_cashTid);		
			m_buttonState = Asset_Common.ButtonState.eBuy;
			StartCoroutine(SetButtonData(m_buttonState));
		}
	}
	
	/// <summary>
	/// On "KR" the dialog's confirm button calls this, so the purchase starts directly. On other
	/// codes it requires the eBuy state set by CheckMoney and repeats the active-VIP guard.
	/// </summary>
	public void BuyMoney()
	{

		if (PluginManager.Instance.GetCountryCode() == "KR")
		{
			BillingManager.Instance.StartPurchase(m_cashTid);
		}
		else
		{
			if (m_buttonState == Asset_Common.ButtonState.eBuy)
			{
				if (m_type == eType.Vip)
				{
					//VIP가 유효하면 이미 구매한 상태..
					Shared.CUserData userData = NetManager.Instance.UserData;
					if (userData != null && userData.VipEndDate > System.DateTime.UtcNow)
					{
						return;
					}
				}

				BillingManager.Instance.StartPurchase(m_cashTid);		
			}
		}
	}	
	
	/// <summary>
	/// Cancel callback of the withdrawal dialog.
	/// </summary>
	public void BuyCancel()
	{
		UILobbyManager.Instance.m_uiCommonMessage.CloseMsgBoxShopWithdrawal();
	}
	
	/// <summary>
	/// Detail callback of the withdrawal dialog; shows an OK-only modal with text 3024002.
	/// </summary>
	public void Detail()
	{
		UIModalControl.Instance.MessageOK("Notice", LocalizeManager.Instance.GetText(3024002), null, null, true, true, true);
	}

	/// <summary>
	/// Any state other than ePrice, including None, is moved to ePrice with the scale reset to 1.
	/// </summary>
	public void ResetButtonstate()
	{
		if (m_buttonState == Asset_Common.ButtonState.ePrice)
		{
			return;
		}
		
		m_buttonState = Asset_Common.ButtonState.ePrice;
		if (m_tweenButton != null)
		{
			m_tweenButton.transform.localScale = Vector3.one;
		}
		
		SwapButton();
	}
}
