// Stand-in for iTween (Bob Berkebile's tweening plug-in): each tween is an iTween component on the GameObject it
// moves, run by the frame loop's Update. Written from the scripts' calls: Hash, Init, MoveTo (world position),
// ColorTo and FadeTo (the colour or alpha of the materials of the object's renderers and its children's), PunchScale
// (the local scale jumps by the amount and settles back) and ShakeRotation (the local rotation shakes by up to the
// amount in degrees, dying away, and comes back). Keys read from a Hash: time, delay, looptype (none, loop,
// pingpong), color, r, g, b, a, alpha, amount, x, y, z, includechildren, oncomplete, oncompletetarget,
// oncompleteparams. A new move, colour or punch on an object stops the one of the same kind already running there
// (a stopped punch or shake gives back what it added); shakes add up. When a tween ends, oncomplete is sent with
// SendMessage to oncompletetarget (the tweened object by default). What it does not do: the other iTween methods,
// paths, easing curves by name (all tweens ease in and out the same way), nor anything drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Color, PunchScale, ShakeRotation }

	enum LoopType { None, Loop, PingPong }

	Kind m_kind;
	LoopType m_loop;
	float m_time;
	float m_delay;
	float m_elapsed;
	bool m_begun;
	bool m_forward = true;
	bool m_stopped;

	Vector3 m_from;
	Vector3 m_to;
	Vector3 m_amount;
	Vector3 m_applied;

	bool m_includeChildren = true;
	bool[] m_channelSet = new bool[4];
	float[] m_channelTo = new float[4];
	List<Material> m_materials = new List<Material>();
	List<Color> m_fromColors = new List<Color>();

	string m_onComplete;
	GameObject m_onCompleteTarget;
	object m_onCompleteParams;

	// ----- the calls -----

	/// <summary>A Hashtable of the arguments, given as name, value, name, value, ...</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		if (args.Length % 2 != 0)
		{
			Debug.LogError("iTween: Hash needs an even number of arguments (name, value pairs).");
			return table;
		}
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Readies a GameObject for tweening. Nothing needs readying here: tweens start at once.</summary>
	public static void Init(GameObject target)
	{
		if (target == null)
			Debug.LogError("iTween: Init was given no GameObject.");
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, Kind.Move, Hash("position", position, "time", time));
	}

	public static void ColorTo(GameObject target, Color color, float time)
	{
		Launch(target, Kind.Color, Hash("color", color, "time", time));
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Color, args);
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		Hashtable copy = new Hashtable(args);
		object alpha = Get(args, "alpha") ?? Get(args, "amount");
		copy.Remove("amount");
		copy["a"] = alpha ?? 0.0f;
		Launch(target, Kind.Color, copy);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.PunchScale, Hash("amount", amount, "time", time));
	}

	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Launch(target, Kind.ShakeRotation, args);
	}

	// ----- launching -----

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
		{
			Debug.LogError("iTween: no GameObject to tween.");
			return;
		}
		if (kind != Kind.ShakeRotation)
			foreach (iTween running in target.GetComponents<iTween>())
				if (!running.m_stopped && running.m_kind == kind)
					running.Stop();

		iTween tween = target.AddComponent<iTween>();
		tween.m_kind = kind;
		tween.m_time = Mathf.Max(0.0f, GetFloat(args, "time", 1.0f));
		tween.m_delay = Mathf.Max(0.0f, GetFloat(args, "delay", 0.0f));
		tween.m_loop = ParseLoop(Get(args, "looptype"));
		tween.m_includeChildren = GetBool(args, "includechildren", true);
		tween.m_onComplete = Get(args, "oncomplete") as string;
		object completeTarget = Get(args, "oncompletetarget");
		tween.m_onCompleteTarget = completeTarget as GameObject ?? (completeTarget as Component)?.gameObject ?? target;
		tween.m_onCompleteParams = Get(args, "oncompleteparams");

		switch (kind)
		{
			case Kind.Move:
				tween.m_to = GetVector(args, "position", target.transform.position);
				break;
			case Kind.Color:
				object c = Get(args, "color");
				if (c is Color)
				{
					Color color = (Color)c;
					tween.SetChannel(0, color.r);
					tween.SetChannel(1, color.g);
					tween.SetChannel(2, color.b);
					tween.SetChannel(3, color.a);
				}
				string[] names = { "r", "g", "b", "a" };
				for (int i = 0; i < 4; ++i)
					if (Get(args, names[i]) != null)
						tween.SetChannel(i, GetFloat(args, names[i], 0.0f));
				break;
			case Kind.PunchScale:
			case Kind.ShakeRotation:
				Vector3 amount = GetVector(args, "amount", Vector3.zero);
				if (Get(args, "x") != null) amount.x = GetFloat(args, "x", 0.0f);
				if (Get(args, "y") != null) amount.y = GetFloat(args, "y", 0.0f);
				if (Get(args, "z") != null) amount.z = GetFloat(args, "z", 0.0f);
				tween.m_amount = amount;
				break;
		}

		if (tween.m_delay <= 0.0f)
		{
			tween.Begin();
			if (tween.m_time <= 0.0f)
				tween.Finish();
		}
	}

	void SetChannel(int index, float value)
	{
		m_channelSet[index] = true;
		m_channelTo[index] = value;
	}

	// ----- running -----

	void Update()
	{
		if (m_stopped)
			return;
		float dt = Time.deltaTime;
		if (!m_begun)
		{
			m_delay -= dt;
			if (m_delay > 0.0f)
				return;
			dt = -m_delay;
			Begin();
			if (m_time <= 0.0f)
			{
				Finish();
				return;
			}
		}
		m_elapsed += dt;
		float t = Mathf.Clamp01(m_elapsed / m_time);
		Apply(m_forward ? t : 1.0f - t);
		if (t < 1.0f)
			return;
		switch (m_loop)
		{
			case LoopType.None:
				Finish();
				break;
			case LoopType.Loop:
				m_elapsed = 0.0f;
				break;
			case LoopType.PingPong:
				m_elapsed = 0.0f;
				m_forward = !m_forward;
				break;
		}
	}

	void Begin()
	{
		m_begun = true;
		switch (m_kind)
		{
			case Kind.Move:
				m_from = transform.position;
				break;
			case Kind.Color:
				m_materials.Clear();
				m_fromColors.Clear();
				Renderer[] renderers = m_includeChildren ? GetComponentsInChildren<Renderer>(true) : GetComponents<Renderer>();
				foreach (Renderer r in renderers)
					foreach (Material m in r.materials)
						if (m != null && !m_materials.Contains(m))
						{
							m_materials.Add(m);
							m_fromColors.Add(m.color);
						}
				break;
		}
	}

	/// <summary>Sets the tweened value for a point t (0 to 1) of the way.</summary>
	void Apply(float t)
	{
		switch (m_kind)
		{
			case Kind.Move:
				transform.position = Vector3.LerpUnclamped(m_from, m_to, Ease(t));
				break;
			case Kind.Color:
				float e = Ease(t);
				for (int i = 0; i < m_materials.Count; ++i)
				{
					Color from = m_fromColors[i];
					Color c = from;
					if (m_channelSet[0]) c.r = Mathf.Lerp(from.r, m_channelTo[0], e);
					if (m_channelSet[1]) c.g = Mathf.Lerp(from.g, m_channelTo[1], e);
					if (m_channelSet[2]) c.b = Mathf.Lerp(from.b, m_channelTo[2], e);
					if (m_channelSet[3]) c.a = Mathf.Lerp(from.a, m_channelTo[3], e);
					if (m_materials[i] != null)
						m_materials[i].color = c;
				}
				break;
			case Kind.PunchScale:
				Vector3 punch = m_amount * Punch(t);
				transform.localScale = transform.localScale - m_applied + punch;
				m_applied = punch;
				break;
			case Kind.ShakeRotation:
				float fade = 1.0f - t;
				Vector3 shake = t >= 1.0f ? Vector3.zero : new Vector3(
					m_amount.x * UnityEngine.Random.Range(-1.0f, 1.0f) * fade,
					m_amount.y * UnityEngine.Random.Range(-1.0f, 1.0f) * fade,
					m_amount.z * UnityEngine.Random.Range(-1.0f, 1.0f) * fade);
				transform.localRotation = transform.localRotation * Quaternion.Inverse(Quaternion.Euler(m_applied)) * Quaternion.Euler(shake);
				m_applied = shake;
				break;
		}
	}

	void Finish()
	{
		if (m_stopped)
			return;
		Apply(1.0f);
		m_stopped = true;
		Destroy(this);
		if (!string.IsNullOrEmpty(m_onComplete) && m_onCompleteTarget != null)
			m_onCompleteTarget.SendMessage(m_onComplete, m_onCompleteParams, SendMessageOptions.RequireReceiver);
	}

	/// <summary>Ends the tween where it is, without its callback; a punch or shake takes back what it added.</summary>
	void Stop()
	{
		if (m_kind == Kind.PunchScale)
			transform.localScale = transform.localScale - m_applied;
		else if (m_kind == Kind.ShakeRotation)
			transform.localRotation = transform.localRotation * Quaternion.Inverse(Quaternion.Euler(m_applied));
		m_applied = Vector3.zero;
		m_stopped = true;
		Destroy(this);
	}

	// ----- curves -----

	static float Ease(float t) { return 0.5f - 0.5f * Mathf.Cos(t * Mathf.PI); }

	/// <summary>0 at both ends, up to 1 early on, then swinging back and forth ever less.</summary>
	static float Punch(float t)
	{
		if (t <= 0.0f || t >= 1.0f)
			return 0.0f;
		return 1.2f * (1.0f - t) * Mathf.Sin(3.0f * Mathf.PI * t);
	}

	// ----- reading a Hash -----

	static object Get(Hashtable args, string key)
	{
		if (args == null)
			return null;
		if (args.ContainsKey(key))
			return args[key];
		foreach (DictionaryEntry kv in args)
			if (kv.Key is string name && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
				return kv.Value;
		return null;
	}

	static float GetFloat(Hashtable args, string key, float fallback)
	{
		object v = Get(args, key);
		if (v == null)
			return fallback;
		try
		{
			return Convert.ToSingle(v, System.Globalization.CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			Debug.LogError("iTween: '" + key + "' is not a number: " + v);
			return fallback;
		}
	}

	static bool GetBool(Hashtable args, string key, bool fallback)
	{
		object v = Get(args, key);
		return v is bool b ? b : fallback;
	}

	static Vector3 GetVector(Hashtable args, string key, Vector3 fallback)
	{
		object v = Get(args, key);
		if (v is Vector3 vec)
			return vec;
		if (v is Transform t)
			return t.position;
		return fallback;
	}

	static LoopType ParseLoop(object value)
	{
		if (value == null)
			return LoopType.None;
		switch (value.ToString().ToLowerInvariant())
		{
			case "loop":
				return LoopType.Loop;
			case "pingpong":
				return LoopType.PingPong;
			default:
				return LoopType.None;
		}
	}
}
