// Stand-in for the Unity engine (UnityEngine): what Unity's serializer gives a new script component. Its serialized
// fields (public or [SerializeField], not [NonSerialized]) are never null: a string is "", an array or List is empty,
// a [Serializable] class gets an instance (its own fields likewise, a few levels deep).
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const int MaxDepth = 7;

		internal static void InitFields(object target, int depth = 0)
		{
			if (depth > MaxDepth)
				return;
			for (Type t = target.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					if (f.GetValue(target) != null)
					{
						if (IsSerializableClass(f.FieldType))
							InitFields(f.GetValue(target), depth + 1);
						continue;
					}
					Type ft = f.FieldType;
					if (ft == typeof(string))
						f.SetValue(target, "");
					else if (ft.IsArray && ft.GetArrayRank() == 1)
						f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
						f.SetValue(target, Activator.CreateInstance(ft));
					else if (IsSerializableClass(ft))
					{
						object value = Activator.CreateInstance(ft, true);
						f.SetValue(target, value);
						InitFields(value, depth + 1);
					}
				}
			}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
				&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && t != typeof(string)
				&& t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
		}
	}
}
