/*
 * Shows the player's main character on a lobby button when it starts, doing nothing if the user
 * data, the sprite or the table entry is missing.
 */
using UnityEngine;
using Shared;

public class UINewLobby_Main_Button_BL : MonoBehaviour
{
    public UISprite m_imgSelectPlayer;

    private void Start ()
    {
        InitButton();
	}

    public void InitButton()
    {
    
        UpdateSelectPlayer();
    }

    public void UpdateSelectPlayer()
    {
        CUserData data = NetManager.Instance.UserData;

        if(data == null)
        {
            return;
        }

        if(m_imgSelectPlayer == null)
        {
            return;
        }

        Asset_CharacterData assetData = AssetTable.Instance.m_charTable.GetAssetData(data.MainCharID);

        if(assetData == null)
        {
            return;
        }

        // The button sprite name is the character's icon name followed by "_Btn".
        m_imgSelectPlayer.spriteName = string.Format("{0}{1}", assetData.m_iconName, "_Btn");
        m_imgSelectPlayer.MakePixelPerfect();
    }
}
