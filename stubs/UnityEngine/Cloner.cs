// Stand-in for the Unity engine (UnityEngine): Object.Instantiate. It copies a GameObject with its children and
// components, as Unity's serializer would: the serialized fields (public or [SerializeField], not [NonSerialized])
// of the scripts, all the state of the engine's and plug-ins' own components, references inside the copied tree
// pointing at the copies. Then the copies wake (Awake, OnEnable) as Unity's do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly Assembly s_engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent)
		{
			if (ReferenceEquals(original, null))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = (Object)CloneValue(original, new Dictionary<object, object>(), false);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject result = null;
			Engine.RunDeferred(() =>
			{
				result = CopyTree(source, map);
				result.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
					if (kv.Key is Component from && !(from is Transform))
						CopyFields(from, kv.Value, map);
				if (parent != null)
					result.transform.SetParent(parent, false);
			});
			return go != null ? result : (Object)map[comp];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.tag = source.tag;
			copy.m_activeSelf = source.m_activeSelf;
			map[source] = copy;
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source.transform] = t;
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = copy;
				copy.m_components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.m_children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.m_parent = t;
				t.m_children.Add(childCopy.transform);
			}
			foreach (Component c in copy.m_components)
				Engine.OnComponentAdded(c);
			return copy;
		}

		static bool IsEngineInternal(FieldInfo f)
		{
			Type d = f.DeclaringType;
			return d == typeof(Object) || d == typeof(Component) || d == typeof(Transform) || d == typeof(MonoBehaviour) || d == typeof(GameObject);
		}

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
				return false;
			if (f.DeclaringType.Assembly == s_engine || !IsScriptAssembly(f.DeclaringType.Assembly))
				return true;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		// The game's scripts keep only their serialized fields; the stand-ins' own components keep all their state.
		static bool IsScriptAssembly(Assembly a) { return a.GetName().Name == "Assembly-CSharp"; }

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsEngineInternal(f) || !IsSerialized(f))
						continue;
					f.SetValue(to, CloneValue(f.GetValue(from), map, IsScriptAssembly(f.DeclaringType.Assembly)));
				}
			}
		}

		static object CloneValue(object value, Dictionary<object, object> map, bool script)
		{
			if (value == null)
				return null;
			if (map.TryGetValue(value, out object mapped))
				return mapped;
			Type type = value.GetType();
			if (value is Object || type.IsPrimitive || type.IsEnum || value is string || value is Delegate || value is Type)
				return value;
			if (type.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; ++i)
					dst.SetValue(CloneValue(src.GetValue(i), map, script), i);
				return dst;
			}
			if (value is IList list && type.IsGenericType)
			{
				IList dst = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
					dst.Add(CloneValue(item, map, script));
				return dst;
			}
			if (type.IsValueType)
			{
				// a fresh box (GetValue and the enumerators box anew): its references are cloned in place
				if (!type.Namespace?.StartsWith("System") ?? true)
					CopyPlainFields(value, value, map, script);
				return value;
			}
			if (type.IsSerializable || !script)
			{
				if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
					return value;
				object copy = Activator.CreateInstance(type, true);
				map[value] = copy;
				CopyPlainFields(value, copy, map, script);
				return copy;
			}
			return value;
		}

		static void CopyPlainFields(object from, object to, Dictionary<object, object> map, bool script)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsStatic && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, CloneValue(f.GetValue(from), map, script));
		}
	}
}
