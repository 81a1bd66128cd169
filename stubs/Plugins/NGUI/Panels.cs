// Stand-in for NGUI (the Unity UI plug-in): the containers UIPanel, UIRoot, UIAnchor, UIGrid, UIDraggablePanel,
// UIDragPanelContents, UICenterOnChild and SpringPanel. A panel keeps its alpha and clip region; a grid lays its
// active children out in cells; a draggable panel scrolls its contents by moving itself and shifting its clip region
// the other way (SetDragAmount, ResetPosition, spring moves), measuring the contents from their widgets' rectangles;
// UICenterOnChild springs the panel onto the child nearest its centre. There is no touch input, so nothing is dragged
// by a finger, and an anchor does not follow the screen: it keeps the offsets it is given. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float m_alpha = 1.0f;

	/// <summary>The panel's alpha, which multiplies that of every widget below it.</summary>
	public float alpha
	{
		get { return m_alpha; }
		set { m_alpha = Mathf.Clamp01(value); }
	}

	/// <summary>The clip region in the panel's local space: centre x, y and size z (width), w (height); zero size for no clipping.</summary>
	public Vector4 clipRange;

	/// <summary>Nothing to prepare here (there are no draw calls); derived panels call it from their own Awake.</summary>
	public virtual void Awake()
	{
	}

	/// <summary>
	/// Gives this panel and every panel below it (active or not) the alpha: at once, or over `duration` seconds with a
	/// TweenAlpha on each. This panel's own running TweenAlpha, if it has one, is left to do its part.
	/// </summary>
	public void SetAlphaRecursive(float val, bool rebuildList, float duration)
	{
		foreach (UIPanel p in GetComponentsInChildren<UIPanel>(true))
		{
			if (duration <= 0.0f)
			{
				p.alpha = val;
				continue;
			}
			if (p == this)
			{
				TweenAlpha own = GetComponent<TweenAlpha>();
				if (own != null && own.enabled)
					continue;
			}
			TweenAlpha.Begin(p.gameObject, duration, val);
		}
	}

	/// <summary>The clip region's corners in the panel's space; the screen's size when the panel does not clip.</summary>
	internal void GetClipArea(out Vector2 min, out Vector2 max)
	{
		Vector4 cr = clipRange;
		float w = cr.z > 0.0f ? cr.z : Screen.width;
		float h = cr.w > 0.0f ? cr.w : Screen.height;
		min = new Vector2(cr.x - w * 0.5f, cr.y - h * 0.5f);
		max = new Vector2(cr.x + w * 0.5f, cr.y + h * 0.5f);
	}

	/// <summary>
	/// How far a rectangle (in the panel's space) must move to lie within the clip region: a rectangle smaller than the
	/// region is brought inside it, a larger one is made to cover it.
	/// </summary>
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		GetClipArea(out Vector2 areaMin, out Vector2 areaMax);
		return new Vector3(Constrain(min.x, max.x, areaMin.x, areaMax.x), Constrain(min.y, max.y, areaMin.y, areaMax.y), 0.0f);
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		if (max - min > areaMax - areaMin)
		{
			if (min > areaMin)
				return areaMin - min;
			if (max < areaMax)
				return areaMax - max;
			return 0.0f;
		}
		if (min < areaMin)
			return areaMin - min;
		if (max > areaMax)
			return areaMax - max;
		return 0.0f;
	}

	/// <summary>Moves the panel's transform by a local offset and its clip region the opposite way, so that the region stays put while the contents move.</summary>
	internal void ShiftContents(Vector3 parentOffset)
	{
		Vector3 s = transform.localScale;
		transform.localPosition += parentOffset;
		clipRange.x -= s.x != 0.0f ? parentOffset.x / s.x : parentOffset.x;
		clipRange.y -= s.y != 0.0f ? parentOffset.y / s.y : parentOffset.y;
	}
}

/// <summary>The root of an NGUI hierarchy.</summary>
public class UIRoot : MonoBehaviour
{
	/// <summary>Sends the message to every object below every UI root in the scene.</summary>
	public static void Broadcast(string funcName)
	{
		foreach (UIRoot root in FindObjectsOfType<UIRoot>())
			root.gameObject.BroadcastMessage(funcName, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Anchors a widget to a side of the screen. Here it only keeps its settings: there is no screen to follow.</summary>
public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset = Vector2.zero;
}

/// <summary>Lays the active children out in cells, row by row (or column by column), maxPerLine to a line when set.</summary>
public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200.0f;
	public float cellHeight = 200.0f;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	/// <summary>Puts the children (only the active ones when hideInactive, by name when sorted) on the grid's cells, keeping their z.</summary>
	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in transform)
			if (!hideInactive || child.gameObject.activeSelf)
				children.Add(child);
		if (sorted)
			children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (Transform t in children)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, z)
				: new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

/// <summary>Moves a panel to a local position with a spring, shifting its clip region so that its contents scroll.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10.0f;
	public OnFinished onFinished;

	void Update()
	{
		UIPanel panel = GetComponent<UIPanel>();
		Vector3 before = transform.localPosition;
		float blend = 1.0f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
		Vector3 after = Vector3.Lerp(before, target, blend);
		bool done = (after - target).magnitude < 0.01f;
		if (done)
			after = target;
		if (panel != null)
			panel.ShiftContents(after - before);
		else
			transform.localPosition = after;
		if (done)
		{
			enabled = false;
			if (onFinished != null)
				onFinished();
		}
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

/// <summary>A panel whose contents scroll within its clip region.</summary>
[RequireComponent(typeof(UIPanel))]
public class UIDraggablePanel : MonoBehaviour
{
	public bool restrictWithinPanel = true;
	/// <summary>Which axes the contents scroll along (x for horizontal, y for vertical).</summary>
	public Vector3 scale = new Vector3(1.0f, 0.0f, 0.0f);
	/// <summary>The drag amount ResetPosition goes to (0, 0: the left and top of the contents).</summary>
	public Vector2 relativePositionOnReset = Vector2.zero;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>The contents' rectangle in the panel's space.</summary>
	public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	/// <summary>How far down the contents can scroll past the clip region's height, as a negative number (0 when they fit).</summary>
	public float dragBottom
	{
		get
		{
			UIPanel p = panel;
			if (p == null)
				return 0.0f;
			p.GetClipArea(out Vector2 min, out Vector2 max);
			return -Mathf.Max(0.0f, bounds.size.y - (max.y - min.y));
		}
	}

	/// <summary>Scrolls back to relativePositionOnReset.</summary>
	public void ResetPosition()
	{
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
	}

	/// <summary>
	/// Scrolls to a point of the contents: x from 0 (left edge) to 1 (right edge), y from 0 (top) to 1 (bottom), along the
	/// axes the panel scrolls on; kept within 0..1 when restrictWithinPanel. Contents smaller than the region stay at left/top.
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null)
			return;
		if (float.IsNaN(x) || float.IsInfinity(x))
			x = 0.0f;
		if (float.IsNaN(y) || float.IsInfinity(y))
			y = 0.0f;
		if (restrictWithinPanel)
		{
			x = Mathf.Clamp01(x);
			y = Mathf.Clamp01(y);
		}
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
			sp.enabled = false;

		Bounds b = bounds;
		p.GetClipArea(out Vector2 min, out Vector2 max);
		float halfW = (max.x - min.x) * 0.5f, halfH = (max.y - min.y) * 0.5f;
		Vector4 cr = p.clipRange;
		float cx = cr.x, cy = cr.y;
		if (scale.x != 0.0f)
		{
			float left = b.min.x + halfW, right = b.max.x - halfW;
			cx = right > left ? left + (right - left) * x : left;
		}
		if (scale.y != 0.0f)
		{
			float top = b.max.y - halfH, bottom = b.min.y + halfH;
			cy = bottom < top ? top + (bottom - top) * y : top;
		}
		Vector3 s = transform.localScale;
		p.ShiftContents(new Vector3((cr.x - cx) * s.x, (cr.y - cy) * s.y, 0.0f));
	}

	/// <summary>Springs the panel to a local position (speed is the spring's strength), scrolling its contents.</summary>
	public void move(Vector3 pos, float speed)
	{
		SpringPanel.Begin(gameObject, pos, speed);
	}
}

/// <summary>Marks an object whose presses and drags scroll a draggable panel. There is no dragging here: it only keeps its panel.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		if (draggablePanel == null)
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
	}
}

/// <summary>When enabled, springs the draggable panel above it onto the child nearest the panel's centre, then calls onFinished.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8.0f;
	public SpringPanel.OnFinished onFinished;

	void OnEnable()
	{
		Recenter();
	}

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		UIPanel p = drag != null ? drag.panel : null;
		if (p == null)
			return;
		Vector4 cr = p.clipRange;
		Vector3 center = p.transform.TransformPoint(new Vector3(cr.x, cr.y, 0.0f));
		Transform closest = null;
		float best = float.MaxValue;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy)
				continue;
			float d = (child.position - center).sqrMagnitude;
			if (d < best)
			{
				best = d;
				closest = child;
			}
		}
		if (closest == null)
			return;
		Vector3 offset = p.transform.InverseTransformPoint(closest.position) - new Vector3(cr.x, cr.y, 0.0f);
		if (drag.scale.x == 0.0f)
			offset.x = 0.0f;
		if (drag.scale.y == 0.0f)
			offset.y = 0.0f;
		offset.z = 0.0f;
		Vector3 target = p.transform.localPosition - Vector3.Scale(offset, p.transform.localScale);
		SpringPanel.Begin(p.gameObject, target, springStrength).onFinished = onFinished;
	}
}
