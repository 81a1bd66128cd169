/*
 * Groups the lobby tutorial overlay's root object, its shared helper and the components for each
 * feature tutorial, so lobby code can reset, open, close and query the overlay through one
 * serializable object.
 */
using UnityEngine;

[System.Serializable]
public class UINewLobby_Tutorial
{
    public GameObject m_Tutorial;

    public UINewLobby_Tutorial_Helper m_helper;

    public UINewLobby_Tutorial_Jetpack m_jetPackTutorial;

    public UINewLobby_Tutorial_Bot m_botTutorial;

    public UINewLobby_Tutorial_Bot_Upgrade m_botUpgradeTutorial;

    public UINewLobby_Tutorial_SndBot m_sndBotTutorial;

    public UINewLobby_Tutorial_Skill_Enchant m_skillEnchantTutorial;

    public UINewLobby_Tutorial_WorldChallenge m_worldChallengeTutorial;

    [HideInInspector]
    public bool m_noticeWindow=false;

    public void Init()
    {
        m_helper.ResetTutorial();
    }

    /// <summary>
    /// Reads activeSelf, so this reports the root's own active flag even when a parent object is
    /// inactive.
    /// </summary>
    public bool IsOpenPanel()
    {
        return m_Tutorial.activeSelf;
    }

    public void OpenPanels()
    {
        m_Tutorial.SetActive(true);
    }

    public void ClosePanels()
    {
        m_Tutorial.SetActive(false);
    }   
}
