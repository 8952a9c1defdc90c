// Stand-in for Unity's engine API (UnityEngine.Mathf, Color, Rect, Bounds, Ray, LayerMask, Random):
// not Unity itself.
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Infinity = float.PositiveInfinity;
		/// <summary>
		/// Public in Unity; internal here, so game code outside this assembly cannot use Deg2Rad or
		/// Rad2Deg.
		/// </summary>
		internal const float Deg2Rad = PI / 180f;
		internal const float Rad2Deg = 180f / PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Asin(float f) { return (float)Math.Asin(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
		public static Color grey { get { return gray; } }

		public override bool Equals(object o) { return o is Color c && r == c.r && g == c.g && b == c.b && a == c.a; }
		public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
	}

	public struct Rect
	{
		float m_x, m_y, m_width, m_height;

		public Rect(float left, float top, float width, float height) { m_x = left; m_y = top; m_width = width; m_height = height; }

		public float x { get { return m_x; } set { m_x = value; } }
		public float y { get { return m_y; } set { m_y = value; } }
		public float width { get { return m_width; } set { m_width = value; } }
		public float height { get { return m_height; } set { m_height = value; } }

		public override bool Equals(object o) { return o is Rect r && m_x == r.m_x && m_y == r.m_y && m_width == r.m_width && m_height == r.m_height; }
		public override int GetHashCode() { return m_x.GetHashCode() ^ m_y.GetHashCode() ^ m_width.GetHashCode() ^ m_height.GetHashCode(); }
	}

	public struct Bounds
	{
		Vector3 m_center, m_extents;

		/// <summary>
		/// Unity's Bounds constructor is public; here it is internal, and the struct exposes no
		/// members.
		/// </summary>
		internal Bounds(Vector3 center, Vector3 size) { m_center = center; m_extents = size * 0.5f; }
	}

	public struct Ray
	{
		Vector3 m_origin, m_direction;

		/// <summary>
		/// Public in Unity; internal here, like GetPoint, so outside code builds rays through the
		/// property setters.
		/// </summary>
		internal Ray(Vector3 origin, Vector3 direction) { m_origin = origin; m_direction = direction.normalized; }

		public Vector3 origin { get { return m_origin; } set { m_origin = value; } }
		public Vector3 direction { get { return m_direction; } set { m_direction = value.normalized; } }
		internal Vector3 GetPoint(float distance) { return m_origin + m_direction * distance; }
	}

	public struct LayerMask
	{
		int m_mask;

		public static implicit operator int(LayerMask mask) { return mask.m_mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_mask = intVal }; }
	}

	// Unity's Random: int Range excludes max, float Range includes it. Seedable; EngineLoop.Reset restores
	// the fixed default seed so runs repeat.
	public sealed class Random
	{
		internal const int DefaultSeed = 1234;
		static int s_seed = DefaultSeed;
		/// <summary>
		/// Values come from System.Random, so a given seed gives other numbers than Unity's
		/// generator.
		/// </summary>
		static System.Random s_rng = new System.Random(DefaultSeed);

		public static int seed
		{
			get { return s_seed; }
			set { s_seed = value; s_rng = new System.Random(value); }
		}
		/// <summary>
		/// Unity can return 1 here; NextDouble stays below 1.
		/// </summary>
		public static float value { get { return (float)s_rng.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * (float)s_rng.NextDouble(); }
		public static int Range(int min, int max) { return min >= max ? min : s_rng.Next(min, max); }
		public static Vector2 insideUnitCircle
		{
			get
			{
				double a = s_rng.NextDouble() * 2 * Math.PI, r = Math.Sqrt(s_rng.NextDouble());
				return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
			}
		}
	}
}
