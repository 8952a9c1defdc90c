/*
 * A store tile that builds its own GUI in Start: a background GUITexture on this object, plus
 * child objects for the item picture, price and name. Each frame it reads touches. A tap on the
 * tile, with no finger movement, resets every StoreItem-tagged tile to this script's background
 * texture and then shows this one pressed, so only one tile looks selected. PressButton gives the
 * same highlight without a touch, and ReleaseButton clears it.
 */
using UnityEngine;

public class StoreItemScr:MonoBehaviour{


 public Texture2D background;
 public Texture2D background_press;
 public Texture2D pic;
 public int price=20;
 public string names ="testname";
 public bool payWithCash;
 public string description;
 public int itemId;
 public bool useFont;
 public Font font;
 
 
/// <summary>
/// Any moving touch sets this and any ending touch clears it, so a drag that ends on the tile is
/// not taken as a tap.
/// </summary>
protected bool  fingerMove ;

public void Start ()
	{
     gameObject.AddComponent("GUITexture");
	 guiTexture.pixelInset = new Rect (50, 200, 200,220 );
	 guiTexture.texture = background;
      
      GameObject picObject = new GameObject ("picObject");
	  picObject.AddComponent(typeof(GUITexture));
	  picObject.guiTexture.texture=pic;
	  // World z is set before parenting, and assigning the parent keeps this world position.
	  picObject.transform.position= new Vector3(0,0,-5);
	  picObject.guiTexture.pixelInset = new Rect (50, 200, 200,220 );
	  
	  picObject.transform.parent=gameObject.transform;
	  
	  
	  GameObject PriceObj = new GameObject ("PriceObj");
	  PriceObj.AddComponent("GUIText");
	  if(useFont) PriceObj.guiText.font=font;
	  PriceObj.guiText.text=string.Empty+price;
	  PriceObj.transform.position= new Vector3(0,0,-5);
	  // The tile spans x 50 to 250, so the price is right-aligned at x 220 and the name is
	  // left-aligned at x 60. Both sit near the tile's bottom edge at y 220.
	  PriceObj.guiText.pixelOffset=new Vector3(220,220,0);
	  PriceObj.guiText.alignment = TextAlignment.Right;
	  PriceObj.transform.parent=gameObject.transform;
	  GameObject NameObj = new GameObject ("NameObj");
	  NameObj.AddComponent("GUIText");
	  if(useFont) NameObj.guiText.font=font;
	  NameObj.guiText.text=names;
	  NameObj.transform.position= new Vector3(0,0,-5);
	  NameObj.guiText.pixelOffset=new Vector3(60,220,0);
	  NameObj.guiText.alignment = TextAlignment.Left;
	  NameObj.transform.parent=gameObject.transform;
	}




public void Update ()
	{
	TouchEvent();
	}

/// <summary>
/// Driven once per frame by Update.
/// </summary>
public void TouchEvent()
	{ 
	if(Input.touchCount>0)
		{ 
       	for(int i=0 ; i<Input.touchCount;i++){
        Touch touch=Input.GetTouch(i);

        if(touch.phase==TouchPhase.Moved) fingerMove=true;
        else if(touch.phase==TouchPhase.Ended)
        {
		
		if(CheckHit(touch.position,fingerMove))
		{
			
		// Every object with this tag must carry a GUITexture, or this access fails.
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("StoreItem"))
		{
		    item.guiTexture.texture=background;
		
		}
		guiTexture.texture=background_press;
		}
		fingerMove=false;
     	   }
        }
        
		}
		
		}
	public bool CheckHit(Vector2 touchPos,bool checkFingerMove)
	{
	return (guiTexture.HitTest(touchPos) && !checkFingerMove);
	
	}


public void PressButton()
	{
	
	foreach(GameObject item in GameObject.FindGameObjectsWithTag("StoreItem"))
		{
		    item.guiTexture.texture=background;
		
		}
	guiTexture.texture=background_press;
	
	}





public void ReleaseButton()
	{
	
		guiTexture.texture=background;
	
	}
}
