using UnityEngine;

[System.Serializable]
public class BGCloud : MonoBehaviour
{
		private float offset;

		public float offsetSpeed;

		private Material matt;
    	
	
	    public BGCloud(){
	        offsetSpeed = 0.1f;
	    }
	
		// Use this for initialization
		public new void Start()
		{
			// Reading renderer.material gives this renderer its own material copy, so the
			// scrolling does not affect other objects.
			matt = gameObject.renderer.material;
			
		}

		// Update is called once per frame
		public new void Update()
		{
			if(!Control.pause){
			// Scrolls by a fixed amount per rendered frame, not per second, and stops while
			// Control.pause is set.
			offset -= offsetSpeed;
			matt.mainTextureOffset = new Vector2(offset, 0);
			}
		}
}
