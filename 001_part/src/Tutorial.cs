/*
 * A tutorial popup that pauses play and slides a picture and a name panel in from opposite sides.
 * It then types its text one character at a time, waits for a tap, slides out and destroys itself.
 * Progress is kept in the state string, which moves from MOVEIN to STAY to FINISHTEXT to MOVEOUT,
 * while move picks the axis and direction. Awake sets the start positions and Start pauses play
 * and begins the entry. Each Update then handles the tap, the typing and the motion, in that
 * order.
 */
using UnityEngine;

public enum Move{LEFT,RIGHT,UP,DOWN,NONE}

public class Tutorial : MonoBehaviour {

public GameObject objPic;
public GameObject objText;
public GameObject objName;
public float moveSpeed=0.2f;
public float scaleSpeed=0.04f;
public GameObject lineFlash;

public float leftPos=-5;
public float rightPos=5;
public float upPos=5;
public float downPos=-5;

public float destination;

public string text="test test test";
public TextMesh textMesh;
public fgSpriteTextMesh fgText;
protected string textTemp;
public float textDelay=10;
public BGMultiply bg;



public GameObject dialogbox;
public bool allowTouch;

public string state="START";

public Move move = Move.LEFT;

public string key;



public void Awake(){
i=0;
c=0;

// Loads LineFlash from Resources and replaces whatever lineFlash held.
lineFlash = (GameObject)Instantiate(Resources.Load("LineFlash"));
Vector3 picPos;
Vector3 namePos;
// The picture starts on the side named by move and the name panel on the opposite side, so the two
// converge. For example, LEFT puts the picture at x = leftPos and the name at x = rightPos.
switch (move){ 

case Move.LEFT:

	picPos = objPic.transform.position;
	picPos.x = leftPos;
	objPic.transform.position = picPos;
	namePos = objName.transform.position;
	namePos.x = rightPos;
	objName.transform.position = namePos;
	break;
case Move.RIGHT:
	picPos = objPic.transform.position;
	picPos.x = rightPos;
	objPic.transform.position = picPos;
	namePos = objName.transform.position;
	namePos.x = leftPos;
	objName.transform.position = namePos;

break;

case Move.DOWN:
	picPos = objPic.transform.position;
	picPos.y = downPos;
	objPic.transform.position = picPos;
	namePos = objName.transform.position;
	namePos.y = upPos;
	objName.transform.position = namePos;

	break;
case Move.UP:
	picPos = objPic.transform.position;
	picPos.y = upPos;
	objPic.transform.position = picPos;
	namePos = objName.transform.position;
	namePos.y = downPos;
	objName.transform.position = namePos;

	break;



}
picPos = objPic.transform.position;
// The value from UICam.instance.GetCamdiff() is subtracted from the picture's and the text's y and
// added to the name's y. It is also added to the text's x.
picPos.y = picPos.y - UICam.instance.GetCamdiff();
objPic.transform.position = picPos;
namePos = objName.transform.position;
namePos.y = namePos.y + UICam.instance.GetCamdiff();
objName.transform.position = namePos;
Vector3 textPos = objText.transform.position;
textPos.y = textPos.y - UICam.instance.GetCamdiff();
objText.transform.position = textPos;
textPos = objText.transform.position;
textPos.x = textPos.x + UICam.instance.GetCamdiff();
objText.transform.position = textPos;
Vector3 textScale = objText.transform.localScale;
// The text scales by one minus half that value on both axes: a value of 0.4 gives a scale of 0.8.
textScale.x = 1-UICam.instance.GetCamdiff()/2;
objText.transform.localScale = textScale;
textScale = objText.transform.localScale;
textScale.y = textScale.x;
objText.transform.localScale = textScale;

}
public void Start(){ 
// Stores 1 under key in PlayerPrefs as soon as the popup starts.
PlayerPrefs.SetInt(key,1);
	MoveIn();


}


public void Update () {

if(allowTouch && Input.touches.Length>0)
			{
			
        	// Only the first touch is read, and only the FINISHTEXT state lets a tap start the
        	// exit.
        	if(Input.touches[0].phase==TouchPhase.Ended)
        		{
        		 if(state=="FINISHTEXT"){ 
        			MoveOut();
        		 }
        		
        		
        		}
        		
			}



if(state=="STAY")
ShowText();

DoState();

}
protected int i;
protected int c;
/// <summary>
/// c counts calls, and every textDelay calls i grows by one and the first i characters are shown.
/// With textDelay 10, the 14-character default text is complete after 140 frames, and state becomes
/// FINISHTEXT on frame 150.
/// </summary>
public void ShowText(){
c+=1;
if(c>=textDelay){
c=0;
i+=1;
	if(i<=text.Length){
		textTemp= text.Substring(0,i);
		textMesh.text=textTemp;
		if(fgText!=null)
		fgText.Text=textTemp;
	}else{
		state="FINISHTEXT";
		
	
	}
	}



}
public void MoveIn(){
Control.pause=true;
// The motion in DoState uses fixed steps per frame rather than frame time, so the popup keeps
// animating while timeScale is 0.
Time.timeScale=0;
state="MOVEIN";
bg.FadeIn();
}
public void MoveOut(){
Control.pause=false;
Time.timeScale=SpellContainner.instance.timeScale;
state="MOVEOUT";
allowTouch=false;
bg.FadeOut();


}

public void DoState(){
switch(move){
case Move.LEFT:
if(state=="MOVEIN"){
			// Each frame the picture steps toward destination and the name steps the other way.
			// Once the picture reaches it, both snap onto destination and taps are allowed. With
			// leftPos -5, destination 0 and moveSpeed 0.2, this takes 25 frames.
			if(objPic.transform.position.x<destination){
		objPic.transform.Translate(moveSpeed,0,0);
		objName.transform.Translate(-moveSpeed,0,0);
			}else{
			state="STAY";
			allowTouch=true;
			Vector3 picPos = objPic.transform.position;
			picPos.x=destination;
			objPic.transform.position=picPos;
			Vector3 namePos = objName.transform.position;
			namePos.x=destination;
			objName.transform.position=namePos;
			}
		}else if(state=="MOVEOUT"){
			// The exit reverses the motion until the picture is back at leftPos, shrinking the
			// text by scaleSpeed per frame while its x scale is above 0. It then destroys the
			// whole popup.
			if(objPic.transform.position.x>leftPos){
		objPic.transform.Translate(-moveSpeed,0,0);
		objName.transform.Translate(moveSpeed,0,0);
		
		if(objText.transform.localScale.x>0){
		Vector3 textScale = objText.transform.localScale;
		textScale.x-=scaleSpeed;
		textScale.y-=scaleSpeed;
		objText.transform.localScale=textScale;
		}
		}else {
		
		Destroy(gameObject);
		
		
		}
		
		
		}
		
break;





case Move.RIGHT:
if(state=="MOVEIN"){
			if(objPic.transform.position.x>destination){
		objPic.transform.Translate(-moveSpeed,0,0);
		objName.transform.Translate(moveSpeed,0,0);
			}else{
			state="STAY";
			allowTouch=true;
			Vector3 picPos = objPic.transform.position;
			picPos.x=destination;
			objPic.transform.position=picPos;
			Vector3 namePos = objName.transform.position;
			namePos.x=destination;
			objName.transform.position=namePos;
			}
		}else if(state=="MOVEOUT"){
			if(objPic.transform.position.x<rightPos){
		objPic.transform.Translate(moveSpeed,0,0);
		objName.transform.Translate(-moveSpeed,0,0);
		if(objText.transform.localScale.x>0){
		Vector3 textScale = objText.transform.localScale;
		textScale.x-=scaleSpeed;
		textScale.y-=scaleSpeed;
		objText.transform.localScale=textScale;
		}
		}else {
		
		Destroy(gameObject);
		
		
		}
		
		
		}
break;

case Move.DOWN:
if(state=="MOVEIN"){
			if(objPic.transform.position.y<destination){
		objPic.transform.Translate(0,moveSpeed,0);
		objName.transform.Translate(0,-moveSpeed,0);
			}else{
			state="STAY";
			allowTouch=true;
			Vector3 picPos = objPic.transform.position;
			picPos.y=destination;
			objPic.transform.position=picPos;
			Vector3 namePos = objName.transform.position;
			namePos.y=destination;
			objName.transform.position=namePos;
			}
		}else if(state=="MOVEOUT"){
			if(objPic.transform.position.y>downPos){
		objPic.transform.Translate(0,-moveSpeed,0);
		objName.transform.Translate(0,moveSpeed,0);
		
		}else {
		
		Destroy(gameObject);
		
		
		}
		
		
		}
	
break;

case Move.UP:
if(state=="MOVEIN"){
			if(objPic.transform.position.y>destination){
		objPic.transform.Translate(0,-moveSpeed,0);
		objName.transform.Translate(0,moveSpeed,0);
		
			}else{
			state="STAY";
			allowTouch=true;
			Vector3 picPos = objPic.transform.position;
			picPos.y=destination;
			objPic.transform.position=picPos;
			Vector3 namePos = objName.transform.position;
			namePos.y=destination;
			objName.transform.position=namePos;
			}
		}else if(state=="MOVEOUT"){
			if(objPic.transform.position.y<upPos){
		objPic.transform.Translate(0,moveSpeed,0);
		objName.transform.Translate(0,-moveSpeed,0);
		if(objText.transform.localScale.x>0){
		Vector3 textScale = objText.transform.localScale;
		textScale.x-=scaleSpeed;
		textScale.y-=scaleSpeed;
		objText.transform.localScale=textScale;
		}

		}else {
		
		Destroy(gameObject);
		
		
		}
		
		
		}


break;

}








}
}
