/*
 * Countdown gauges for four timed play items. Each ItemGauge records a duration and the Time.time
 * it started. UpdateItemBar advances only gauges whose start time is above zero, writing the
 * remaining seconds through a caller-supplied StringBuilder and shrinking the fill bar until time
 * runs out and EndTime resets the gauge. Starting fades the highlight in, and the start methods
 * for double score, magnet and shield also raise an alarm.
 */
using UnityEngine;
using System.Text;

[System.Serializable]
public class ItemGauge
{
	public UILabel		m_labelTimeCount;
	
	// store data
	[System.NonSerialized]
	public float 		m_limitedTime;
	/// <summary>
	/// Runtime-only timing values, kept out of serialization.
	/// </summary>
	[System.NonSerialized]
	public float		m_startTime;
	
	public UISprite		m_highlightBG;
	public UISprite		m_timeGauge;

	public void InitTime()
	{
		m_labelTimeCount.text = string.Empty;
		m_limitedTime = 0.0f;
		m_startTime = 0.0f;
		
		HighlightGauge(false);
	}
	
	public void UpdateTime(StringBuilder sb)
	{
		// With a limit of 10 started at 20, at time 26.5 sec is 3.5, the label reads "3.5" and the
		// fill is 0.35.
		float passedTime = Time.time - m_startTime;
		float sec = m_limitedTime - passedTime;
		// EndTime zeroes the start time, which stops UpdateItemBar from updating this gauge again.
		if(sec < 0.0f) {
			EndTime();
			return;
		}
					
		// The shared builder is emptied before each format.
		sb.Remove(0, sb.Length);	
		sb.AppendFormat("{0:F1}", sec);
	
		m_labelTimeCount.text = sb.ToString();
		
		m_timeGauge.fillAmount = sec / m_limitedTime;
	}
	
	public void StartTime(float time)
	{
		m_limitedTime = time;
		m_startTime = Time.time;
		
		HighlightGauge(true);
	}
	
	public void EndTime()
	{
		m_limitedTime = 0.0f;
		m_startTime = 0.0f;
		m_labelTimeCount.text = string.Empty;
		
		HighlightGauge(false);
	}
	
	public void StartHighlightGauge()
	{
		HighlightGauge(true);
	}
	
	public void EndHighlightGauge()
	{
		HighlightGauge(false);
	}

	/// <summary>
	/// Quick 0.02 second alpha fades for both the background and the gauge.
	/// </summary>
	void HighlightGauge(bool on)
	{
		if(on) {
			if(m_highlightBG) {
				TweenAlpha.Begin(m_highlightBG.gameObject, 0.02f, 1.0f);
			}
			if(m_timeGauge) {
				TweenAlpha.Begin(m_timeGauge.gameObject, 0.02f, 1.0f);
			}
		} else {
			if(m_highlightBG) {
				TweenAlpha.Begin(m_highlightBG.gameObject, 0.02f, 0.0f);
			}
			if(m_timeGauge) {
				TweenAlpha.Begin(m_timeGauge.gameObject, 0.02f, 0.0f);
			}
		}
	}
}

[System.Serializable]
public class UIPlay_ItemBar 
{	
	// item 갯수
	public ItemGauge	m_doubleScoreGauge;
	public ItemGauge 	m_magnetGauge;
	public ItemGauge 	m_shieldGauge;
	public ItemGauge 	m_jetpackGauge;
	
	
	public void InitItemBar()
	{
		m_doubleScoreGauge.InitTime();
		m_magnetGauge.InitTime();
		m_shieldGauge.InitTime();
		m_jetpackGauge.InitTime();
	}
	
	public void UpdateItemBar(StringBuilder sb)
	{
		// check exist double score item
		if(m_doubleScoreGauge != null && m_doubleScoreGauge.m_startTime > 0.0f) {
			m_doubleScoreGauge.UpdateTime(sb);
		}
		
		// check exist magnet item
		if(m_magnetGauge != null && m_magnetGauge.m_startTime > 0.0f) {
			m_magnetGauge.UpdateTime(sb);
		}
		
		// check exist shield item
		if(m_shieldGauge != null && m_shieldGauge.m_startTime > 0.0f) {
			m_shieldGauge.UpdateTime(sb);
		}

		// check exist jetpack item
		if(m_jetpackGauge != null && m_jetpackGauge.m_startTime > 0.0f) {
			m_jetpackGauge.UpdateTime(sb);
		}
	}
	
	public void StartDoubleScoreTime(float time, AudioSource audioSrc)
	{
		m_doubleScoreGauge.StartTime(time);
		UIPlayManager.Instance.m_AlarmHelper.StartAlarm( UIPlay_Alarm_Helper.AlarmType.eDouble, 3318, audioSrc );
	}
	
	public void StartMagnetTime(float time, AudioSource audioSrc)
	{
		m_magnetGauge.StartTime(time);
		UIPlayManager.Instance.m_AlarmHelper.StartAlarm( UIPlay_Alarm_Helper.AlarmType.eMagnet, 3319, audioSrc );
	}
	
	public void StartShieldTime(float time, AudioSource audioSrc)
	{
		m_shieldGauge.StartTime(time);
		UIPlayManager.Instance.m_AlarmHelper.StartAlarm( UIPlay_Alarm_Helper.AlarmType.eShield, 3320, audioSrc );
	}
	
	public void StartJetpackTime(float time, AudioSource audioSrc)
	{
		// The jetpack starts its gauge without any alarm.
		m_jetpackGauge.StartTime(time);
	}	
}
