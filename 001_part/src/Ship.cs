/*
 * Makes an object bob and sway. Each physics step it moves along its local Y and rotates about the
 * chosen axis by amplitude * sin(time * frequency + phase), so the step size follows the sine
 * wave, not the position. Init runs on every enable, caches the transform and sets the starting
 * rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class Ship : MonoBehaviour
{
	public Axis axis = Axis.Z;
	public float amplitude = 0.003f;
	public float frequency = 2.0f;
	public float phase = 0.0f;
	public bool isRotate = true;
	public bool isTranslate = true;
	public bool resetRotate = true;
	public float initRotateValue = 0.0f;
	private Transform thisTransform;
	
	public virtual void  OnEnable()
	{
		Init();
	}
	
	public virtual void  FixedUpdate()
	{
		Float();
	}
	
	public virtual void  Float()
	{
		if (isTranslate)
	        thisTransform.Translate(0, amplitude * Mathf.Sin(Time.time * frequency + phase), 0,Space.Self);

	    if (isRotate)
	    {
			if (axis == Axis.X)
	            thisTransform.Rotate(amplitude * Mathf.Sin(Time.time * frequency + phase), 0, 0,Space.Self);
			else if (axis == Axis.Y)
	            thisTransform.Rotate(0, amplitude * Mathf.Sin(Time.time * frequency + phase), 0,Space.Self);
			else if (axis == Axis.Z)
	            thisTransform.Rotate(0, 0, amplitude * Mathf.Sin(Time.time * frequency + phase),Space.Self);
	    }
	}
	
	public virtual void  Init()
	{
		thisTransform = transform;
		// resetRotate clears the whole rotation. Otherwise only the chosen axis's Euler angle is
		// set to initRotateValue and the others are kept. The rotation is copied, edited and
		// assigned back because Quaternion is a value type.
		if (resetRotate)
	        thisTransform.rotation = Quaternion.identity;	
	    else
	    {
			if (axis == Axis.X)
	        {
		        Quaternion quaternion = thisTransform.rotation;
		        Vector3 angles = quaternion.eulerAngles;
		        angles.x = initRotateValue;
		        quaternion.eulerAngles = angles;
		        thisTransform.rotation = quaternion;
	        }
			else if (axis == Axis.Y)
			{
		        Quaternion quaternion = thisTransform.rotation;
		        Vector3 angles = quaternion.eulerAngles;
		        angles.y = initRotateValue;
		        quaternion.eulerAngles = angles;
		        thisTransform.rotation = quaternion;
			}
			else if (axis == Axis.Z)
			{
		        Quaternion quaternion = thisTransform.rotation;
		        Vector3 angles = quaternion.eulerAngles;
		        angles.z = initRotateValue;
		        quaternion.eulerAngles = angles;
		        thisTransform.rotation = quaternion;
			}
	    }
	}
	
	public virtual void  OnDestroy()
	{
		thisTransform = null;
	}
	
	public virtual void  Main()
	{
	}
}
