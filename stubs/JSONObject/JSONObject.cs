// Stand-in for the JSONObject script package (a JSON reader for Unity scripts), with just what the game
// calls; the parsing is handed on to Newtonsoft.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	readonly JToken m_Token;

	public JSONObject(string str) : this(Parse(str)) { }
	public JSONObject(string str, bool strict) : this(str) { }
	JSONObject(JToken token) { m_Token = token ?? JValue.CreateNull(); }

	static JToken Parse(string str)
	{
		try { return JToken.Parse(str); }
		catch (Newtonsoft.Json.JsonException) { return null; }
	}

	public Type type
	{
		get
		{
			switch (m_Token.Type)
			{
				case JTokenType.Object: return Type.OBJECT;
				case JTokenType.Array: return Type.ARRAY;
				case JTokenType.String: return Type.STRING;
				case JTokenType.Integer: case JTokenType.Float: return Type.NUMBER;
				case JTokenType.Boolean: return Type.BOOL;
				default: return Type.NULL;
			}
		}
	}
	public bool IsNull => type == Type.NULL;
	public bool HasField(string name) => m_Token is JObject o && o.ContainsKey(name);

	/// <summary>The field of that name, or null when there is none.</summary>
	public JSONObject this[string name] => m_Token is JObject o && o.TryGetValue(name, out var v) ? new JSONObject(v) : null;
	public JSONObject this[int index] => m_Token is JContainer c && index >= 0 && index < c.Count ? list[index] : null;

	public List<JSONObject> list => m_Token is JObject o ? o.Properties().Select(p => new JSONObject(p.Value)).ToList()
		: m_Token is JArray a ? a.Select(t => new JSONObject(t)).ToList() : new List<JSONObject>();
	public List<string> keys => m_Token is JObject o ? o.Properties().Select(p => p.Name).ToList() : new List<string>();
	public int Count => m_Token is JContainer c ? c.Count : -1;

	/// <summary>A string's text; a number comes back as its text too.</summary>
	public string str => m_Token is JValue v && v.Value != null ? System.Convert.ToString(v.Value, CultureInfo.InvariantCulture) : null;
	public double n => type == Type.NUMBER ? m_Token.Value<double>() : 0d;
	public bool b => type == Type.BOOL && m_Token.Value<bool>();

	public override string ToString() => m_Token.ToString(Newtonsoft.Json.Formatting.None);
}
