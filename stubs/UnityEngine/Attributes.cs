// Stand-in for the Unity engine (UnityEngine): the attributes the scripts put on their classes and fields, and the
// immediate-mode GUI helpers (GUI, GUILayout) that draw nothing here.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class GUISkin : Object
	{
		public GUIStyle window { get; set; } = new GUIStyle();
	}

	public class GUIStyle { }

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { }
		public static void EndArea() { }
		public static void Label(string text, params GUILayoutOption[] options) { }
	}

	public sealed class GUILayoutOption { }
}
