// Stand-in for Unity's engine API (GUIElement, GUIText, GUITexture, TextMesh), not Unity. Nothing is drawn.

namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		/// <summary>
		/// For a GUITexture: whether the screen point lies in its pixelInset, moved by its
		/// transform.position taken as a viewport point (scale is not applied). Other elements: false.
		/// </summary>
		public bool HitTest(Vector3 screenPosition)
		{
			GUITexture texture = this as GUITexture;
			if (texture == null)
			{
				return false;
			}
			Vector3 p = transform.position;
			Rect inset = texture.pixelInset;
			float x = screenPosition.x - (p.x * Screen.width + inset.x);
			float y = screenPosition.y - (p.y * Screen.height + inset.y);
			return x >= 0f && x < inset.width && y >= 0f && y < inset.height;
		}
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public TextAlignment alignment { get; set; }
		public TextAnchor anchor { get; set; }
		public Vector2 pixelOffset { get; set; }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}
}
