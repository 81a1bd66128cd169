/*
 * Keeps the push-notification rows of the options screen in step with the push settings held by
 * PluginManager. Awake hooks three OptionManager events and then calls GetPushOption. The
 * parameterless handlers send a full three-flag set to SetPushOption, built from the cached flags
 * with one flag changed. The two-argument handlers store a reported state, swap the on/off toggle
 * objects, and show a popup when a non-initial report changes a flag. The night-notice row is used
 * only when the country code is "KR"; elsewhere Awake hides it and resizes the background.
 */
using UnityEngine;

public class Option_Push_Helper : MonoBehaviour
{
    public PushObject m_GameAlarm;
    public PushObject m_NoticeAlarm;
    public PushObject m_NoticeNightAlarm;
    /// <summary>
    /// Cached last-applied states, false until a two-argument handler sets them; every
    /// parameterless request is built from these values.
    /// </summary>
    bool m_GameEnable = false;
    bool m_NoticeEnable = false;
    bool m_NoticeNightEnable = false;

    /// <summary>
    /// toggleObject needs at least two entries: index 0 is shown while the setting is off and index
    /// 1 while it is on; label is only recolored for the night row.
    /// </summary>
    [System.Serializable]
    public struct PushObject {
        public GameObject gameObject;
        public GameObject[] toggleObject;
        public UILabel[] label;
    }
    void Awake()
    {
        // The night row is hidden and the background resized before any handler runs, and handlers
        // are attached before GetPushOption is called.
        CheckUsingNightAlram();
        OptionManager.Action_GameAlarm += GameAlarm;
        OptionManager.Action_NoticeAlarm += NoticeAlarm;
        OptionManager.Action_NoticeNightAlarm += NoticeNightAlarm;
        PluginManager.Instance.GetPushOption();
    }

    void OnDestroy()
    {
        OptionManager.Action_GameAlarm -= GameAlarm;
        OptionManager.Action_NoticeAlarm -= NoticeAlarm;
        OptionManager.Action_NoticeNightAlarm -= NoticeNightAlarm;
    }

    /// <summary>
    /// Sets all three push flags together without reading the cached state.
    /// </summary>
    void AlarmOn() {
        PluginManager.Instance.SetPushOption(true, true, true);
    }

    void AlarmOff() {
        PluginManager.Instance.SetPushOption(false, false, false);
    }

    /// <summary>
    /// Flips only the game flag and resends the cached notice and night flags; the cached fields
    /// change only when a two-argument handler runs.
    /// </summary>
    void GameAlarm() {
        PluginManager.Instance.SetPushOption(!m_GameEnable, m_NoticeEnable, m_NoticeNightEnable);
    }

    /// <summary>
    /// Turning notices off also clears the night flag: with game, notice and night all true, a tap
    /// sends (true, false, false).
    /// </summary>
    void NoticeAlarm() {
        if (!m_NoticeEnable) {
            PluginManager.Instance.SetPushOption(m_GameEnable, true, m_NoticeNightEnable);
        } else { 
            PluginManager.Instance.SetPushOption(m_GameEnable, false, false);
        }
    }

    void NoticeNightAlarm() {
        PluginManager.Instance.SetPushOption(m_GameEnable, m_NoticeEnable, !m_NoticeNightEnable);
    }

    /// <summary>
    /// ShowMessage must see the old cached value before it is overwritten; _Initialize true skips
    /// the popup so the first load stays silent.
    /// </summary>
    void GameAlarm(bool _Initialize, bool _Active) {
        if (!_Initialize)
        {
            ShowMessage(m_GameEnable, _Active);
        }
        m_GameEnable = _Active;
        m_GameAlarm.toggleObject[0].SetActive(!_Active);
        m_GameAlarm.toggleObject[1].SetActive(_Active);
    }
    void NoticeAlarm(bool _Initialize, bool _Active) {
        if (!_Initialize)
        {
            ShowMessage(m_NoticeEnable, _Active);
        }
        m_NoticeEnable = _Active;
        m_NoticeAlarm.toggleObject[0].SetActive(!_Active);
        m_NoticeAlarm.toggleObject[1].SetActive(_Active);

        // The night row's children follow the notice flag, and its labels use RGB 151,141,100 out
        // of 255 while notices are on and the darker 90,85,66 while off.
        Asset_Common.SetActivityChildUI(m_NoticeNightAlarm.gameObject, _Active);
        if (_Active) {
            for (int count = 0; count < m_NoticeNightAlarm.label.Length; count++) {
                m_NoticeNightAlarm.label[count].color = new Color(151.0f / 255.0f, 141.0f / 255.0f, 100.0f / 255.0f);
            }
        }
        else {
            for (int count = 0; count < m_NoticeNightAlarm.label.Length; count++) {
                m_NoticeNightAlarm.label[count].color = new Color(90.0f / 255.0f, 85.0f / 255.0f, 66.0f / 255.0f);
            }
        }
    }
    void NoticeNightAlarm(bool _Initialize, bool _Active) {
        // Outside KR this returns before touching the flag, the toggles or the popup.
        if (PluginManager.Instance.GetCountryCode() != "KR")
            return;

        if (!_Initialize)
        {
            ShowMessage(m_NoticeNightEnable, _Active);
        }
        m_NoticeNightEnable = _Active;
        m_NoticeNightAlarm.toggleObject[0].SetActive(!_Active);
        m_NoticeNightAlarm.toggleObject[1].SetActive(_Active);
    }

    /// <summary>
    /// Shows a 3-second centered popup only when the value actually changes, choosing one localized
    /// text for on and another for off, with "[date]" replaced by the local date in yyyy.MM.dd
    /// form.
    /// </summary>
    void ShowMessage(bool _Before, bool _Current)
    {
        if (_Before != _Current)
        {
            int nKey = _Current ? 3020012 : 3020013;
            string strMessage = LocalizeManager.Instance.GetText(nKey);
            strMessage = strMessage.Replace("[date]", System.DateTime.Now.ToString("yyyy.MM.dd"));
            UILobbyManager.Instance.m_uiNewMessage.m_message.ShowCenterPopupMessage(strMessage, 3.00f);
        }
    }

    /// <summary>
    /// Outside KR the night row is hidden and m_reduceScaleBg.y is added to the background's Y
    /// scale: a scale of (1, 2, 1) with y = -0.5 becomes (1, 1.5, 1).
    /// </summary>
    void CheckUsingNightAlram()
    {
        if (PluginManager.Instance.GetCountryCode() == "KR")
            return;

        m_NoticeNightAlarm.gameObject.SetActive(false);
        m_reduceScaleBg.x = m_background.localScale.x;
        m_reduceScaleBg.y = m_background.localScale.y + m_reduceScaleBg.y;
        m_reduceScaleBg.z = m_background.localScale.z;
        m_background.localScale = m_reduceScaleBg;
    }
    /// <summary>
    /// m_reduceScaleBg holds the Y offset until CheckUsingNightAlram runs, then is overwritten with
    /// the resulting full scale.
    /// </summary>
    [SerializeField]
    public Transform m_background;
    [SerializeField]
    public Vector3 m_reduceScaleBg;

}
