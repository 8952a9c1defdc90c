/*
 * Slides a boss health bar into view, blinks it, and slides it away again. It also scales the
 * gauge to the remaining health. Move has to be started as a coroutine. UpdateHp can be called at
 * any time.
 */
using UnityEngine;
using System.Collections;

public class BossHp : MonoBehaviour
{
	public bool move = false;
	
	public GameObject gauge;

	protected float	moveInPos;
	protected float	moveOutPos;
	protected float	timeCount = 0f;
	protected bool onBlink = false;
	
	
	public void Start ()
	{
		// Both positions are offset by the interface size, so the slide keeps the same on-screen
		// distance across screen layouts.
		moveInPos = 3.7f+UICam.instance.InterfaceSize();
		moveOutPos = 5.0f+UICam.instance.InterfaceSize();
		
		transform.position = new Vector3(transform.position.x, moveOutPos, transform.position.z);	
	}
	
	public void Update ()
	{
		if (onBlink)
		{
			// timeCount grows 10 units a second, so Blink's three-count cycle lasts 0.3 seconds,
			// with the gauge hidden for the first 0.1.
			timeCount += 10 * Time.deltaTime;	
			Blink();
		}
		
	}
	
	/// <summary>
	/// Timeline: slide in over 1 s, blink for 1.5 s, show the gauge steadily for 1.5 s, then slide
	/// out over 3 s. move stays true until the slide-out has started.
	/// </summary>
	public IEnumerator Move()
	{	
		move = true;
		iTween.MoveTo(gameObject, iTween.Hash("y", moveInPos, "time", 1f));
		timeCount = 0;
		onBlink =true;
		yield return new WaitForSeconds(1.5f);
		onBlink=false;
		gauge.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		iTween.MoveTo(gameObject, iTween.Hash("y", moveOutPos, "time", 3f));
		move = false;
	}
	
	
	/// <summary>
	/// The gauge is scaled on x by hp/maxHp: 250 of 1000 gives 0.25. Zero or negative hp pins it at
	/// 0 instead of a negative scale.
	/// </summary>
	public void UpdateHp(float hp,float maxHp)
	{
		if(hp >0)
		{
			float size = hp/maxHp;
			Vector3 changeSizeVec = gauge.transform.localScale;
			changeSizeVec.x = size;
			gauge.transform.localScale = changeSizeVec;
		
		}
		else
		{
			float EmptySize = 0;
			Vector3 BlankVec = gauge.transform.localScale;
			BlankVec.x = EmptySize;
			gauge.transform.localScale = BlankVec;
		}
	}
	
	public void Blink()
	{
		if (Mathf.FloorToInt(timeCount) % 3 == 0)
		{
			if (gauge.active) gauge.SetActive(false);
		}
		else
		{
			if (!gauge.active) gauge.SetActive(true);
		}	
	}

}
