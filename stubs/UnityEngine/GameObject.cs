// Stand-in for Unity's engine API (UnityEngine.GameObject): not Unity itself.
// Name, tag, layer, active state, components (by type, generic and class name), Find/FindGameObject(s)WithTag over the
// live scene, SendMessage by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		// every live scene object (assets and destroyed objects left out), in creation order
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal string m_tag = "Untagged";
		internal int m_layer;
		internal bool m_activeSelf = true, m_isAsset, m_keep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			m_name = name;
			m_transform = new Transform();
			Attach(m_transform);
			if (inScene) all.Add(this);
		}

		internal bool ActiveInHierarchy
		{
			get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_go.ActiveInHierarchy); }
		}
		internal bool Running { get { return !m_destroyed && !m_isAsset && ActiveInHierarchy; } }

		internal void CheckAlive()
		{
			// Unity reports a destroyed object with MissingReferenceException; this stub throws
			// NullReferenceException.
			if (m_destroyed) throw new NullReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { CheckAlive(); return m_transform; } }
		/// <summary>
		/// The setter takes any string, unlike Unity, which throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag { get { return m_tag; } set { m_tag = value; } }
		/// <summary>
		/// Any int is stored, unlike Unity, which logs an error for layers outside 0 to 31.
		/// </summary>
		public int layer { get { return m_layer; } set { m_layer = value; } }
		public bool active { get { return ActiveInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			CheckAlive();
			if (m_activeSelf != value) ChangeActivation(this, () => m_activeSelf = value);
		}
		public void SetActiveRecursively(bool state)
		{
			CheckAlive();
			ChangeActivation(this, () => { foreach (var g in Tree()) g.m_activeSelf = state; });
		}

		// pre-order list of this object and its descendants
		internal List<GameObject> Tree()
		{
			var list = new List<GameObject>();
			AddTree(list);
			return list;
		}
		void AddTree(List<GameObject> list)
		{
			list.Add(this);
			foreach (var c in m_transform.m_children) c.m_go.AddTree(list);
		}

		// Applies a change and sends Awake/OnEnable or OnDisable to each object whose running state it changed.
		internal static void ChangeActivation(GameObject root, Action mutate)
		{
			var tree = root.Tree();
			var before = new bool[tree.Count];
			for (int i = 0; i < tree.Count; i++) before[i] = tree[i].Running;
			mutate();
			Fire(tree, before);
		}
		internal static void ActivateNew(GameObject root)
		{
			var tree = root.Tree();
			Fire(tree, new bool[tree.Count]);
		}
		static void Fire(List<GameObject> tree, bool[] before)
		{
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].Running;
				if (now && !before[i]) Activated(tree[i]);
				else if (!now && before[i]) Deactivated(tree[i]);
			}
		}
		internal static void Activated(GameObject g)
		{
			foreach (var c in g.m_components.ToArray()) Wake(c);
		}
		internal static void Wake(Component c)
		{
			if (c.m_destroyed || !c.m_go.Running) return;
			if (!c.m_awoken) { c.m_awoken = true; EngineLoop.Send(c, "Awake"); }
			if (c is Behaviour b && b.m_enabled && !c.m_destroyed && c.m_go.Running) EngineLoop.Send(c, "OnEnable");
		}
		internal static void Deactivated(GameObject g)
		{
			foreach (var c in g.m_components.ToArray())
			{
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				if (c is Behaviour b && b.m_enabled && c.m_awoken && !c.m_destroyed) EngineLoop.Send(c, "OnDisable");
			}
		}

		// ---- components ----
		internal void Attach(Component c)
		{
			c.m_go = this;
			m_components.Add(c);
		}

		public Component AddComponent(Type componentType)
		{
			CheckAlive();
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + componentType);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType)) return m_transform;
			foreach (var attr in componentType.GetCustomAttributes(true))
			{
				if (attr.GetType().Name != "RequireComponent") continue;
				foreach (var f in attr.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.GetValue(attr) is Type req && GetComponent(req) == null) AddComponent(req);
				foreach (var p in attr.GetType().GetProperties())
					if (p.PropertyType == typeof(Type) && p.GetIndexParameters().Length == 0 && p.GetValue(attr, null) is Type req && GetComponent(req) == null) AddComponent(req);
			}
			Component c;
			try { c = (Component)Activator.CreateInstance(componentType, true); }
			catch (TargetInvocationException e) { EngineLoop.Report(e.InnerException ?? e); return null; }
			Attach(c);
			Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className)
		{
			Type t = FindType(className);
			if (t == null) { Debug.LogError("Can't add component because class '" + className + "' doesn't exist!"); return null; }
			return AddComponent(t);
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		// A Component class by name in the loaded assemblies (the game's included); on a miss, the assemblies
		// next to the program are loaded and searched too.
		internal static Type FindType(string name)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found)) return found;
			found = SearchLoaded(name);
			if (found == null)
			{
				foreach (string dll in System.IO.Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
					try { Assembly.LoadFrom(dll); } catch (Exception) { }
				found = SearchLoaded(name);
			}
			if (found != null) typeCache[name] = found;
			return found;
		}
		static Type SearchLoaded(string name)
		{
			var asms = AppDomain.CurrentDomain.GetAssemblies();
			foreach (var a in asms)
			{
				var t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			foreach (var a in asms)
			{
				Type[] types;
				try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types)
					if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			CheckAlive();
			foreach (var c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			CheckAlive();
			foreach (var c in m_components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type) return c;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }

		void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
		{
			CheckAlive();
			bool received = false;
			if (Running)
				foreach (var c in m_components.ToArray())
				{
					if (c.m_destroyed) continue;
					MethodInfo m = EngineLoop.FindMethod(c.GetType(), methodName, hasValue ? value : null, hasValue);
					if (m == null) continue;
					received = true;
					var ps = m.GetParameters();
					if (ps.Length == 0) EngineLoop.Call(c, m, null);
					else if (!hasValue && !ps[0].IsOptional)
						Debug.LogError("Failed to call function " + methodName + " of class " + c.GetType().Name + "\nCalling function " + methodName + " with no parameters but the function requires 1.");
					else EngineLoop.Call(c, m, new[] { hasValue ? value : ps[0].DefaultValue });
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- find ----
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.Trim('/').Split('/');
			bool fromRoot = name.StartsWith("/");
			foreach (var g in all.ToArray())
			{
				if (!g.Running || g.m_name != parts[0] || (fromRoot && g.m_transform.m_parent != null)) continue;
				if (parts.Length == 1) return g;
				Transform t = g.m_transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.m_go.Running) return t.m_go;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// An undefined tag just finds nothing and gives null here, unlike Unity, which throws.
			foreach (var g in all) if (g.Running && g.m_tag == tag) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// An undefined tag gives an empty array here, unlike Unity, which throws.
			return all.FindAll(g => g.Running && g.m_tag == tag).ToArray();
		}
	}
}
