// Stand-in for LeanTween (Russell Savage's tweening plug-in): LeanTween, its tween descriptions (LTDescr) and
// LeanTweenType. Written from the scripts' calls: scale (the local scale), color (the colour of the materials of
// the object's renderers), setEase(LeanTweenType.punch) (the scale jumps by the given amount and settles back on
// where it started), setLoopPingPong (back and forth until cancelled), cancel and isTweening. All tweens run
// from one hidden runner object, kept across scene loads, in the frame loop's Update. What it does not do: the
// other LeanTween methods and easings, callbacks (no script asks for one), nor anything drawn.
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	punch,
}

public static class LeanTween
{
	static LeanTweenRunner s_runner;

	static LeanTweenRunner Runner
	{
		get
		{
			if (s_runner == null)
			{
				GameObject go = new GameObject("~LeanTween");
				Object.DontDestroyOnLoad(go);
				s_runner = go.AddComponent<LeanTweenRunner>();
			}
			return s_runner;
		}
	}

	/// <summary>Tweens the object's local scale to the given one over the time (seconds).</summary>
	public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
	{
		LTDescr tween = new LTDescr(gameObject, LTDescr.Kind.Scale, time);
		tween.m_fromScale = gameObject.transform.localScale;
		tween.m_toScale = to;
		return Runner.Add(tween);
	}

	/// <summary>Tweens the colour of the object's renderer materials to the given one over the time (seconds).</summary>
	public static LTDescr color(GameObject gameObject, Color to, float time)
	{
		LTDescr tween = new LTDescr(gameObject, LTDescr.Kind.Color, time);
		foreach (Renderer r in gameObject.GetComponents<Renderer>())
			foreach (Material m in r.materials)
				if (m != null && !tween.m_materials.Contains(m))
				{
					tween.m_materials.Add(m);
					tween.m_fromColors.Add(m.color);
				}
		tween.m_toColor = to;
		return Runner.Add(tween);
	}

	/// <summary>Stops every tween of the object where it is.</summary>
	public static void cancel(GameObject gameObject)
	{
		if (s_runner != null)
			s_runner.m_tweens.RemoveAll(t => t.m_target == (Object)gameObject || t.m_target == null);
	}

	/// <summary>True while a tween of the object is running.</summary>
	public static bool isTweening(GameObject gameObject)
	{
		if (s_runner == null || gameObject == null)
			return false;
		return s_runner.m_tweens.Exists(t => t.m_target == (Object)gameObject);
	}
}

/// <summary>One running tween, returned by LeanTween's calls to be set up further.</summary>
public class LTDescr
{
	internal enum Kind { Scale, Color }

	internal readonly GameObject m_target;
	internal readonly Kind m_kind;
	internal readonly float m_time;
	internal float m_elapsed;
	internal LeanTweenType m_ease = LeanTweenType.linear;
	internal bool m_pingPong;
	internal bool m_forward = true;

	internal Vector3 m_fromScale;
	internal Vector3 m_toScale;
	internal readonly List<Material> m_materials = new List<Material>();
	internal readonly List<Color> m_fromColors = new List<Color>();
	internal Color m_toColor;

	internal LTDescr(GameObject target, Kind kind, float time)
	{
		m_target = target;
		m_kind = kind;
		m_time = Mathf.Max(0.0f, time);
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		m_ease = easeType;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		m_pingPong = true;
		return this;
	}

	/// <summary>Moves the tween on by dt seconds; false once it has ended.</summary>
	internal bool Step(float dt)
	{
		if (m_target == null)
			return false;
		m_elapsed += dt;
		float t = m_time <= 0.0f ? 1.0f : Mathf.Clamp01(m_elapsed / m_time);
		Apply(m_forward ? t : 1.0f - t);
		if (t < 1.0f)
			return true;
		if (!m_pingPong)
			return false;
		m_elapsed = 0.0f;
		m_forward = !m_forward;
		return true;
	}

	void Apply(float t)
	{
		switch (m_kind)
		{
			case Kind.Scale:
				if (m_ease == LeanTweenType.punch)
					m_target.transform.localScale = m_fromScale + m_toScale * Punch(t);
				else
					m_target.transform.localScale = Vector3.LerpUnclamped(m_fromScale, m_toScale, t);
				break;
			case Kind.Color:
				float e = m_ease == LeanTweenType.punch ? Punch(t) : t;
				for (int i = 0; i < m_materials.Count; ++i)
					if (m_materials[i] != null)
						m_materials[i].color = Color.Lerp(m_fromColors[i], m_toColor, e);
				break;
		}
	}

	/// <summary>0 at both ends, up to 1 early on, then swinging back and forth ever less.</summary>
	static float Punch(float t)
	{
		if (t <= 0.0f || t >= 1.0f)
			return 0.0f;
		return 1.2f * (1.0f - t) * Mathf.Sin(3.0f * Mathf.PI * t);
	}
}

/// <summary>Runs LeanTween's tweens each frame.</summary>
internal sealed class LeanTweenRunner : MonoBehaviour
{
	internal readonly List<LTDescr> m_tweens = new List<LTDescr>();

	internal LTDescr Add(LTDescr tween)
	{
		m_tweens.Add(tween);
		return tween;
	}

	void Update()
	{
		foreach (LTDescr tween in m_tweens.ToArray())
			if (m_tweens.Contains(tween) && !tween.Step(Time.deltaTime))
				m_tweens.Remove(tween);
	}
}
