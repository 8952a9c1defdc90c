/*
 * A rocket projectile. Start creates a ground shadow, schedules self-destruction after 3 seconds
 * and starts speeding up. Update follows with the shadow and spins the model unless paused. On any
 * collision it plays a sound and blasts enemies within radius 5 as CANNON hits. OnDestroy removes
 * the shadow.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Rocket : MonoBehaviour 
{
	public Transform rocketTrans;
	private bool isHit;
	private bool comboCheck;
	private GameObject shadow;
	private Transform shadowTransform;
	private Transform thisTransform;
	
	public virtual void Awake()
	{
		thisTransform = transform;
	}
	
	public virtual void Start()
	{
		if(shadow != null )shadow.active = true;
		else 
		{
			shadow = (GameObject)Instantiate(Resources.Load("Fx_shadow_ball"), thisTransform.position + new Vector3(0, 0.1f, 0), Quaternion.identity);
			shadowTransform = shadow.transform;
		}
		StartCoroutine(Delete(3.0f));
		// It is started by name so that OnDestroy can stop it with StopCoroutine("Accelerate").
		StartCoroutine("Accelerate", 0.1f);
	}
	
	public virtual IEnumerator Delete(float _delay)
	{
		yield return new WaitForSeconds (_delay);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// After 0.15 s the velocity is multiplied by 5, then by 1.2 every _delay seconds. For example,
	/// a speed of 2 becomes 10, then 12, then 14.4.
	/// </summary>
	public virtual IEnumerator Accelerate(float _delay)
	{
		yield return new WaitForSeconds (0.15f);
		rigidbody.velocity = rigidbody.velocity * 5.0f;
		while(true)
		{
			yield return new WaitForSeconds (_delay);
			rigidbody.velocity = rigidbody.velocity * 1.2f;
		}
	}
	
	public virtual void Update()
	{
		if(!Control.pause)
		{
			MoveShadow();
			RotateRocket();
		}
	}
	
	public virtual void OnCollisionEnter(Collision col) 
	{
		MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[11];
		MainAudioSource.mainAudioSource.Play ();
		Blast(transform.position, 5.0f);
		Destroy(gameObject);
	}
	
	public virtual void OnDestroy()
	{
		Destroy(shadow);
		shadow = null;
		StopCoroutine("Accelerate");
	}
	
	public virtual void RotateRocket()
	{
		rocketTrans.Rotate(-10,0,0);
	}
	
	public virtual void Blast(Vector3 _pos, float _radius)
	{
		//add Vfx
		var boom = (GameObject)Instantiate(Resources.Load("Fx/FxBomb"), new Vector3(_pos.x, 1.4f, _pos.z), Quaternion.identity);
		Vector3 angles = boom.transform.eulerAngles;
		angles.y = 180;
		boom.transform.eulerAngles = angles;
		var lineFlash = Instantiate(Resources.Load("LineFlash")) ;
		
		MoveCam.instance.Shake(1.0f, 0.5f);
		
		//detect target
		Collider[] colliders = Physics.OverlapSphere(_pos, _radius);
		foreach(Collider hit in colliders)
		{
			if(!hit)
				continue;
			
			if(hit.tag == "Enemy")
			{	
				Enemy enemy = (Enemy)hit.gameObject.GetComponent(typeof(Enemy));
				enemy.OnHit(BallType.CANNON);
			}
		}
	}
	
	public virtual void MoveShadow()
	{
		// The shadow follows the rocket's x and z at a fixed height of 0.1.
		if(shadow != null && shadowTransform != null)
			shadowTransform.position = new Vector3(thisTransform.position.x, 0.1f,thisTransform.position.z);
	}
}
