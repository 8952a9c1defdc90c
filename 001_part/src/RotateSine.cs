/*
 * Rocks a transform around one local axis by adding amplitude × sin(time × frequency + phase)
 * degrees on each physics step. Because the added angle follows a sine, the total rotation swings
 * back and forth instead of growing. Every enable sets the starting rotation again through Init.
 */
using UnityEngine;

[System.Serializable]
public class RotateSine : MonoBehaviour {
	
	public Axis axis = Axis.Z;
	public float amplitude = 0.003f;
	public float frequency = 2f;
	public float phase = 0;
	public bool isRotate = true;
	public bool resetRotate = true;
	public float initRotateValue = 0f;
	
	Transform thisTransform;
	
	public virtual void OnEnable(){
		Init();
	}
	
	public virtual void FixedUpdate(){
		Float();	
	}
	
	public virtual void Float () {
		if(isRotate){
			switch(axis){
				case Axis.X :
					thisTransform.Rotate((amplitude) * Mathf.Sin((Time.time * frequency) + phase), 0, 0);
					break;
				case Axis.Y :
					thisTransform.Rotate(0, (amplitude) * Mathf.Sin((Time.time * frequency) + phase), 0);
					break;				
				case Axis.Z :
					thisTransform.Rotate(0, 0, (amplitude) * Mathf.Sin((Time.time * frequency) + phase));
					break;
			}
		}
	}
	
	public virtual void Init () {
		thisTransform = transform;
		// Otherwise only the chosen axis's Euler angle is set to initRotateValue and the other two
		// are kept; for example, axis Y with a value of 90 turns the object to 90 degrees around
		// Y.
		if(resetRotate) thisTransform.rotation = Quaternion.identity;
		else{
			switch(axis){
				case Axis.X :
					Quaternion newX = thisTransform.rotation;
					Vector3 eulerAX = newX.eulerAngles;
					eulerAX.x = initRotateValue;
					newX.eulerAngles = eulerAX;
					thisTransform.rotation = newX;
					break;
				case Axis.Y :
					Quaternion newY = thisTransform.rotation;
					Vector3 eulerAY = newY.eulerAngles;
					eulerAY.y = initRotateValue;
					newY.eulerAngles = eulerAY;
					thisTransform.rotation = newY;
					break;				
				case Axis.Z :
					Quaternion newZ = thisTransform.rotation;
					Vector3 eulerAZ = newZ.eulerAngles;
					eulerAZ.z = initRotateValue;
					newZ.eulerAngles = eulerAZ;
					thisTransform.rotation = newZ;
					break;
			}
		}
	}
	
	public virtual void OnDestroy () {
		thisTransform = null;	
	}
}
