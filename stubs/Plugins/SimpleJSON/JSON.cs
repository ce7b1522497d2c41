// Stand-in for SimpleJSON's JSON: JSON.Parse turns JSON text into a tree of JSONNode.
// The reading is handed to System.Text.Json; numbers keep their written text.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrEmpty(aJSON))
                return null;
            // Malformed text throws JsonException here; SimpleJSON's own reader is looser, taking
            // for example unquoted values.
            using (JsonDocument doc = JsonDocument.Parse(aJSON.TrimStart('\uFEFF'), Options))
            {
                return Build(doc.RootElement);
            }
        }

        private static JSONNode Build(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONClass obj = new JSONClass();
                    foreach (JsonProperty p in e.EnumerateObject())
                        obj.Add(p.Name, Build(p.Value));
                    return obj;
                case JsonValueKind.Array:
                    JSONArray arr = new JSONArray();
                    foreach (JsonElement item in e.EnumerateArray())
                        arr.Add(Build(item));
                    return arr;
                case JsonValueKind.String:
                    return new JSONData(e.GetString());
                case JsonValueKind.Null:
                    return new JSONData(null, false);
                default:
                    return new JSONData(e.GetRawText(), false);
            }
        }
    }
}
