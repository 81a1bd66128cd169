// Stand-in for NGUI (the Unity UI plug-in): the widgets UIWidget, UILabel, UISprite and UITexture, and the UIFont and
// UIAtlas assets they name. Widgets keep what the scripts set (text, colour, alpha, depth, sprite name, fill amount,
// texture and material) and read it back; a label measures its text with a simple font model (half the font size for
// a Latin character, the full size for a wide one, one line per '\n' or wrap at lineWidth) so that relativeSize,
// wrapping and MakeEllipse give sizes in the units NGUI uses (relative units, times the transform's scale for
// pixels). Nothing is drawn: there are no glyphs, atlases or draw calls.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color m_color = Color.white;
	int m_depth;
	Pivot m_pivot = Pivot.Center;
	Material m_material;

	public Color color
	{
		get { return m_color; }
		set { m_color = value; }
	}

	public float alpha
	{
		get { return m_color.a; }
		set { m_color.a = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return m_depth; }
		set { m_depth = value; }
	}

	public virtual Material material
	{
		get { return m_material; }
		set { m_material = value; }
	}

	public Transform cachedTransform { get { return transform; } }

	/// <summary>The widget's size in its own (relative) units; the transform's scale turns it into pixels.</summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>Where the pivot lies in the widget's rectangle, 0..1 from the left and from the bottom.</summary>
	internal Vector2 pivotFactor
	{
		get
		{
			switch (m_pivot)
			{
				case Pivot.TopLeft: return new Vector2(0.0f, 1.0f);
				case Pivot.Top: return new Vector2(0.5f, 1.0f);
				case Pivot.TopRight: return new Vector2(1.0f, 1.0f);
				case Pivot.Left: return new Vector2(0.0f, 0.5f);
				case Pivot.Right: return new Vector2(1.0f, 0.5f);
				case Pivot.BottomLeft: return new Vector2(0.0f, 0.0f);
				case Pivot.Bottom: return new Vector2(0.5f, 0.0f);
				case Pivot.BottomRight: return new Vector2(1.0f, 0.0f);
				default: return new Vector2(0.5f, 0.5f);
			}
		}
	}

	/// <summary>The widget's four corners in its transform's local space.</summary>
	internal Vector3[] localCorners
	{
		get
		{
			Vector2 size = relativeSize;
			Vector2 p = pivotFactor;
			float x0 = -p.x * size.x, x1 = (1.0f - p.x) * size.x;
			float y0 = -p.y * size.y, y1 = (1.0f - p.y) * size.y;
			return new[] { new Vector3(x0, y0, 0.0f), new Vector3(x0, y1, 0.0f), new Vector3(x1, y1, 0.0f), new Vector3(x1, y0, 0.0f) };
		}
	}

	/// <summary>Makes the widget sit on whole pixels: rounds its position and scale.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(Mathf.Max(1.0f, Mathf.Round(scale.x)), Mathf.Max(1.0f, Mathf.Round(scale.y)), 1.0f);
	}
}

/// <summary>An NGUI bitmap font. Only its pixel size matters here: a label made pixel-perfect takes it as its scale.</summary>
public class UIFont : MonoBehaviour
{
	public int size = 20;
}

/// <summary>An NGUI sprite atlas. It holds no sprites here: sprites are known by name only.</summary>
public class UIAtlas : MonoBehaviour
{
}

public class UILabel : UIWidget
{
	string m_text = "";
	UIFont m_font;
	int m_lineWidth;
	int m_maxLineCount;

	public string text
	{
		get { return m_text; }
		set { m_text = value ?? ""; }
	}

	public UIFont font
	{
		get { return m_font; }
		set { m_font = value; }
	}

	/// <summary>Width in pixels at which the text wraps; 0 for no wrapping.</summary>
	public int lineWidth
	{
		get { return m_lineWidth; }
		set { m_lineWidth = Mathf.Max(0, value); }
	}

	/// <summary>Most lines shown; 0 for no limit.</summary>
	public int maxLineCount
	{
		get { return m_maxLineCount; }
		set { m_maxLineCount = Mathf.Max(0, value); }
	}

	public Color effectColor = Color.black;

	/// <summary>The printed size of the text in font units (width of the widest line, number of lines).</summary>
	public override Vector2 relativeSize
	{
		get
		{
			List<float> lines = WrapLines(StripEncoding(m_text), WrapLimit());
			int count = lines.Count;
			if (m_maxLineCount > 0 && count > m_maxLineCount)
				count = m_maxLineCount;
			float width = 0.0f;
			for (int i = 0; i < count; ++i)
				width = Mathf.Max(width, lines[i]);
			return m_text.Length == 0 ? Vector2.zero : new Vector2(width, count);
		}
	}

	/// <summary>
	/// Shortens the text so that it fits in lineWidth over maxLineCount lines (one line if no limit is set), ending it with
	/// "..." when something had to be cut. A label without a lineWidth keeps its text.
	/// </summary>
	public void MakeEllipse()
	{
		float limit = WrapLimit();
		if (limit <= 0.0f || m_text.Length == 0)
			return;
		int maxLines = m_maxLineCount > 0 ? m_maxLineCount : 1;
		if (WrapLines(StripEncoding(m_text), limit).Count <= maxLines)
			return;
		const string ellipsis = "...";
		string plain = StripEncoding(m_text);
		for (int length = plain.Length - 1; length >= 0; --length)
		{
			string candidate = plain.Substring(0, length).TrimEnd() + ellipsis;
			if (WrapLines(candidate, limit).Count <= maxLines)
			{
				m_text = candidate;
				return;
			}
		}
		m_text = ellipsis;
	}

	/// <summary>Scales the label to its font's pixel size (one font unit to one pixel) on whole pixels.</summary>
	public override void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
		if (m_font != null && m_font.size > 0)
			transform.localScale = new Vector3(m_font.size, m_font.size, 1.0f);
		else
			base.MakePixelPerfect();
	}

	float WrapLimit()
	{
		if (m_lineWidth <= 0)
			return 0.0f;
		float scale = Mathf.Abs(transform.localScale.x);
		return scale > 0.0f ? m_lineWidth / scale : m_lineWidth;
	}

	/// <summary>The advance of one character in font units.</summary>
	internal static float Advance(char c)
	{
		if (c == ' ')
			return 0.25f;
		return c < 0x1100 ? 0.5f : 1.0f;
	}

	/// <summary>Removes NGUI's colour codes ([rrggbb] and [-]), which are not printed.</summary>
	internal static string StripEncoding(string s)
	{
		StringBuilder sb = new StringBuilder(s.Length);
		for (int i = 0; i < s.Length; ++i)
		{
			if (s[i] == '[')
			{
				if (i + 2 < s.Length && s[i + 1] == '-' && s[i + 2] == ']')
				{
					i += 2;
					continue;
				}
				if (i + 7 < s.Length && s[i + 7] == ']' && IsHex(s, i + 1, 6))
				{
					i += 7;
					continue;
				}
			}
			sb.Append(s[i]);
		}
		return sb.ToString();
	}

	static bool IsHex(string s, int start, int count)
	{
		for (int i = start; i < start + count; ++i)
			if (!((s[i] >= '0' && s[i] <= '9') || (s[i] >= 'a' && s[i] <= 'f') || (s[i] >= 'A' && s[i] <= 'F')))
				return false;
		return true;
	}

	/// <summary>Breaks the text into lines (at '\n' and, when limit > 0, where a line would pass it) and returns their widths.</summary>
	internal static List<float> WrapLines(string s, float limit)
	{
		List<float> widths = new List<float>();
		foreach (string line in s.Replace("\r", "").Split('\n'))
		{
			float width = 0.0f;
			foreach (char c in line)
			{
				float adv = Advance(c);
				if (limit > 0.0f && width > 0.0f && width + adv > limit)
				{
					widths.Add(width);
					width = 0.0f;
					if (c == ' ')
						continue;
				}
				width += adv;
			}
			widths.Add(width);
		}
		return widths;
	}
}

public class UISprite : UIWidget
{
	UIAtlas m_atlas;
	string m_spriteName = "";
	float m_fillAmount = 1.0f;

	public UIAtlas atlas
	{
		get { return m_atlas; }
		set { m_atlas = value; }
	}

	public string spriteName
	{
		get { return m_spriteName; }
		set { m_spriteName = value ?? ""; }
	}

	/// <summary>How much of a filled sprite shows, 0..1.</summary>
	public float fillAmount
	{
		get { return m_fillAmount; }
		set { m_fillAmount = Mathf.Clamp01(value); }
	}
}

public class UITexture : UIWidget
{
	Shader m_shader;

	/// <summary>The texture's material; one is made (with the widget's shader) the first time it is asked for, as NGUI does.</summary>
	public override Material material
	{
		get
		{
			if (base.material == null)
				base.material = new Material(m_shader ?? Shader.Find("Unlit/Transparent Colored")) { name = "UITexture material" };
			return base.material;
		}
		set { base.material = value; }
	}

	public Texture mainTexture
	{
		get { return material.mainTexture; }
		set { material.mainTexture = value; }
	}

	public Shader shader
	{
		get { return base.material != null ? base.material.shader : m_shader; }
		set
		{
			m_shader = value;
			if (base.material != null)
				base.material.shader = value;
		}
	}

	/// <summary>Scales the widget to its texture's size in pixels.</summary>
	public override void MakePixelPerfect()
	{
		Texture tex = base.material != null ? base.material.mainTexture : null;
		if (tex == null)
		{
			base.MakePixelPerfect();
			return;
		}
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
		transform.localScale = new Vector3(tex.width, tex.height, 1.0f);
	}
}
