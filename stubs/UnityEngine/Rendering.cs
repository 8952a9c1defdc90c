// Stand-in for Unity's engine API (renderers, materials, shaders, textures, fonts, meshes), not Unity.
// Plain data holders: nothing is drawn.

namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material m_Material;

		public bool enabled { get; set; } = true;

		/// <summary>
		/// This renderer's own material: created when first read, and copied on first read when it
		/// was made by another renderer (so an instantiated clone does not share its original's).
		/// </summary>
		public Material material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material();
					m_Material.m_Owner = this;
				}
				else if (!ReferenceEquals(m_Material.m_Owner, null) && !ReferenceEquals(m_Material.m_Owner, this))
				{
					m_Material = m_Material.CopyFor(this);
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; } = 5f;
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public bool autodestruct { get; set; }
	}

	public class Material : Object
	{
		internal Renderer m_Owner;
		private Shader m_Shader;

		public Material()
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
		}

		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);

		internal Material CopyFor(Renderer owner)
		{
			Material copy = new Material(m_Shader);
			copy.color = color;
			copy.mainTexture = mainTexture;
			copy.mainTextureOffset = mainTextureOffset;
			copy.mainTextureScale = mainTextureScale;
			copy.m_Owner = owner;
			copy.name = name + " (Instance)";
			return copy;
		}
	}

	public class Shader : Object
	{
		/// <summary>Every shader name is found: a plain Shader carrying that name.</summary>
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		public void MarkDynamic()
		{
		}

		/// <summary>The box around the vertices.</summary>
		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Vector3 min = vertices[0];
			Vector3 max = vertices[0];
			foreach (Vector3 v in vertices)
			{
				min = new Vector3(System.Math.Min(min.x, v.x), System.Math.Min(min.y, v.y), System.Math.Min(min.z, v.z));
				max = new Vector3(System.Math.Max(max.x, v.x), System.Math.Max(max.y, v.y), System.Math.Max(max.z, v.z));
			}
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>Each vertex normal is the normalized sum of its triangles' face normals.</summary>
		public void RecalculateNormals()
		{
			Vector3[] v = vertices;
			Vector3[] n = new Vector3[v.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				Vector3 e1 = v[b] - v[a], e2 = v[c] - v[a];
				Vector3 face = new Vector3(e1.y * e2.z - e1.z * e2.y, e1.z * e2.x - e1.x * e2.z, e1.x * e2.y - e1.y * e2.x);
				n[a] = n[a] + face;
				n[b] = n[b] + face;
				n[c] = n[c] + face;
			}
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = n[i].normalized;
			}
			normals = n;
		}
	}

	public class MeshFilter : Component
	{
		private Mesh m_Mesh;

		/// <summary>The filter's mesh; an empty one is created when none is assigned.</summary>
		public Mesh mesh
		{
			get
			{
				if (m_Mesh == null)
				{
					m_Mesh = new Mesh();
				}
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
	}
}
