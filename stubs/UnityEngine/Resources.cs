// Stand-in for Unity's engine API (UnityEngine.Resources, TextAsset): not Unity itself.
// Load answers a registered asset (host side: Register), else a TextAsset from a file Resources/<path>.<ext>
// next to the assemblies, else a blank placeholder of the kind asked (a TextAsset without its file answers
// null, as in Unity).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string m_text = "";

		public TextAsset() { }

		public string text { get { return m_text; } }
		public override string ToString() { return m_text; }
	}

	public sealed class Resources
	{
		static readonly Dictionary<string, Object> s_registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		// Host side: Load(path) answers this asset, whatever type is asked. A GameObject (with its children)
		// leaves the live scene and becomes an asset: Instantiate clones it into the scene.
		public static void Register(string path, Object asset)
		{
			s_registered[path] = asset;
			if (asset is GameObject g)
			{
				var tree = g.Tree();
				foreach (var n in tree)
				{
					foreach (var c in n.m_components) if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					n.m_isAsset = true;
					GameObject.all.Remove(n);
				}
			}
		}

		public static Object Load(string path) { return Load(path, null); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found;
			if (s_registered.TryGetValue(path, out found)) return found;
			Type type = systemTypeInstance;
			string key = path + "|" + (type == null ? "" : type.FullName);
			if (s_loaded.TryGetValue(key, out found)) return found;
			string file = type == null || type.IsAssignableFrom(typeof(TextAsset)) ? FindFile(path) : null;
			string last = path.Substring(path.LastIndexOf('/') + 1);
			if (file != null)
			{
				byte[] bytes = File.ReadAllBytes(file);
				var t = new TextAsset { m_text = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF') };
				t.m_name = last;
				found = t;
			}
			else if (type == null || type == typeof(GameObject) || type == typeof(Object))
			{
				found = AssetObject(last);
			}
			else if (typeof(Component).IsAssignableFrom(type))
			{
				found = AssetObject(last).AddComponent(type);
			}
			else if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(TextAsset))
			{
				found = (Object)Activator.CreateInstance(type);
				found.m_name = path;
			}
			else
				return null;
			return s_loaded[key] = found;
		}

		static GameObject AssetObject(string name)
		{
			var g = new GameObject(name, false);
			g.m_isAsset = true;
			return g;
		}

		// Resources/<path>.<any ext> beside the running program, then beside this assembly
		static string FindFile(string path)
		{
			string[] roots = { AppDomain.CurrentDomain.BaseDirectory, Path.GetDirectoryName(typeof(Resources).Assembly.Location) };
			foreach (string root in roots)
			{
				if (string.IsNullOrEmpty(root)) continue;
				string dir = Path.Combine(Path.Combine(root, "Resources"), Path.GetDirectoryName(path) ?? "");
				if (!Directory.Exists(dir)) continue;
				string name = Path.GetFileName(path);
				var files = Directory.GetFiles(dir);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string f in files)
					if (string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase) && !f.EndsWith(".meta")) return f;
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { m_done = true }; }

		// host side (EngineLoop.Reset): forgets registrations and loaded assets; answers the dropped assets
		internal static List<Object> Reset()
		{
			var dropped = new List<Object>(s_registered.Values);
			dropped.AddRange(s_loaded.Values);
			s_registered.Clear();
			s_loaded.Clear();
			return dropped;
		}
	}
}
