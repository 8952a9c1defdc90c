/*
 * Keeps the camera turned toward target while the ball b is moving, and snaps it to one of several
 * preset spots on Reset. LateUpdate nudges the camera along its forward direction and eases its
 * rotation toward target. Reset always ends looking at the same fixed point with a fixed pitch.
 */
using UnityEngine;
using System;
 
[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class CamControl : MonoBehaviour
{
	public Vector3 defaultTransform = new Vector3(0.0f,1.28f,-10.7f);
	public object defaultRotation;

	public GameObject ball;
	public Ball b;

	public Transform target;
 	public float smoothTime = 0.3f;
	private Transform thisTransform;
	private Vector2 velocity;

	public float damping = 6.0f;
	public bool smooth = true;	
 
 
	public virtual void Start ()
	{
		Quaternion defaultRotation = transform.rotation;
		thisTransform = transform;
 
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
 
	public virtual void  LateUpdate (){
		// b must be assigned, since its state is read every frame before target is checked.
		if (b.state == State.MOVE && target){
			if (smooth) {
					transform.Translate(transform.forward.x * 0.05f , 0.02f , transform.forward.z * 0.05f);
					Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
					// Slerp by deltaTime * damping turns a share of the remaining angle each
					// frame, so the turn slows as it closes in.
					transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			else
					transform.LookAt(target); 
			}

			
	}

	/// <summary>
	/// randSet from -4 to 4 picks a spot, mirrored in x between negative and positive values, and
	/// any other value keeps defaultTransform. Every case keeps the height from defaultTransform.
	/// </summary>
	public virtual void Reset (int randSet) {
			transform.position = defaultTransform;
			switch(randSet){
			case -4:
					transform.position = new Vector3(-12.2f, transform.position.y, 3);				
					break; 
			case -3:
					transform.position = new Vector3(9.4f, transform.position.y, -8.25f);				
					break; 
			case -2:
					transform.position = new Vector3(6.9f, transform.position.y, -6.8f);				
					break; 
			case -1:
					transform.position = new Vector3(4.05f, transform.position.y, -9.65f);				
					break; 
			case 0:
					Vector3 position = transform.position;
					position.x = 0;
					transform.position = position;
					break; 
			case 1:
					transform.position = new Vector3(-4.05f, transform.position.y, -9.65f);				
					break; 
			case 2:
					transform.position = new Vector3(-6.9f, transform.position.y, -6.8f);	
					break; 
			case 3:
					transform.position = new Vector3(-9.4f, transform.position.y, -8.25f);				
					break; 
			case 4:
					transform.position = new Vector3(12.2f, transform.position.y, 3);
					break; 
			}

			transform.LookAt(new Vector3(-0.06f, 0.42f, 8.55f));
			// Setting the x angle after LookAt gives the same 13.77 degree downward tilt from
			// every spot.
			float pitch = 13.77f;
			Vector3 euler = transform.eulerAngles;
				euler.x = pitch;
				transform.eulerAngles = euler;
	}

}
