/*
 * Touch-driven buy button. A touch that begins on the texture shows press, and moving off shows
 * normal. A touch that ends on it after a hit takes 500 from StoreManager.coin.
 */
using UnityEngine;

[System.Serializable] public partial class StoreBuyBtn : MonoBehaviour
{
	public Texture2D normal;
	public Texture2D press;
	/// <summary>
	/// One flag is shared by every touch, so a touch that began on the button lets any later touch
	/// ending over it count. Any ended touch clears the flag.
	/// </summary>
	public bool fingerHit;
	
	//update
	public virtual void Update () 
	{
		if(Input.touchCount>0)
        {
            for(int i=0;i<Input.touchCount;i++)
            {
                Touch touch=Input.GetTouch(i);
              
                if(touch.phase==TouchPhase.Began)
				{
					if(guiTexture.HitTest(touch.position))
					{
						guiTexture.texture = press;
						fingerHit = true;
					}
				}
				else if(touch.phase==TouchPhase.Moved)
				{
					if(!guiTexture.HitTest(touch.position))
					{
						guiTexture.texture = normal;
					}		
 				}
				else if(touch.phase == TouchPhase.Ended)
				{
					if(guiTexture.HitTest(touch.position) && fingerHit == true)
					{
						Debug.Log("Release Buy Button"+StoreManager.coin);
						StoreManager.coin = StoreManager.coin-500;
					}	
						
					guiTexture.texture = normal;
					fingerHit = false;
				}
            }
		}
	}
	
	//hit test
	public virtual bool CheckHit(Vector2 touchPos) {return guiTexture.HitTest(touchPos);}
}
