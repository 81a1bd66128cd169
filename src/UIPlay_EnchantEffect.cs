/*
 * Tracks the timer and gauge for one enchant effect. It forwards begin and end events to whichever
 * sibling component registered the two delegates. BeginEnchantEffectInfo reads the skill's keep
 * time, starts the timer and fires the begin delegate. Update drains the gauge each frame until
 * the time runs out.
 */
using UnityEngine;

public delegate void BeginEffect ();
public delegate void EndEffect ();

public class UIPlay_EnchantEffect : MonoBehaviour
{
	public UISprite m_timeGauge;

	[System.NonSerialized] public Asset_Common.EnchantEffectID m_id;
	[System.NonSerialized] public int m_enchantKey = 0;
	/// <summary>
	/// Sibling effect components on the same object assign these delegates in their Start.
	/// BeginEffect and EndEffect invoke them directly.
	/// </summary>
	[System.NonSerialized] public BeginEffect DG_BeginEffect;
	[System.NonSerialized] public EndEffect DG_EndEffect;

	float m_startTime = 0;
	float m_limitedTime = 0;
	
	GameObject m_gameObject = null;
	public GameObject cachedGameObject {
		get {
			if (m_gameObject == null)
				m_gameObject = gameObject;
			return m_gameObject;
		}
	}
	
	Transform m_transform = null;
	public Transform cachedTransform {
		get {
			if (m_transform == null)
				m_transform = transform;
			return m_transform;
		}
	}
	
	void Destroy ()
	{
		DG_BeginEffect = null;
		DG_EndEffect = null;
	}
	
	void Update ()
	{
		// A start time of zero means no timer is running, so Update does nothing.
		if (m_startTime > 0.0f) {
			UpdateTime ();
		}
	 }
	public void Init ()
	{
		m_limitedTime = 0;
		m_startTime = 0.0f;
		if (m_timeGauge) {
			m_timeGauge.fillAmount = 0.0f;
		}
	}
	
	public bool IsUpdateTime ()
	{
		return !(m_startTime == 0.0f);
	}
	public void UpdateTime ()
	{
		// Example: a 10-second limit started at time 100. At time 104, currTime is 4 and 6 seconds
		// remain, so the fill is 0.6. Once the remainder goes negative, EndTime zeroes the timer
		// and Update stops calling this method.
		float currTime = Time.time - m_startTime;
		float timeGauge = m_limitedTime - currTime;  
		
		if (timeGauge < 0.0f) {
			EndTime ();
		}
		
		if (m_timeGauge) {
			m_timeGauge.fillAmount = timeGauge / m_limitedTime;
		}
	 }
	public void StartTime (float time)
	{
		// 시간
		if (time == 0) {
			if (m_timeGauge) {
				m_timeGauge.fillAmount = 1.0f;
			}
			return;
		}
		
		m_limitedTime = time;
		m_startTime = Time.time;
	}

	public void EndTime ()
	{
		m_limitedTime = 0;
		m_startTime = 0.0f;
	}

	public void ReStartTime (int enchantKey)
	{
		Skill skill = SkillManager.GetInstance ().GetSkill (enchantKey);
		if (skill == null)
			return;
		
		StartTime (skill.KeepTime);
		// Only a timed skill gets its gauge reset to empty. An untimed one keeps the full gauge
		// that StartTime just set.
		if (skill.KeepTime != 0f && m_timeGauge) {
			m_timeGauge.fillAmount = 0.0f;
		}
	}
	public void BeginEnchantEffectInfo (int enchantKey)
	{
		Skill skill = SkillManager.GetInstance ().GetSkill (enchantKey);
		if (skill == null)
			return;
		
		StartTime (skill.KeepTime);
		BeginEffect ();
	}

	public void EndEnchantEffectInfo (int enchantKey)
	{
		EndEffect ();
	}
	
	void BeginEffect ()
	{
		DG_BeginEffect ();
	}

	void EndEffect ()
	{
		DG_EndEffect ();
	}
}
