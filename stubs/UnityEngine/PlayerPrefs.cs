// Stand-in for Unity's engine API (UnityEngine.PlayerPrefs): not Unity itself.
// Kept in <PLAYERPREFS_DIR or ApplicationData/Game>/playerprefs.txt, one "key<TAB>type<TAB>value" line per key
// (\\, \t, \n, \r escaped); read on first use, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> s_values;

		static string FilePath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Game");
				return Path.Combine(dir, "playerprefs.txt");
			}
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, object>();
				string path = FilePath;
				if (!File.Exists(path)) return s_values;
				foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					string key = Unescape(p[0]), v = Unescape(p[2]);
					if (p[1] == "i") s_values[key] = int.Parse(v, CultureInfo.InvariantCulture);
					else if (p[1] == "f") s_values[key] = float.Parse(v, CultureInfo.InvariantCulture);
					else s_values[key] = v;
				}
				return s_values;
			}
		}

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			string path = FilePath;
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// Each change is written to disk at once here, unlike Unity, which writes on Save or when
		/// the application quits.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		/// <summary>
		/// This stub has no SetFloat, GetFloat or DeleteKey, though Unity has all three.
		/// </summary>
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		// host side: the next use re-reads the file (from a possibly new PLAYERPREFS_DIR)
		internal static void Reset() { s_values = null; }

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
