/*
 * Places a tutorial pointer at a given x, y and z rotation and keeps it pulsing. Init records the
 * current scale, then ScaleUp and ScaleDown call each other through iTween's oncomplete, growing
 * to 1.5 times that size and back, half a second each way.
 */
using System.Collections;
using UnityEngine;

public class TutorialPointer : MonoBehaviour
{
	protected int id = 0;
 
	public Transform trans;
 
	public float startSize ;
 
	virtual public void Awake () {
		trans = transform;
	}
 
	virtual public void Start () {
 
	}
 
	/// <summary>
	/// Sets the scale first so startSize becomes size; for example, size 2 pulses between 2 and 3.
	/// </summary>
	virtual public void Init ( Vector3 pos, float rotate, float size ) {
		trans.localScale = new Vector3(size,size,size);
		Init((Vector2)pos,rotate);
	}
 
	virtual public void Init ( Vector2 pos, float rotate ) {
		Vector3 position = trans.position;
		position.x = pos.x; 
		position.y = pos.y;
		trans.position = position;
		Vector3 angles = trans.eulerAngles;
		angles.z = rotate;
		trans.eulerAngles = angles;
 
		startSize = trans.localScale.x;
		ScaleUp();
	}
 
	virtual public void ScaleUp () {
		Hashtable args = new Hashtable();
		args.Add("scale", new Vector3(startSize*1.5f,startSize*1.5f,trans.localScale.z));
		args.Add("time", 0.5f);
		args.Add("oncomplete", "ScaleDown");
		args.Add("easetype", "easeInOutSine");
		iTween.ScaleTo(gameObject,args);
	}
	
	virtual public void ScaleDown () {	
		Hashtable args = new Hashtable();
		args.Add("scale", new Vector3(startSize,startSize,trans.localScale.z));
		args.Add("time", 0.5f);
		args.Add("oncomplete", "ScaleUp");
		args.Add("easetype", "easeOutSine");
		iTween.ScaleTo(gameObject,args);
	}
}
