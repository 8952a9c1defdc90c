/*
 * A 640x100 bar at the bottom-left of the screen shows the coin and cash totals held in
 * StoreManager's static fields, each as a right-anchored GUIText with an icon beside it. Start
 * builds the bar and its children. Update then rewrites both texts every frame, so a change to
 * StoreManager.coin or cash appears on the next frame.
 */
using UnityEngine;

public class StoreMainBarScr:MonoBehaviour{


 public Texture2D background;
 public Font font;
 public object guiDepth;

 
 public Texture2D coinPic;
 public Texture2D cashPic;
 
 /// <summary>
 /// These are static, so all bars share them, and the last bar to run Start owns the texts that
 /// UpdateMoney writes. UpdateMoney needs Start to have run first.
 /// </summary>
 public static GameObject coinObj;
 public static GameObject cashObj;
 
 
 
 
 public void Start ()
	{
     gameObject.AddComponent("GUITexture");
	 gameObject.guiTexture.texture=background;
	 gameObject.guiTexture.pixelInset = new Rect (0, 0, 640, 100 );
	 
	coinObj= new GameObject ("CoinText"); 
	coinObj.AddComponent("GUIText");
    coinObj.guiText.font=font;
	// The coin row sits at y 72 and the cash row at y 32, both right-anchored at x 600, with their
	// 25-pixel icons at x 400.
	coinObj.guiText.pixelOffset=new Vector2(600,72);
    coinObj.guiText.alignment=TextAlignment.Right;
	 coinObj.guiText.anchor=TextAnchor.MiddleRight;
    coinObj.guiText.text=string.Empty+StoreManager.coin;

	  coinObj.transform.parent=gameObject.transform;
	   Vector3 coinPos = coinObj.gameObject.transform.localPosition;
	   // Local z is set to 10 after parenting, so the text is placed relative to the bar.
	   coinPos.z = 10;
	   coinObj.gameObject.transform.localPosition = coinPos;

	   GameObject coinTag = new GameObject("CoinTexture");
	   coinTag.AddComponent (typeof(GUITexture));
	   coinTag.guiTexture.texture =coinPic;
	   coinTag.guiTexture.pixelInset=new Rect(400,60,25,25);
	   coinTag.transform.parent=gameObject.transform;
       Vector3 coinTagPos = coinTag.gameObject.transform.localPosition;
       coinTagPos.z = 10;
       coinTag.gameObject.transform.localPosition = coinTagPos;

 cashObj= new GameObject ("CashText"); 
 cashObj.AddComponent("GUIText");
  cashObj.guiText.font=font;
  cashObj.guiText.pixelOffset=new Vector2(600,32);
  cashObj.guiText.alignment=TextAlignment.Right;
  cashObj.guiText.anchor=TextAnchor.MiddleRight;
  cashObj.guiText.text=string.Empty+StoreManager.cash;
	
	 cashObj.transform.parent=gameObject.transform;
	  
	  Vector3 cashPos = cashObj.gameObject.transform.localPosition;
	  cashPos.z = 10;
	  cashObj.gameObject.transform.localPosition = cashPos;
	   GameObject cashTag = new GameObject("CashTexture");
	   cashTag.AddComponent (typeof(GUITexture));
	   cashTag.guiTexture.texture =cashPic;
	   cashTag.guiTexture.pixelInset=new Rect(400,20,25,25);
	   cashTag.transform.parent=gameObject.transform;
       Vector3 cashTagPos = cashTag.gameObject.transform.localPosition;
       cashTagPos.z = 10;
       cashTag.gameObject.transform.localPosition = cashTagPos;
	}
	




 public void Update(){
 UpdateMoney();
 }


 /// <summary>
 /// True when the screen point falls inside the bar's GUITexture.
 /// </summary>
 public bool CheckHit(Vector2 touchPos){
 return (guiTexture.HitTest(touchPos));
 
 
 }
 
 public void UpdateMoney()
{
	
	coinObj.guiText.text=string.Empty+StoreManager.coin;
	cashObj.guiText.text=string.Empty+StoreManager.cash;
	
	
}
}
