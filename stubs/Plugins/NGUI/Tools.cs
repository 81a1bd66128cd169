// Stand-in for NGUI (the Unity UI plug-in): the helpers BetterList<T> (a growable list with its buffer and size in
// the open), NGUITools (making children and sprites, finding components up the hierarchy) and NGUIMath (the bounds of
// widgets in another transform's space).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A list whose array (buffer) and count (size) can be used directly.</summary>
public class BetterList<T> : IEnumerable<T>
{
	/// <summary>The items, size of them in use; longer than size, and null when nothing was ever added.</summary>
	public T[] buffer;
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i)
			yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

	void Grow()
	{
		T[] bigger = new T[buffer == null ? 32 : Math.Max(buffer.Length << 1, 32)];
		if (buffer != null && size > 0)
			Array.Copy(buffer, bigger, size);
		buffer = bigger;
	}

	/// <summary>Empties the list, keeping its buffer.</summary>
	public void Clear()
	{
		if (buffer != null)
			Array.Clear(buffer, 0, size);
		size = 0;
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
			Grow();
		buffer[size++] = item;
	}

	public T[] ToArray()
	{
		T[] array = new T[size];
		if (size > 0)
			Array.Copy(buffer, array, size);
		return array;
	}
}

public static class NGUITools
{
	/// <summary>The volume NGUI's sounds would play at (none are played).</summary>
	public static float soundVolume = 1.0f;

	/// <summary>Makes an empty child of the parent, at the parent's origin, on its layer.</summary>
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		if (parent != null)
			Attach(go, parent);
		return go;
	}

	static void Attach(GameObject go, GameObject parent)
	{
		Transform t = go.transform;
		t.SetParent(parent.transform, false);
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
	}

	/// <summary>The depth above every widget under the object.</summary>
	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			depth = Math.Max(depth, w.depth);
		return depth + 1;
	}

	/// <summary>Adds a child with a widget of the given type, drawn above the others under the object.</summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild(go).AddComponent<T>();
		widget.name = typeof(T).Name;
		widget.depth = depth;
		return widget;
	}

	/// <summary>Adds a child sprite from the atlas, drawn above the others under the object.</summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		UISprite sprite = AddWidget<UISprite>(go);
		sprite.name = "Sprite";
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>The component of the type on the object or the nearest object above it.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null)
			return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
				return comp;
		}
		return null;
	}
}

public static class NGUIMath
{
	/// <summary>
	/// The rectangle covering the active widgets at and below `child`, in `root`'s local space (empty at the origin when there are none).
	/// </summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled)
				continue;
			foreach (Vector3 corner in w.localCorners)
			{
				Vector3 p = root.InverseTransformPoint(w.transform.TransformPoint(corner));
				if (!any)
				{
					min = max = p;
					any = true;
				}
				else
				{
					min = Vector3.Min(min, p);
					max = Vector3.Max(max, p);
				}
			}
		}
		Bounds b = new Bounds((min + max) * 0.5f, max - min);
		return b;
	}
}
