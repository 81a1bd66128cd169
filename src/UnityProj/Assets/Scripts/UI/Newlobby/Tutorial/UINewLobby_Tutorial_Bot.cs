/*
 * Runs a scripted lobby tutorial that walks the player to a specific bot slot and through its
 * select button. OpenTutorial checks the preconditions, and Tutorial then opens the shared
 * tutorial panel and chains the steps. Each step registers the next one as a callback, either on
 * the helper's next button or on the object it lifts with MoveTutorialObj. Step5 is the exception:
 * it is public and runs when outside code calls it after the select click. The steps share
 * m_tutorial, m_SlotHelper, m_vPrev and m_ObjSend, so they must run in order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shared;

public class UINewLobby_Tutorial_Bot : MonoBehaviour
{
    public int m_TutorialKey;
    public GameObject m_buttonClose;
    /// <summary>
    /// Serves as a cursor through consecutive talk text IDs, because each step shows the current
    /// value and then increments it. With the default 15803, Tutorial shows 15803 and Step1 through
    /// Step4 show 15804 to 15808. Step5 then jumps to 15813, so Step6 shows 15814 and Step7 shows
    /// 15815.
    /// </summary>
    public int startTutorialTextTID = 15803;


    public UIDraggablePanel m_drgPanelBot = null;
    public GameObject m_drgPanelBotLock = null;
    UINewLobby_Bot_SlotHelper m_SlotHelper;
    UINewLobby_Tutorial m_tutorial;
    /// <summary>
    /// Holds the world position of whichever object was last lifted onto the tutorial layer, so a
    /// later step can put that object back.
    /// </summary>
    Vector3 m_vPrev;

    [HideInInspector]
    public bool m_bSendPacket = false;
    GameObject m_ObjSend;
    /// <summary>
    /// Click callback for the highlighted select button. It sets the flag and deactivates the
    /// button's child UI, which stays off until Step5 turns it back on.
    /// </summary>
    void SendPacket(GameObject Obj)
    {
        m_bSendPacket = true;
        Asset_Common.SetActivityChildUI(m_ObjSend, false);
    }

    public GameObject m_ObjBtnPlayer;
    public GameObject m_ObjTabBot;
    public UISprite m_imgTabBot;
    public UILabel m_TextTabBot;
    public Color m_ColorTabBot;
    public Color m_ColorTextBot;
    public Color m_ColorTextBotDefault;

    /// <summary>
    /// 튜토리얼 시작 트리거
    /// </summary>
    public bool OpenTutorial()
    {
        // Any failed check returns false before the UI is touched. The checks are: no user data,
        // no mode table, the BotSlot_1 mode still closed, this tutorial key already used, or no
        // owned pet with the required ID.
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

        //봇 슬롯 광장을 해제하지 않았으면 튜토리얼 진행 안함
        if (modeTable.IsOpenMode(CGameDefine.eModeType.BotSlot_1, true) == false)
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

        Tutorial();
        return true;
    }

    void DisableTutorialBackground()
    {
        m_tutorial.m_helper.m_tutorialBackground.SetActive(false);
    }

    /// <summary>
    /// 배경만 넣도록 코드 분배만 따로 함
    /// </summary>
    IEnumerator ActiveTutorialBackground(float time)
    {
        yield return new WaitForSeconds(time);
        m_tutorial.m_helper.m_tutorialBackground.SetActive(true);
        StopCoroutine("ActiveTutorialBackground");
    }

    void Tutorial()
    {
        //봇 선택시 패킷 리퀘스트
        if (GameConfig.Instance.m_onNetwork)
        {
            // The select request is sent only in network mode, and only when MainPetID1 is set.
            if (string.IsNullOrEmpty(NetManager.Instance.UserData.MainPetID1) == false)
            {
                NetManager.Instance.C2P_RequestSelect(2, string.Empty);
            }
        }

        // Every later step dereferences m_tutorial, so no step may run before this assignment.
        m_tutorial = UILobbyManager.Instance.m_uiLobbyTutorial;
        m_tutorial.OpenPanels();
        m_tutorial.m_helper.SetTalkNpc("Npc_01");
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.ActiveNextButton(Step1);
    }

    void Step1(GameObject go)
    {
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.ActiveNextButton(Step2);
    }

    void Step2(GameObject go)
    {
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);

        // No next button is active here. The flow advances only when the player clicks the
        // highlighted player button, which calls Start_OnBotSelector.
        m_tutorial.m_helper.MoveTutorialObj(m_ObjBtnPlayer, Start_OnBotSelector);
        m_tutorial.m_helper.ActivePointIcon(m_ObjBtnPlayer);
    }

    void Start_OnBotSelector(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();

        // Hides the background now and restores it after 0.3 s in the coroutine. The coroutine is
        // started by name so it can also be stopped by name.
        DisableTutorialBackground();
        StartCoroutine("ActiveTutorialBackground", 0.3f);

        StartCoroutine("yOnBotSelector");
    }

    /// <summary>
    /// 봇 셀랙 애니메이션이(0.2초) 끝난후 사용하도록 코루틴 처리
    /// </summary>
    IEnumerator yOnBotSelector()
    {
        // The 0.4 s wait is longer than the background's 0.3 s delay, so the background is active
        // again before the bot tab is highlighted.
        yield return new WaitForSeconds(0.4f);
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        if (m_imgTabBot != null)
        {
            // Gives the bot tab its highlighted sprite and colours, which Step3 reverts. Only
            // m_imgTabBot is null-checked, so m_TextTabBot is expected to be assigned along with
            // it.
            m_imgTabBot.spriteName = "01_Icon_BG2_1";
            m_imgTabBot.color = m_ColorTabBot;
            m_TextTabBot.color = m_ColorTextBot;
        }

        m_tutorial.m_helper.MoveTutorialObj(m_ObjTabBot, Step3);
        m_tutorial.m_helper.ActivePointIcon(m_ObjTabBot);

        yield break;
    }

    void Step3(GameObject go)
    {
        if (m_imgTabBot != null)
        {
            m_imgTabBot.spriteName = "01_Icon_BG2";
            m_imgTabBot.color = Color.white;
            m_TextTabBot.color = m_ColorTextBotDefault;
        }

        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        // If the slot or its helper is missing, the step returns after the next button was already
        // reset, so no further step is registered.
        GameObject m_ObjBot = UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.GetBotSlot("bot_005h");
        if (m_ObjBot == null)
            return;

        // Dragging stays disabled from here until CloseTutorial.
        m_drgPanelBot.enabled = false;
        m_SlotHelper = m_ObjBot.GetComponent<UINewLobby_Bot_SlotHelper>();
        if (m_SlotHelper == null)
            return;

        m_SlotHelper.ActivityButton(false);
        // Saves the slot position before lifting it. Step4 writes this position back.
        m_vPrev = m_ObjBot.transform.position;
        m_tutorial.m_helper.MoveTutorialObj(m_ObjBot);
        m_tutorial.m_helper.ActiveNextButton(Step4);
    }

    void Step4(GameObject go)
    {
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();

        // Restores the slot, then reuses m_vPrev for the select button's position, which Step5
        // restores.
        m_SlotHelper.gameObject.transform.position = m_vPrev;

        if (m_SlotHelper == null)
            return;

        m_SlotHelper.ActivityButton(true);
        m_vPrev = m_SlotHelper.m_unlockHelper.m_ObjBtnSelect.transform.position;
        // Clicking the select button calls SendPacket rather than a step, so the flow waits until
        // Step5 is called from outside.
        m_tutorial.m_helper.MoveTutorialObj(m_SlotHelper.m_unlockHelper.m_ObjBtnSelect, SendPacket);
        m_tutorial.m_helper.ActivePointIcon(m_SlotHelper.m_unlockHelper.m_ObjBtnSelect);
        m_ObjSend = m_SlotHelper.m_unlockHelper.m_ObjBtnSelect;
    }

    public void  Step5()
    {
        // Clears the flag and reactivates the child UI that SendPacket turned off.
        m_bSendPacket = false;
        Asset_Common.SetActivityChildUI(m_ObjSend, true);
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();

        if (m_SlotHelper != null)
        {
            m_SlotHelper.m_unlockHelper.m_ObjBtnSelect.transform.position = m_vPrev;
        }

        startTutorialTextTID = 15813;
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.ActiveNextButton(Step6);
    }

    void Step6(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);

        // The lock overlay and the grid's swapped image are shown together here, and Step7 reverts
        // both.
        m_drgPanelBotLock.SetActive(true);

        UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.ChangeImage(true);

        m_tutorial.m_helper.MoveTutorialObj(m_drgPanelBot.gameObject);
        m_tutorial.m_helper.MoveTutorialObj(m_drgPanelBotLock.gameObject);
        m_tutorial.m_helper.ActiveNextButton(Step7);
    }

    void Step7(GameObject go)
    {
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();

        m_drgPanelBotLock.SetActive(false);

        UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.ChangeImage(false);

        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.MoveTutorialObj(m_buttonClose, CloseTutorial);
        m_tutorial.m_helper.ActivePointIcon(m_buttonClose);
    }

    void CloseTutorial(GameObject go)
    {
        // Reports the same key that OpenTutorial checks against userData.TutorialKey.
        NetManager.Instance.C2P_ReportTutorial(m_TutorialKey);

        m_drgPanelBot.enabled = true;
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.SetTalk(0);
        m_tutorial.ClosePanels();

        // The panel is closed first, then the lobby manager's automatic UI opening is started with
        // GameMode.eNone.
        UILobbyManager.Instance.StartAutoOpenUI(CGameDefine.GameMode.eNone);
    }
}
