/*
 * Fills the item popup with the item's name, description and owned count, and hands the same item
 * to three bundle views with positions 0, 1 and 2. ResetPriceButton returns all three bundles to
 * their price state, and RefreshItemCountByNet updates only the count label, leaving the bundles
 * alone.
 */
using UnityEngine;

public class UINewLobby_Shop_Item_Control : MonoBehaviour
{
    public UILabel m_itemName;
    public UILabel m_itemDesc;
    public UILabel m_itemCount;

    public UINewLobby_Shop_Item_Bundle m_bundle1;
    public UINewLobby_Shop_Item_Bundle m_bundle2;
    public UINewLobby_Shop_Item_Bundle m_bundle3;

    //---------------------------------------------------------
    //-----------Actions--------------
    //---------------------------------------------------------
    //
    void OnBackButton()
    {
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_Item, false);
    }

	//---------------------------------------------------------
	//-----------Refresh--------------
	//---------------------------------------------------------
	//
	public void RefreshItemCountByNet(int itemCount) {
		if( m_itemCount == null ) return;
		m_itemCount.text = itemCount.ToString();
	}

    //---------------------------------------------------------
    //-----------Setup--------------
    //---------------------------------------------------------
    //
    public void SetItemInfo(ItemModel item, int itemCount, ItemBundle itemBundle)
    {
        LocalizeManager localizeManager = LocalizeManager.Instance;
        // Unlike m_itemCount, the name and description labels are passed on without a null check.
        localizeManager.SetLabel(m_itemName, item.nameTextTid);
        localizeManager.SetLabel(m_itemDesc, item.descTextTid);

		if( m_itemCount != null ) {
			m_itemCount.text = itemCount.ToString();
		}

		// m_bundleList must hold at least three entries or the indexing throws; each list index
		// doubles as the bundle position sent with that bundle's buy request.
		m_bundle1.SetBundleInfo(item.tid, item.icon, item.nameTextTid, itemBundle.m_bundleList[0], 0);
		m_bundle2.SetBundleInfo(item.tid, item.icon, item.nameTextTid, itemBundle.m_bundleList[1], 1);
		m_bundle3.SetBundleInfo(item.tid, item.icon, item.nameTextTid, itemBundle.m_bundleList[2], 2);
    }

	public void ResetPriceButton()
	{
		m_bundle1.ResetPriceButton();
		m_bundle2.ResetPriceButton();
		m_bundle3.ResetPriceButton();
	}
}
