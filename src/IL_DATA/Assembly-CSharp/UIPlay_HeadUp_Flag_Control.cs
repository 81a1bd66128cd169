/*
 * Shows a head-up panel for a hung flag, holding a localized comment, the score and sprites taken
 * from the flag object. It also forwards the flag to a mini flag control. SetHeadUpFlag fills the
 * panel only for a completed mission; otherwise it passes the score to the mini control alone.
 * ShowHeadUpFlag runs a coroutine that activates the panel, fades it in, waits a mode-dependent
 * time and fades it out. The fade-out's finish callback then deactivates the panel again.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_HeadUp_Flag_Control : MonoBehaviour
{
    public Vector2 m_offsetPos;
    public UILabel m_labelFlagTitle;
    public UILabel m_labelFlagScore;
    public TweenAlpha m_tweenAlpha;
    public GameObject m_childCore;
    public UISprite m_spriteTitle;
    public UISprite m_spriteBackground;
    public UIPlay_HeadUp_FlagMini_Control m_uiHeadupFlagMiniControl;

    private Transform m_transform;
    public float m_displayTime = 1.5f;
    public float m_displayTimeForRankMode = 1.2f;
    private Vector3 m_finalPos = Vector3.zero;

    void Awake()
    {
        m_transform = transform;
        // The panel starts hidden until ShowHeadUpFlag activates it.
        m_childCore.SetActive(false);
    }

    public void SetHeadUpFlag(Vector3 pos, float flagHeight, int flagScore, int flagComment, HangFlagObject flagObject, bool isMissionComplete)
    {
        if (isMissionComplete)
        {
            SetFlagScore(flagHeight, flagScore, flagComment);

            if (m_spriteTitle)
            {
                m_spriteTitle.spriteName = flagObject.m_titleSpriteName;
            }

            if (m_spriteBackground)
            {
                m_spriteBackground.spriteName = flagObject.m_bgSpriteName;
            }

            if (m_uiHeadupFlagMiniControl)
            {
                // With a completed mission the mini control gets score 0, and the real score is
                // shown on this panel instead.
                m_uiHeadupFlagMiniControl.SetHeadUpFlagMini(pos, flagObject, 0);
            }
        }

        else
        {
            if (m_uiHeadupFlagMiniControl)
            {
                m_uiHeadupFlagMiniControl.SetHeadUpFlagMini(pos, flagObject, flagScore);
            }
        }
    }

    public void ShowHeadUpFlag()
    {
        StartCoroutine(yShowHeadUpFlag());
    }

    IEnumerator yShowHeadUpFlag()
    {
        m_childCore.SetActive(true);
        DoTweenAlphaHeadUpFlag(true);

        // WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the real wait
        // at the set time: at timeScale 0.5, story mode waits 0.75 scaled seconds, which is 1.5
        // real seconds.
        yield return new WaitForSeconds((GameState.IsGameMode_Story())
            ? m_displayTime * Time.timeScale
            : m_displayTimeForRankMode * Time.timeScale);

        DoTweenAlphaHeadUpFlag(false);
    }

    // TweenAlpha HeadUp Flag
    void DoTweenAlphaHeadUpFlag(bool show)
    {
        if (m_tweenAlpha == null)
            return;

        if (show)
        {
            // Fades in from the current alpha and is skipped if already opaque; the callback is
            // cleared so the finish of an earlier fade-out cannot hide the panel.
            if (m_tweenAlpha.alpha != 1f)
            {
                m_tweenAlpha.enabled = true;
                m_tweenAlpha.from = m_tweenAlpha.alpha;
                m_tweenAlpha.to = 1f;
                m_tweenAlpha.eventReceiver = null;
                m_tweenAlpha.callWhenFinished = string.Empty;
                m_tweenAlpha.Reset();
            }
        }

        else
        {
            if (m_tweenAlpha.alpha != 0f)
            {
                m_tweenAlpha.enabled = true;
                m_tweenAlpha.from = m_tweenAlpha.alpha;
                m_tweenAlpha.to = 0f;
                // The finish callback is invoked by name on this object, so the string must match
                // DeactiveChildCore.
                m_tweenAlpha.eventReceiver = this.gameObject;
                m_tweenAlpha.callWhenFinished = "DeactiveChildCore";
                m_tweenAlpha.Reset();
            }
        }
    }

    void DeactiveChildCore()
    {
        m_childCore.SetActive(false);
    }

    void SetPositionHeadUpFlag(Vector3 pos)
    {
        // Maps a world point to UI space the same way the head-up bars do, but places the panel at
        // once without smoothing.
        Vector3 screenPos = Camera.main.WorldToScreenPoint(pos);
        Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
        m_finalPos.Set(worldPos.x, worldPos.y, 0f);

        m_transform.position = m_finalPos;
    }

    void SetFlagScore(float height, int score, int flagComment)
    {
        LocalizeManager.Instance.SetLabel(m_labelFlagTitle, flagComment);
        // {0:n0} adds group separators and no decimals, so 12345 becomes 12,345 in an English
        // culture.
        m_labelFlagScore.text = string.Format("{0:n0}", score);
    }
}
