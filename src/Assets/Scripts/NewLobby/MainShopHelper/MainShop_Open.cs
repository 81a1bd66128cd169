/*
 * Opens the main shop on the section set in m_ShopType when clicked.
 */
using UnityEngine;

public class MainShop_Open : MonoBehaviour {
    public Asset_Common.LobbyItemType m_ShopType;
    void OnClick() {
        UILobbyManager.Instance.m_MainShopHelper.Open(m_ShopType);
    }

}
