/*
 * Runs a scripted lobby tutorial for levelling up a specific bot. OpenTutorial allows it only when
 * the BotEnchant mode is open, the key is unused, the bot is owned at level 1 and the player can
 * afford the next level. The steps advance in three ways: next-button clicks, clicks on lifted
 * objects, and Invoke delays that wait for panels and the background to appear. Step7 is public
 * and is gated by m_bSendPacket, so it acts only after the level-up button's SendPacket callback
 * has run. m_tutorial, m_SlotHelper, m_vPrev and m_ObjSend carry state between steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shared;

public class UINewLobby_Tutorial_Bot_Upgrade : MonoBehaviour
{
    public int m_TutorialKey;
    public GameObject m_buttonClose;
    /// <summary>
    /// Used as a counter only at the start. Tutorial shows 15801 and InvokeStep1 shows 15802, then
    /// Step2 resets it to 15809. Later steps pass fixed IDs: 15810, 15812, 15811 and 15815.
    /// </summary>
    public int startTutorialTextTID = 15801;


    public UIDraggablePanel m_drgPanelBot = null;
    public GameObject m_drgPanelBotLock = null;
    public GameObject m_Parts;
    public GameObject m_NextBuff;
    public GameObject m_Icon;
    public GameObject m_UpAni;
    public GameObject m_ButtonLevelUp;

    UINewLobby_Tutorial m_tutorial;
    UINewLobby_Bot_SlotHelper m_SlotHelper;
    Vector3 m_vPrev;

    /// <summary>
    /// Set by SendPacket and consumed by Step7. A call to Step7 while it is false does nothing.
    /// </summary>
    [HideInInspector]
    public bool m_bSendPacket = false;
    GameObject m_ObjSend;
    void SendPacket(GameObject Obj)
    {
        m_bSendPacket = true;
        Asset_Common.SetActivityChildUI(m_ObjSend, false);
    }

    /// <summary>
    /// Cancels any pending InvokeStep1 or InvokeStep4 scheduled by Step1 or Step3.
    /// </summary>
    void OnDestroy()
    {
        CancelInvoke();
    }

    /// <summary>
    /// 튜토리얼 시작 트리거
    /// </summary>
    public bool OpenTutorial()
    {
        // Any failed check returns false with no UI change.
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return false;
        }

        AssetTable_Mode modeTable = AssetTable.Instance.m_modeTable;
        if (modeTable == null)
        {
            return false;
        }

        //봇 슬롯 강화을 해제하지 않았으면 튜토리얼 진행 안함
        if (modeTable.IsOpenMode(Shared.CGameDefine.eModeType.BotEnchant, true) == false)
        {
            return false;
        }
        //이미 튜토리얼을 했으면 다시 하지 않는다.
        if (UILobbyManager.CheckUsedKey_LobbyTutorial(userData.TutorialKey, m_TutorialKey))
            return false;

        //소유 건버드 이덩 3.0X
        CPetData petData = userData.PetList.Find(e => { return e.PetID == "bot_005h"; });
        if (petData == null)
            return false;

        //레벨이 1보다 높으면 튜토리얼 하지 않는다.
        if (petData.Level > 1)
            return false;

        //레벨업 비용 이상의 골드가 있어야 한다.
        Asset_BotData botAssset = AssetTable.Instance.m_botTable.GetAssetData("bot_005h");
        if (botAssset == null)
            return false;

        // The cost is looked up by the bot's grade type and current level, and the comparison is a
        // strict greater-than. For example, a cost of 500 gold fails with 499 and passes with
        // exactly 500.
        Asset_BotLevelData botDataLevel = AssetTable.Instance.m_botTable.GetAssetLevelData(botAssset.m_gradeType, petData.Level);
        if (botDataLevel == null || botDataLevel.m_gold > userData.Money)
            return false;

        Tutorial();
        return true;
    }

    void DisableTutorialBackground()
    {
        m_tutorial.m_helper.m_tutorialBackground.SetActive(false);
    }

    IEnumerator ActiveTutorialBackground(float time)
    {
        yield return new WaitForSeconds(time);
        m_tutorial.m_helper.m_tutorialBackground.SetActive(true);
    }

    void Tutorial()
    {
        // Cached here; every later step, including the invoked ones, dereferences m_tutorial.
        m_tutorial = UILobbyManager.Instance.m_uiLobbyTutorial;
        m_tutorial.OpenPanels();
        m_tutorial.m_helper.SetTalkNpc("Npc_02");
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.ActiveNextButton(Step1);
    }

    void Step1(GameObject go)
    {
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetPointIcon();

        // Opens the stage-ready panel and the first bot's detail. CloseTutorial deactivates the
        // same panel type.
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReadySelect, true);

        UILobbyManager.Instance.m_SelectorHelper.ActiveDetail(Asset_Common.SelectItem.eFirstBot, true);
        DisableTutorialBackground();
        StartCoroutine("ActiveTutorialBackground", 0.3f);
        // InvokeStep1 runs at 0.5 s, after the background returns at 0.3 s.
        Invoke("InvokeStep1", 0.5f);
    }

    void InvokeStep1()
    {
        // If the slot or its helper is missing, this returns with no next button registered,
        // because Step1 already reset it.
        GameObject m_ObjBot = UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.GetBotSlot("bot_005h");
        if (m_ObjBot == null)
            return;

        m_drgPanelBot.enabled = false;
        m_SlotHelper = m_ObjBot.GetComponent<UINewLobby_Bot_SlotHelper>();
        if (m_SlotHelper == null)
            return;

        m_SlotHelper.ActivityButton(false);
        // Saves the slot position, which Step2 restores.
        m_vPrev = m_ObjBot.transform.position;
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.MoveTutorialObj(m_ObjBot);
        m_tutorial.m_helper.ActiveNextButton(Step2);
    }

    public void Step2(GameObject go)
    {
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();

        // After restoring the slot, m_vPrev is reused for the up button's position, which Step3
        // puts back.
        m_SlotHelper.gameObject.transform.position = m_vPrev;

        startTutorialTextTID = 15809;
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);

        if (m_SlotHelper == null)
            return;

        m_SlotHelper.ActivityButton(true);
        m_vPrev = m_SlotHelper.m_unlockHelper.m_ObjBtnUp.transform.position;
        // Clicking the highlighted up button advances to Step3.
        m_tutorial.m_helper.MoveTutorialObj(m_SlotHelper.m_unlockHelper.m_ObjBtnUp, Step3);
        m_tutorial.m_helper.ActivePointIcon(m_SlotHelper.m_unlockHelper.m_ObjBtnUp);
    }

    void Step3(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_SlotHelper.m_unlockHelper.m_ObjBtnUp.transform.position = m_vPrev;
        m_tutorial.m_helper.SetTalk(0);

        DisableTutorialBackground();
        StartCoroutine("ActiveTutorialBackground", 0.3f);
        // Same pattern as Step1: the background comes back at 0.3 s and InvokeStep4 follows at 0.4
        // s.
        Invoke("InvokeStep4", 0.4f);
    }

    void InvokeStep4()
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();

        m_tutorial.m_helper.SetTalk(15810);

        UILobbyManager.Instance.m_uiLevelUpHelper.m_BotHelper.ActiveTutorialLevelUp();
        // Saves the parts object's position before lifting it. Step5 restores it.
        m_vPrev = m_Parts.transform.position;
        m_tutorial.m_helper.MoveTutorialObj(m_Parts);

        m_tutorial.m_helper.ActiveNextButton(Step5);
    }

    void Step5(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();
        m_Parts.transform.position = m_vPrev;

        m_tutorial.m_helper.SetTalk(15812);
        m_tutorial.m_helper.MoveTutorialObj(m_NextBuff);


        m_tutorial.m_helper.ActiveNextButton(Step6);
    }

    public void Step6(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.SetTalk(15811);


        // Without a BoxCollider the step returns with the helper already reset, so nothing is
        // highlighted and no callback is registered.
        BoxCollider m_Box = m_ButtonLevelUp.GetComponent<BoxCollider>();
        if (m_Box == null)
            return;

        m_vPrev = m_ButtonLevelUp.transform.position;

        // Clicking the level-up button runs SendPacket, which sets the flag Step7 requires.
        m_tutorial.m_helper.MoveTutorialObj(m_ButtonLevelUp, SendPacket);
        m_tutorial.m_helper.ActivePointIcon(m_ButtonLevelUp);
    }

    /// <summary>
    /// 패킷 처리 끝났다.
    /// </summary>
    public void Step7(GameObject Obj = null)
    {
        // This guard makes Step7 a no-op unless the level-up click happened. It also ensures the
        // completion work runs once per click.
        if (m_bSendPacket == false)
            return;
        m_bSendPacket = false;
        // Reactivates the sent object's child UI only if one was recorded, then drops the
        // reference.
        if (m_ObjSend != null)
        {
            Asset_Common.SetActivityChildUI(m_ObjSend, true);
            m_ObjSend = null;
        }


        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetPointIcon();

        // Puts the level-up button back at the position saved in Step6.
        m_ButtonLevelUp.transform.position = m_vPrev;

        m_drgPanelBotLock.SetActive(false);

        UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.ChangeImage(false);

        m_tutorial.m_helper.SetTalk(15815);

        // The icon and the up animation are lifted for display only. Just the close button carries
        // a callback.
        m_tutorial.m_helper.MoveTutorialObj(m_Icon);
        m_tutorial.m_helper.MoveTutorialObj(m_UpAni);

        m_tutorial.m_helper.MoveTutorialObj(m_buttonClose, CloseTutorial);
        m_tutorial.m_helper.ActivePointIcon(m_buttonClose);
    }

    void CloseTutorial(GameObject go)
    {
        // Undoes the tutorial's UI state: it restores dragging, clears the helper, closes the
        // overlay and the stage-ready panel, and then starts the lobby's automatic UI opening.
        m_drgPanelBot.enabled = true;
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.SetTalk(0);
        m_tutorial.ClosePanels();

        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReadySelect, false);

        UILobbyManager.Instance.StartAutoOpenUI(Shared.CGameDefine.GameMode.eNone);
    }
}
