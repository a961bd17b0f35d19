// Stands in for the MiniJSON plug-in (MiniJSON.Json): Deserialize only, handing the parsing on to
// System.Text.Json. Objects become Dictionary<string, object> (entries added in document order, which
// ResourcesManager pairs by position), arrays List<object>, integers long, other numbers double,
// and strings, bools and null as themselves. Malformed text gives null.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (json == null) return null;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(json))
                    return ToObject(document.RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                        dictionary[property.Name] = ToObject(property.Value);
                    return dictionary;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                        list.Add(ToObject(item));
                    return list;
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.Number:
                    long integer;
                    if (element.TryGetInt64(out integer)) return integer;
                    return element.GetDouble();
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
