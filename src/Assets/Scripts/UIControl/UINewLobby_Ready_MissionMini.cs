/*
 * Fades a mini mission panel in and out through a lazily found singleton.
 */
using UnityEngine;

public class UINewLobby_Ready_MissionMini : MonoBehaviour
{
    public UIPanel m_panel;

    private static UINewLobby_Ready_MissionMini instance = null;
    public static UINewLobby_Ready_MissionMini Instance
    {
        get
        {
            // The first access searches the scene for an instance and, if none exists, creates a
            // new GameObject with this component. OnDestroy clears the cached reference, so the
            // next access searches again.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UINewLobby_Ready_MissionMini)) as UINewLobby_Ready_MissionMini;
                if (instance == null)
                {
                    GameObject _object = new GameObject("UINewLobby_Ready_MissionMini", typeof(UINewLobby_Ready_MissionMini));
                    instance = _object.GetComponent<UINewLobby_Ready_MissionMini>();
                }
            }
            return instance;
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void OpenPanel()
    {
        // Fades the alpha of m_panel to 1 over 0.1 seconds; ClosePanel fades it back to 0.
        TweenAlpha.Begin(m_panel.gameObject, 0.1f, 1);
    }

    public void ClosePanel()
    {
        TweenAlpha.Begin(m_panel.gameObject, 0.1f, 0);
    }
}
