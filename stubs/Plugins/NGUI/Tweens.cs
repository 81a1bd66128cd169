// Stand-in for NGUI (the Unity UI plug-in): the tweens UITweener, TweenAlpha, TweenPosition, TweenScale, TweenColor and
// TweenRotation. A tween runs in the frame loop (Update) from its `from` to its `to` over `duration` seconds after
// `delay`, eased by its method, once, looping or ping-ponging; Play/Reset and the static Begin drive it; it writes
// its value to the widget, panel or transform every frame, and when a one-shot tween ends it disables itself, calls its
// onFinished delegate and sends callWhenFinished to its eventReceiver. By default a tween ignores Time.timeScale (it
// uses the unscaled frame time), as NGUI's do, so that UI keeps moving while the game is paused. Nothing is drawn.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public enum Style { Once, Loop, PingPong }

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1.0f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float m_factor;
	float m_sign = 1.0f;
	bool m_started;
	float m_delayLeft;

	void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (!m_started)
		{
			m_started = true;
			m_delayLeft = delay;
		}
		if (m_delayLeft > 0.0f)
		{
			m_delayLeft -= dt;
			if (m_delayLeft > 0.0f)
				return;
			dt = -m_delayLeft;
			m_delayLeft = 0.0f;
		}
		float step = duration > 0.0f ? dt / duration : 1000.0f;
		m_factor += m_sign * step;

		if (style == Style.Loop)
		{
			if (m_factor > 1.0f)
				m_factor -= Mathf.Floor(m_factor);
			else if (m_factor < 0.0f)
				m_factor += Mathf.Ceil(-m_factor);
		}
		else if (style == Style.PingPong)
		{
			if (m_factor > 1.0f)
			{
				m_factor = 2.0f - m_factor;
				m_sign = -m_sign;
			}
			else if (m_factor < 0.0f)
			{
				m_factor = -m_factor;
				m_sign = -m_sign;
			}
			m_factor = Mathf.Clamp01(m_factor);
		}

		if (style == Style.Once && (m_factor >= 1.0f || m_factor <= 0.0f))
		{
			m_factor = Mathf.Clamp01(m_factor);
			Sample(m_factor, true);
			enabled = false;
			Finish();
		}
		else
			Sample(m_factor, false);
	}

	void Finish()
	{
		if (onFinished != null)
			onFinished(this);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>Applies the value at the given point (0..1) of the tween, eased by its method.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float f = Mathf.Clamp01(factor);
		switch (method)
		{
			case Method.EaseIn:
				f = 1.0f - Mathf.Sin(0.5f * Mathf.PI * (1.0f - f));
				break;
			case Method.EaseOut:
				f = Mathf.Sin(0.5f * Mathf.PI * f);
				break;
			case Method.EaseInOut:
				f = f - Mathf.Sin(2.0f * Mathf.PI * f) / (2.0f * Mathf.PI);
				break;
			case Method.BounceIn:
				f = 1.0f - Bounce(1.0f - f);
				break;
			case Method.BounceOut:
				f = Bounce(f);
				break;
		}
		OnUpdate(f, isFinished);
	}

	/// <summary>A ball dropped from 1 bouncing on 0, arriving at 1 when f reaches 1.</summary>
	static float Bounce(float f)
	{
		if (f < 1.0f / 2.75f)
			return 7.5625f * f * f;
		if (f < 2.0f / 2.75f)
		{
			f -= 1.5f / 2.75f;
			return 7.5625f * f * f + 0.75f;
		}
		if (f < 2.5f / 2.75f)
		{
			f -= 2.25f / 2.75f;
			return 7.5625f * f * f + 0.9375f;
		}
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}

	/// <summary>Writes the value for the eased factor to the target.</summary>
	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>Runs the tween towards `to` (forward) or back towards `from`, from where it stands.</summary>
	public void Play(bool forward)
	{
		m_sign = forward ? 1.0f : -1.0f;
		enabled = true;
	}

	/// <summary>Puts the tween back at its start for its direction (from when forward), applies that value, and restarts its delay.</summary>
	public void Reset()
	{
		m_started = false;
		m_factor = m_sign < 0.0f ? 1.0f : 0.0f;
		Sample(m_factor, false);
	}

	/// <summary>Adds the tween to the object, or takes the one it has, and sets it to run forward once over the duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.m_started = false;
		comp.m_factor = 0.0f;
		comp.m_sign = 1.0f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}

	/// <summary>Ends at once a tween begun with no duration.</summary>
	protected void FinishIfInstant()
	{
		if (duration <= 0.0f)
		{
			m_factor = 1.0f;
			Sample(1.0f, true);
			enabled = false;
		}
	}
}

/// <summary>Tweens the alpha of the panel on its object, else of the widget on its object, else of every widget below it.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1.0f;
	public float to = 1.0f;

	public float alpha
	{
		get
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
				return panel.alpha;
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
				return widget.alpha;
			widget = GetComponentInChildren<UIWidget>(true);
			return widget != null ? widget.alpha : 1.0f;
		}
		set
		{
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
			{
				panel.alpha = value;
				return;
			}
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
				return;
			}
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
				w.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the object's local position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		position = from * (1.0f - factor) + to * factor;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the object's local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		scale = from * (1.0f - factor) + to * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		comp.FinishIfInstant();
		return comp;
	}
}

/// <summary>Tweens the object's local rotation between two sets of Euler angles.</summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion rotation
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		rotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
	}
}

/// <summary>Tweens the colour of the widget on (or else below) its object, else of its renderer's material, else of its light.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	public Color color
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>(true);
			if (widget != null)
				return widget.color;
			Renderer r = GetComponent<Renderer>();
			if (r != null && r.material != null)
				return r.material.color;
			Light l = GetComponent<Light>();
			return l != null ? l.color : Color.white;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>(true);
			if (widget != null)
			{
				widget.color = value;
				return;
			}
			Renderer r = GetComponent<Renderer>();
			if (r != null && r.material != null)
			{
				r.material.color = value;
				return;
			}
			Light l = GetComponent<Light>();
			if (l != null)
				l.color = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = Color.Lerp(from, to, factor);
	}
}
