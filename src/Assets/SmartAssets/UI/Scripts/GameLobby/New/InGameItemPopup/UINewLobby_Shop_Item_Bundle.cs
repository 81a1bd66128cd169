/*
 * Shows one purchasable bundle of a shop item (icon, name, count, discount badge and a cash or
 * gold price) and runs a two-step purchase on it. SetBundleInfo must run first, because it stores
 * the bundle, payment type, item TID and position that the balance checks, the button swap and the
 * buy request all read. Clicking the price button asks the lobby item shop to reset its price
 * buttons, plays a shrink-and-grow tween, checks the balance and, if it is enough, swaps in the
 * buy button 0.1 s later. Clicking buy then sends the request. m_buttonState and m_buttonPayment
 * together decide which button SwapButton shows.
 */
using UnityEngine;
using System.Collections;

public class UINewLobby_Shop_Item_Bundle : MonoBehaviour
{
	public UILabel m_textCash;
	public UILabel m_textMoney;
	public UILabel m_textCount;
	public UILabel m_textSale;
	public UISprite m_imgIcon;
	public UILabel m_textName;

	[System.NonSerialized]
	public string m_itemTID;

	/// <summary>
	/// Index of this bundle in the item's bundle list; it is sent with the buy request so the
	/// server knows which bundle was chosen.
	/// </summary>
	private byte m_bundlePosition = 0;
	private Bundle m_bundle;

	public GameObject m_Button;

	public UIButtonMessage m_buttonBuy;
	public UIButtonMessage m_buttonCash;
	public UIButtonMessage m_buttonMoney;

	protected Asset_Common.ButtonState m_buttonState;
	private Asset_Common.PaymentType m_buttonPayment;

	//---------------------------------------------------------
	//-----------Setup--------------
	//---------------------------------------------------------
	//
	public void SetBundleInfo(string itemTID, string itemIcon, int itemNameTid, Bundle bundle, byte bundlePos)
	{
		m_bundle = bundle;

		// Item Icon.
		if (m_imgIcon != null) {
			m_imgIcon.spriteName = itemIcon;
		}

        LocalizeManager localizeManager = LocalizeManager.Instance;
        // Item Name.
        if (m_textName != null) {
			localizeManager.SetLabel(m_textName, itemNameTid);
		}

		// Item Count.
		if (m_textCount != null) {
			// The count number is followed directly by localized text 3004, with no space inserted
			// between them.
			m_textCount.text = string.Format("{0}{1}", bundle.m_count.ToString(), localizeManager.GetText(3004, false));
			m_textCount.font = localizeManager.GetFont();
		}

		// Item Sale.
		if ( m_textSale != null ) {
			// The badge is shown only for a positive discount; for example m_dc 20 gives "20%" and
			// "SALE" on two lines. The label's parent is toggled so the whole badge hides, not
			// just the text.
			if( 0 < bundle.m_dc ) {
				m_textSale.transform.parent.gameObject.SetActive(true);
				m_textSale.text = string.Format("{0}%\r\nSALE", bundle.m_dc.ToString());
			}
			else {
				m_textSale.transform.parent.gameObject.SetActive(false);
				m_textSale.text = string.Empty;
			}
		}

		// Item Payment.
		m_buttonPayment = bundle.m_payType;
		// Only cash and gold are handled; any other payment type leaves both price labels in
		// whatever state they were before. "{0:n0}" adds group separators and no decimals, for
		// example 12000 becomes "12,000" under a culture that uses commas.
		if( Asset_Common.PaymentType.eCash == m_buttonPayment ) {
			if( m_textCash != null ) {
				m_textCash.text = string.Format("{0:n0}", bundle.m_price);
				m_textCash.transform.parent.gameObject.SetActive(true);
			}

			if( m_textMoney != null ) {
				m_textMoney.transform.parent.gameObject.SetActive(false);
			}
		}
		else if( Asset_Common.PaymentType.eGold == m_buttonPayment ) {
			if( m_textMoney != null ) {
				m_textMoney.text = string.Format("{0:n0}", bundle.m_price);
				m_textMoney.transform.parent.gameObject.SetActive(true);
			}

			if( m_textCash != null ) {
				m_textCash.transform.parent.gameObject.SetActive(false);
			}
		}

		m_itemTID = itemTID;
		m_bundlePosition = bundlePos;

		// Resetting here means a freshly filled bundle always starts with its price button showing
		// rather than a leftover buy button.
		ResetPriceButton();
	}

	public void OnTween()
	{
		if ( m_Button == null )
			return;

		// Assumes m_Button carries a TweenScale component. The tween grows it from 0.7 to full
		// size over 0.1 s and then sends DoTweenPunchScale to m_Button.
		TweenScale _tween = m_Button.GetComponent<TweenScale>();
		_tween.enabled = true;
		_tween.duration = 0.1f;
		_tween.from = new Vector3(0.7f, 0.7f, 0.7f);
		_tween.to = Vector3.one;
		_tween.eventReceiver = m_Button;
		_tween.callWhenFinished = "DoTweenPunchScale";
		_tween.Reset();
	}

	public IEnumerator OffTween()
	{
		if ( m_Button == null )
			yield break;

		TweenScale _tween = m_Button.GetComponent<TweenScale>();
		// The finish callback is cleared so that the shrink does not trigger the punch message;
		// only the grow started afterwards by OnTween sets it again.
		_tween.eventReceiver = null;
		_tween.callWhenFinished = string.Empty;
		_tween.enabled = true;
		_tween.duration = 0.1f;
		_tween.from = Vector3.one;
		_tween.to = new Vector3(0.7f, 0.7f, 0.7f);
		_tween.Reset();

		// The wait matches the 0.1 s shrink, so the grow starts once the button is fully small.
		yield return new WaitForSeconds(0.1f);

		OnTween();
	}

	public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
	{
		m_buttonState = buttonState;

		// The delay matches the shrink tween, so the visible button changes while it is at its
		// smallest.
		yield return new WaitForSeconds(0.1f);
		SwapButton();

		yield break;
	}

	//---------------------------------------------------------
	//-----------Check--------------
	//---------------------------------------------------------
	//
	private bool CheckMoney()
	{
		// Being offline, having no bundle or having no user data fails silently; only a balance
		// below the price opens the gold message box.
		if( false == GameConfig.Instance.m_onNetwork ) return false;
		if( m_bundle == null ) return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if( userData == null ) return false;

		if( userData.Money < m_bundle.m_price ) {
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Gold();
			return false;
		}

		return true;
	}

	private bool CheckCash()
	{
		// Same as CheckMoney, but it compares against Cash and opens the cash message box.
		if( false == GameConfig.Instance.m_onNetwork ) return false;
		if( m_bundle == null ) return false;

		Shared.CUserData userData = NetManager.Instance.UserData;
		if( userData == null ) return false;

		if( userData.Cash < m_bundle.m_price ) {
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
			return false;
		}

		return true;
	}

	public void SwapButton()
	{
		// In the price state the buy button is hidden and the price button for the current payment
		// type is shown; the buy state reverses this. Only the button matching m_buttonPayment is
		// touched, and m_buttonBuy is used without a null check.
		if( m_buttonState == Asset_Common.ButtonState.ePrice ) {
			m_buttonBuy.gameObject.SetActive(false);

			if( Asset_Common.PaymentType.eCash == m_buttonPayment ) {
				if( m_buttonCash != null ) {
					// Swap.
					m_buttonCash.gameObject.SetActive(true);
				}
			}
			else if( Asset_Common.PaymentType.eGold == m_buttonPayment ) {
				if( m_buttonMoney != null ) {
					// Swap.
					m_buttonMoney.gameObject.SetActive(true);
				}
			}
		}
		else if( m_buttonState == Asset_Common.ButtonState.eBuy ) {
			m_buttonBuy.gameObject.SetActive(true);

			if( Asset_Common.PaymentType.eCash == m_buttonPayment ) {
				if( m_buttonCash != null ) {
					// Swap.
					m_buttonCash.gameObject.SetActive(false);
				}
			}
			else if( Asset_Common.PaymentType.eGold == m_buttonPayment ) {
				if( m_buttonMoney != null ) {
					// Swap.
					m_buttonMoney.gameObject.SetActive(false);
				}
			}
		}
	}

	//---------------------------------------------------------
	//-----------Actions--------------
	//---------------------------------------------------------
	//
	void ButtonCash()
	{
		// The reset runs before the check, so every other bundle drops back to its price button
		// and the tween plays even when the balance turns out to be too low.
		UILobbyManager.Instance.m_uiItemShop.ResetPriceButton();
		StartCoroutine(OffTween());

		if( false == CheckCash() ) return;

		StartCoroutine(SetButtonData(Asset_Common.ButtonState.eBuy));
	}

	void ButtonBuy()
	{
		// Sends the TID and position stored by SetBundleInfo, so this only reaches the right
		// bundle after setup.
		NetManager.Instance.C2P_RequestBuy(4, m_itemTID, m_bundlePosition);
	}

	void ButtonMoney()
	{
		UILobbyManager.Instance.m_uiItemShop.ResetPriceButton();
		StartCoroutine(OffTween());

		if( false == CheckMoney() ) return;

		StartCoroutine(SetButtonData(Asset_Common.ButtonState.eBuy));
	}

	public void ResetPriceButton()
	{
		m_buttonState = Asset_Common.ButtonState.ePrice;
		SwapButton();
	}
}
