// Stand-in for JSONObject (the public Unity JSON library): a small replacement written for this
// project from the game's calls (VALVIVEXSpriteFrame/VALVIVEXSpriteFrameCache read atlas JSON with
// it), not the library's code. The parsing is handed on to the Newtonsoft.Json package.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class JSONObject
{
	public enum Type
	{
		NULL,
		STRING,
		NUMBER,
		OBJECT,
		ARRAY,
		BOOL
	}

	public Type type;

	/// <summary>The values of an OBJECT (in the order of keys) or the items of an ARRAY.</summary>
	public List<JSONObject> list;

	/// <summary>The names of an OBJECT's values.</summary>
	public List<string> keys;

	/// <summary>The value of a NUMBER.</summary>
	public float n;

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY)
		{
			list = new List<JSONObject>();
		}
		if (t == Type.OBJECT)
		{
			keys = new List<string>();
		}
	}

	/// <summary>Parses JSON text; text that is not JSON gives a NULL object (and a warning).</summary>
	public JSONObject(string json)
	{
		JToken token = JsonText.Parse(json);
		if (token == null)
		{
			Debug.LogWarning("JSONObject: the text is not JSON");
			type = Type.NULL;
			return;
		}
		Fill(token);
	}

	private JSONObject(JToken token)
	{
		Fill(token);
	}

	/// <summary>The OBJECT's value named key; null when there is none or this is not an OBJECT.</summary>
	public JSONObject this[string key]
	{
		get
		{
			if (keys == null)
			{
				return null;
			}
			int i = keys.IndexOf(key);
			return i < 0 ? null : list[i];
		}
	}

	private void Fill(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				type = Type.OBJECT;
				list = new List<JSONObject>();
				keys = new List<string>();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					keys.Add(property.Name);
					list.Add(new JSONObject(property.Value));
				}
				break;
			case JTokenType.Array:
				type = Type.ARRAY;
				list = new List<JSONObject>();
				foreach (JToken item in (JArray)token)
				{
					list.Add(new JSONObject(item));
				}
				break;
			case JTokenType.Integer:
			case JTokenType.Float:
				type = Type.NUMBER;
				n = (float)(double)token;
				break;
			case JTokenType.Boolean:
				type = Type.BOOL;
				break;
			case JTokenType.Null:
			case JTokenType.Undefined:
				type = Type.NULL;
				break;
			default:
				type = Type.STRING;
				break;
		}
	}
}
