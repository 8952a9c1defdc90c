/*
 * Moves this object to the pointer so a trail follows a finger or mouse drag. Its handlers are
 * attached to EventManager in Start and detached in OnDestroy. A press adds and sets up a
 * TrailRenderer if none is held, and moves and drags keep following the pointer. A release drops
 * the reference, while the component stays on the object.
 */
using UnityEngine;

[System.Serializable]
public class TouchParticle : MonoBehaviour 
{
	public TrailRenderer tail;		
	
	public Transform thisTransform;	// root transform
	public Material matt;			//matt for traillines

	public void Awake()
	{
		thisTransform = transform;	

	}

	public void Start()
	{
		EventManager.OnMouseClick	+= OnMouseClick;
		EventManager.OnMouseDrag	+= OnMouseDrag;
		EventManager.OnMouseRelease	+= OnMouseRelease;
		EventManager.OnTouchBegan	+= OnTouchBegan;
		EventManager.OnTouchMoved	+= OnTouchMoved;
		EventManager.OnTouchEnded	+= OnTouchEnded;
	}
	
	public void OnDestroy()
	{
		EventManager.OnMouseClick	-= OnMouseClick;
		EventManager.OnMouseDrag	-= OnMouseDrag;
		EventManager.OnMouseRelease	-= OnMouseRelease;
		EventManager.OnTouchBegan	-= OnTouchBegan;
		EventManager.OnTouchMoved	-= OnTouchMoved;
		EventManager.OnTouchEnded	-= OnTouchEnded;
	}
	
	public Vector3 GetWorldPos( Vector2 pos )
	{
		Vector3 _pos = pos;
		// Z is the distance in front of the main camera, so the trail is drawn 4 units away.
		_pos.z = 4f;
		return Camera.main.ScreenToWorldPoint(_pos);
	}
		
	public void OnTouchBegan()
	{
		if(tail == null)
		{
			gameObject.AddComponent(typeof(TrailRenderer));
			tail = (TrailRenderer)gameObject.GetComponent(typeof(TrailRenderer));
			tail.time	= .25f;
			tail.startWidth	= .5f;
			tail.endWidth	= .0f;
			tail.material = matt;
		}
		// Only the first touch is followed.
		thisTransform.position = GetWorldPos( Input.touches[0].position );
		
	}
	
	public void OnTouchMoved()
	{
		thisTransform.position = GetWorldPos( Input.touches[0].position );
	}
	
	public void OnTouchEnded()
	{
		tail = null;
	}
	
	public void OnMouseClick()
	{
		if(tail == null)
		{
			gameObject.AddComponent(typeof(TrailRenderer));
			tail = (TrailRenderer)gameObject.GetComponent(typeof(TrailRenderer));
			tail.time	= .25f;
			tail.startWidth	= .5f;
			tail.endWidth	= .0f;
			tail.material = matt;
		}
		
		thisTransform.position = GetWorldPos( (Vector2)Input.mousePosition );
		
	}
	
	public void OnMouseDrag()
	{
		thisTransform.position = GetWorldPos( (Vector2)Input.mousePosition );
	}
	
	public void OnMouseRelease()
	{
		tail = null;
	}
}
