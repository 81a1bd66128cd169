// Stand-in for MiniJSON (Calvin Rien's one-file JSON reader and writer for Unity, namespace MiniJSON). Written from
// the scripts' calls, Json.Deserialize and Json.Serialize, on System.Text.Json. Deserialize gives what the callers
// cast to: a JSON object as Dictionary<string, object>, an array as List<object>, a whole number as long, any other
// number as double, and string, bool or null; text that is not JSON gives null. Serialize writes dictionaries
// (keys as strings), lists and other enumerables, strings, chars, bools, numbers (an enum as its number) and null;
// any other object as its ToString(). Non-ASCII text is written as it is. What it does not do: pretty printing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>The value the JSON text holds, or null when it is not JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return ToObject(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dict[p.Name] = ToObject(p.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						list.Add(ToObject(item));
					return list;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long l;
					if (e.TryGetInt64(out l))
						return l;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		/// <summary>The value as JSON text.</summary>
		public static string Serialize(object obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, SkipValidation = false }))
					WriteValue(writer, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		static void WriteValue(Utf8JsonWriter w, object value)
		{
			switch (value)
			{
				case null:
					w.WriteNullValue();
					return;
				case string s:
					w.WriteStringValue(s);
					return;
				case char c:
					w.WriteStringValue(c.ToString());
					return;
				case bool b:
					w.WriteBooleanValue(b);
					return;
				case Enum en:
					w.WriteNumberValue(Convert.ToInt64(en, CultureInfo.InvariantCulture));
					return;
				case sbyte _:
				case byte _:
				case short _:
				case ushort _:
				case int _:
				case uint _:
				case long _:
					w.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
					return;
				case ulong ul:
					w.WriteNumberValue(ul);
					return;
				case float f:
					if (float.IsFinite(f))
						w.WriteNumberValue(f);
					else
						w.WriteStringValue(f.ToString(CultureInfo.InvariantCulture));
					return;
				case double d:
					if (double.IsFinite(d))
						w.WriteNumberValue(d);
					else
						w.WriteStringValue(d.ToString(CultureInfo.InvariantCulture));
					return;
				case decimal m:
					w.WriteNumberValue(m);
					return;
				case IDictionary dict:
					w.WriteStartObject();
					foreach (DictionaryEntry kv in dict)
					{
						w.WritePropertyName(Convert.ToString(kv.Key, CultureInfo.InvariantCulture));
						WriteValue(w, kv.Value);
					}
					w.WriteEndObject();
					return;
				case IEnumerable items:
					w.WriteStartArray();
					foreach (object item in items)
						WriteValue(w, item);
					w.WriteEndArray();
					return;
				default:
					w.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
					return;
			}
		}
	}
}
