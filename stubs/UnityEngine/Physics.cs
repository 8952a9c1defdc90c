// Stand-in for Unity's engine API (Physics, RaycastHit, Collider, BoxCollider, Collision, Rigidbody), not Unity.
// No physics simulation: raycasts hit nothing, OverlapSphere tests collider positions, nothing integrates.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		private Collider m_Collider;
		private Vector3 m_Point;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
		{
			return new RaycastHit[0];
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

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Collision
	{
		private GameObject m_GameObject;

		public Collision()
		{
		}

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
