// Stand-in for fgSpriteTextMesh (a third-party sprite-font text component): a replacement written
// for this project from the game's calls, not the vendor's code. It keeps the text; nothing is drawn.
using UnityEngine;

public class fgSpriteTextMesh : MonoBehaviour
{
	public string Text { get; set; }
}
