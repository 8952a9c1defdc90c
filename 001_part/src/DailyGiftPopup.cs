/*
 * Shows the daily gift popup. Enabling it slides it in, calls Clip.instance.CloseCam and fades the
 * background in. GetGiftTabbed clears the FIRSTGIFT flag, saves the last date-time, restores the
 * camera and destroys the popup.
 */
using UnityEngine;
using System.Collections;

public class DailyGiftPopup : VALVIVEXMenu {

	public VALVIVEXSprite spriteGift;
	public TextMesh textDescription;
	
	public BGMultiply bg;
		
	protected bool init;
	protected string spriteName;
	
	public virtual void OnEnable(){
		iTween.MoveTo (gameObject, new Hashtable{ {"y",0},{"time",0.5f},{"ignoretimescale",true}});
		Clip.instance.CloseCam();
		
		bg.FadeIn();
	}
	
	public virtual void Update(){
		if(!init){
			init=true;
			spriteGift.displayFrame(spriteName);
		}
	}
	
	public virtual void SetSprite(object str) {
		// Clearing init defers displayFrame to the next Update.
		init=false;
		spriteName=str as string;
	}
	
	public virtual void SetDescription(string str){
		textDescription.text = str;
	}
	
	public virtual void GetGiftTabbed(){
	    if(PlayerPrefs.GetInt("FIRSTGIFT",1) == 1) PlayerPrefs.SetInt("FIRSTGIFT",0);

		UserData.Instance().SaveLastDateTime();
		DailyGiftNotification.instance.HidePopUp();
		
		bg.FadeOut();
		Clip.instance.OpenCam();
		Destroy(this.gameObject);
	}
}
