/*
 * Shows a tutorial caption that slides in while play is paused, types its text out, then slides
 * out and destroys itself. Start calls MoveIn, which pauses play and sets state to MOVEIN. Each
 * Update then runs DoState, which moves the picture and name toward destination and grows the
 * text. On arrival the state becomes STAY, Update types the text through ShowText until
 * FINISHTEXT, and a released touch calls MoveOut. Destruction reports to
 * TutorialManager.OnCaptionEnd unless InitNoEvent was used.
 */
using UnityEngine;

public class TutorialCaption : MonoBehaviour
{
	public GameObject objPic;
	public GameObject objText;
	public GameObject objName;
	public TextMesh textMesh;
	public fgSpriteTextMesh fgText;
	public BGMultiply bg;
	public GameObject dialogBox;
	public bool useFg = true;
	
	/// <summary>
	/// Applied per Update call, not per second, so the animation keeps moving while MoveIn holds
	/// Time.timeScale at 0.
	/// </summary>
	public float moveSpeed = 0.2f;
	public float scaleSpeed = 0.04f;
	
	/// <summary>
	/// Exit limits for MOVEOUT: leftPos for LEFT, rightPos for RIGHT, downPos for DOWN.
	/// </summary>
	public float leftPos = -5;
	public float rightPos = 5;
	public float upPos = 5;
	public float downPos = -5;
	
	/// <summary>
	/// Target x for LEFT and RIGHT, or target y for DOWN; the picture and name are snapped to it on
	/// arrival.
	/// </summary>
	public float destination;
	
	public string text = "test test test";
	protected string textTemp;
	/// <summary>
	/// Number of Update frames between newly revealed characters.
	/// </summary>
	public float textDelay = 10;
	public bool showDialogBox = true;
	
	public bool allowTouch = false;
	
	public string state = "START";
	public Move move = Move.LEFT;
	public string key;
	protected int i = 0; // char counter;
	protected int c = 0; // time counter;
	
	/// <summary>
	/// Handed to OnCaptionEnd on destruction; noEvent skips that call.
	/// </summary>
	protected bool autoNextState;
	protected bool noEvent;
	
	virtual public void Awake() {
		i = 0;
		c = 0;
	}
	
	virtual public void Start () {
		if(!showDialogBox)
			dialogBox.active = false;
		MoveIn();
	}
	
	virtual public void Update () {
		
		// Only a release of the first touch counts, and only once the text is fully shown; MoveOut
		// clears allowTouch.
		if ( allowTouch && Input.touches.Length > 0 ) {
			if ( Input.touches[0].phase == TouchPhase.Ended ) {
				if(state == "FINISHTEXT")
					MoveOut();
			}
		}
		
		if(state == "STAY")
			ShowText();
		
		DoState ();
	}
	
	virtual public void ShowText () {
		// Example: with textDelay 10 and a 14-character text, one character appears every 10
		// frames, the whole text shows at frame 140, and the state becomes FINISHTEXT at frame 150
		// when i reaches 15.
		c++;
		if(c >= textDelay) {
			c = 0;
			i++;
			if(i <= text.Length) {
				textTemp = text.Substring(0,i);
				if(useFg)fgText.Text = textTemp;
				else textMesh.text = textTemp;
			}
			else {
				state = "FINISHTEXT"; // all text have been displayed.
			}
		}
	}
	
	virtual public void MoveIn () {
		// MoveOut undoes both, restoring the time scale from SpellContainner rather than setting
		// it to 1.
		Control.pause = true;
		Time.timeScale = 0;
		state = "MOVEIN";
		bg.FadeIn();
	}
	
	virtual public void MoveOut () {
		Control.pause = false;
		Time.timeScale = SpellContainner.instance.timeScale;
		state = "MOVEOUT";
		allowTouch = false;
		bg.FadeOut();
	}
	
	virtual public void DoState () {
		switch (move) {
			case Move.LEFT :
				switch (state) {
					case "MOVEIN" :
						// The text scale grows without a cap here, so arrival resets it to exactly
						// 1.
						if(objPic.transform.position.x < destination) {
							objPic.transform.Translate(moveSpeed, 0, 0);
							objName.transform.Translate(-moveSpeed, 0, 0);
							
							Vector3 scale = objText.transform.localScale;
							scale.x = scale.x + scaleSpeed ;
							scale.y = scale.y + scaleSpeed ;
							objText.transform.localScale = scale;
						}
						else {
							// Snapping removes the last step's overshoot: from x -0.1 with
							// moveSpeed 0.2 and destination 0, the picture lands at 0.1 and is
							// then set to 0.
							state = "STAY";
							allowTouch = true;
							Vector3 picPos = objPic.transform.position;
							picPos.x = destination;
							objPic.transform.position = picPos;
							Vector3 namePos = objName.transform.position;
							namePos.x = destination;
							objName.transform.position = namePos;
							Vector3 scale = objText.transform.localScale;
							scale.x = 1 ;
							scale.y = 1 ;
							objText.transform.localScale = scale;
						}
						break;
					case "MOVEOUT" :
						if(objPic.transform.position.x > leftPos) {
							objPic.transform.Translate(-moveSpeed, 0, 0);
							objName.transform.Translate(moveSpeed, 0, 0);
							
							Vector3 scale = objText.transform.localScale;
							scale.x = scale.x - scaleSpeed ;
							scale.y = scale.y - scaleSpeed ;
							objText.transform.localScale = scale;
						}
						else {
							// Destroying the object triggers OnDestroy, which reports to the
							// manager.
							Destroy(gameObject);
						}
						break;
				}
				break;
				
			case Move.RIGHT :
				switch (state) {
					case "MOVEIN" :
						if(objPic.transform.position.x > destination) {
							objPic.transform.Translate(-moveSpeed, 0, 0);
							objName.transform.Translate(moveSpeed, 0, 0);
							
							Vector3 scale = objText.transform.localScale;
							scale.x = scale.x + scaleSpeed ;
							scale.y = scale.y + scaleSpeed ;
							objText.transform.localScale = scale;
						}
						else {
							state = "STAY";
							allowTouch = true;
							Vector3 picPos = objPic.transform.position;
							picPos.x = destination;
							objPic.transform.position = picPos;
							Vector3 namePos = objName.transform.position;
							namePos.x = destination;
							objName.transform.position = namePos;
							Vector3 scale = objText.transform.localScale;
							scale.x = 1 ;
							scale.y = 1 ;
							objText.transform.localScale = scale;
						}
						break;
					case "MOVEOUT" :
						if(objPic.transform.position.x < rightPos) {
							objPic.transform.Translate(moveSpeed, 0, 0);
							objName.transform.Translate(-moveSpeed, 0, 0);
							
							Vector3 scale = objText.transform.localScale;
							scale.x = scale.x - scaleSpeed ;
							scale.y = scale.y - scaleSpeed ;
							objText.transform.localScale = scale;
						}
						else {
							Destroy(gameObject);
						}
						break;
				}
				break;
			
			case Move.DOWN :
				switch (state) {
					case "MOVEIN" :
						if(objPic.transform.position.y < destination) {
							objPic.transform.Translate(0, moveSpeed, 0);
							objName.transform.Translate(0, -moveSpeed, 0);
							
							// The vertical branch grows the text only while its x scale is under
							// 1, and further down shrinks it only while that scale is above 0.
							if(objText.transform.localScale.x < 1) {
								Vector3 scale = objText.transform.localScale;
								scale.x = scale.x + scaleSpeed ;
								scale.y = scale.y + scaleSpeed ;
								objText.transform.localScale = scale;
							}
						}
						else {
							state = "STAY";
							allowTouch = true;
							Vector3 picPos = objPic.transform.position;
							picPos.y = destination;
							objPic.transform.position = picPos;
							Vector3 namePos = objName.transform.position;
							namePos.y = destination;
							objName.transform.position = namePos;
							Vector3 scale = objText.transform.localScale;
							scale.x = 1 ;
							scale.y = 1 ;
							objText.transform.localScale = scale;
						}
						break;
					case "MOVEOUT" :
						if(objPic.transform.position.y > downPos) {
							objPic.transform.Translate(0, -moveSpeed, 0);
							objName.transform.Translate(0, moveSpeed, 0);
							
							if(objText.transform.localScale.x > 0) {
								Vector3 scale = objText.transform.localScale;
								scale.x = scale.x - scaleSpeed ;
								scale.y = scale.y - scaleSpeed ;
								objText.transform.localScale = scale;
							}
						}
						else {
							Destroy(gameObject);
						}
						break;
				}
				break;
		}
	}
	
	virtual public void Init ( string _text ) {
		text = _text;
	}
	
	/// <summary>
	/// TutorialManager.OnCaptionEnd receives this flag and schedules NextState when it is true.
	/// </summary>
	virtual public void Init ( string _text,bool _autoNext ) {
		Init(_text);
		autoNextState = _autoNext;
	}
	
	virtual public void InitNoEvent( string _text ) {
		Init(_text);
		noEvent = true;
	}
	
	virtual public void OnDestroy () {
		// Unity's null check skips the callback once the manager has been destroyed, as
		// EndTutorial does.
		if(TutorialManager.instance && !noEvent)
			TutorialManager.instance.OnCaptionEnd(autoNextState);
	}
}
