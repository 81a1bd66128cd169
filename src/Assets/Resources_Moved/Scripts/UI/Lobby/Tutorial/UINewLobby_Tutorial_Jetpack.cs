/*
 * Runs the lobby jetpack tutorial as a chain of steps, each registering the next one as the click
 * handler of a highlighted object or of the helper's next button. OpenTutorial checks the gates
 * before Tutorial starts the chain: user data and tables present, equip-slot mode open, tutorial
 * key unused, gear_rocket00 owned at level 1 or below, and its level-up cost affordable. Two steps
 * stop at SendPacket1 and SendPacket2, which only set m_bSendPacket. The chain resumes when
 * JetpackUse or JetpackUpgrade is called from outside and finds that flag set.
 * startTutorialTextTID is a shared text-id counter that several steps read and advance.
 */
using UnityEngine;
using System.Collections;
using Shared;
using System.Collections.Generic;

public class UINewLobby_Tutorial_Jetpack : MonoBehaviour
{
    /// <summary>
    /// Passed with the user's TutorialKey to CheckUsedKey_LobbyTutorial; when that returns true,
    /// OpenTutorial returns false without starting.
    /// </summary>
    public int m_TutorialKey;

    /// <summary>
    /// Read with post-increment, so each use advances it. yStep2 overwrites it with 15825, so the
    /// later talks show 15825, 15826 and 15827 in turn.
    /// </summary>
    public int startTutorialTextTID = 15821;

    //UI items
    public GameObject m_ObjTabJetpack;
    public UISprite m_imgTabJetpack;
    public UILabel m_TextTabJetpack;
    public GameObject m_ObjSelectJetpackIcon;
    public GameObject m_ObjSelectJetpackName;
    public GameObject m_ObjSelectJetpackLevel;
    public Color m_ColorTabJetpack;
    public Color m_ColorTextJetpack;
    public Color m_ColorTextJetpackDefault;
    /// <summary>
    /// Filled in NextJetpackEquip from the gear_rocket00 slot's use button.
    /// </summary>
    private GameObject m_buttonJetpackUse;
    public GameObject m_bttonSelectorClose;
    public GameObject m_buttonLevelupClose;
    public GameObject m_buttonLevelUp;
    public GameObject m_buttonLevelUp2;
    public GameObject m_NextBuff;
    public GameObject m_Icon;
    public GameObject m_UpAni;
    public UIDraggablePanel m_drgPanelJetpack;
    public GameObject m_drgPanelJetpackLock;

    // tutorial
    protected UINewLobby_Tutorial m_tutorial;

    // Send packets
    public bool m_bSendPacket = false;

    private GameObject m_ObjSend1;
    private GameObject m_ObjSend2;

    // Real lobby UI
    public GameObject m_ObjBtnPlayer;

    /// <summary>
    /// Click handler for the highlighted use button. It only raises m_bSendPacket; the tutorial
    /// continues when JetpackUse is later called with the flag set.
    /// </summary>
    void SendPacket1(GameObject go)
    {
        m_bSendPacket = true;
        Asset_Common.SetActivityChildUI( m_ObjSend1, false );
    }
    /// <summary>
    /// Click handler for the second level-up button; like SendPacket1, it only raises the flag that
    /// JetpackUpgrade waits for.
    /// </summary>
    void SendPacket2(GameObject go)
    {
        m_bSendPacket = true;
        Asset_Common.SetActivityChildUI( m_ObjSend2, false );
    }

    /// <summary>
    /// Returns true only when every gate passes and the tutorial has been started; any failed check
    /// returns false with nothing shown.
    /// </summary>
    public bool OpenTutorial()
    {
        CUserData userData = NetManager.Instance.UserData;
        if (userData == null)
        {
            return false;
        }

        AssetTable_Mode modeTable = AssetTable.Instance.m_modeTable;
        if(modeTable==null)
        {
            return false;
        }

        if(!modeTable.IsOpenMode(CGameDefine.eModeType.EquipSlot, true))
        {
            return false;
        }

        if(UILobbyManager.CheckUsedKey_LobbyTutorial(userData.TutorialKey, m_TutorialKey))
        {
            return false;
        }

        // "gear_rocket00"가 획득한 장비인지 확인
        CEquipData equipData = userData.EquipList.Find((CEquipData e) => { return e.EquipID == "gear_rocket00"; });
        if (equipData == null)
        {
            return false;
        }
        // 레벨이 1이 아닌 경우 표시 안함
        if(equipData.Level>1)
        {
            return false;
        }

        Asset_Gear gearTable = AssetTable.Instance.m_gearTable;
        if (gearTable == null)
        {
            return false;
        }

        Asset_GearData gearData = gearTable.GetAssetData("gear_rocket00");
        if(gearData == null)
        {
            return false;
        }

        Asset_GearLevelData gearLevel = gearTable.GetAssetLevelData(equipData.Level);
        // The cost list is indexed by grade minus one: grade 2 reads m_listCost[1] and needs at
        // least two entries. When the level data or list is missing or too short, the money check
        // is skipped and the tutorial starts.
        if (gearLevel != null && gearLevel.m_listCost != null && gearLevel.m_listCost.Count >= gearData.m_grade )
        {
            int gearLevelUpCost = gearLevel == null ? 0 : gearLevel.m_listCost[gearData.m_grade-1];
            if( gearLevelUpCost > userData.Money )
            {
                return false;
            }
        }

        Tutorial();

        return true;
    }

    void DisableTutorialBackground( )
    {
        m_tutorial.m_helper.m_tutorialBackground.SetActive( false );
    }

    /// <summary>
    /// Steps pair this with DisableTutorialBackground. The background returns after 0.3 s, and the
    /// next content is shown at 0.4 s.
    /// </summary>
    IEnumerator ActiveTutorialBackground( float time )
    {
        yield return new WaitForSeconds( time );
        m_tutorial.m_helper.m_tutorialBackground.SetActive( true );
    }

    void Tutorial()
    {
        if ( GameConfig.Instance.m_onNetwork && !string.IsNullOrEmpty( NetManager.Instance.UserData.MainEquipID ) )
        {
            NetManager.Instance.C2P_RequestSelect(1, "" );
        }

        // Every later step goes through m_tutorial, so the steps work only after Tutorial has set
        // it here.
        m_tutorial = UILobbyManager.Instance.m_uiLobbyTutorial;
        m_tutorial.OpenPanels( );
        m_tutorial.m_helper.SetTalkNpc( "Npc_01" );
        m_tutorial.m_helper.SetTalk( startTutorialTextTID++ );
        m_tutorial.m_helper.ActiveNextButton(Step1);
    }

    void Step1(GameObject go)
    {
        m_tutorial.m_helper.SetTalk(15805);
        m_tutorial.m_helper.ResetNextButton();
        // The player button is lifted above the background with Step2 as its click handler; the
        // pointer can be placed only after this registration.
        m_tutorial.m_helper.MoveTutorialObj(m_ObjBtnPlayer, Step2, false);
        m_tutorial.m_helper.ActivePointIcon( m_ObjBtnPlayer );
    }

    void Step2(GameObject go)
    {
        // Returns the clicked player button to its parent before hiding the background. The
        // background is shown again after 0.3 s, and yStep2 continues at 0.4 s.
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.SetTalk(0);
        DisableTutorialBackground();
        StartCoroutine("ActiveTutorialBackground", 0.3f );
        StartCoroutine("yStep2");
    }

    IEnumerator yStep2()
    {
        yield return new WaitForSeconds(0.4f);

        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();

        // Restarts the text sequence at 15825; this call shows it and leaves 15826 for
        // yOnJetpackSelector.
        startTutorialTextTID = 15825;
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);

        if (m_imgTabJetpack != null)
        {
            // Gives the tab its highlight sprite and colors while it is pointed at;
            // OnJetpackSelector restores the defaults.
            m_imgTabJetpack.spriteName = "01_Icon_BG2_1";
            m_imgTabJetpack.color = m_ColorTabJetpack;
            m_TextTabJetpack.color = m_ColorTextJetpack;
        }

        m_tutorial.m_helper.MoveTutorialObj(m_ObjTabJetpack, OnJetpackSelector, false);
        m_tutorial.m_helper.ActivePointIcon(m_ObjTabJetpack);

        // 드래그 셀렉터 복구
        m_drgPanelJetpack.ResetPosition();
    }

    /// <summary>
    /// Click handler of the jetpack tab. If the selector helper is missing, it returns before any
    /// reset, leaving the tab registered and the pointer shown.
    /// </summary>
    void OnJetpackSelector(GameObject go)
    {
        if (m_imgTabJetpack != null)
        {
            m_imgTabJetpack.spriteName = "01_Icon_BG2";
            m_imgTabJetpack.color = Color.white;
            m_TextTabJetpack.color = m_ColorTextJetpackDefault;
        }

        UINewLobby_Selector_Helper selectorHelper = UILobbyManager.Instance.m_SelectorHelper;
        if(selectorHelper == null)
        {
            return ;
        }

        selectorHelper.SetJetpackDetailInfo("gear_rocket00");

        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.SetTalk(0);
        DisableTutorialBackground();
        StartCoroutine("ActiveTutorialBackground", 0.3f );
        StartCoroutine("yOnJetpackSelector");
    }

    IEnumerator yOnJetpackSelector()
    {
        yield return new WaitForSeconds(0.4f);
        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);

        UILobbyManager.Instance.m_uiNewSelectorJetpack.m_jetGrid.ChangeImage(true);

        // Dragging is disabled and the lock overlay shown while the panel is highlighted. Both are
        // lifted without click handlers, so only the next button advances, to Step4, which
        // restores them.
        m_drgPanelJetpack.enabled = false;
        m_drgPanelJetpackLock.SetActive( true );

        m_tutorial.m_helper.MoveTutorialObj(m_drgPanelJetpack.gameObject);
        m_tutorial.m_helper.MoveTutorialObj(m_drgPanelJetpackLock.gameObject);
        m_tutorial.m_helper.ActiveNextButton(Step4);
    }

    void Step4(GameObject go)
    {
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetPointIcon();

        m_drgPanelJetpack.enabled = true;
        m_drgPanelJetpackLock.SetActive( false );

        UILobbyManager.Instance.m_uiNewSelectorJetpack.m_jetGrid.ChangeImage(false);

        m_tutorial.m_helper.SetTalk(startTutorialTextTID++);
        m_tutorial.m_helper.ActiveNextButton(NextJetpackEquip);
    }

    void NextJetpackEquip(GameObject go)
    {
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.SetTalk(0);

        // If the slot or its helper is missing, the method returns after hiding the next button
        // and talk, and no further step is registered.
        GameObject obj = UILobbyManager.Instance.m_uiNewSelectorJetpack.m_jetGrid.GetJetpackSlot("gear_rocket00");
        if(obj == null)
        {
            return ;
        }

        UINewLobby_Jetpack_SlotHelper slotHelper = obj.GetComponent<UINewLobby_Jetpack_SlotHelper>();
        if(slotHelper == null)
        {
            return;
        }

        m_buttonJetpackUse = slotHelper.m_buttonUse;
        // SendPacket1 handles the click; the tutorial then waits for JetpackUse.
        m_tutorial.m_helper.MoveTutorialObj(m_buttonJetpackUse, SendPacket1, false);
        m_tutorial.m_helper.ActivePointIcon( m_buttonJetpackUse );
    }

    /// <summary>
    /// Proceeds only once after SendPacket1 has set the flag, clearing it so a repeated call
    /// returns at once. It re-enables m_ObjSend1's child UI when set, then shows the next talk with
    /// Step5 behind the next button.
    /// </summary>
    public void JetpackUse()
    {
        if( m_bSendPacket == false ) return;

        m_bSendPacket = false;
        if ( m_ObjSend1 != null )
        {
            Asset_Common.SetActivityChildUI( m_ObjSend1, true );
            m_ObjSend1 = null;
        }

        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.SetTalk(8100001);
        m_tutorial.m_helper.ActiveNextButton(Step5);
    }

    void Step5(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();

        m_tutorial.m_helper.SetTalk(15809);
        // Highlights the level-up button with Step6 as its handler.
        m_tutorial.m_helper.MoveTutorialObj(m_buttonLevelUp, Step6, false);
        m_tutorial.m_helper.ActivePointIcon( m_buttonLevelUp );        
    }

    void Step6(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();

        m_tutorial.m_helper.SetTalk(0);

        DisableTutorialBackground();

        StartCoroutine("ActiveTutorialBackground", 0.3f );
        // Uses Invoke instead of a coroutine but with the same 0.4 s delay, so InvokeStep7 runs
        // after the background has returned at 0.3 s.
        Invoke("InvokeStep7", 0.4f );
    }
    void InvokeStep7()
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();

        m_tutorial.m_helper.SetTalk(8100003);
        // The next-buff object is lifted for display only and gets no click handler, so the next
        // button carries the flow to Step8.
        m_tutorial.m_helper.MoveTutorialObj(m_NextBuff);

        m_tutorial.m_helper.ActiveNextButton(Step8);
    }

    void Step8(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();

        m_tutorial.m_helper.SetTalk(8100002);
        // Prepares the gear level-up view before the second level-up button is highlighted with
        // SendPacket2; the flow then waits for JetpackUpgrade.
        UILobbyManager.Instance.m_uiLevelUpHelper.m_GearHelper.ActiveTutorialLevelUp();

        m_tutorial.m_helper.MoveTutorialObj(m_buttonLevelUp2, SendPacket2, false);
        m_tutorial.m_helper.ActivePointIcon( m_buttonLevelUp2 );
    }

    /// <summary>
    /// Mirrors JetpackUse for the upgrade: it proceeds once after SendPacket2 and restores
    /// m_ObjSend2's child UI. It then lifts the result visuals and makes the close button lead to
    /// the final step.
    /// </summary>
    public void JetpackUpgrade()
    {
        if( m_bSendPacket == false ) return;

        m_bSendPacket = false;
        if ( m_ObjSend2 != null )
        {
            Asset_Common.SetActivityChildUI( m_ObjSend2, true );
            m_ObjSend2 = null;
        }

        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.ResetNextButton();

        m_tutorial.m_helper.SetTalk(15815);
        m_tutorial.m_helper.MoveTutorialObj(m_Icon);                 // 장비 이미지
        m_tutorial.m_helper.MoveTutorialObj(m_UpAni);                // 화살표 업데이트용 프리팹

        // 강화하기 취소 버튼
        m_tutorial.m_helper.MoveTutorialObj(m_buttonLevelupClose, CloseTutorial);
        m_tutorial.m_helper.ActivePointIcon(m_buttonLevelupClose);
    }

    /// <summary>
    /// Final step: clears all helper state, closes the tutorial panels, and turns off the
    /// stage-ready panel. It then hands control back to the lobby's automatic UI opening with no
    /// game mode.
    /// </summary>
    private void CloseTutorial(GameObject go)
    {
        m_tutorial.m_helper.ResetPointIcon();
        m_tutorial.m_helper.ResetNextButton();
        m_tutorial.m_helper.ResetTutorialObj();
        m_tutorial.m_helper.SetTalk(0);
        m_tutorial.ClosePanels();
        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_StageReadySelect, false);
        UILobbyManager.Instance.StartAutoOpenUI( CGameDefine.GameMode.eNone );
    }
}
