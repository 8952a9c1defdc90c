// Stand-in for PropertyListSerializer (the public Unity script that reads Apple plist XML): a small
// replacement written for this project from the game's calls, not that script's code.
// A <dict> becomes a Hashtable, an <array> a UnityScript.Lang.Array (ObjectiveControl casts plist
// arrays to it, UserData coerces them to typed arrays), <string> a string, <integer> an int,
// <real> a float and <true/>/<false/> a bool.
using System.Collections;
using System.Globalization;
using System.Xml;

public static class PropertyListSerializer
{
	/// <summary>
	/// The folder prefix the game puts before a plist name for Resources.Load: none, so
	/// Resources.Load("user") finds Resources/user.xml.
	/// </summary>
	public static string FilePath()
	{
		return "";
	}

	/// <summary>
	/// Fills dict with the keys and values of a plist &lt;dict&gt; node. Answers false (dict possibly
	/// half filled) when the node is not a dict or anything in it is malformed.
	/// </summary>
	public static bool LoadDictFromPlistNode(XmlNode node, Hashtable dict)
	{
		if (node == null || dict == null || node.Name != "dict")
		{
			return false;
		}
		string key = null;
		foreach (XmlNode child in node.ChildNodes)
		{
			if (child.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			if (key == null)
			{
				if (child.Name != "key")
				{
					return false;
				}
				key = child.InnerText;
				continue;
			}
			object value;
			if (!LoadValue(child, out value))
			{
				return false;
			}
			dict[key] = value;
			key = null;
		}
		// A key without a value is malformed.
		return key == null;
	}

	private static bool LoadValue(XmlNode node, out object value)
	{
		value = null;
		string text = node.InnerText.Trim();
		switch (node.Name)
		{
			case "dict":
				Hashtable dict = new Hashtable();
				value = dict;
				return LoadDictFromPlistNode(node, dict);
			case "array":
				UnityScript.Lang.Array array = new UnityScript.Lang.Array();
				foreach (XmlNode child in node.ChildNodes)
				{
					if (child.NodeType != XmlNodeType.Element)
					{
						continue;
					}
					object item;
					if (!LoadValue(child, out item))
					{
						return false;
					}
					array.Add(item);
				}
				value = array;
				return true;
			case "string":
				value = node.InnerText;
				return true;
			case "integer":
				int i;
				if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
				{
					return false;
				}
				value = i;
				return true;
			case "real":
				float f;
				if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
				{
					return false;
				}
				value = f;
				return true;
			case "true":
				value = true;
				return true;
			case "false":
				value = false;
				return true;
			default:
				return false;
		}
	}
}
