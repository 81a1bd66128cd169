/*
 * Drives one notice popup at a time. The notice's type is located in m_typeOrder, and that
 * position picks from the title and content arrays, which share the same ordering. Open shows
 * those objects, lets the notice fill the label through SetUI, activates the lobby notice panel
 * and schedules a delayed sound. OnClick hides them and the coin object, then asks
 * NoticeWindowManager to open.
 */
using UnityEngine;

public class NoticeWindow_Helper : MonoBehaviour
{
    [HideInInspector]
    public int m_uiIndex = -1;

    public NoticeWindow.Type[] m_typeOrder;
    public GameObject[] m_GameObjectTitle;
    public GameObject[] m_GameObjectContent;

    public UILabel m_LabelDesc;

    public UISprite[] m_SpriteIcon;

    public GameObject m_Coin;
    public UILabel m_LabelCash;
    public UILabel m_LabelGold;

    public GameObject m_Button;

    public void Open(NoticeWindow _NoticeWindow)
    {
        // Takes the first position whose type equals the notice's. That index is kept in m_uiIndex
        // and reused by OnClick and AniSound.
        for (int i = 0; i < m_typeOrder.Length; ++i)
        {
            if (m_typeOrder[i] == _NoticeWindow.m_Type)
            {
                m_uiIndex = i;
                break;
            }
        }

        if (m_uiIndex == -1)
        {
            return;
        }

        if (m_GameObjectTitle[m_uiIndex] != null)
        {
            m_GameObjectTitle[m_uiIndex].SetActive(true);
        }
        if (m_GameObjectContent[m_uiIndex] != null)
        {
            m_GameObjectContent[m_uiIndex].SetActive(true);
        }

        m_LabelDesc.gameObject.SetActive(true);

        m_Button.SetActive(true);
        _NoticeWindow.SetUI(this);

        PanelManager.GetInstance().Active(PanelManager.PanelType.Lobby_NoticeWindow, true);

        // Invoke calls the method by name, so renaming AniSound stops the sound; the CancelInvoke
        // in OnClick drops the call if the window closes within 1.3 seconds.
        Invoke("AniSound", 1.3f);
    }

    public void OnClick()
    {
        if (m_GameObjectTitle[m_uiIndex] != null)
        {
            m_GameObjectTitle[m_uiIndex].SetActive(false);
        }
        if (m_GameObjectContent[m_uiIndex] != null)
        {
            m_GameObjectContent[m_uiIndex].SetActive(false);
        }

        m_Coin.SetActive(false);

        NoticeWindowManager.GetInstance().Open();

        CancelInvoke();
    }

    private void AniSound()
    {
        if (m_typeOrder[m_uiIndex] == NoticeWindow.Type.BotSlotOpen)
        {
            AudioManager.Instance.PlayCommon("Sound_UI_LockOpen");
        }
    }
}
