/*
 * Drives a slot for a bot the user does not yet own. SetData checks the bot's unlock conditions:
 * when they pass, the slot offers a gold price; otherwise it offers a cash price with the lock
 * sprites. Buying is a two-step flow: a price button checks the balance and plays a press tween.
 * After 0.1 s it swaps to the confirm button, and BtnBuy sends the purchase request. m_buttonState
 * and m_buttonPayment together decide which buttons SwapButton shows. Update watches the slot's
 * offset inside its draggable panel and hides the unlock tip once the slot is scrolled more than
 * 15 units sideways.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UINewLobby_Bot_Slot_LockHelper : MonoBehaviour
{
    public GameObject m_ObjBuy;
    public UIButtonMessage m_ObjBtnCash;        /// 캐쉬 구입
    public UIButtonMessage m_ObjBtnBuy;         /// 예/아니요 버튼
    public UIButtonMessage m_ObjBtnMoney;
    public UILabel m_textCash;
    
    public GameObject m_ObjLevel;               /// 레벨 표시 오브젝트 
    public UILabel m_textMoney;
    public UILabel m_textOpen;

    public TweenAlpha m_tweenAlphaOpen;
    public UIPanel m_panelOpen;

    public UILabel m_textBuff;
    public Color m_colorBuff;

    public UISprite m_imgLock;
    public UISprite m_imgLockOpen;

    /// <summary>
    /// Filled by SetData and used by the buy buttons to look up the bot and send the request;
    /// BtnCash and BtnBuyMoney return early while it is still empty.
    /// </summary>
    string m_strBotTid = string.Empty;              // 현재 판다의 tid

    /// <summary>
    /// ePrice shows the price button of the current payment type; eBuy shows only the confirm
    /// button.
    /// </summary>
    Asset_Common.ButtonState m_buttonState = Asset_Common.ButtonState.ePrice;
    /// <summary>
    /// Chosen by EnableBuyCash or EnableBuyMoney; SwapButton only touches the button of this
    /// payment type.
    /// </summary>
    Asset_Common.PaymentType m_buttonPayment = Asset_Common.PaymentType.eGold;

    Asset_BotData m_BotData = null;
    UIDraggablePanel m_draggablePanel = null;
    /// <summary>
    /// Computed once in Start; m_vOffSet is recomputed from it every frame in Update.
    /// </summary>
    Bounds m_Bounds;
    Vector3 m_vOffSet;

    void Awake()
    {
        /// 전부 잠금스로드 및 오브젝트 잠금
        DisableBuyCash();
        // Every buy button starts hidden and the tip fully transparent until SetData chooses a
        // payment.
        DisableBuyMoney();
        DisableOpenTip();
    }

    void Start()
    {
        // SetBounds needs the draggable panel, so SetDraggablePanel must be called before Start;
        // otherwise an error is logged and the bounds keep their default value.
        SetBounds();
    }

    void OnEnable()
    {
        // Refreshes the unlock text and font from the stored bot each time the slot is enabled;
        // before SetData has run, nothing happens.
        if (m_BotData != null)
        {
            EnableLock(m_BotData.m_unlockDic);
        }
    }

    /// <summary>
    /// 판다 데이터 입력
    /// </summary>
    /// <param name="BotData"></param>
    public void SetData(Asset_BotData BotData)
    {
        // A null bot leaves the previous data and visuals in place.
        if ( null == BotData)
        {
            return;
        }

        m_BotData   = BotData;
        m_strBotTid = BotData.m_tid;


        if (m_textBuff != null)
            m_textBuff.color = m_colorBuff;

        /// 판다 잠금 해금조건에 따른 내용입력
        EnableLock(BotData.m_unlockDic);

        // When CheckUnlock passes, the slot shows the gold price, the level object and the "On"
        // sprites; otherwise it shows the cash price and the "Off" sprites.
        if (Asset_Common.CheckUnlock(BotData.m_unlockDic) == true)
        {
            /// 해금 롤백으로 현금 잠금시 
            DisableBuyCash();

            /// 가격 활성화
            EnableBuyMoney(BotData.m_money);

            /// 레벨 표시
            if (m_ObjLevel != null)
            {
                m_ObjLevel.SetActive(true);
            }

            if ( m_imgLock != null )
            {
                m_imgLock.spriteName = "UI_Bot_On_Bg6";
                m_imgLock.MakePixelPerfect();
            }

            if (m_imgLockOpen != null)
            {
                m_imgLockOpen.spriteName = "UI_Bot_On_Bg6";
                m_imgLockOpen.MakePixelPerfect();
            }

            Asset_Common.SetActivityChildUI(m_ObjLevel, false);
        }
        else
        {         
            /// 해금 조건이 있다면 돈잠금 인벨
            DisableBuyMoney();

            /// 해금 조건이 없다면 현금 오픈
            EnableBuyCash(BotData.m_cash);

            /// 레벨표시 비활성화
            if (m_ObjLevel != null)
            {
                m_ObjLevel.SetActive(false);
            }

            if (m_imgLock != null)
            {
                m_imgLock.spriteName = "UI_Bot_Off_Bg6";
                m_imgLock.MakePixelPerfect();
            }

            if (m_imgLockOpen != null)
            {
                m_imgLockOpen.spriteName = "UI_Bot_Off_Bg6";
                m_imgLockOpen.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// 현금 오픈 비활성화
    /// </summary>
    public void DisableBuyCash()
    {
        if (m_ObjBtnCash != null)
        {
            m_ObjBtnCash.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 현금 활성화 오픈
    /// </summary>
    /// <param name="iCash">입력 현금가격</param>
    public void EnableBuyCash(int iCash)
    {
        m_buttonPayment = Asset_Common.PaymentType.eCash;
        if (m_textCash != null)
        {
            // The n0 format adds group separators and no decimals, so 12345 is shown as "12,345"
            // in a culture that uses commas.
            m_textCash.text = string.Format("{0:n0}", iCash);
        }

        // Resetting to ePrice is what makes the cash button visible, because SwapButton activates
        // the button of the payment type just set.
        ResetButtonstate();
    }

    public void SwapButton()
    {
        // Only the button for m_buttonPayment is toggled, so the other payment's button keeps
        // whatever state the Disable methods left it in; a state other than ePrice or eBuy changes
        // nothing.
        if (m_buttonState == Asset_Common.ButtonState.ePrice)
        {
            if (m_ObjBtnBuy != null)
            {
                m_ObjBtnBuy.gameObject.SetActive(false);
            }
            if (m_buttonPayment == Asset_Common.PaymentType.eCash)
            {
                if (m_ObjBtnCash != null)
                {
                    m_ObjBtnCash.gameObject.SetActive(true);
                }
            }
            if (m_buttonPayment == Asset_Common.PaymentType.eGold)
            {
                if (m_ObjBtnMoney != null)
                {
                    m_ObjBtnMoney.gameObject.SetActive(true);
                }

            }

        }
        else if (m_buttonState == Asset_Common.ButtonState.eBuy)
        {
            if (m_ObjBtnBuy != null)
            {
                m_ObjBtnBuy.gameObject.SetActive(true);
            }
            if (m_buttonPayment == Asset_Common.PaymentType.eCash)
            {
                if (m_ObjBtnCash != null)
                {
                    m_ObjBtnCash.gameObject.SetActive(false);
                }
            }
            if (m_buttonPayment == Asset_Common.PaymentType.eGold)
            {
                if (m_ObjBtnMoney != null)
                {
                    m_ObjBtnMoney.gameObject.SetActive(false);
                }
            }


        }
    }

    public void ResetButtonstate()
    {
        m_buttonState = Asset_Common.ButtonState.ePrice;
        SwapButton();
    }

    public void DisableBuyMoney()
    {
        if (m_ObjBtnMoney != null)
        {
            m_ObjBtnMoney.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// The money button is activated here and again by ResetButtonstate, which also hides the
    /// confirm button.
    /// </summary>
    public void EnableBuyMoney(int iMoney)
    {
        m_buttonPayment = Asset_Common.PaymentType.eGold;
        if (m_ObjBtnMoney != null)
        {
            m_ObjBtnMoney.gameObject.SetActive(true);

            if (m_textMoney != null)
            {
                m_textMoney.text = string.Format("{0:n0}", iMoney);
            }
        }
        ResetButtonstate();

    }

    /// <summary>
    /// 해금조건 딕셔너리 값에따라 해금조건 표시해주기
    /// </summary>
    /// <param name="dic"></param>
    public void EnableLock(Dictionary<Shared.CGameDefine.LockType, int> dic)
    {
        // The font is refreshed along with the text, so the unlock text is drawn with the font
        // LocalizeManager currently returns.
        if (m_textOpen != null)
        {
            m_textOpen.text = Asset_Common.GetFirstUnlockText(dic);
            m_textOpen.font = LocalizeManager.Instance.GetFont();
        }
    }

    /// <summary>
    /// Grows m_ObjBuy from 0.7 to full scale over 0.1 s, then calls DoTweenPunchScale on m_ObjBuy;
    /// m_ObjBuy must carry a TweenScale component.
    /// </summary>
    public void OnTween()
    {
        if (m_ObjBuy == null) return;

        TweenScale tween = m_ObjBuy.GetComponent<TweenScale>();
        tween.enabled = true;
        tween.duration = 0.1f;
        tween.from = new Vector3(0.7f, 0.7f, 0.7f);
        tween.to = Vector3.one;
        tween.eventReceiver = m_ObjBuy;
        tween.callWhenFinished = "DoTweenPunchScale";
        tween.Reset();
    }

    /// <summary>
    /// 버튼 꾸욱 눌리는 애니
    /// </summary>
    /// <returns></returns>
    public IEnumerator OffTween()
    {
        // The press effect is a 0.1 s shrink to 0.7, a 0.1 s wait, and then OnTween grows the
        // object back, about 0.2 s in total.
        if (m_ObjBuy == null) yield break;

        TweenScale tween = m_ObjBuy.GetComponent<TweenScale>();
        // Clearing the receiver keeps the shrink from calling DoTweenPunchScale; only the grow in
        // OnTween does.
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
    /// The state changes at once, but SwapButton runs 0.1 s later, in step with the shrink of the
    /// press tween.
    /// </summary>
    public IEnumerator SetButtonData(Asset_Common.ButtonState buttonState)
    {
        m_buttonState = buttonState;
        /// 잠깐 기다렸다가 버튼바꿈.
        yield return new WaitForSeconds(0.1f);
        SwapButton();
    }


    public void BtnCash()
    {
        // The press tween starts before any check, so it plays even when the purchase is then
        // refused.
        StartCoroutine(OffTween());

        UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.RefreshBotButton(m_strBotTid);

        if (string.IsNullOrEmpty(m_strBotTid))
        {
            return;
        }

        Shared.CUserData kUserMaster = NetManager.Instance.UserData;
        if (null == kUserMaster)
        {
            return;
        }

        Asset_BotData kBotData = AssetTable.Instance.m_botTable.GetAssetData(m_strBotTid);
        if (null == kBotData)
        {
            return;
        }

        // With too little cash, the message box opens and the buttons stay in the price state.
        if (kUserMaster.Cash < kBotData.m_cash)
        {
            UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
            return;
        }

        /// yes 버튼만 표시
        StartCoroutine(SetButtonData(Asset_Common.ButtonState.eBuy));
    }


    /// <summary>
    /// 잠금해제버튼 클릭
    /// </summary>
    public void BtnBuy()
    {
        // No balance check happens here; the price buttons already checked it before showing this
        // confirm button.
        Asset_BotData kBotData = AssetTable.Instance.m_botTable.GetAssetData(m_strBotTid);
        if (null == kBotData)
        {
            return;
        }

        // The request carries only the buy type and the bot tid; m_buttonPayment is not part of
        // it.
        NetManager.Instance.C2P_RequestBuy((int)Packet_C2P.BuyType.PetCard, m_strBotTid);
    }

    /// <summary>
    /// 돈버튼
    /// </summary>
    public void BtnBuyMoney()
    {
        StartCoroutine(OffTween());

        UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.RefreshBotButton(m_strBotTid);

        if (string.IsNullOrEmpty(m_strBotTid))
        {
            return;
        }

        Shared.CUserData kUserMaster = NetManager.Instance.UserData;
        if (null == kUserMaster)
        {
            return;
        }

        Asset_BotData kBotData = AssetTable.Instance.m_botTable.GetAssetData(m_strBotTid);
        if (null == kBotData)
        {
            return;
        }

        // With too little gold, the message box opens and the buttons stay in the price state.
        if (kUserMaster.Money < kBotData.m_money)
        {
            UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Gold();
            return;
        }

        /// yes 버튼만 표시
        StartCoroutine(SetButtonData(Asset_Common.ButtonState.eBuy));
    }

    /// <summary>
    /// 오픈팁 비활성화
    /// </summary>
    public void DisableOpenTip()
    {
        // The tween is stopped first so it cannot raise the alpha again after the panel is set to
        // 0.
        if (m_tweenAlphaOpen != null)
        {
            m_tweenAlphaOpen.enabled = false;
        }

        if (m_panelOpen != null)
        {
            m_panelOpen.alpha = 0;
        }
    }

    /// <summary>
    /// Fades the tip from 0 to 1 over 0.2 s, but only while the slot is within 15 units of its
    /// place and the tip is fully transparent; m_tweenAlphaOpen must be assigned whenever
    /// m_panelOpen is.
    /// </summary>
    void OpenPanelTip()
    {
        if (Mathf.Abs(m_vOffSet.x) > 15)
            return;

        if (m_panelOpen == null || m_panelOpen.alpha > 0 || m_panelOpen == null)
        {
            return;
        }

        // Disabling, setting the values and calling Reset before enabling restarts the tween from
        // its new from value.
        m_tweenAlphaOpen.enabled = false;
        m_tweenAlphaOpen.from = 0;
        m_tweenAlphaOpen.to = 1;
        m_tweenAlphaOpen.delay = 0;
        m_tweenAlphaOpen.duration = 0.2f;
        m_tweenAlphaOpen.Reset();
        m_tweenAlphaOpen.enabled = true;
    }

    /// <summary>
    /// Fades the tip from 1 to 0 over 0.2 s after a 1 s delay; it does nothing when the tip is
    /// already transparent.
    /// </summary>
    void ClosePanelTip()
    {
        if (m_panelOpen == null || m_panelOpen.alpha <= 0 )
        {
            return;
        }

        m_tweenAlphaOpen.enabled = false;
        m_tweenAlphaOpen.from = 1;
        m_tweenAlphaOpen.to = 0;
        m_tweenAlphaOpen.delay = 1f;
        m_tweenAlphaOpen.duration = 0.2f;
        m_tweenAlphaOpen.Reset();
        m_tweenAlphaOpen.enabled = true;
    }

    public void SetDraggablePanel(UIDraggablePanel draggablePanel)
    {
        if (draggablePanel == null) return;

        m_draggablePanel = draggablePanel;
    }

    void SetBounds()
    {
        if (m_draggablePanel == null || m_draggablePanel.panel == null)
        {
            Debug.LogError("can't found m_draggablePanel");
            return;
        }

        // Bounds of the draggable panel's widgets relative to this slot's parent, taken once and
        // reused by Update.
        m_Bounds = NGUIMath.CalculateRelativeWidgetBounds(m_draggablePanel.transform, this.transform.parent);
    }

    void Update()
    {
        if (m_draggablePanel == null || m_draggablePanel.panel == null) return;

        // The offset needed to keep those bounds inside the panel's clip; an x offset beyond 15 in
        // either direction hides the tip at once.
        m_vOffSet = m_draggablePanel.panel.CalculateConstrainOffset(m_Bounds.min, m_Bounds.max);
        
        if (Mathf.Abs(m_vOffSet.x) > 15)
        {
            DisableOpenTip();
        }
    }
}
