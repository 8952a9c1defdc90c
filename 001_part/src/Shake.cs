/*
 * Jitters the transform by a random offset each frame while isShaking is set. In 3D it moves x and
 * z, otherwise x and y. Each frame first takes back the previous offset, so the object ends where
 * it started. With smoothShaking the magnitude falls linearly, for example from 2 to about 1
 * halfway through a 1-second shake.
 */
using UnityEngine;

[System.Serializable]
public class Shake : MonoBehaviour 
{
	public bool is3DGame = true;
	
	public bool isShaking;
	public bool smoothShaking = true;
	public float magnitudeInit = 2;
	public float magnitudeNow;
	public bool isShakingPrev;
	public Vector2 translationVector;
	public float shakeTimer;
	public float shakeDuration = 1;
	public virtual void Update () 
	{

		if (isShaking ){
			shakeTimer += Time.deltaTime;
			Vector3 pos = transform.position;

			// Without this undo, the offsets would add up and the object would drift.
			if( isShakingPrev ){
				pos.x -= translationVector.x;
				if (is3DGame)
					pos.z -= translationVector.y;
				else
					pos.y -= translationVector.y;

			}else
				magnitudeNow = magnitudeInit;
			
			// After the duration, no new offset is added. The last one was already taken off
			// above, so the object rests at its start position.
			if(shakeTimer < shakeDuration){
				
				if(smoothShaking)
					magnitudeNow -= Time.deltaTime/shakeDuration * magnitudeInit;
				else
					magnitudeNow = magnitudeInit;
				
				translationVector = Random.insideUnitCircle * magnitudeNow;
				
				pos.x += translationVector.x;
				
				if (is3DGame)
					pos.z += translationVector.y;
				else
					pos.y += translationVector.y;
			}else{
				
				isShaking = false;
				shakeTimer = 0;
				magnitudeNow = magnitudeInit;
			}
			transform.position = pos;
		}
		isShakingPrev = isShaking;
	}
	
	/// <summary>
	/// The shake starts on the next Update; calling it again during a shake restarts the timer.
	/// </summary>
	public virtual void shake (float shakeMagnitude, float duration ){
		isShaking = true;
		shakeTimer = 0;
		shakeDuration = duration;
		magnitudeNow = shakeMagnitude;
		magnitudeInit = shakeMagnitude;
	}
	
	/// <summary>
	/// Ends the shake on the next Update, which takes the last offset back off.
	/// </summary>
	public virtual void StopShake ()
    {
        if(isShaking)	shakeTimer = shakeDuration;
    }
}
