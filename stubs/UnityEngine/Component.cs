// Stand-in for Unity's engine API (UnityEngine.Component, Behaviour): not Unity itself.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_go;
		internal bool m_awoken;

		public Component() { }

		GameObject Go
		{
			get
			{
				// Unity throws MissingReferenceException with this message here; this stub throws
				// NullReferenceException instead.
				if (m_destroyed) throw new NullReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
				return m_go;
			}
		}
		public GameObject gameObject { get { return Go; } }
		public Transform transform { get { var g = Go; return ReferenceEquals(g, null) ? null : g.m_transform; } }
		public bool active { get { return Go.active; } set { Go.active = value; } }
		/// <summary>
		/// Any tag string is accepted, unlike Unity, which throws when the tag is not defined.
		/// </summary>
		public string tag { get { return Go.tag; } set { Go.tag = value; } }

		public Component GetComponent(Type type) { return Go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return Go.GetComponent<T>(); }
		public Component GetComponent(string type) { return Go.GetComponent(type); }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (!m_awoken || m_destroyed || m_go == null || !m_go.Running) return;
				EngineLoop.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}
}
