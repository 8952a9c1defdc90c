/*
 * Sits on the sword's trigger collider and hits an enemy only when the current swing is fast
 * enough. It reads the swing speed and the active power from KendoManager.instance, so a
 * KendoManager must exist whenever a contact happens. After the normal hit, it adds a
 * power-specific effect at the enemy's position.
 */
using UnityEngine;

public class KendoSword : MonoBehaviour
{
	public Transform thisTransform;
	
	public void Awake () {
		thisTransform = transform;
	}
	
	public void OnTriggerEnter (Collider hit) {
		float deltaPos = KendoManager.instance.deltaMousePos.magnitude;
		// A hit counts only if the pointer moved more than 15 screen units in the last drag frame,
		// so resting the sword on an enemy does nothing.
		if(hit.tag == "Enemy" && deltaPos >15) {
			Enemy currentEnemy = (Enemy)hit.gameObject.GetComponent(typeof(Enemy));
			currentEnemy.OnHit(BallType.NORMAL);
			PowerupEffect(KendoManager.instance.currentPower, hit.transform.position);
		}
	}	
	public void PowerupEffect (BallType power, Vector3 hitPos) 
	{	
		if(power == BallType.CANNON)
		{ 
		
			Instantiate(Resources.Load("LineFlash"));
			Instantiate(Resources.Load("BlastForce"), hitPos, thisTransform.rotation);
			GameObject bomb = (GameObject)Instantiate(Resources.Load("Fx/FxBomb2"), hitPos, Quaternion.identity);
			bomb.transform.eulerAngles = new Vector3(bomb.transform.eulerAngles.x, 180, bomb.transform.eulerAngles.z);
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[11];
			MainAudioSource.mainAudioSource.Play();
			// The shake size grows with the area upgrade level: level 2 gives 0.1 * 2 + 0.15 =
			// 0.35.
			float addSize = 0.1f * UserData.Instance().GetBallData(BallType.CANNON, BALLUPGRADETYPEKEY.AREA) + 0.15f;
			MoveCam.instance.Shake(addSize, 0.5f);
		}	
		else if(power == BallType.ICE)
		{ 
			Instantiate(Resources.Load("IceFx"), hitPos, thisTransform.rotation);
			MainAudioSource.mainAudioSource.clip = SoundBank.soundBank.sound[26];
			MainAudioSource.mainAudioSource.Play();
		}	
		else if(power == BallType.SHOTGUN) 
		{
			int amount = 3 + UserData.Instance().GetPower();
			// spread is an int, so Random.Range uses its integer form and the upper bound is
			// excluded. With area level 1, spread is 22 and x falls in -22 to 21.
			int spread = 15 + (7 *UserData.Instance().GetBallData(BallType.SHOTGUN,BALLUPGRADETYPEKEY.AREA));
			
			for(int i = 0 ; i < amount ; i++) {
			
				GameObject miniBall = (GameObject)Instantiate(Resources.Load("MiniBall"), hitPos, Quaternion.identity);
				Rigidbody rigid = (Rigidbody)miniBall.gameObject.GetComponent(typeof(Rigidbody));
				// Each mini ball gets a fixed push plus a random one, so the balls fan out around
				// the same main direction.
				rigid.AddForce(new Vector3(0 , 25 , -150));
			
				float x = Random.Range(-spread,spread);
				float y = Random.Range(-10f,15f);
				float z = Random.Range(-5f,5f);
				rigid.AddForce(x,y,z);
			}		
		}
		
		else if(power == BallType.THUNDER)
		{	
			GameObject thunder = (GameObject)Instantiate(Resources.Load("Kendo/KendoThunder"),hitPos,Quaternion.identity);
			KendoThunder kthunder  = (KendoThunder)thunder.GetComponent(typeof(KendoThunder));
			// The thunder coroutine runs on this sword and receives the offset from the camera to
			// the hit point.
			StartCoroutine(kthunder.Init(hitPos - Camera.mainCamera.transform.position));
			thunder  = null;
		}
		
		else if(power == BallType.ACID)
			Instantiate(Resources.Load("AcidField"), new Vector3(hitPos.x, 0.0001f, hitPos.z - 0.5f), Quaternion.identity);
			
		else if(power == BallType.PUSH) 
		{
			CreateBall("Bow_Push");
		}
	}
	
	public void CreateBall (string ballName) 
	{					
		// Prefabs load from the "Bow/" folder and spawn at the sword. A Ball component is needed,
		// and state MOVE sets it going.
		GameObject ball = (GameObject)Instantiate(Resources.Load("Bow/" + ballName), thisTransform.position, Quaternion.identity);
		Vector3 dir = new Vector3 (0 , -10 , -100);
		ball.rigidbody.AddForce(dir);
		
		Ball tm = (Ball)ball.GetComponent(typeof(Ball));
		tm.state = State.MOVE;
	}
}
