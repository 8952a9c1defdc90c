using UnityEngine;
using System;
using Boo.Lang;

[System.Serializable]
public class AcidField : MonoBehaviour 
{
	public int duration;
	protected int count;
	public VALVIVEXSprite valvivex;

	public float baseRadius;
	public float radius;

	public AcidField()
	{
		duration = 300;
		baseRadius = 0.5f;
	}

	public virtual void Start()
	{
		//get data
		radius = 0.2f * UserData.Instance().GetBallData(BallType.ACID, BALLUPGRADETYPEKEY.AREA) + baseRadius;
		//animate
		iTween.ScaleTo(this.gameObject, new Vector3(radius, radius, radius), 2.0f);
	}
	
	public virtual void Update()
	{
		// Lifetime is counted in frames, not seconds, so 300 frames lasts longer at lower frame
		// rates.
		count++;
		if(count == duration)
		{
			// The shrink tween starts once, on the last frame of the lifetime; Delete runs when it ends.
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0,0,0), "time", 5f, "oncomplete", "Delete")); 
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Enemy")
		{
			Enemy enemy = (Enemy)col.gameObject.GetComponent("Enemy");
			enemy.OnPoison();
		}
	}
	
	public virtual void Delete()
	{
		Destroy(this.gameObject);
	}
}
