/*
 * Shows a difficulty-unlock banner. Init applies the nightmare texture for Diff.NIGHTMARE and the
 * hell texture for any other value, slides the object to y 0 over one second and spawns a flash.
 * The move-in's completion handler waits two seconds and slides the banner back to its starting
 * height, and the move-out's handler destroys it.
 */
using UnityEngine;
using System.Collections;

public class DifficultyUnlock:MonoBehaviour {

	public Renderer thisMatt;

	public Texture2D spNightmare;
	public Texture2D spHell;

	protected float startY;

	public virtual void Start () {
		// This is the home height that the one-argument MoveOut overloads return to.
		startY = transform.position.y;
	}

	public virtual void Init( Diff _diff ){
		if(_diff == Diff.NIGHTMARE)
			SetSprite(spNightmare);
		else 
			SetSprite(spHell);

		MoveIn(1);
		Instantiate( Resources.Load("LongLineFlash") );
	}

	public virtual void MoveIn(){
		MoveIn (0.5f);
	}
	public virtual void MoveIn(float _time){
		MoveIn (0, _time);
	}
	public virtual void MoveIn(float _yPos, float _time){
		iTween.MoveTo (this.gameObject, new Hashtable{{"y",_yPos},  {"time",_time}, {"oncomplete","OnMoveInComplete"}});	
	}

	private IEnumerator OnMoveInComplete(){
		yield return new WaitForSeconds(2);
		MoveOut(1);
	}

	public virtual void MoveOut(){
		MoveOut (0.5f);
	}

	public virtual void MoveOut(float _time){
		MoveOut (startY, _time);
	}

	public virtual void MoveOut(float _yPos, float _time){
		iTween.MoveTo (this.gameObject, new Hashtable{{"y",_yPos},  {"time",_time}, {"oncomplete","OnMoveOutComplete"}});	
	}

	private void OnMoveOutComplete(){
		Destroy(this.gameObject);	
	}

	public virtual void SetSprite(Texture2D texture){
		thisMatt.material.mainTexture = texture;
	}
}
