// Stand-in for the JSONObject plug-in: objects and arrays built field by field, ToString writes real JSON.
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

public class JSONObject
{
    private readonly List<string> keys = new List<string>();
    private readonly List<JSONObject> list = new List<JSONObject>();
    private bool isArray;
    private string value; // JSON text of a single value; null for an object or array

    public JSONObject()
    {
    }

    public JSONObject(Dictionary<string, string> fields)
    {
        foreach (var field in fields)
            AddField(field.Key, field.Value);
    }

    private static JSONObject Value(string json)
    {
        return new JSONObject { value = json };
    }

    public void AddField(string name, bool v) { AddField(name, Value(JsonConvert.ToString(v))); }
    public void AddField(string name, int v) { AddField(name, Value(JsonConvert.ToString(v))); }
    public void AddField(string name, long v) { AddField(name, Value(JsonConvert.ToString(v))); }
    public void AddField(string name, float v) { AddField(name, Value(JsonConvert.ToString(v))); }
    public void AddField(string name, string v) { AddField(name, Value(JsonConvert.ToString(v))); }

    public void AddField(string name, JSONObject v)
    {
        keys.Add(name);
        list.Add(v ?? Value("null"));
    }

    public void Add(int v) { Add(Value(JsonConvert.ToString(v))); }
    public void Add(string v) { Add(Value(JsonConvert.ToString(v))); }

    public void Add(JSONObject v)
    {
        isArray = true;
        list.Add(v ?? Value("null"));
    }

    // An object or array that got nothing is written as null, as readers of empty lists expect.
    public override string ToString()
    {
        if (value != null) return value;
        if (list.Count == 0) return "null";
        var sb = new StringBuilder(isArray ? "[" : "{");
        for (int i = 0; i < list.Count; i++)
        {
            if (i > 0) sb.Append(',');
            if (!isArray) sb.Append(JsonConvert.ToString(keys[i])).Append(':');
            sb.Append(list[i]);
        }
        return sb.Append(isArray ? ']' : '}').ToString();
    }
}
