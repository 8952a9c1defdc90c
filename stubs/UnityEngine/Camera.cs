// Stand-in for Unity's engine API (Camera), not Unity.
// Every camera projects orthographically around its transform; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private const float NearClip = 0.3f;
		private const float FarClip = 1000f;
		private bool m_CustomProjection;
		private Matrix4x4 m_Projection;

		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The set matrix, or else the orthographic projection of size and aspect.</summary>
		public Matrix4x4 projectionMatrix
		{
			get
			{
				if (m_CustomProjection)
				{
					return m_Projection;
				}
				float depth = FarClip - NearClip;
				return Matrix4x4.TRS(new Vector3(0f, 0f, -(FarClip + NearClip) / depth), Quaternion.identity,
					new Vector3(1f / (orthographicSize * Aspect), 1f / orthographicSize, -2f / depth));
			}
			set
			{
				m_Projection = value;
				m_CustomProjection = true;
			}
		}

		public void ResetProjectionMatrix()
		{
			m_CustomProjection = false;
		}

		/// <summary>The first enabled camera tagged "MainCamera", else the first enabled camera, else null.</summary>
		public static Camera main
		{
			get
			{
				Camera[] cameras = allCameras;
				foreach (Camera camera in cameras)
				{
					if (camera.gameObject.tag == "MainCamera")
					{
						return camera;
					}
				}
				return cameras.Length > 0 ? cameras[0] : null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		/// <summary>The enabled cameras of live active objects.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> result = new List<Camera>();
				foreach (Object found in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera camera = found as Camera;
					if (camera != null && camera.enabled)
					{
						result.Add(camera);
					}
				}
				return result.ToArray();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float vx = (position.x - rect.x * Screen.width) / PixelWidth;
			float vy = (position.y - rect.y * Screen.height) / PixelHeight;
			return transform.position
				+ Axis(1f, 0f, 0f) * ((vx - 0.5f) * 2f * orthographicSize * Aspect)
				+ Axis(0f, 1f, 0f) * ((vy - 0.5f) * 2f * orthographicSize)
				+ Axis(0f, 0f, 1f) * position.z;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(
				Dot(d, Axis(1f, 0f, 0f)) / (2f * orthographicSize * Aspect) + 0.5f,
				Dot(d, Axis(0f, 1f, 0f)) / (2f * orthographicSize) + 0.5f,
				Dot(d, Axis(0f, 0f, 1f)));
		}

		/// <summary>A ray from the near plane at that screen point along the camera's forward axis.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Ray ray = new Ray();
			ray.origin = ScreenToWorldPoint(new Vector3(position.x, position.y, NearClip));
			ray.direction = Axis(0f, 0f, 1f);
			return ray;
		}

		private float PixelWidth { get { return rect.width * Screen.width; } }
		private float PixelHeight { get { return rect.height * Screen.height; } }
		private float Aspect { get { return PixelWidth / PixelHeight; } }

		private static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		/// <summary>A local axis turned by the camera's world rotation.</summary>
		private Vector3 Axis(float x, float y, float z)
		{
			Quaternion q = transform.rotation;
			float tx = 2f * (q.y * z - q.z * y);
			float ty = 2f * (q.z * x - q.x * z);
			float tz = 2f * (q.x * y - q.y * x);
			return new Vector3(x + q.w * tx + q.y * tz - q.z * ty, y + q.w * ty + q.z * tx - q.x * tz, z + q.w * tz + q.x * ty - q.y * tx);
		}
	}
}
