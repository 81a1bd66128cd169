/*
 * Plays a fade-out for a reward gold popup and then restores its tweens for the next showing.
 * Start snapshots the position tween's from and to and the alpha tween's duration.
 * CallWhenFinished reuses the alpha tween as a one-second fade from 1 to 0 whose finish callback
 * is Reset. Reset puts the alpha tween back to a 0 to 1 fade with the saved duration, rewinds the
 * position tween and deactivates the object.
 */
using UnityEngine;

public class UIPlay_ScoreStepGauge_RewardGold_Control : MonoBehaviour
{
	public TweenAlpha		m_tweenAlpha;
	public TweenPosition	m_tweenPosition;

	Vector3		m_fromPos = Vector3.zero;
	Vector3		m_toPos = Vector3.zero;
	float		m_taDuration;

	GameObject	m_gameObject;
	Transform	m_transform;
	public GameObject cachedGameObject
	{
		get
		{
			if (m_gameObject == null) { m_gameObject = gameObject; }
			return m_gameObject;
		}
	}
	public Transform cachedTransform
	{
		get
		{
			if (m_transform == null) { m_transform = transform; }
			return m_transform;
		}
	}

	public void Start()
	{
		m_fromPos = m_tweenPosition.from;
		m_toPos = m_tweenPosition.to;
		m_taDuration = m_tweenAlpha.duration;
	}

	public void CallWhenFinished()
	{
		m_tweenAlpha.enabled = true;
		m_tweenAlpha.from = 1f;
		m_tweenAlpha.to = 0f;
		m_tweenAlpha.duration = 1f;
		m_tweenAlpha.eventReceiver = cachedGameObject;
		m_tweenAlpha.callWhenFinished = "Reset";
		m_tweenAlpha.Reset();
	}

	void Reset()
	{
		m_tweenAlpha.enabled = true;
		m_tweenAlpha.from = 0f;
		m_tweenAlpha.to = 1f;
		m_tweenAlpha.duration = m_taDuration;
		// Clearing the receiver and callback keeps the restored fade-in from calling Reset again
		// when it finishes.
		m_tweenAlpha.eventReceiver = null;
		m_tweenAlpha.callWhenFinished = string.Empty;
		m_tweenAlpha.Reset();

		m_tweenPosition.enabled = true;
		m_tweenPosition.from = m_fromPos;
		m_tweenPosition.to = m_toPos;
		m_tweenPosition.Reset();

		cachedGameObject.SetActive(false);
	}
}
