// Stand-in for Unity's engine API (UnityEngine.Transform, Space): not Unity itself.
// A real hierarchy: parent/children, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// World position, rotation and scale are built up one parent at a time, with scale as a
	/// per-axis product. A rotated child under a non-uniformly scaled parent therefore gets no
	/// shear here, whereas Unity's matrices would skew it.
	/// </summary>
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_localPosition, m_localScale = Vector3.one;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { m_localRotation = Quaternion.Euler(value); } }

		internal Vector3 LossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.LossyScale, m_localScale); }
		}
		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.PointToWorld(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.PointToLocal(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : Quaternion.Mul(m_parent.rotation, m_localRotation); }
			set { m_localRotation = m_parent == null ? value : Quaternion.Mul(Quaternion.Inverse(m_parent.rotation), value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return Quaternion.Mul(rotation, Vector3.forward); } set { rotation = Quaternion.LookRotation(value); } }

		Vector3 PointToWorld(Vector3 p) { return position + Quaternion.Mul(rotation, Vector3.Scale(LossyScale, p)); }
		Vector3 PointToLocal(Vector3 p)
		{
			Vector3 v = Quaternion.Mul(Quaternion.Inverse(rotation), p - position), s = LossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		// ---- hierarchy ----
		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (ReferenceEquals(value, m_parent)) return;
				for (Transform a = value; !ReferenceEquals(a, null); a = a.m_parent)
					if (ReferenceEquals(a, this)) { Debug.LogError("Cannot parent a transform to itself or one of its children."); return; }
				Vector3 wp = position, ws = LossyScale;
				Quaternion wr = rotation;
				GameObject.ChangeActivation(m_go, () =>
				{
					if (!ReferenceEquals(m_parent, null)) m_parent.m_children.Remove(this);
					m_parent = value;
					if (!ReferenceEquals(value, null)) value.m_children.Add(this);
					position = wp;
					rotation = wr;
					Vector3 ps = ReferenceEquals(value, null) ? Vector3.one : value.LossyScale;
					m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				});
			}
		}
		public Transform FindChild(string name) { return Find(name); }
		internal Transform Find(string name)
		{
			Transform t = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.m_children) if (c.m_go.m_name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		/// <summary>
		/// The loop runs over a copy of the children taken when it starts, so reparenting inside
		/// the loop does not change which children are visited. Unity's enumerator instead reads
		/// the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }

		// ---- movement ----
		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : Quaternion.Mul(rotation, translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self); }
		public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) { Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo); }
		void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_localRotation = Quaternion.Mul(m_localRotation, q);
			else rotation = Quaternion.Mul(q, rotation);
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}
}
