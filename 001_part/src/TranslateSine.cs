/*
 * Sways a transform along one local axis by moving it amplitude × sin(time × frequency + phase)
 * units on each physics step, so it drifts back and forth instead of travelling away.
 */
using UnityEngine;

[System.Serializable]
public class TranslateSine : MonoBehaviour {
	public Axis axis = Axis.Z;
	public float amplitude = 0.003f;
	public float frequency = 2f;
	public float phase = 0;
	public bool isTranslate = true;
	
	Transform thisTransform;
	
	public virtual void OnEnable(){
		Init();
	}

	public virtual void FixedUpdate(){
		Move();
	}
	
	public virtual void Move () {
		if(isTranslate){
			switch(axis){
				case Axis.X :
					thisTransform.Translate((amplitude) * Mathf.Sin((Time.time * frequency) + phase), 0, 0);
					break;
				case Axis.Y :
					thisTransform.Translate(0, (amplitude) * Mathf.Sin((Time.time * frequency) + phase), 0);
					break;				
				case Axis.Z :
					thisTransform.Translate(0, 0, (amplitude) * Mathf.Sin((Time.time * frequency) + phase));
					break;
			}
		}
	}
	
	public virtual void Init () {
		// Only caches the transform; unlike RotateSine, enabling does not reset the position.
		thisTransform = transform;
	}
	
	public virtual void OnDestroy () {
		thisTransform = null;	
	}
}
