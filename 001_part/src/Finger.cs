/*
 * Moves a finger marker up from below the screen over 1.5 s, and repeats forever because the
 * MoveFinished callback runs Init again. Id 0 goes straight up, id 1 ends at a random x, and other
 * ids do nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Finger : MonoBehaviour {
	
	public int id;
	
	protected Vector3 startPos;
	protected Transform thisTransform;
	
	public Finger ()
	{
	}
	
	public virtual void Awake ()
	{
		thisTransform = transform;
	}
		
	public virtual void Update ()
	{
	}
	
	public virtual void Init ()
	{
		Init(id);
	}
	
	public virtual void Init (int _id)
	{
		id = _id;
		switch( id ){
		case 0:
			thisTransform.position = new Vector3(0.25f, -0.8f, thisTransform.position.z);
			startPos = thisTransform.position;
			iTween.MoveTo (gameObject, new Hashtable{{"position", new Vector3(0.25f, 1, thisTransform.position.z)}, {"time", 1.5f}, {"oncomplete", "MoveFinished"}});
		break;
	
		case 1:
			thisTransform.position = new Vector3(0.25f, -0.8f, thisTransform.position.z);
			startPos = thisTransform.position;
			// Needs thisTransform from Awake; integer Random.Range(-1, 2) gives an x of -1, 0 or
			// 1.
			iTween.MoveTo (gameObject, new Hashtable{{"position", new Vector3(Random.Range(-1, 2), 1, thisTransform.position.z)}, {"time", 1.5f}, {"oncomplete", "MoveFinished"}});
		break;
		}
	}
	
	public virtual void MoveFinished ()
	{
		Init();
	}
}
