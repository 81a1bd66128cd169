/*
 * Groups string sound identifiers for lobby UI events; being serializable, Unity can edit and
 * store them as one inspector section.
 */
using UnityEngine;

[System.Serializable]
public class UINewLobby_SoundBox
{
    public string m_soundBotCheckError;
    public string m_soundTopPupupMessage;
    public string m_soundBuyCrystal;
    public string m_soundBuyGold;
    public string m_SoundBotLevelUp;
    public string m_soundOnSetSlotBot;
    public string m_soundOpneEventMailPopUp;
    public string m_soundOpenNoticeWindowShopItem;

}
