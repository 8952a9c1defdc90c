/*
 * Shows the collectible just won from a box and records it. Start picks a random id for the
 * current game mode, shows its picture, adds a shadow and spawns a GotCollectible notice with the
 * same id. Three chained tweens then raise the item, lower it while the inner group shrinks back,
 * and scale it to zero. The last tween calls Delete, which counts and stores the item before
 * destroying it and its shadow.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CollectibleItem : MonoBehaviour 
{
	public Transform ballLight;
	
	public GameObject moveGroup;
	
	public VALVIVEXSprite sprite; 
	
	public float ballLightSpinSpeed = 0.25f;
	public float upSpeed;
	
	protected GameObject shadow;
	protected Transform shadowTransform;
	
	protected int id;
		
	public void Start ()
	{
		Up();
		
		id = RandomCollectible();
		
		Debug.Log("Collectible id :" + id);
		
		ChangePic(id);
		
		if(shadow != null) shadow.active = true;
		else 
		{
			shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow_coin"), new Vector3(0, 0.00025f, 0), Quaternion.identity);
			shadowTransform = shadow.transform;
		}
		
		GameObject gotObj = (GameObject)Instantiate(Resources.Load("GotCollectible"));
		
		GotCollectible got = (GotCollectible)gotObj.GetComponent(typeof(GotCollectible));
		got.Init(id);
	}
	
	
	public void Update ()
	{			
		SpinBallLight();
		MoveShadow();	
	}
	
	public void SpinBallLight ()
	{
		ballLight.Rotate(0, 0, 1);
	}
	
	public void Up ()
	{
		iTween.MoveBy(this.gameObject, iTween.Hash("y", 1.0f, "time", 1.0f, "oncomplete", "ScaleDown"));
		
		iTween.ScaleTo(moveGroup, iTween.Hash("scale", new Vector3(1.5f, 1.5f, 1.5f), "time", 1.5f));
	}
	
	public void ScaleDown ()
	{
		iTween.MoveBy(this.gameObject, iTween.Hash("y", -0.5f, "time", 1.0f, "oncomplete", "Up2"));
		
		iTween.ScaleTo(moveGroup, iTween.Hash("scale", Vector3.one, "time", 1.0f, "easetype", "EaseInOutSine"));
	}
	
	public void Up2 ()
	{
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0, 0, 0), "time", 1.0f, "easetype", "EaseInCirc", "oncomplete", "Delete"));
	} 
	
	public void Delete ()
	{
		Control.collectibleCount++;
		UserData.Instance().AddCollectible(id);
		
		GameObject.Destroy(this.gameObject);
		
		if(shadow) GameObject.Destroy(shadow);

	}
	
	public int RandomCollectible ()
	{
		int start = 0;
		int end = 0;
		
		// Each mode owns a block of 15 ids: NORMAL 0 to 14, HARD 15 to 29 and HELL 30 to 44,
		// because the int Random.Range excludes end. Any other mode uses the NORMAL block.
		switch(Control.gameMode)
		{
			case GameMode.NORMAL:
				start = 0;
				break;
				
			case GameMode.HARD:
				start = 15;
				break;
				
			case GameMode.HELL:
				start = 30;
				break;					
		}
		
		end = start + 15;
		
		return UnityEngine.Random.Range(start, end);
	}
	
	public void ChangePic (int id)
	{
		String pic = null;
		
		// Frames are numbered from one and padded to four digits, so id 16 shows
		// collect_item_0017.png.
		pic = "collect_item_" + string.Format("{0:0000}", id + 1) + ".png";
		
		sprite.displayFrame(pic);
	}
	
	public void MoveShadow ()
	{
		if(shadow != null && shadowTransform != null)
			shadowTransform.position = new Vector3(this.transform.position.x, 0.1f, this.transform.position.z);
	}	
	
}
