/*
 * Builds a store item panel at runtime in Start. It adds a 640 by 250 background GUITexture to
 * this object, plus child objects for the name, description, price, picture and buy button.
 * Positions are fixed screen-pixel values set through pixelOffset and pixelInset. The buy child
 * gets a StoreBuyBtn whose normal and press textures are copied from this component's fields.
 */
using UnityEngine;

[System.Serializable] public partial class StoreDescriptionScr : MonoBehaviour
{
	public Texture2D backGround;
	
	public string itemName;
	public string description;
	public Texture2D itemPic;
	public Texture2D buyBtnPicture;
	public Texture2D buyBtnPicture_press;
	public float price;
	
	public Font font;
     
	//Start
	public virtual void Start()
	{	
		// The GUITexture added here is what guiTexture returns, so CheckHit only works after Start
		// has run.
		gameObject.AddComponent("GUITexture");
		guiTexture.texture = backGround;
		guiTexture.pixelInset = new Rect(0,0,640,250);
		
		GameObject name = new GameObject("ItemName");
		name.AddComponent("GUIText");
		name.guiText.font = font;
		name.guiText.pixelOffset = new Vector2(20,230);
		name.guiText.alignment = TextAlignment.Left;
		name.guiText.anchor = TextAnchor.MiddleLeft;
		name.guiText.text = itemName;
		name.transform.parent = gameObject.transform;
		
		Vector3 pos = name.gameObject.transform.localPosition;
		pos.z = 10;
		name.gameObject.transform.localPosition = pos;
		
		GameObject desc = new GameObject("Description");
		desc.AddComponent("GUIText");
		desc.guiText.font = font;
		desc.guiText.pixelOffset = new Vector2(200,200);
		desc.guiText.alignment = TextAlignment.Left;
		desc.guiText.anchor = TextAnchor.MiddleLeft;
		desc.guiText.text = description;
		desc.transform.parent = gameObject.transform;
		
		pos = desc.gameObject.transform.localPosition;
		pos.z = 10;
		desc.gameObject.transform.localPosition = pos;
		
		GameObject pri = new GameObject("ItemPrice");
		pri.AddComponent("GUIText");
		pri.guiText.font = font;
		pri.guiText.pixelOffset = new Vector2(20,20);
		pri.guiText.alignment = TextAlignment.Left;
		pri.guiText.anchor = TextAnchor.MiddleLeft;
		// price is only displayed, in its default float text, so 500 shows as "500" and 2.5 as
		// "2.5". StoreBuyBtn does not read it and deducts its own 500.
		pri.guiText.text = ""+price;
		pri.transform.parent = gameObject.transform;
		
		pos = pri.gameObject.transform.localPosition;
		pos.z = 10;
		pri.gameObject.transform.localPosition = pos;
		
		GameObject pic = new GameObject("ItemPic");
		pic.AddComponent("GUITexture");
		pic.guiTexture.texture = itemPic;
		pic.guiTexture.pixelInset = new Rect(-5,20,200,200);
		pic.transform.parent = gameObject.transform;
		
		pos = pic.gameObject.transform.localPosition;
		pos.z = 10;
		pic.gameObject.transform.localPosition = pos;
		
		GameObject bBtn = new GameObject("BuyBtn");
		bBtn.AddComponent("GUITexture");
		// The GUITexture is added first because StoreBuyBtn reads guiTexture in Update.
		StoreBuyBtn buyButton = (StoreBuyBtn) bBtn.AddComponent("StoreBuyBtn");
		buyButton.normal = buyBtnPicture;
		buyButton.press = buyBtnPicture_press;
		bBtn.guiTexture.texture = buyBtnPicture;
		bBtn.guiTexture.pixelInset = new Rect(420,10,250,50);
		bBtn.transform.parent = gameObject.transform;
		
		pos = bBtn.gameObject.transform.localPosition;
		pos.z = 10;
		bBtn.gameObject.transform.localPosition = pos;
	}
	
	//hit test function
	public virtual bool CheckHit( Vector2 touchPos ) {return guiTexture.HitTest(touchPos);			}
}
