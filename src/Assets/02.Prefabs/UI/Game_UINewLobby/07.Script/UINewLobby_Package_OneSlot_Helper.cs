/*
 * Fills one package shop slot from an Asset_PackageData record and drives its purchase buttons.
 * stPackage writes title, icons, item count and two prices into its labels and keeps the package
 * tid that purchases use. SetData fills the slot, sets the tip and returns to the price button.
 * BtnBuy either opens a confirmation panel for country code KR, whose buttons call back
 * BtnBilling, BuyCancel and Detail by name, or shrinks and regrows the buy area while switching to
 * the buy button. m_buttonState decides which of the two button objects SwapButton shows.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public struct stPackage
{
    public UILabel m_textTitle;
    public UISprite m_imgIcon1;
    public UISprite m_imgIcon2;
    public UILabel m_textCount;
    public UILabel m_textPriceDiscount;
    public UILabel m_textPriceBuy;

    [HideInInspector]
    public string m_strTid;

    public void SetData(Asset_PackageData packageData)
    {
        // A null record returns before anything is written, so the slot keeps its previous text
        // and tid.
        if ( packageData == null)
        {
            return;   
        }

        m_strTid = packageData.m_tid;

        LocalizeManager Loc = LocalizeManager.Instance;
        Loc.SetLabel(m_textTitle, packageData.m_nameTId);

        if (m_imgIcon1 != null)
        {
            m_imgIcon1.spriteName = packageData.m_icon1;
        }

        if (m_imgIcon2 != null)
        {
            m_imgIcon2.spriteName = packageData.m_icon2;
        }

        if (m_textCount != null)
        {
            // With a second count above zero the localized template gets both numbers, otherwise
            // only the first.
            if (packageData.m_textItemCount2 > 0)
            {
                m_textCount.text = Asset_Common.GetReplaceTextNum(Loc.GetText(packageData.m_textItemName), packageData.m_textItemCount1.ToString(),packageData.m_textItemCount2.ToString());
            }
            else
            {
                m_textCount.text = Asset_Common.GetReplaceTextNum(Loc.GetText(packageData.m_textItemName), packageData.m_textItemCount1.ToString());
            }
            m_textCount.font = Loc.GetFont();
        }

        // Both prices share text 3017 as template; this one takes m_originDollar, the next
        // m_dollar.
        if (m_textPriceDiscount != null)
        {
            string strPrice = string.Format("{0}", packageData.m_originDollar);
            m_textPriceDiscount.text = Asset_Common.GetReplaceTextNum(Loc.GetText(3017), strPrice);
        }

        if (m_textPriceBuy != null)
        {
            string strPrice = string.Format("{0}", packageData.m_dollar);
            m_textPriceBuy.text = Asset_Common.GetReplaceTextNum(Loc.GetText(3017), strPrice);
        }
    }

}

public class UINewLobby_Package_OneSlot_Helper : MonoBehaviour {

    public stPackage m_package;
    public UILabel m_labelTip;
    public GameObject m_ObjBuy;
    public GameObject m_ObjBtnCash;
    public GameObject m_ObjBtnBuy;    

    private Asset_Common.ButtonState m_buttonState;

    public void SetData (Asset_PackageData packageData)
    {
        m_package.SetData(packageData);
        SetTip(packageData);
        ResetButtonstate();
    }

    public void SetTip(Asset_PackageData packageData)
    {
        if(m_labelTip == null)
        {
            return;
        }

        LocalizeManager Loc = LocalizeManager.Instance; 

        m_labelTip.text = Asset_Common.GetReplaceTextName(Loc.GetText(8001043), Loc.GetText(packageData.m_nameTId));
        m_labelTip.font = Loc.GetFont();
    }

	/// <summary>
	/// Does nothing until BillingManager is created. For KR the record is fetched again by stored
	/// tid, and the three method-name strings must match BtnBilling, BuyCancel and Detail on this
	/// GameObject or those panel buttons stop reaching them.
	/// </summary>
	public void BtnBuy()
	{
        if (BillingManager.Instance.IsCreated == false)
        {
            return;
        }

        if(PluginManager.Instance.GetCountryCode() == "KR")
        {
            Asset_PackageData packageData = AssetTable.Instance.m_cashTable.GetAssetPackageData(m_package.m_strTid);
            if(packageData == null)
            {
                return;
            }

            UILobbyManager.Instance.m_uiCommonMessage.OpenMessagePanelShopWithdrawal(LocalizeManager.Instance.GetText(packageData.m_nameTId), this.gameObject, "BtnBilling", this.gameObject, "BuyCancel" , this.gameObject,"Detail");
        }
        else
        {
            // Both coroutines start in one frame and wait 0.1 s, so the button swap lands as the
            // shrink ends and the regrow begins.
            StartCoroutine(OffTween());
            StartCoroutine(SetButtonData(Asset_Common.ButtonState.eBuy));
        }
	}

    public void BuyCancel()
    {
        UILobbyManager.Instance.m_uiCommonMessage.CloseMsgBoxShopWithdrawal();
    }

    public void Detail()
    {
        UIModalControl.Instance.MessageOK("Notice", LocalizeManager.Instance.GetText(3024002), null);
    }

    public void BtnBilling()
    {           
        // Uses the tid kept by the last non-null SetData.
        BillingManager.Instance.StartPurchase(m_package.m_strTid);
    }

    public void BtnResetClick()
    {
        ResetButtonstate();
    }

    public void Awake()
    {
        if(m_ObjBtnCash != null)
        {
            UIButtonScale btnScale = m_ObjBtnCash.GetComponent<UIButtonScale>();
            if(btnScale != null)
            {
                // The cash button's press-scale effect is enabled only when the country code is
                // KR.
                btnScale.enabled = PluginManager.Instance.GetCountryCode() == "KR" ? true : false;
            }
        }
    }

    /// <summary>
    /// ePrice shows the cash button and hides the buy button, eBuy the reverse; any other state
    /// changes nothing.
    /// </summary>
    public void SwapButton ()
    {
        if(m_buttonState == Asset_Common.ButtonState.ePrice)
        {
            if (m_ObjBtnBuy != null)
            {
                m_ObjBtnBuy.SetActive(false);
            }
            
            if (m_ObjBtnCash != null)
            {
                m_ObjBtnCash.SetActive(true);
            }
        }
        else if (m_buttonState == Asset_Common.ButtonState.eBuy)
        {
            if (m_ObjBtnBuy != null)
            {
                m_ObjBtnBuy.SetActive(true);
            }
            
            if (m_ObjBtnCash != null)
            {
                m_ObjBtnCash.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns early when already ePrice, so the objects keep whatever the last swap or scene setup
    /// left.
    /// </summary>
    public void ResetButtonstate()
    {
        if (m_buttonState == Asset_Common.ButtonState.ePrice)
        {
            return;
        }
        
        m_buttonState = Asset_Common.ButtonState.ePrice;
        SwapButton();
    }

    /// <summary>
    /// Regrows m_ObjBuy from 0.7 to 1 in 0.1 s and then sends DoTweenPunchScale to it; m_ObjBuy
    /// must carry a TweenScale.
    /// </summary>
    public void OnTween()
    {
        if (m_ObjBuy == null)
        {
            return;
        }

        TweenScale tween = m_ObjBuy.GetComponent<TweenScale>();
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = new Vector3(0.7f, 0.7f, 0.7f);
        tween.to = new Vector3(1f, 1f, 1f);
        tween.eventReceiver = m_ObjBuy;
        tween.callWhenFinished = "DoTweenPunchScale";
        tween.Reset();
    }

    /// <summary>
    /// Clearing the finish callback first keeps the shrink from sending DoTweenPunchScale; it
    /// shrinks to 0.7 over 0.1 s, waits that same 0.1 s, then calls OnTween.
    /// </summary>
    public IEnumerator OffTween()
    {
        if (m_ObjBuy == null)
        {
            yield break;
        }

        TweenScale tween = m_ObjBuy.GetComponent<TweenScale>();
        tween.eventReceiver = null;
        tween.callWhenFinished = string.Empty;
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = new Vector3(1f, 1f, 1f);
        tween.to = new Vector3(0.7f, 0.7f, 0.7f);
        tween.Reset();

        yield return new WaitForSeconds(0.1f);
        OnTween();
    }

    /// <summary>
    /// Sets the state at once but swaps the visible button only after 0.1 s.
    /// </summary>
    public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
    {
        m_buttonState = buttonState;

        yield return new WaitForSeconds(0.1f);
        SwapButton();
    }
}
