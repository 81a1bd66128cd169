/*
 * Drives a shop panel with two package slots, left and right, each with a data holder, a buy
 * object, a cash (price) button, a buy button and a private button state. The SetData methods load
 * package data into a slot and put that slot back in the price state. A buy press does nothing
 * until billing is created. For the "KR" country code it opens a withdrawal-notice message whose
 * callbacks are method names on this object. Otherwise it resets the other slot, pulses the slot's
 * buy object and, after 0.1 seconds, lets SwapButton show that slot's buy button instead of its
 * cash button.
 */
using UnityEngine;
using System.Collections;
using Common;

public class UINewLobby_Package_TwoSlot_Helper : MonoBehaviour
{
    public stPackage m_Left;
    public stPackage m_Right;

    public GameObject m_ObjBuy_Left;
    public GameObject m_ObjBtnCash_Left;
    public GameObject m_ObjBtnBuy_Left;
    /// <summary>
    /// Holds the enum's zero value until first assigned. SwapButton_Left reads it to choose which
    /// of the two button objects is active.
    /// </summary>
    private Asset_Common.ButtonState m_buttonState_Left;

    public GameObject m_ObjBuy_Right;
    public GameObject m_ObjBtnCash_Right;
    public GameObject m_ObjBtnBuy_Right;
    private Asset_Common.ButtonState m_buttonState_Right;

    /// <summary>
    /// Both slots go back to the price state after their data changes, so a slot left in the buy
    /// state by an earlier press shows its cash button again.
    /// </summary>
    public void SetData(Asset_PackageData packageData1, Asset_PackageData packageData2)
    {
        m_Left.SetData(packageData1);
        m_Right.SetData(packageData2);

        ResetButtonstate_Left();
        ResetButtonstate_Right();
    }

    public void SetDataLeft(Asset_PackageData packageData)
    {
        m_Left.SetData(packageData);
        ResetButtonstate_Left();
    }

    public void SetDataRight(Asset_PackageData packageData)
    {
        m_Right.SetData(packageData);
        ResetButtonstate_Right();
    }

    public void BtnBuyLeft()
    {
        if (BillingManager.Instance.IsCreated == false)
        {
            return;
        }

        // For the "KR" country code, buying goes through a confirmation message instead of the
        // button swap. The message calls back on this object by name: BtnBillingLeft to buy,
        // BuyCancel to close and Detail for the notice.
        if ("KR" == PluginManager.Instance.GetCountryCode())
        {
            Asset_PackageData packageData = AssetTable.Instance.m_cashTable.GetAssetPackageData(m_Left.m_strTid);
            // If the slot's id has no entry in the cash table, the press does nothing.
            if (packageData == null)
                return;
            string strText = LocalizeManager.Instance.GetText(packageData.m_nameTId);
            UILobbyManager.Instance.m_uiCommonMessage.OpenMessagePanelShopWithdrawal(strText, gameObject, "BtnBillingLeft", gameObject, "BuyCancel", gameObject, "Detail");
        }
        else
        {
            // Resetting the right slot first means only one slot shows its buy button at a time.
            ResetButtonstate_Right();
            StartCoroutine(OffTween_Left());
            // Both coroutines start together. The state is set at once, but SwapButton_Left runs
            // after the same 0.1 seconds that the shrink tween takes, so the buttons change while
            // the object is at 0.7 scale.
            StartCoroutine(SetButtonData_Left(Asset_Common.ButtonState.eBuy));
        }
    }

    public void BtnBillingLeft()
    {
        // Starts billing for the left slot's id. It is reached by name from the message panel that
        // BtnBuyLeft opens.
        BillingManager.Instance.StartPurchase(m_Left.m_strTid);
    }

    public void BtnBuyRight()
    {
        if (BillingManager.Instance.IsCreated == false)
        {
            return;
        }

        if ("KR" == PluginManager.Instance.GetCountryCode())
        {
            Asset_PackageData packageData = AssetTable.Instance.m_cashTable.GetAssetPackageData(m_Right.m_strTid);
            if (packageData == null)
                return;
            string strText = LocalizeManager.Instance.GetText(packageData.m_nameTId);
            UILobbyManager.Instance.m_uiCommonMessage.OpenMessagePanelShopWithdrawal(strText, gameObject, "BtnBillingRight", gameObject, "BuyCancel", gameObject, "Detail");
        }
        else
        {
            // Mirrors the left path: the left slot is reset so only the right slot shows its buy
            // button.
            ResetButtonstate_Left();
            StartCoroutine(OffTween_Right());
            StartCoroutine(SetButtonData_Right(Asset_Common.ButtonState.eBuy));
        }
    }

    public void BtnBillingRight()
    {
        BillingManager.Instance.StartPurchase(m_Right.m_strTid);
    }

    public void BtnResetClick()
    {
        ResetButtonstate_Left();
        ResetButtonstate_Right();
    }

    public void BuyCancel()
    {
        UILobbyManager.Instance.m_uiCommonMessage.CloseMsgBoxShopWithdrawal();
    }

    public void Detail()
    {
        // Shows an OK dialog with the localized text 3024002; this is the "Detail" callback of the
        // withdrawal message.
        UIModalControl.Instance.MessageOK("Notice", LocalizeManager.Instance.GetText(3024002), null, null, true, true, true);
    }

    /// <summary>
    /// The cash buttons keep their press-scale effect only for the "KR" country code. Missing
    /// objects or components are skipped.
    /// </summary>
    public void Awake()
    {
        if (m_ObjBtnCash_Left != null)
        {
            UIButtonScale btnScale = m_ObjBtnCash_Left.GetComponent<UIButtonScale>();
            if (btnScale != null)
                btnScale.enabled = ("KR" == PluginManager.Instance.GetCountryCode());
        }

        if (m_ObjBtnCash_Right != null)
        {
            UIButtonScale btnScale = m_ObjBtnCash_Right.GetComponent<UIButtonScale>();
            if (btnScale != null)
                btnScale.enabled = ("KR" == PluginManager.Instance.GetCountryCode());
        }
    }

    public void SwapButton_Left()
    {
        // Any state other than ePrice and eBuy leaves both objects as they are.
        if (m_buttonState_Left == Asset_Common.ButtonState.ePrice)
        {
            if (m_ObjBtnBuy_Left != null)
                m_ObjBtnBuy_Left.SetActive(false);
            if (m_ObjBtnCash_Left != null)
                m_ObjBtnCash_Left.SetActive(true);
        }
        else if (m_buttonState_Left == Asset_Common.ButtonState.eBuy)
        {
            if (m_ObjBtnBuy_Left != null)
                m_ObjBtnBuy_Left.SetActive(true);
            if (m_ObjBtnCash_Left != null)
                m_ObjBtnCash_Left.SetActive(false);
        }
    }

    public void ResetButtonstate_Left()
    {
        // The early return stops a reset from toggling the objects again when the slot is already
        // in the price state.
        if (m_buttonState_Left == Asset_Common.ButtonState.ePrice)
            return;

        m_buttonState_Left = Asset_Common.ButtonState.ePrice;
        SwapButton_Left();
    }

    /// <summary>
    /// Grows the buy object from 0.7 to full scale over 0.1 seconds, then sends "DoTweenPunchScale"
    /// to that same object when the tween finishes. It expects a TweenScale component on
    /// m_ObjBuy_Left.
    /// </summary>
    public void OnTween_Left()
    {
        if (m_ObjBuy_Left == null)
            return;

        TweenScale tween = m_ObjBuy_Left.GetComponent<TweenScale>();
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = new Vector3(0.7f, 0.7f, 0.7f);
        tween.to = Vector3.one;
        tween.eventReceiver = m_ObjBuy_Left;
        tween.callWhenFinished = "DoTweenPunchScale";
        tween.Reset();
    }

    public IEnumerator OffTween_Left()
    {
        if (m_ObjBuy_Left == null)
            yield break;

        TweenScale tween = m_ObjBuy_Left.GetComponent<TweenScale>();
        // The finish callback is cleared first so the shrink does not fire the punch-scale message
        // that an earlier OnTween_Left set.
        tween.eventReceiver = null;
        tween.callWhenFinished = string.Empty;
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = Vector3.one;
        tween.to = new Vector3(0.7f, 0.7f, 0.7f);
        tween.Reset();

        // Waiting for the tween's 0.1-second duration before growing back gives a shrink-then-grow
        // pulse of about 0.2 seconds.
        yield return new WaitForSeconds(0.1f);


        OnTween_Left();
    }

    /// <summary>
    /// The state is set at once, but the visible swap waits 0.1 seconds. A reset during that wait
    /// sets ePrice, so the delayed swap then also shows the price layout.
    /// </summary>
    public IEnumerator SetButtonData_Left(Asset_Common.ButtonState buttonState)
    {
        m_buttonState_Left = buttonState;

        yield return new WaitForSeconds(0.1f);

        SwapButton_Left();
    }

    
    /// <summary>
    /// Right-slot copy of SwapButton_Left, driven by m_buttonState_Right.
    /// </summary>
    public void SwapButton_Right()
    {
        if (m_buttonState_Right == Asset_Common.ButtonState.ePrice)
        {
            if (m_ObjBtnBuy_Right != null)
                m_ObjBtnBuy_Right.SetActive(false);
            if (m_ObjBtnCash_Right != null)
                m_ObjBtnCash_Right.SetActive(true);
        }
        else if (m_buttonState_Right == Asset_Common.ButtonState.eBuy)
        {
            if (m_ObjBtnBuy_Right != null)
                m_ObjBtnBuy_Right.SetActive(true);
            if (m_ObjBtnCash_Right != null)
                m_ObjBtnCash_Right.SetActive(false);
        }
    }

    public void ResetButtonstate_Right()
    {
        if (m_buttonState_Right == Asset_Common.ButtonState.ePrice)
            return;

        m_buttonState_Right = Asset_Common.ButtonState.ePrice;
        SwapButton_Right();
    }

    public void OnTween_Right()
    {
        if (m_ObjBuy_Right == null)
            return;

        TweenScale tween = m_ObjBuy_Right.GetComponent<TweenScale>();
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = new Vector3(0.7f, 0.7f, 0.7f);
        tween.to = Vector3.one;
        tween.eventReceiver = m_ObjBuy_Right;
        tween.callWhenFinished = "DoTweenPunchScale";
        tween.Reset();
    }

    /// <summary>
    /// The right slot's shrink-then-grow pulse, with the same 0.1-second timing and callback
    /// clearing as OffTween_Left.
    /// </summary>
    public IEnumerator OffTween_Right()
    {
        if (m_ObjBuy_Right == null)
            yield break;

        TweenScale tween = m_ObjBuy_Right.GetComponent<TweenScale>();
        tween.eventReceiver = null;
        tween.callWhenFinished = string.Empty;
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = Vector3.one;
        tween.to = new Vector3(0.7f, 0.7f, 0.7f);
        tween.Reset();

        yield return new WaitForSeconds(0.1f);


        OnTween_Right();
    }

    public IEnumerator SetButtonData_Right(Asset_Common.ButtonState buttonState)
    {
        m_buttonState_Right = buttonState;

        yield return new WaitForSeconds(0.1f);

        SwapButton_Right();
    }
    
}
