// Stand-in for the Unity player: what loading a scene file gives its objects. Every still-empty serialized field
// (public or [SerializeField], not [HideInInspector] / [NonSerialized]) of a Unity object type in the game's scripts
// (the stand-ins' own components keep their defaults) gets a blank
// placeholder: a child GameObject carrying the asked component (the scene's own manager where one of that game type
// exists), or a blank asset.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
	public static class SceneFiller
	{
		const int Depth = 4;
		static readonly Assembly s_game = typeof(GameState).Assembly;

		/// <summary>Fills the empty serialized fields of every component under the root.</summary>
		public static void Fill(GameObject root)
		{
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
				FillObject(c, c.transform, Depth);
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || f.IsDefined(typeof(HideInInspector), false))
				return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void FillObject(object target, Transform owner, int depth)
		{
			if (depth <= 0 || target == null)
				return;
			for (Type t = target.GetType(); t != null && t.Assembly == s_game; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f))
						continue;
					Type ft = f.FieldType;
					object value = f.GetValue(target);
					if (typeof(Object).IsAssignableFrom(ft))
					{
						if ((Object)value == null)
						{
							Object placeholder = Make(ft, f.Name, owner, depth);
							if (placeholder != null)
								f.SetValue(target, placeholder);
						}
					}
					else if (value != null && ft.IsClass && ft.IsSerializable && ft.Assembly == s_game && !(value is System.Collections.IEnumerable))
						FillObject(value, owner, depth - 1);
				}
			}
		}

		static Object Make(Type type, string name, Transform owner, int depth)
		{
			if (type.IsAbstract || type.IsInterface)
				return null;
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (type.Assembly == s_game)
				{
					Object existing = Object.FindObjectOfType(type);
					if (existing != null)
						return existing;
				}
				GameObject go = new GameObject(name);
				go.transform.parent = owner;
				if (type == typeof(GameObject))
					return go;
				if (type == typeof(Transform))
					return go.transform;
				Component c = go.AddComponent(type);
				foreach (Component added in go.GetComponents<Component>())
					FillObject(added, go.transform, depth - 1);
				return c;
			}
			return Resources.Placeholder(name, type);
		}
	}
}
