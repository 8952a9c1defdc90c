// Stand-in for Unity's engine API (Physics, RaycastHit, Collider, BoxCollider, Collision, Rigidbody), not Unity.
// No physics simulation: raycasts test axis-aligned collider boxes, OverlapSphere tests collider positions, nothing integrates.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal float m_Distance;
		private Vector3 m_Point;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
	}

	public static class Physics
	{
		/// <summary>Unity's default: every layer but Ignore Raycast (2).</summary>
		private const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Raycast(ray, out hitInfo, distance, DefaultRaycastLayers);
		}

		/// <summary>The nearest hit among the live, active, enabled colliders of the mask's layers.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (RaycastHit hit in RaycastAll(ray, distance, layerMask))
			{
				if (!found || hit.m_Distance < hitInfo.m_Distance)
				{
					hitInfo = hit;
					found = true;
				}
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			List<RaycastHit> result = new List<RaycastHit>();
			foreach (Object found in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider collider = found as Collider;
				RaycastHit hit;
				if (collider != null && collider.enabled && (layerMask & (1 << collider.gameObject.layer)) != 0
					&& collider.Raycast(ray, out hit, distance))
				{
					result.Add(hit);
				}
			}
			return result.ToArray();
		}

		/// <summary>The live, active, enabled colliders whose transform.position lies within radius of position.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> result = new List<Collider>();
			foreach (Object found in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider collider = found as Collider;
				if (collider != null && collider.enabled && (collider.transform.position - position).magnitude <= radius)
				{
					result.Add(collider);
				}
			}
			return result.ToArray();
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		/// <summary>
		/// Hits the collider's axis-aligned box (rotation ignored) from outside it: centred on the
		/// transform, its size by the world scale (a plain collider is a unit box). A disabled
		/// collider is not hit.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			if (!enabled) return false;
			Vector3 size = Vector3.Scale(transform.LossyScale, this is BoxCollider ? ((BoxCollider)this).size : Vector3.one);
			Vector3 min = transform.position - size * 0.5f, max = transform.position + size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = Along(ray.origin, axis), d = Along(ray.direction, axis), lo = Along(min, axis), hi = Along(max, axis);
				if (d == 0f)
				{
					if (o < lo || o > hi) return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				near = System.Math.Max(near, System.Math.Min(t1, t2));
				far = System.Math.Min(far, System.Math.Max(t1, t2));
			}
			if (near > far || near < 0f || near > distance) return false;
			hitInfo.m_Collider = this;
			hitInfo.m_Distance = near;
			hitInfo.point = ray.GetPoint(near);
			return true;
		}

		private static float Along(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Collision
	{
		private GameObject m_GameObject;

		/// <summary>Host side (stand-in only): a collision with the given object, for sending OnCollisionEnter.</summary>
		public Collision(GameObject other)
		{
			m_GameObject = other;
		}

		public GameObject gameObject { get { return m_GameObject; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		/// <summary>Changes velocity by force / mass at once; nothing integrates afterwards.</summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * (1f / mass);
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z));
		}
	}
}
