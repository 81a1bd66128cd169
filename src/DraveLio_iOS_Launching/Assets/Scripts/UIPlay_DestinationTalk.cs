/*
 * Holds the UI pieces for destination talk: an audio source, a label, and two NGUI tweens for
 * fading and moving. Init stores each tween's inspector from/to values. StartTweenComponent later
 * replays those values forward to show the talk, or with the endpoints swapped to hide it. Init
 * must run first, otherwise the zero defaults are used as endpoints. PlayVoice builds a resource
 * path and plays the clip once through the AudioManager. The next rest-area title and sub-comment
 * IDs are kept as plain state, with -1 meaning unset.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

[System.Serializable]
public class UIPlay_DestinationTalk
{
    // 도착 지점의 멘트 오디오
    public AudioSource m_audioSource;

    // 내용
    public UILabel m_uiTalkLabel;

    // 페이드 인/아웃
    public TweenAlpha m_tweenAlphaStart;
    /// <summary>
    /// These hold copies of the alpha tween's original endpoints, taken by Init, so the tween's own
    /// from/to fields can be overwritten and later restored.
    /// </summary>
    private float m_taFrom;
    private float m_taTo;

    // 포지션
    public TweenPosition m_tweenPositionStart;

    // 토크 시작 딜레이
    public float m_talkDelayStartTime = 0.3f;
    // 토크 유지
    public float m_talkKeepEndTime = 2.0f;
    // 보이기
    public float m_tweenAlphaStartTime = 0.01f;
    // 숨기기
    public float m_tweenAlphaEndTime = 1.0f;

    public float m_tweenPosStartTime = 0.2f;
    public float m_tweenPosEndTime = 0.2f;

    /// <summary>
    /// These hold the position tween's original endpoints, taken by Init for the same
    /// restore-and-swap use as the alpha values.
    /// </summary>
    private Vector3 m_tpFrom = Vector3.zero;
    private Vector3 m_tpTo = Vector3.zero;

    // 텍스트 색상
    public string m_commentColor = "000000";
    public string m_areaNameColor = "000000";

    // 다음 안전 지대 타이틀
    [System.NonSerialized]
    public int m_nextRestTitleTid = -1;

    /// <summary>
    /// Being NonSerialized, both IDs skip inspector storage and start each run at -1, the value
    /// NoNameNextArea tests for.
    /// </summary>
    [System.NonSerialized]
    public int m_nextRestSubCommentTid = -1;

    /// <summary>
    /// This is a reused buffer for building the resource path in PlayVoice.
    /// </summary>
    StringBuilder m_combineCommentSB = new StringBuilder(128);

    public void Init()
    {
        // 오브젝트 초기화를 진행할 컴포넌트를 참조
        if (m_tweenAlphaStart)
        {
            m_taFrom = m_tweenAlphaStart.from;
            m_taTo = m_tweenAlphaStart.to;
        }

        if (m_tweenPositionStart)
        {
            m_tpFrom = m_tweenPositionStart.from;
            m_tpTo = m_tweenPositionStart.to;
        }
    }

    // 안전지대 - 도착멘트
    public void BeginDestTalk(int talkTid)
    {
    }

    // 안전지대 - 종료멘트
    public void EndDestTalk()
    {
        // Hiding plays both tweens in reverse (to back to from) using the end durations.
        StartTweenComponent(false);
    }

    public bool NoNameNextArea()
    {
        // Returns true while no title ID is set, for example before SetNextRestAreaTid runs or
        // after it is called with -1.
        return -1 == m_nextRestTitleTid ? true : false;
    }

    public void SetNextRestAreaTid(int titleTid, int subCommentTid)
    {
        m_nextRestTitleTid = titleTid;
        m_nextRestSubCommentTid = subCommentTid;
    }


    public void PlayVoice(string voice)
    {
        // The builder is shared between calls, so it must be cleared first; otherwise the previous
        // path would stay in front of the new one.
        m_combineCommentSB.Remove(0, m_combineCommentSB.Length);
        m_combineCommentSB.AppendFormat("{0}{1}", "Sounds/Voices/", voice);

        // Resources.Load returns null when nothing exists at the path, and the as-cast gives null
        // for a non-clip asset, so a missing voice is skipped. For example, voice "A01" loads
        // "Sounds/Voices/A01".
        AudioClip audioClip = Resources.Load(m_combineCommentSB.ToString()) as AudioClip;
        if (audioClip)
        {
            AudioManager.Instance.PlayOneShot(m_audioSource, audioClip, 0f, false);
        }
    }

    /// <summary>
    /// With start true, each tween runs from its stored from value to its stored to value over the
    /// start duration. With false, the endpoints are swapped and the end duration is used. Reset is
    /// called after the fields change so the tween begins from the new values. With the default
    /// times, alpha shows over 0.01 s and hides over 1.0 s.
    /// </summary>
    void StartTweenComponent(bool start)
    {
        if (m_tweenAlphaStart)
        {
            if (start)
            {
                m_tweenAlphaStart.enabled = true;
                m_tweenAlphaStart.from = m_taFrom;
                m_tweenAlphaStart.to = m_taTo;
                m_tweenAlphaStart.duration = m_tweenAlphaStartTime;
                m_tweenAlphaStart.Reset();
            }
            else
            {
                m_tweenAlphaStart.enabled = true;
                m_tweenAlphaStart.from = m_taTo;
                m_tweenAlphaStart.to = m_taFrom;
                m_tweenAlphaStart.duration = m_tweenAlphaEndTime;
                m_tweenAlphaStart.Reset();
            }
        }

        if (m_tweenPositionStart)
        {
            if (start)
            {
                m_tweenPositionStart.enabled = true;
                m_tweenPositionStart.from = m_tpFrom;
                m_tweenPositionStart.to = m_tpTo;
                m_tweenPositionStart.duration = m_tweenPosStartTime;
                m_tweenPositionStart.Reset();
            }
            else
            {
                m_tweenPositionStart.enabled = true;
                m_tweenPositionStart.from = m_tpTo;
                m_tweenPositionStart.to = m_tpFrom;
                m_tweenPositionStart.duration = m_tweenPosEndTime;
                m_tweenPositionStart.Reset();
            }
        }
    }
}
