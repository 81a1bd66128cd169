/*
 * Shows a small flag icon and score over a world point, then hides it after a fixed real-time
 * wait. SetHeadUpFlagMini stores the offset point and caches the transform. ShowHeadUpFlagMini
 * fades the panel in and restarts the hide timer. LateUpdate keeps re-projecting the point while
 * the panel is visible.
 */
using UnityEngine;
using System.Collections;

public class UIPlay_HeadUp_FlagMini_Control : MonoBehaviour
{
    public Vector2 m_offsetPos;
    public UIPanel m_panel;
    public UISprite m_spriteFlagMini;
    public UILabel m_labelFlagScoreMini;
    public float m_displayTime = 1.5f;

    private Transform m_transform;
    private Vector3 m_closestPoint = Vector3.zero;
    private Vector3 m_finalPos = Vector3.zero;

    void LateUpdate()
    {
        if (m_panel.alpha == 0f)
            return;

        // The point stays zero until SetHeadUpFlagMini runs and caches m_transform, so this guard
        // keeps positioning from using a null transform.
        if (m_closestPoint.x == 0f)
            return;

        SetPositionHeadUpFlagMini();
    }

    public void SetHeadUpFlagMini(Vector3 pos, HangFlagObject flagObject, int flagScore)
    {
        if (m_transform == null)
        {
            m_transform = base.transform;
        }

        pos.x += m_offsetPos.x;
        pos.y += m_offsetPos.y;

        m_closestPoint = pos;
        SetPositionHeadUpFlagMini();

        ShowHeadUpFlagMini(flagObject, flagScore);
    }

    public void ShowHeadUpFlagMini(HangFlagObject flagObject, int flagScore)
    {
        Show(true);
        // Repeated calls restart the timer, so the display lasts from the latest call.
        StopAllCoroutines();
        StartCoroutine(yShowHeadUpFlagMini());

        m_spriteFlagMini.spriteName = flagObject.m_spriteNameMiniResult;
        m_spriteFlagMini.MakePixelPerfect();

        if (flagScore > 0)
        {
            m_labelFlagScoreMini.text = string.Format("+ {0:n0}", flagScore);
        }

        else
        {
            m_labelFlagScoreMini.text = string.Empty;
        }
    }

    IEnumerator yShowHeadUpFlagMini()
    {
        // WaitForSeconds counts scaled time, so at timeScale 0.5 this waits 0.75 scaled seconds,
        // which is 1.5 real seconds.
        yield return new WaitForSeconds(m_displayTime * Time.timeScale);
        Show(false);
    }

    void SetPositionHeadUpFlagMini()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(m_closestPoint);
        // Maps the gameplay camera's screen position into UI space.
        Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
        m_finalPos.Set(worldPos.x, worldPos.y, 0f);

        m_transform.position = m_finalPos;
    }

    void Show(bool show)
    {
        if (show)
        {
            TweenAlpha ta = TweenAlpha.Begin(m_panel.gameObject, 0.1f, 1f);
            ta.method = UITweener.Method.EaseOut;
        }

        else
        {
            TweenAlpha ta = TweenAlpha.Begin(m_panel.gameObject, 0.1f, 0f);
            ta.method = UITweener.Method.EaseIn;
        }
    }
}
