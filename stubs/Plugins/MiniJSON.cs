// Stand-in for Prime31's MiniJSON and MiniJsonExtensions (JSON helpers shipped with the Prime31
// plugins): a replacement written for this project from the game's calls, not Prime31's code. The
// parsing and writing are handed on to the Newtonsoft.Json package. Decoded JSON comes back as the
// game expects it: objects as Hashtable, arrays as ArrayList, numbers as double, then string, bool
// and null; text that is not JSON decodes to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class MiniJSON
{
	/// <summary>The JSON value in json as Hashtable/ArrayList/double/string/bool/null; null if it is not JSON.</summary>
	public static object jsonDecode(string json)
	{
		JToken token = JsonText.Parse(json);
		return token == null ? null : ToPlain(token);
	}

	/// <summary>json written as JSON text (dictionaries as objects, lists as arrays); null if it cannot be written.</summary>
	public static string jsonEncode(object json)
	{
		try
		{
			return JsonConvert.SerializeObject(json, Formatting.None);
		}
		catch (JsonException e)
		{
			Debug.LogWarning("MiniJSON: cannot write " + json + " as JSON: " + e.Message);
			return null;
		}
	}

	private static object ToPlain(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				Hashtable table = new Hashtable();
				foreach (JProperty property in ((JObject)token).Properties())
				{
					table[property.Name] = ToPlain(property.Value);
				}
				return table;
			case JTokenType.Array:
				ArrayList list = new ArrayList();
				foreach (JToken item in (JArray)token)
				{
					list.Add(ToPlain(item));
				}
				return list;
			case JTokenType.Integer:
			case JTokenType.Float:
				return (double)token;
			case JTokenType.Boolean:
				return (bool)token;
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return (string)token;
		}
	}
}

public static class MiniJsonExtensions
{
	/// <summary>The JSON object in json as a Hashtable; null when json is not a JSON object.</summary>
	public static Hashtable hashtableFromJson(this string json)
	{
		return MiniJSON.jsonDecode(json) as Hashtable;
	}

	public static string toJson(this Hashtable obj)
	{
		return MiniJSON.jsonEncode(obj);
	}

	public static string toJson(this Dictionary<string, string> obj)
	{
		return MiniJSON.jsonEncode(obj);
	}
}

/// <summary>Reads JSON text into a JToken for MiniJSON and JSONObject: dates stay strings, one value only.</summary>
internal static class JsonText
{
	/// <summary>The single JSON value in json, or null when json is null, empty or not JSON.</summary>
	internal static JToken Parse(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		try
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				JToken token = JToken.ReadFrom(reader);
				while (reader.Read())
				{
					if (reader.TokenType != JsonToken.Comment)
					{
						return null;
					}
				}
				return token;
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}
}
