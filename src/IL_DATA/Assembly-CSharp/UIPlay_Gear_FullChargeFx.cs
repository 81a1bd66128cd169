/*
 * Full-charge effect that sits on a pack mark. Each time its object is enabled again, it turns on
 * and rewinds its colour, scale and position tweens, so the animation plays from the start. The
 * object is cached the first time cachedGameObject is read. Until then OnEnable skips the rewind,
 * so the first enable after instantiation does not rewind.
 */
using UnityEngine;

public class UIPlay_Gear_FullChargeFx : MonoBehaviour
{
    public UIPanel m_panel;
    public TweenColor[] m_resetTweenColors;
    public TweenScale[] m_resetTweenScales;
    public TweenPosition[] m_resetTweenPositions;

    private GameObject m_gameObject;

    public GameObject cachedGameObject
    {
        get
        {
            // Reads and stores the object on first access; before that, m_gameObject stays null.
            return (m_gameObject == null) ? m_gameObject = base.gameObject : m_gameObject;
        }
    }

    void Start()
    {
        m_panel.alpha = 1f;
    }

    void OnEnable()
    {
        if (m_gameObject == null)
            return;

        int itor = 0;
        int itorMax = 0;

        itorMax = m_resetTweenColors.Length;
        for (; itor < itorMax; ++itor)
        {
            m_resetTweenColors[itor].enabled = true;
            m_resetTweenColors[itor].Reset();
        }

        itor = 0;
        itorMax = m_resetTweenScales.Length;
        for (; itor < itorMax; ++itor)
        {
            m_resetTweenScales[itor].enabled = true;
            m_resetTweenScales[itor].Reset();
        }

        itor = 0;
        itorMax = m_resetTweenPositions.Length;
        for (; itor < itorMax; ++itor)
        {
            m_resetTweenPositions[itor].enabled = true;
            m_resetTweenPositions[itor].Reset();
        }
    }

    void OnDeactivate()
    {
        cachedGameObject.SetActive(false);
    }
}
