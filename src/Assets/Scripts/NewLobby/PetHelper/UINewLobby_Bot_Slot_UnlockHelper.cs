/*
 * Shows a slot for a bot the user owns. SetData stores the tid and shows the level. While the
 * level is within the table's level count, it shows grade stars, the level-up button and the
 * normal sprites. Past that count it shows the master view instead. It then marks the slot with
 * selection number 1 or 2 when the bot is the user's MainPetID1 or MainPetID2. The buttons open
 * the level-up panel, open the detail view, or select the bot.
 */
using UnityEngine;

/// <summary>
/// 레벨만 있고. 레벨 이펙트랑. 마스터 꺼줌
/// </summary>
public class UINewLobby_Bot_Slot_UnlockHelper : MonoBehaviour
{
    public UISprite m_imgBg;
    public UISprite m_imgDetail;

    public GameObject m_ObjBtnUp;

    public GameObject m_ObjLevel;               /// 레벨 표시 오브젝트 
    public UILabel m_textLevel;
    public GameObject[] m_arrObjGrade = new GameObject[0];  /// 별표시 오브젝트들 들어가니 확인

    public GameObject m_ObjLevelGrade;          /// 레벨관련 보임
    public GameObject m_ObjMaster;              /// 마스터 관련 보임

    public UILabel m_textBuff;
    public Color m_colorBuff;
    public Color m_colorBuffMaster;

    public GameObject m_ObjBtnSelect;           /// 선택버튼
    public UISprite m_ImgBtnSelect;             /// 선택버튼 배경이미지
    public UILabel m_TextBtnSelect;
    public GameObject m_ObjSelected;            /// 현재 판다 선택되있는거에 들어가는부분
    public UILabel m_textNumber;                /// 선택된 판다의 번호

    string m_strBotTid;                         /// 현재 판다의 tid

    /// <summary>
    /// 판다 정보 입력
    /// </summary>
    /// <param name="strBotTid"></param>
    /// <param name="iLevel"></param>
    public void SetData(string strBotTid, int iLevel)
    {
        m_strBotTid = strBotTid;

        /// 레벨 표시
        if (m_textLevel != null)
        {
            m_textLevel.text = iLevel.ToString();
        }

        /// 레벨표시 활성화
        if (m_ObjLevel != null)
        {
            m_ObjLevel.SetActive(true);
        }
        Asset_Common.SetActivityChildUI(m_ObjLevel, true);

        // A level equal to the count still uses the normal view; with a count of 5, level 3 shows
        // three stars and level 6 switches to master.
        if (iLevel <= AssetTable.Instance.m_botTable.GetLevelDataCount(m_strBotTid))
        {
            /// 레벨에 맞는 항목 활성화
            if (m_ObjLevelGrade != null)
            {
                m_ObjLevelGrade.SetActive(true);
            }
            if (m_ObjMaster != null)
            {
                m_ObjMaster.SetActive(false);
            }
            if (m_ObjBtnUp != null)
            {
                m_ObjBtnUp.SetActive(true);
            }

            // Star i is shown when i is below the level, so level 3 with five stars shows indices
            // 0 to 2; every array entry must be assigned.
            for (int i = 0; i < m_arrObjGrade.Length; i++)
            {
                if (iLevel - 1 < i)
                {
                    m_arrObjGrade[i].SetActive(false);
                }
                else
                {
                    m_arrObjGrade[i].SetActive(true);
                }
            }

            if (m_imgBg != null)
                m_imgBg.spriteName = "UI_Bot_Bg";

            if (m_imgDetail != null)
                m_imgDetail.spriteName = "UI_Btn_Bot_info";

            if (m_textBuff != null)
                m_textBuff.color = m_colorBuff;
        }
        else
        {
            /// 레벨에 맞는 항목 활성화
            if (m_ObjLevelGrade != null)
            {
                m_ObjLevelGrade.SetActive(false);
            }
            if (m_ObjMaster != null)
            {
                m_ObjMaster.SetActive(true);
            }
            if (m_ObjBtnUp != null)
            {
                m_ObjBtnUp.SetActive(false);
            }

            if (m_imgBg != null)
                m_imgBg.spriteName = "UI_Bot_Master_Bg";

            if (m_imgDetail != null)
                m_imgDetail.spriteName = "UI_Btn_Bot_Master_info";

            if (m_textBuff != null)
                m_textBuff.color = m_colorBuffMaster;
        }


        // Without user data the selection marker is cleared and the method ends.
        Shared.CUserData kUserMaster = NetManager.Instance.UserData;
        if (null == kUserMaster)
        {
            DisableSelected();
            return;
        }
        else
        {
            // MainPetID1 is checked first, so a tid matching both main pet ids is shown as number
            // 1.
            if (string.Compare(kUserMaster.MainPetID1, strBotTid) == 0)
            {
                EnableSelected(1);
            }
            else if (string.Compare(kUserMaster.MainPetID2, strBotTid) == 0)
            {
                EnableSelected(2);
            }
            else
            {
                DisableSelected();
            }
        }
    }


    /// <summary>
    /// A selected slot shows its number, a yellow select button and the change label.
    /// </summary>
    public void EnableSelected(int iNumber)
    {
        if (m_ObjSelected != null)
        {
            m_ObjSelected.SetActive(true);
        }

        if (m_textNumber != null)
        {
            m_textNumber.text = iNumber.ToString();
        }

        if (m_ImgBtnSelect != null)
        {
            m_ImgBtnSelect.spriteName = "UI_Btn_yellow_S";
        }

        LocalizeManager.Instance.SetLabel(m_TextBtnSelect, (int)GAME_STRING.STR_SETTING_POP_CHANGE);
    }

    /// <summary>
    /// An unselected slot hides the marker and shows a green button with the equip label.
    /// </summary>
    public void DisableSelected()
    {
        if (m_ObjSelected != null)
        {
            m_ObjSelected.SetActive(false);
        }
        if (m_ImgBtnSelect != null)
        {
            m_ImgBtnSelect.spriteName = "UI_Btn_Green_S";
        }
        
        LocalizeManager.Instance.SetLabel(m_TextBtnSelect, (int)GAME_STRING.STR_EQUIP_EQUIPTEXT);
    }

    public void BtnLevelUp()
    {
        UILobbyManager.Instance.OpenPanel_LevelUp();

        // The level-up panel is opened before its bot helper closes the detail view and receives
        // this tid.
        UILobbyManager.Instance.m_uiLevelUpHelper.m_BotHelper.ClosePanelDetail();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDataBot(m_strBotTid);
    }

    public void BtnDetail()
    {
        UILobbyManager.Instance.OpenPanel_LevelUp();
        UILobbyManager.Instance.m_uiLevelUpHelper.SetDetailBot(m_strBotTid);
    }

    /// <summary>
    /// A bot in neither main slot is passed to OnSetBot; a bot already in slot 1 or 2 sends a
    /// select request for that slot with an empty id.
    /// </summary>
    public void BtnSelect()
    {
        Shared.CUserData kUserMaster = NetManager.Instance.UserData;
        if (null == kUserMaster)
        {
            return;
        }

        UILobbyManager.Instance.m_uiNewSelectorBot.m_botGrid.RefreshBotButton();

        if (m_strBotTid != kUserMaster.MainPetID1 &&
            m_strBotTid != kUserMaster.MainPetID2)
        {
            UILobbyManager.Instance.m_uiNewSelectorBot.m_botHelper.OnSetBot(m_strBotTid);
        }
        else if (m_strBotTid == kUserMaster.MainPetID1)
        {
            NetManager.Instance.C2P_RequestSelect((int)Packet_C2P.SelectType.MainPet1, string.Empty);
        }
        else if (m_strBotTid == kUserMaster.MainPetID2)
        {
            NetManager.Instance.C2P_RequestSelect((int)Packet_C2P.SelectType.MainPet2, string.Empty);
        }
    }

    /// <summary>
    /// Only the colliders are switched, so both buttons stay visible but ignore clicks while
    /// disabled.
    /// </summary>
    public void ActivityButton(bool bActivity)
    {
        BoxCollider boxCollider = null;
        if (m_ObjBtnUp != null)
        {
            boxCollider = m_ObjBtnUp.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = bActivity;
            }
        }
        if (m_ObjBtnSelect != null)
        {
            boxCollider = m_ObjBtnSelect.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = bActivity;
            }
        }
    }

}
