/*
 * Fades a set of NGUI panels in or out together over 0.1 s, skipping any panel already at the
 * target alpha.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UIPlay_Indicator
{
    public UIPanel[] m_panelArray;

    public void Init()
    {
    }

    public void Destroy()
    {
        // This only clears the array slots; the array itself keeps its length.
        for (int i = 0, n = m_panelArray.Length; i < n; ++i)
        {
            m_panelArray[i] = null;
        }
    }

    public void Show()
    {
        for (int i = 0, n = m_panelArray.Length; i < n; ++i)
        {
            // The comparison is exact, so a panel caught mid-fade at, for example, alpha 0.6 still
            // gets a new tween toward 1.
            if (1f == m_panelArray[i].alpha)
            {
                continue;
            }

            TweenAlpha twnAlpha = TweenAlpha.Begin(m_panelArray[i].gameObject, 0.1f, 1.0f);
            twnAlpha.method = UITweener.Method.EaseOut;
        }
    }

    public void Hide()
    {
        for (int i = 0, n = m_panelArray.Length; i < n; ++i)
        {
            if (0f == m_panelArray[i].alpha)
            {
                continue;
            }

            TweenAlpha twnAlpha = TweenAlpha.Begin(m_panelArray[i].gameObject, 0.1f, 0f);
            twnAlpha.method = UITweener.Method.EaseIn;
        }
    }
}
