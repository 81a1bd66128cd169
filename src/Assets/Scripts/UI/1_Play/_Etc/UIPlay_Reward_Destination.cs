/*
 * Plays a one-shot reward banner. Awake parks both panels off-screen left and deactivates the
 * object. Once the object is activated, the Start coroutine slides the main panel in, then the
 * gold panel, holds, slides both out to the right, hides them and deactivates again. Start runs
 * once per component, so a later reactivation does not replay the banner.
 */
using UnityEngine;

public class UIPlay_Reward_Destination : MonoBehaviour
{
    public UIPanel m_panel;
    public UIPanel m_panelGold;

    private GameObject m_goPanel;
    private GameObject m_goPanelGold;

    private Vector3 m_posLeft = new Vector3(-1000f, 0f, 0f);
    private Vector3 m_posRight = new Vector3(1000f, 0f, 0f);

    [System.NonSerialized]
    public GameObject m_gameObject;

    void Awake()
    {
        m_goPanel = m_panel.gameObject;
        // The main panel keeps z = 1 in every position and tween, while the gold panel stays at z
        // = 0.
        m_goPanel.transform.localPosition = m_posLeft + Vector3.forward;

        m_goPanelGold = m_panelGold.gameObject;
        m_goPanelGold.transform.localPosition = m_posLeft;

        m_gameObject = base.gameObject;

        m_gameObject.SetActive(false);
    }

    System.Collections.IEnumerator Start ()
    {
        m_gameObject.SetActive(true);
        m_panel.alpha = 1f;
        m_panelGold.alpha = 1f;

        // These waits are plain scaled seconds, and the whole run takes about 2.7 seconds at
        // timeScale 1.
        yield return new WaitForSeconds(1f);

        TweenPosition.Begin(m_goPanel, 0.13f, Vector3.forward).method = UITweener.Method.EaseOut;
        AudioManager.Instance.Play(m_goPanel.audio, 0f);

        yield return new WaitForSeconds(0.2f);

        TweenPosition.Begin(m_goPanelGold, 0.13f, Vector3.zero).method = UITweener.Method.EaseOut;
        AudioManager.Instance.Play(m_goPanelGold.audio, 0f);

        yield return new WaitForSeconds(1f);

        TweenPosition.Begin(m_goPanel, 0.15f, m_posRight + Vector3.forward).method = UITweener.Method.EaseIn;
        TweenPosition.Begin(m_goPanelGold, 0.15f, m_posRight).method = UITweener.Method.EaseIn;

        yield return new WaitForSeconds(0.5f);

        // Alpha 0 hides the panels before the object is deactivated, which also ends this
        // coroutine.
        m_panel.alpha = 0f;
        m_panelGold.alpha = 0f;

        m_gameObject.SetActive(false);
    }
}
