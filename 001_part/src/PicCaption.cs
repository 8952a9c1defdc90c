/*
 * Extends NormalCaption with a spinning picture group and a background. Awake places the picture
 * off-screen on the side opposite its move direction. MoveIn freezes the game and tweens the
 * picture in, ignoring time scale. After the tween ends, a finished touch calls MoveOut, which
 * unfreezes the game and tweens the picture out to Delete.
 */
using UnityEngine;

[System.Serializable]
public class PicCaption : NormalCaption
{
	public GameObject picGroup;
	public BGMultiply bg;
	public bool rotatePicGroup = true;
	protected Transform picTrans;
	protected bool moveFinished = false;
	
	public override void Awake()
	{
		// The picture group and background are detached so they move on their own tweens. Because
		// of this, Delete has to destroy them explicitly.
		picGroup.transform.parent = null;
		bg.transform.parent = null;
		picTrans = picGroup.transform; 
		base.Awake();
		if(move == Move.LEFT)
		{
			Vector3 pos = picGroup.transform.position;
			pos.x = rightPos;
			picGroup.transform.position = pos;
		}
		else if(move == Move.RIGHT) 
		{
			Vector3 pos = picGroup.transform.position;
			pos.x = leftPos;
			picGroup.transform.position = pos;
		}
		else if(move == Move.DOWN) 
		{
			Vector3 pos = picGroup.transform.position;
			pos.y = upPos;
			picGroup.transform.position = pos;
			// DOWN also centres the picture horizontally at x = 0.
			pos = picGroup.transform.position;
			pos.x = 0;
			picGroup.transform.position = pos;
		}
		else if(move == Move.UP)
		{
			Vector3 pos = picGroup.transform.position;
			pos.y = downPos;
			picGroup.transform.position = pos;
		}
		else if(move == Move.NONE) 
		{
			// With NONE the picture starts at its final place, using destination for both x and y.
			Vector3 pos = picGroup.transform.position;
			pos.y = destination;
			picGroup.transform.position = pos;
			pos = picGroup.transform.position;
			pos.x = destination;
			picGroup.transform.position = pos;
		}
	}
	
	/// <summary>
	/// With rotatePicGroup on, rotation runs every frame even while paused, because RotatePic uses a
	/// fixed step per frame rather than Time.deltaTime.
	/// </summary>
	public override void Update()
	{
		base.Update();
		CheckTouch();
		if(rotatePicGroup)
			RotatePic(1);
	}
	
	public virtual void RotatePic(float _speed)
	{
		picTrans.Rotate(0, _speed, 0);
	}
	
	public override void MoveIn()
	{
		Control.pause = true; 
		// With timeScale at 0, the tweens must set ignoretimescale to keep moving.
		Time.timeScale = 0; 
		bg.FadeIn();
		
		base.MoveIn();
		if(move == Move.LEFT || move == Move.RIGHT )
			iTween.MoveTo(picGroup, iTween.Hash("x", destination, "time", moveTime, "oncomplete","MoveInCompleted", "ignoretimescale", true));
		else if(move == Move.DOWN || move == Move.UP)
			iTween.MoveTo(picGroup, iTween.Hash("y", destination, "time", moveTime, "oncomplete","MoveInCompleted", "ignoretimescale", true));
	}
	
	public override void MoveInCompleted()
	{
		base.MoveInCompleted();
		
		moveFinished = true;
	}
	
	public override void MoveOut()
	{
		// A tap during the exit tween must not end the caption again.
		moveFinished = false;
		Control.pause = false; 
		// Time scale is restored from SpellContainner.instance.timeScale, not set to 1, so any
		// speed change from there is kept.
		Time.timeScale = SpellContainner.instance.timeScale; 
		bg.FadeOut();
		
		base.MoveOut();
		if(move == Move.LEFT)
			iTween.MoveTo(picGroup, iTween.Hash("x", rightPos, "time", moveTime,"oncomplete","Delete", "ignoretimescale", true));
		else if(move == Move.RIGHT) 
			iTween.MoveTo(picGroup, iTween.Hash("x", leftPos, "time", moveTime, "oncomplete","Delete", "ignoretimescale", true));
		else if(move == Move.DOWN) 
			iTween.MoveTo(picGroup, iTween.Hash("y", upPos, "time", moveTime, "oncomplete","Delete", "ignoretimescale", true));
		else if(move == Move.UP)
			iTween.MoveTo(picGroup, iTween.Hash("y", downPos, "time", moveTime, "oncomplete","Delete", "ignoretimescale", true));
		else if(move == Move.NONE) Delete();
	}
	
	public override void Delete()
	{
		Destroy(picGroup);
		Destroy(bg.gameObject);
		base.Delete();
	}
	
	/// <summary>
	/// Only the first touch counts. It must end while moveFinished is set, that is, after the
	/// in-tween and before MoveOut.
	/// </summary>
	public virtual void CheckTouch()
	{
		if(Input.touches.Length > 0)
		if(Input.touches[0].phase == TouchPhase.Ended)
		if(moveFinished) MoveOut();
	}
}
