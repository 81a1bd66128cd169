/*
 * Plays a short in-game alert by scaling the label in, opening the Play_Alarm panel, playing the
 * type's sound and setting localized text, then closes the panel after m_StopAlarmDelayTime
 * seconds.
 */
using UnityEngine;

public class UIPlay_Alarm_Helper : MonoBehaviour
{
    public enum AlarmType
    {
        eDouble = 0,
        eMagnet,
        eShield,
        eZetpack,

        eMax
    };

    public UILabel m_labelAlarm = null;
    public string[] m_AudioList;

    public TweenScale m_tweenScaleAlarm = null;

    public float m_StopAlarmDelayTime = 0.0f;

    public void StartAlarm(AlarmType alarmType, int textTID, AudioSource audioSrc)
    {
        m_tweenScaleAlarm.enabled = true;
        m_tweenScaleAlarm.Reset();
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Alarm, true);
        Invoke("StopAlarm", m_StopAlarmDelayTime);

        // The list is indexed by enum value, so a non-empty list needs an entry for each type
        // used.
        if (m_AudioList.Length > 0)
            AudioManager.Instance.PlayOneShot(audioSrc, m_AudioList[(int)alarmType]);

        LocalizeManager.Instance.SetLabel(m_labelAlarm, (System.Int32)textTID);
    }

    void StopAlarm()
    {
        PanelManager.GetInstance().Active(PanelManager.PanelType.Play_Alarm, false);
    }
}
