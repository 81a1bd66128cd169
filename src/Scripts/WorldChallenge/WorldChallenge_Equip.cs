/*
 * Fills a compact equipment strip: SetInfo stores the character id, jetpack and bots, then shows
 * their icons and levels, hiding a slot whose id is empty. The Open*Detail handlers pass the
 * stored objects to the lobby level-up panel and do nothing until SetInfo has stored them. Unlike
 * the detail view, the level shows as a bare number and the character uses its main icon.
 */
using UnityEngine;
using Shared;

public class WorldChallenge_Equip : MonoBehaviour 
{
    //라벨 
    public UILabel m_LabelLevel;
    public UISprite m_SpriteCharacter;

    //제트팩
    public GameObject m_GameObjectJetpack;
    public UISprite m_SpriteJetpack;
    public UILabel m_LabelLevelJetpack;

    //봇
    public GameObject m_GameObjectBot1;
    public UISprite m_SpriteBot1;
    public UILabel m_LabelLevelBot1;

    public GameObject m_GameObjectBot2;
    public UISprite m_SpriteBot2;
    public UILabel m_LabelLevelBot2;

    //정보보기용
    private string m_CharacterTid;
    private CEquipData m_JetpackData;
    private CPetData[] m_BotData = new CPetData[2];

    public void SetInfo(int _Level, string _CharID, CEquipData _Jetpack, CPetData _Bot1, CPetData _Bot2)
    {
        //캐릭터, 제트팩, 봇 정보보기용의 tid
        m_CharacterTid = _CharID;
        m_JetpackData = _Jetpack;
        m_BotData[0] = _Bot1;
        m_BotData[1] = _Bot2;

        // Logs all four ids on each call. It reads each argument's id first, so a null argument
        // throws here before any label changes.
        Debug.Log(string.Format("{0} / {1} / {2} / {3}", _CharID, _Jetpack.EquipID, _Bot1.PetID, _Bot2.PetID));

        //레벨
        m_LabelLevel.text = string.Format("{0}", _Level);

        //캐릭터
        if (string.IsNullOrEmpty(_CharID) == false)
        {
            Asset_CharacterData _Data = AssetTable.Instance.m_charTable.GetAssetData(_CharID);
            if (_Data != null)
            {
                // Uses the main icon and does not resize, so the sprite keeps the widget's
                // existing size.
                m_SpriteCharacter.spriteName = _Data.m_mainIconName;
            }
        }

        //봇1
        bool bShow = !(string.IsNullOrEmpty(_Bot1.PetID));
        // Same visibility rule as the jetpack: an empty PetID hides the bot slot, and the level is
        // written even when the icon lookup fails.
        m_GameObjectBot1.SetActive(bShow);
        if (bShow == true)
        {
            Asset_BotData _Data = AssetTable.Instance.m_botTable.GetAssetData(_Bot1.PetID);
            if (_Data != null)
            {
                m_SpriteBot1.spriteName = _Data.m_iconName;
            }
            m_LabelLevelBot1.text = _Bot1.Level.ToString();
        }

        //봇2
        bShow = !(string.IsNullOrEmpty(_Bot2.PetID));
        m_GameObjectBot2.SetActive(bShow);
        if (bShow == true)
        {
            Asset_BotData _Data = AssetTable.Instance.m_botTable.GetAssetData(_Bot2.PetID);
            if (_Data != null)
            {
                m_SpriteBot2.spriteName = _Data.m_iconName;
            }
            m_LabelLevelBot2.text = _Bot2.Level.ToString();
        }

        //제트팩
        bShow = !(string.IsNullOrEmpty(_Jetpack.EquipID));
        m_GameObjectJetpack.SetActive(bShow);
        if (bShow == true)
        {
            Asset_GearData _Data = AssetTable.Instance.m_gearTable.GetAssetData(_Jetpack.EquipID);
            if (_Data != null)
            {
                m_SpriteJetpack.spriteName = _Data.m_iconName;
            }
            m_LabelLevelJetpack.text = _Jetpack.Level.ToString();
        }
    }

    //장비 상세정보 보기
    public void OpenBotDetail1()
    {
        //봇이 없으면 패스
        if (m_BotData[0] == null)
            return;
        
        // Opens the panel before passing it the stored bot, as the other handlers do.
        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailBot(m_BotData[0]);
    }

    public void OpenBotDetail2()
    {
        //봇이 없으면 패스
        if (m_BotData[1] == null)
            return;

        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailBot(m_BotData[1]);
    }

    public void OpenJetpackDetail()
    {
        //제트팩이 없으면 패스
        if (m_JetpackData == null)
            return;

        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailGear(m_JetpackData);
    }

    public void OpenCharacterDetail()
    {
        //캐릭터 없으면 패스
        if (string.IsNullOrEmpty(m_CharacterTid) == true)
            return;

        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailCharacter(m_CharacterTid);
    }
}
