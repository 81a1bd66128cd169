using System;
using System.Collections;
using System.Text.Json;

namespace DraveLio.IAP
{
    // 스토어 / 서버 응답 JSON 읽기
    //  - getValue : 키의 값 (문자열은 그대로, 숫자 / 객체 / 배열은 JSON 글자 그대로, 없으면 null)
    //  - getArray : 키의 배열 (객체는 Hashtable, 배열은 ArrayList, 나머지는 getValue 와 같은 문자열)
    public class JSONParser
    {
        public static bool hasKey(string key, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement value;
                return doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty(key, out value);
            }
        }

        public static string getValue(string key, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement value;
                if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty(key, out value))
                {
                    return null;
                }
                return toText(value);
            }
        }

        public static ArrayList getArray(string key, string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement value;
                if (doc.RootElement.ValueKind != JsonValueKind.Object || !doc.RootElement.TryGetProperty(key, out value))
                {
                    return new ArrayList();
                }
                if (value.ValueKind != JsonValueKind.Array)
                {
                    throw new FormatException(key + " is not an array");
                }
                return (ArrayList)toObject(value);
            }
        }

        private static string toText(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.String:
                    return value.GetString();
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return null;
                default:
                    return value.GetRawText();
            }
        }

        private static object toObject(JsonElement value)
        {
            switch (value.ValueKind)
            {
                case JsonValueKind.Object:
                    Hashtable table = new Hashtable();
                    foreach (JsonProperty property in value.EnumerateObject())
                    {
                        table[property.Name] = toObject(property.Value);
                    }
                    return table;
                case JsonValueKind.Array:
                    ArrayList list = new ArrayList();
                    foreach (JsonElement element in value.EnumerateArray())
                    {
                        list.Add(toObject(element));
                    }
                    return list;
                default:
                    return toText(value);
            }
        }
    }
}
