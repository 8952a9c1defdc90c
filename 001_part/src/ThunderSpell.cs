/*
 * A thunder spell that moves along the cannon ball's direction and spawns one FxThunder effect per
 * strike. When the strikes run out, it destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable] public partial class ThunderSpell : MonoBehaviour
{
	//offset value
	public Vector3 direction = Vector3.zero;
	public float speed = 0.2f;
	public Transform thisTransform;
	public int baseThunder = 3;
	protected int thunderLeft = 3;
	public float strikeDelaySec=0.5f;

	
	//init function
	public virtual void Init ()
	{
	}
	
	//awake function
	public virtual void Awake () 
	{
		thisTransform = transform;
		
		if(ControlCannon.instance != null)
		{	
			// Only the direction is kept, so with speed 0.2 the spell moves 0.2 units each
			// FixedUpdate.
			direction = ControlCannon.instance.ballLateVelocity;
			direction = direction.normalized*speed;
		}
		else
		{
			direction = Vector3.zero;
		}
		
		// Gives one extra strike per area level, so level 2 with baseThunder 3 gives 5 strikes
		// over 5 × 0.5 = 2.5 seconds.
		thunderLeft = 1*UserData.Instance().GetBallData(BallType.THUNDER, BALLUPGRADETYPEKEY.AREA)+baseThunder;
	}
	
	//start function
	public virtual void Start () 
	{
		StartCoroutine("Strike");
	}
	
	//update function
	public virtual void FixedUpdate ()
	{
		// y is passed as 0, so the spell stays at its height.
		thisTransform.Translate(direction.x, 0, direction.z);
	}	
	
	//destroy function
	public virtual void OnDestroy() 
	{
	}
	
	//strike function
	public virtual IEnumerator Strike () 
	{
		while(thunderLeft>0)
		{
			yield return new WaitForSeconds(strikeDelaySec);
			
			Instantiate(Resources.Load("FxThunder"), new Vector3(transform.position.x, 1.2f, transform.position.z), Quaternion.Euler(0, 180, 0));
			
			thunderLeft--;
		}
		
		Destroy(gameObject);
	}
}
