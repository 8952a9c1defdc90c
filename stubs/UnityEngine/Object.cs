// Stand-in for Unity's engine API (UnityEngine.Object): not Unity itself.
// Fake null (a destroyed object equals null), Instantiate (tree clone with remapped references),
// deferred Destroy, DontDestroyOnLoad, FindObject(s)OfType over the live scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;
		internal string m_name = "";

		public Object() { }

		public string name
		{
			get { return this is Component c && !ReferenceEquals(c.m_go, null) ? c.m_go.m_name : m_name; }
			set
			{
				if (this is Component c && !ReferenceEquals(c.m_go, null)) c.m_go.m_name = value;
				else m_name = value;
			}
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity's CompareBaseObjects: a destroyed object compares equal to null.
		static bool Same(Object x, Object y)
		{
			bool xn = ReferenceEquals(x, null), yn = ReferenceEquals(y, null);
			if (xn && yn) return true;
			if (yn) return x.m_destroyed;
			if (xn) return y.m_destroyed;
			return ReferenceEquals(x, y);
		}
		public static bool operator ==(Object x, Object y) { return Same(x, y); }
		public static bool operator !=(Object x, Object y) { return !Same(x, y); }
		public static implicit operator bool(Object exists) { return !Same(exists, null); }
		public override bool Equals(object o) { return (o == null || o is Object) && Same(this, o as Object); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject ?? (original as Component)?.m_go;
			if (ReferenceEquals(srcRoot, null))
			{
				var copy = (Object)original.MemberwiseClone();
				copy.m_destroyed = false;
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(RefEq.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			Transform srcT = srcRoot.m_transform;
			GameObject root = CloneTree(srcRoot, null, map, pairs);
			root.m_name = srcRoot.m_name + "(Clone)";
			if (place) { root.m_transform.m_localPosition = position; root.m_transform.m_localRotation = rotation; }
			else { root.m_transform.m_localPosition = srcT.position; root.m_transform.m_localRotation = srcT.rotation; }
			foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
			GameObject.ActivateNew(root);
			return original is GameObject ? root : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var g = new GameObject(src.m_name, false);
			g.m_tag = src.m_tag; g.m_layer = src.m_layer; g.m_activeSelf = src.m_activeSelf;
			map[src] = g;
			Transform st = src.m_transform, t = g.m_transform;
			map[st] = t;
			t.m_localPosition = st.m_localPosition; t.m_localRotation = st.m_localRotation; t.m_localScale = st.m_localScale;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			GameObject.all.Add(g);
			foreach (var c in src.m_components)
			{
				if (c is Transform) continue;
				Component n;
				try { n = (Component)Activator.CreateInstance(c.GetType(), true); }
				catch (Exception) { n = (Component)Uninitialized(c.GetType()); }
				if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
				g.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (var child in st.m_children.ToArray()) CloneTree(child.m_go, t, map, pairs);
			return g;
		}

		static object Uninitialized(Type t)
		{
			var o = (Component)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(t);
			if (o is Behaviour b) b.m_enabled = true;
			return o;
		}

		internal static bool IsCoreType(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform);
		}

		/// <summary>
		/// Every instance field of the component's own classes is copied, private and
		/// non-serialized ones included, unlike Unity, which copies only serialized fields.
		/// </summary>
		static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && !IsCoreType(t); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		/// <summary>
		/// Apart from arrays and List&lt;T&gt;, which get fresh copies, a field's reference is
		/// shared between original and clone here, while Unity gives the clone its own copy of a
		/// serializable class.
		/// </summary>
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object) { object c; return map.TryGetValue(v, out c) ? c : v; }
			if (v is Array a)
			{
				var c = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
				return c;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(vt);
				foreach (var item in (IList)v) n.Add(Remap(item, map));
				return n;
			}
			return v;
		}

		sealed class RefEq : IEqualityComparer<object>
		{
			public static readonly RefEq Instance = new RefEq();
			public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
		}

		// ---- Destroy ----
		public static void Destroy(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_destroyed) return;
			if (!EngineLoop.pendingDestroy.Contains(obj)) EngineLoop.pendingDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!ReferenceEquals(obj, null)) DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			if (obj is GameObject g)
			{
				var tree = g.Tree();
				foreach (var n in tree) if (n.Running) GameObject.Deactivated(n);
				foreach (var n in tree) foreach (var c in n.m_components.ToArray()) if (c.m_awoken && !n.m_isAsset) EngineLoop.Send(c, "OnDestroy");
				foreach (var n in tree)
				{
					n.m_destroyed = true;
					foreach (var c in n.m_components) c.m_destroyed = true;
					GameObject.all.Remove(n);
				}
				Transform p = g.m_transform.m_parent;
				if (p != null) { p.m_children.Remove(g.m_transform); g.m_transform.m_parent = null; }
			}
			else if (obj is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
				GameObject go = c.m_go;
				if (!ReferenceEquals(go, null) && go.Running)
				{
					if (c is Behaviour b && b.m_enabled && c.m_awoken) EngineLoop.Send(c, "OnDisable");
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				}
				if (c.m_awoken && !ReferenceEquals(go, null) && !go.m_isAsset) EngineLoop.Send(c, "OnDestroy");
				c.m_destroyed = true;
				if (!ReferenceEquals(go, null)) go.m_components.Remove(c);
			}
			else
				obj.m_destroyed = true;
		}

		/// <summary>
		/// A child object is marked to be kept as well in this stub, unlike Unity, which keeps only
		/// root objects and logs a warning for any other.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.m_go;
			if (!ReferenceEquals(g, null)) g.m_keep = true;
		}

		// ---- Find ----
		public static Object FindObjectOfType(Type type)
		{
			var a = FindObjectsOfType(type);
			return a.Length > 0 ? a[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var g in GameObject.all.ToArray())
			{
				if (!g.Running) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (var c in g.m_components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			var arr = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
			for (int i = 0; i < arr.Length; i++) arr[i] = found[i];
			return arr;
		}
	}
}
