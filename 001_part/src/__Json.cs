/*
 * Parses JSON text through JsonDocument and rebuilds it with the recursive Read into plain
 * collections, so callers such as Push's promotion parsing can test the result with as. Serialize
 * writes an object back using the shared options.
 */
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

/// <summary>
/// JSON 解析和生成：对象为 Dictionary&lt;string, object&gt;，数组为 List&lt;object&gt;，
/// 整数为 long，小数为 double，以及 bool、string 和 null
/// </summary>
public static class __Json
{
    /// <summary>
    /// Only Serialize uses these. Non-ASCII text such as Chinese is written unescaped, and NaN or
    /// Infinity are written as the strings "NaN" or "Infinity".
    /// </summary>
    static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
    };

    /// <returns>解析失败时返回 null</returns>
    public static object Deserialize(string json)
    {
        if (json == null) return null;
        try
        {
            // The document is disposed on return, after Read has copied every value out of it.
            using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Read(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var dic = new Dictionary<string, object>();
                // A repeated name keeps its last value: {"a":1,"a":2} gives a = 2.
                foreach (JsonProperty p in e.EnumerateObject()) dic[p.Name] = Read(p.Value);
                return dic;
            case JsonValueKind.Array:
                var list = new List<object>();
                foreach (JsonElement v in e.EnumerateArray()) list.Add(Read(v));
                return list;
            case JsonValueKind.String: return e.GetString();
            case JsonValueKind.Number:
                long l;
                // 5 becomes long 5, while 1.5, or 9223372036854775808 past long's range, becomes
                // double.
                if (e.TryGetInt64(out l)) return l;
                return e.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }

    public static string Serialize(object obj)
    {
        return JsonSerializer.Serialize(obj, options);
    }
}
