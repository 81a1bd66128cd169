/*
 * Shows one jetpack as a lobby slot and runs its equip and two-step purchase flow. SetJetpackInfo
 * binds the gear data and derives the off and "_On" icon names. When networked, it picks the owned
 * layout through CheckNetMainJet or the unowned price layout through ResetButtonstate. Buying
 * takes two taps: the cash or money handler shrinks the buy panel, checks the balance, and after
 * 0.1 s SetButtonData swaps the price button for the buy button, which ButtonBuy turns into a buy
 * request. m_buttonState and m_buttonPayment are the shared state that SwapButton reads, and each
 * click handler calls SelectSlot first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UINewLobby_Jetpack_SlotHelper : MonoBehaviour
{
	public UISprite							m_spriteJetpackIcon;
	public UISprite							m_spriteOwnIcon;
	public GameObject						m_selectObj;
	public GameObject						m_selectedObj;

	public GameObject						m_ObjBtnBg;

	public GameObject						m_ObjBuy;
	public UIButtonMessage					m_buttonCash;
	public UILabel							m_labelCash;
	public UIButtonMessage					m_buttonBuy;
	public UIButtonMessage					m_buttonMoney;
	public UILabel							m_labelMoney;

	public GameObject						m_buttonUse;

	protected Asset_GearData				m_jetData;

	private string							m_jetpackTID;

	public GameObject						m_ObjLock;
	public UILabel							m_labelOpen;

	private Asset_Common.ButtonState		m_buttonState;
	private Asset_Common.PaymentType		m_buttonPayment;

	public string GetJetTid()
	{
		return m_jetpackTID;
	}

	/// <summary>
	/// Swaps the in-game prefix for the lobby prefix, so "UI_GameScene_JetPack_03" becomes
	/// "UI_JetPack_03"; names without that prefix pass through unchanged.
	/// </summary>
	private string ReplaceOffIconName(string cdMainIconName )
	{
		return cdMainIconName.Replace( "UI_GameScene_JetPack", "UI_JetPack" );
	}

	/// <summary>
	/// Starts with the selection markers, "On" icon, price buttons and use button hidden until
	/// SetJetpackInfo or a refresh picks the layout. Only the use button gets a click listener
	/// here, and it routes to OnButton.
	/// </summary>
	private void Awake()
	{
		m_spriteOwnIcon.gameObject.SetActive( false );
		m_selectedObj.SetActive( false );
		m_selectObj.SetActive( false );
		if( m_ObjBtnBg != null )
		{
			m_ObjBtnBg.SetActive( true );
		}
		UIEventListener.Get( m_buttonUse ).onClick = OnButton;
			
		m_buttonBuy.gameObject.SetActive( false );
		m_buttonCash.gameObject.SetActive( false );
		m_buttonMoney.gameObject.SetActive( false );

		m_buttonUse.SetActive( false );


	}

	private void OnEnable()
	{
		// On the first enable, data is not bound yet, so this skips.
		if( m_jetData == null )
			return;

		// When the unlock conditions fail, the lock label gets the first unlock text in the
		// current localized font; this method does not activate m_ObjLock itself.
		if( Asset_Common.CheckUnlock( m_jetData.m_unlockDic ) == false )
		{
			m_labelOpen.text = Asset_Common.GetFirstUnlockText( m_jetData.m_unlockDic );

			m_labelOpen.font = LocalizeManager.Instance.GetFont();
		}

	}

	public void ActiveSlot( bool bIsActive  )
	{
		m_ObjLock.SetActive( false );

		m_buttonBuy.gameObject.SetActive( false );
		m_buttonCash.gameObject.SetActive( false );
		m_buttonMoney.gameObject.SetActive( false );

		// The use button shows only when the slot is not the active main jetpack, that is, when
		// bIsActive is false.
		m_buttonUse.SetActive( !bIsActive );

	}

	public void SetJetpackInfo( Asset_GearData tableGearData )
	{
		//메인 보조 구분하여 정보 표시.
		m_jetData = tableGearData;

		// Must run before the other methods, because each of them reads m_jetpackTID or m_jetData.
		// When offline, only the icons are set and the buttons stay as Awake left them.
		m_jetpackTID = m_jetData.m_tid;
		m_spriteJetpackIcon.spriteName = ReplaceOffIconName(m_jetData.m_iconName);
		// The "On" sprite name is the lobby icon name plus "_On", for example "UI_JetPack_03_On".
		m_spriteOwnIcon.spriteName = string.Format( "{0}{1}",m_spriteJetpackIcon.spriteName,"_On");


		if( GameConfig.Instance.m_onNetwork == true )
		{
			// Having equip data for this tid means the jetpack is owned.
			Shared.CEquipData data = NetManager.Instance.UserData.GetEquipData( m_jetpackTID );

			if( data != null )
			{
				//갖고있는슬롯
				CheckNetMainJet();

				m_buttonMoney.gameObject.SetActive( false );
				m_buttonBuy.gameObject.SetActive( false );
				m_buttonCash.gameObject.SetActive( false );
				m_ObjLock.SetActive( false );

			}
			else
			{
				//갖고있지 않은슬롯
				m_buttonMoney.gameObject.SetActive( false );

				// This path always prices in cash, so SwapButton takes its cash branch here.
				m_buttonPayment = Asset_Common.PaymentType.eCash ;

				// Shows the cash button only when the jetpack is neither the main equip nor in
				// EquipList.
				ResetButtonstate();

				// The "n0" format adds group separators and drops decimals, so 12000 shows as
				// "12,000" under a culture that uses commas.
				m_labelCash.text = string.Format("{0:n0}", m_jetData.m_cash );
			}

		}

	}
	

	public void SelectSlot()
	{
		// The detail panel updates even when the grid is missing; only the grid highlight and the
		// stored selection need the grid.
		UILobbyManager.Instance.m_SelectorHelper.SetJetpackDetailInfo( m_jetpackTID );

		UINewLobby_Jetpack_Grid jetpackGrid = UILobbyManager.Instance.m_uiNewSelectorJetpack.m_jetGrid;

		if( jetpackGrid == null )
		{
			return;
		}

		jetpackGrid.SelectJetpackSlot( m_jetpackTID );
		UILobbyManager.Instance.m_uiNewSelectorJetpack.m_selectSlotTid = m_jetpackTID;

	}

	public void  CheckNetMainJet()
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		
		if( userData == null )
			return;

		// The main jetpack gets the coloured icon, the selected marker, no button background and
		// no use button. Every other owned slot gets the opposite, with the use button shown.
		if( m_jetpackTID == userData.MainEquipID )
		{
			m_spriteJetpackIcon.gameObject.SetActive( false );
			m_spriteOwnIcon.gameObject.SetActive( true );

			m_selectedObj.SetActive( true );

			if( m_ObjBtnBg != null )
			{
				m_ObjBtnBg.SetActive( false );
			}

			ActiveSlot( true );
	
			UILobbyManager.Instance.m_SelectorHelper.SetJetpackDetailInfo( m_jetpackTID );
		}
		else
		{
			m_spriteJetpackIcon.gameObject.SetActive( true );
			m_spriteOwnIcon.gameObject.SetActive( false );
			
			m_selectedObj.SetActive( false );

			if( m_ObjBtnBg != null )
			{
				m_ObjBtnBg.SetActive( true );
			}

			ActiveSlot( false );

		}

	}

	/// <summary>
	/// Offline it returns false with no message. Otherwise, a balance equal to the price passes;
	/// for example, Cash 500 against a price of 800 opens the shortage box and returns false.
	/// </summary>
	private bool CheckCash()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return false;
		}
		
		Shared.CUserData userData = NetManager.Instance.UserData;
		
		int price = userData.Cash;
		
		if (price < m_jetData.m_cash)
		{
			//돈없음메세지
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Cash();
			
			return false;
		}   
		
		return true;
	}
	
	/// <summary>
	/// Same as CheckCash, but it compares Money with m_money and opens the gold shortage box.
	/// </summary>
	private bool CheckMoney()
	{
		if (GameConfig.Instance.m_onNetwork == false)
		{
			return false;
		}
		
		Shared.CUserData userData = NetManager.Instance.UserData;

		int price = userData.Money;
		
		if (price < m_jetData.m_money)
		{
			//돈없음메세지
			UILobbyManager.Instance.m_uiCommonMessage.OpenMsgBox_Gold();
			
			return false;
		}   
		
		return true;
	}

	/// <summary>
	/// Repeats the network branch of SetJetpackInfo without the online check or CheckNetMainJet,
	/// and then hides the use button in both cases. It needs UserData to be non-null.
	/// </summary>
	public void ResetPriceButton()
	{
		Shared.CEquipData data = NetManager.Instance.UserData.GetEquipData( m_jetpackTID );
		
		if( data != null )
		{
			//갖고있는슬롯
			m_buttonMoney.gameObject.SetActive( false );
			m_buttonBuy.gameObject.SetActive( false );
			m_buttonCash.gameObject.SetActive( false );
			m_ObjLock.SetActive( false );

		}
		else
		{
			//갖고있지 않은슬롯
			m_buttonMoney.gameObject.SetActive( false );

			m_buttonPayment = Asset_Common.PaymentType.eCash ;
			
			ResetButtonstate();

			m_labelCash.text = string.Format("{0:n0}", m_jetData.m_cash );


		}

		m_buttonUse.SetActive( false );

	}

	/// <summary>
	/// Called after a purchase completes to show the owned "On" icon and hide the use, lock and
	/// price controls.
	/// </summary>
	public void RefreshSlotByNet()
	{
		//구매 완료된 슬롯 에서 유져 정보 테이블의 변화된 점 업데이트 해주는 함수.
		m_spriteOwnIcon.gameObject.SetActive( true );					// On 이미지.
		m_buttonUse.SetActive( false );
		m_ObjLock.SetActive( false );									// 잠금.
		
		m_buttonBuy.gameObject.SetActive( false );						// 구매버튼.
		m_buttonCash.gameObject.SetActive( false );
		m_buttonMoney.gameObject.SetActive( false );
	}

	/// <summary>
	/// Switches the slot to the state where it can be equipped: the use button is shown and
	/// purchase controls are hidden.
	/// </summary>
	public void RefreshSlotActive()
	{
		//적용 상태로 변경.
		m_buttonUse.SetActive( true );					// 적용버튼.
		m_ObjLock.SetActive( false );									// 잠금.
		
		m_buttonBuy.gameObject.SetActive( false );						// 구매버튼.
		m_buttonCash.gameObject.SetActive( false );
		m_buttonMoney.gameObject.SetActive( false );
	}

	public void OnTween()
	{
		if( m_ObjBuy == null )
			return;

		// Grows the buy panel from 0.7 to full scale over 0.1 s, and on finish sends
		// "DoTweenPunchScale" to m_ObjBuy; Reset restarts the tween from its start values.
		TweenScale scale = m_ObjBuy.GetComponent<TweenScale>();
		scale.enabled = true;
		scale.duration = 0.1f;
		scale.from = new Vector3( 0.7f, 0.7f, 0.7f );
		scale.to = Vector3.one;
		scale.eventReceiver = m_ObjBuy;
		scale.callWhenFinished = "DoTweenPunchScale";

		scale.Reset();
	}


	public IEnumerator OffTween()
	{
		if( m_ObjBuy == null )
			yield break;

		TweenScale scale = m_ObjBuy.GetComponent<TweenScale>();
		// The finish callback is cleared first, so the shrink does not fire the punch message.
		scale.eventReceiver = null;
		scale.callWhenFinished = string.Empty;
		scale.enabled = true;
		scale.duration = 0.1f;
		scale.from = Vector3.one;
		scale.to = new Vector3( 0.7f, 0.7f, 0.7f );
		
		scale.Reset();
		
		// The wait matches the 0.1 s shrink, so the grow-back in OnTween starts when the panel
		// reaches 0.7.
		yield return new WaitForSeconds( 0.1f );
		
		OnTween();
	}

	public IEnumerator SetButtonData( Asset_Common.ButtonState buttonState )
	{
		m_buttonState = buttonState;

		// Uses the same 0.1 s as OffTween, so the buttons swap while the panel is at its smallest.
		yield return new WaitForSeconds( 0.1f );

		SwapButton();
	}

	public void ResetButtonstate()
	{
		Shared.CUserData userData = NetManager.Instance.UserData;
		
		if( userData == null )
			return;
		
		// Leaves the buttons unchanged for the main jetpack and for any owned jetpack; only
		// unowned slots reach the price state.
		if( m_jetpackTID == userData.MainEquipID )
		{
			// 슬롯 선택 불가.
			return;
		}
		
		//가진 베스트 슬롯인지.
		if( userData.EquipList.Exists (e => e.EquipID == m_jetpackTID ) == true )
		{
			// 보조 슬롯 선택 불가.   
			return;
		}
		
		m_buttonState = Asset_Common.ButtonState.ePrice;

		SwapButton();
	}
	
	public void SwapButton()
	{
		// In the price state, the buy button is hidden and the button for the current payment type
		// is shown. In the buy state, the buy button is shown and the payment button is hidden.
		// Any other state changes nothing.
		if( m_buttonState == Asset_Common.ButtonState.ePrice )
		{
			m_buttonBuy.gameObject.SetActive( false );

			if( m_buttonPayment == Asset_Common.PaymentType.eCash  )
			{
				//캐쉬버튼
				if( m_buttonCash != null )
				{
					m_buttonCash.gameObject.SetActive( true );
				}
			}
			else if( m_buttonPayment == Asset_Common.PaymentType.eGold )
			{
				//마니버튼
				if( m_buttonMoney != null )
				{
					m_buttonMoney.gameObject.SetActive( true );
				}
			}

		}
		else if( m_buttonState == Asset_Common.ButtonState.eBuy )
		{
			//구입버튼
			m_buttonBuy.gameObject.SetActive( true );

			if( m_buttonPayment == Asset_Common.PaymentType.eCash  )
			{
				//캐쉬버튼
				if( m_buttonCash != null )
				{
					m_buttonCash.gameObject.SetActive( false );
				}
			}
			else if( m_buttonPayment == Asset_Common.PaymentType.eGold )
			{
				//마니버튼
				if( m_buttonMoney != null )
				{
					m_buttonMoney.gameObject.SetActive( false );
				}
			}

		}

	}

	private void OnButton( GameObject go )
	{
		SelectSlot();

		// The use button is the only object wired to this listener. It is hidden at once after the
		// select request is sent.
		if( go == m_buttonUse )
		{
			//적용버튼.
			NetManager.Instance.C2P_RequestSelect( (int)Packet_C2P.SelectType.MainEquip, m_jetpackTID );

			m_buttonUse.SetActive(false);
		}

	}

	private void ButtonCash()
	{
		SelectSlot();

		// The shrink starts before the balance check, so the panel still bounces back when the
		// check fails.
		StartCoroutine( OffTween() );

		//돈체크			
		if( CheckCash() == false )
			return;

		StartCoroutine(SetButtonData( Asset_Common.ButtonState.eBuy ));

	}

	private void ButtonBuy()
	{
		SelectSlot();

		// No balance re-check happens here; it relies on the earlier cash or money step.
		NetManager.Instance.C2P_RequestBuy( (int)Packet_C2P.BuyType.Equip,m_jetpackTID ,0);
	}   

	private void ButtonMoney()
	{
		SelectSlot();

		StartCoroutine( OffTween() );

		//돈체크			
		if( CheckMoney() == false )
			return;

		StartCoroutine(SetButtonData( Asset_Common.ButtonState.eBuy ));
	}


	public void ChangeImage( bool bChange )
	{
		// 선택시 아바타 컬러 이미지로 표시위해.
		Asset_Gear tblData = AssetTable.Instance.m_gearTable;
		
		if( tblData == null )
			return;
		
		// The table lookup only gates the change, and the icon name itself comes from m_jetData.
		// Passing true shows the "_On" name and false restores the off name.
		Asset_GearData gearData = tblData.GetAssetData( m_jetpackTID );
		
		if( gearData == null )
			return;

		string strIconName = ReplaceOffIconName(m_jetData.m_iconName);
		
		m_spriteJetpackIcon.spriteName = bChange == true ? string.Format("{0}{1}",strIconName,"_On") : strIconName ;
	}
}
