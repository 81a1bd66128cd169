using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

// Resources 의 xml 을 읽어, 최상위 엘리먼트의 자식마다 T 하나를 만든다 (속성 이름 = T 의 필드 이름)
public class XmlParser
{
	public static List<T> Read<T>(string path) where T : new()
	{
		List<T> list = new List<T>();

		TextAsset textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		if (textAsset == null)
		{
			Debug.LogError(string.Format("[Error] XmlParser : {0} 을 찾을 수 없음", path));
			return list;
		}

		XmlDocument doc = RyXmlTools.loadXml(textAsset);
		if (doc.DocumentElement == null)
			return list;

		foreach (XmlNode node in doc.DocumentElement.ChildNodes)
		{
			if (node.NodeType != XmlNodeType.Element)
				continue;

			T item = new T();
			object boxed = item;
			foreach (XmlAttribute attr in node.Attributes)
			{
				FieldInfo field = typeof(T).GetField(attr.Name, BindingFlags.Instance | BindingFlags.Public);
				if (field == null)
					continue;

				field.SetValue(boxed, ToValue(field.FieldType, attr.Value));
			}
			list.Add((T)boxed);
		}

		return list;
	}

	private static object ToValue(Type type, string value)
	{
		if (type == typeof(string))
			return value;
		if (type.IsEnum)
			return Enum.Parse(type, value, true);
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}
}
