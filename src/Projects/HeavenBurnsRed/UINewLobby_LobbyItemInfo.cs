/*
 * Drives the lobby item detail panel. A selected marker and name line toggle together, and the tip
 * object is shown only while the details are hidden. Start hides the details. ActiveUseButton
 * shows the use button's parent and forces the details on. ChangeUseButtonLabel swaps the use
 * button's text and sprites between a blue set and a green set.
 */
using UnityEngine;

public class UINewLobby_LobbyItemInfo : MonoBehaviour
{
	public GameObject m_ObjTip;
	public GameObject m_ObjSelected;
	public UILabel m_labelItemName;
	public GameObject m_ObjItemNameLine;
	public UILabel m_labelItemDesc;
	public UIButtonMessage m_btnMsgPurchase;
	public UIButtonMessage m_btnMsgUse;
	public UILabel m_labelUse;
	public UIImageButton m_imageButtonUse;
	public UISprite m_spriteUse;

	[System.NonSerialized]
	public ItemModel m_selectedItem;


	//--------------------------------------------------------------------------
	private void Start()
	{
		this.ActiveItemInfo(false);
    }

	//--------------------------------------------------------------------------
	// 아이템 상세 내역 창 (선택 & 구입 & 사용 버튼)
	//
	//--------------------------------------------------------------------------
	public void ActiveItemInfo(bool bActive)
	{
		// Each of these three objects may be left unassigned; a null one is skipped.
		if( m_ObjSelected != null ) {
			m_ObjSelected.SetActive(bActive);
		}
		if( m_ObjItemNameLine != null ) {
			m_ObjItemNameLine.SetActive(bActive);
		}

		if( m_ObjTip != null ) {
			m_ObjTip.SetActive(!bActive);
		}

		this.ActivePurchaseButton(bActive);
	}

	public void ActivePurchaseButton(bool active)
	{
		// Toggles the button's parent object, so anything under that parent is shown or hidden
		// with it.
		m_btnMsgPurchase.gameObject.transform.parent.gameObject.SetActive(active);
	}
	
	public void ActiveUseButton(bool active)
	{
		m_btnMsgUse.gameObject.transform.parent.gameObject.SetActive(active);
		// ActiveItemInfo(true) also re-enables the purchase button, whatever its earlier state.
		this.ActiveItemInfo(true);
	}


	//--------------------------------------------------------------------------
	// 사용 버튼 라벨 교체
	//
	//--------------------------------------------------------------------------
	public void ChangeUseButtonLabel(bool use)
	{
		if( use ) {
			LocalizeManager local = LocalizeManager.Instance;
			// 라벨
			m_labelUse.text = local.GetText(3074).ToUpper();
			m_labelUse.font = local.GetFont();

			// 버튼
			m_imageButtonUse.normalSprite   = "UI_Btn_Blue_S";
			m_imageButtonUse.hoverSprite    = "UI_Btn_Blue_S";
			m_imageButtonUse.pressedSprite  = "UI_Btn_Blue_S";
			m_imageButtonUse.disabledSprite = "UI_Btn_Blue_S";

			m_spriteUse.spriteName = "UI_Btn_Blue_S";
		}
		else {
			LocalizeManager local = LocalizeManager.Instance;
			// 라벨
			m_labelUse.text = local.GetText(3011).ToUpper();
			m_labelUse.font = local.GetFont();

			// 버튼
			m_imageButtonUse.normalSprite   = "UI_Btn_Green_S";
			m_imageButtonUse.hoverSprite    = "UI_Btn_Green_S";
			m_imageButtonUse.pressedSprite  = "UI_Btn_Green_S";
			m_imageButtonUse.disabledSprite = "UI_Btn_Green_S";

			m_spriteUse.spriteName = "UI_Btn_Green_S";
		}
	}
}
