/*
 * Drives a short-lived visual effect object that sets its material's red channel to full, grows to
 * five times its size while fading out, and destroys itself when the growth tween ends. A separate
 * coroutine, CreateEffect, is chosen by a ball index from 0 to 5 and spawns that ball's effect
 * around this object's position, provided the matching static flag on Control is set. The spawns
 * use Resources prefabs, the ObjectPool instance, physics forces, SpellContainner and Enemy
 * components. The field obj is reused as scratch storage for whichever effect was spawned last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BallFx : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds shared by the scale and fade tweens, so the object finishes fading
    /// exactly when it is destroyed.
    /// </summary>
    public float time = 1;
    public MeshRenderer meshRenderer;
    protected GameObject obj;

    public virtual void Awake()
    {
        // Reading material makes Unity give this renderer its own material instance, so raising
        // red to 1 affects only this object.
        float startColor = 1f;
        Color color = meshRenderer.material.color;
        color.r = startColor;
        meshRenderer.material.color = color;
    }
	public virtual void Start() {
		GameObject objectToAnimate = gameObject;
		
		Hashtable tempHash = new Hashtable();
		tempHash.Add("scale",new Vector3(5,5,5));
		tempHash.Add("time",time);
		// iTween sends the named message to the animated object when the tween completes, so
		// Delete runs after time seconds.
		tempHash.Add("oncomplete","Delete");
		//that will activate the method Delete() in the community this.Delete();
		
		iTween.ScaleTo(objectToAnimate,tempHash);
		GameObject objectToCompletlyAnimate = gameObject;
		Hashtable tempHash2 = new Hashtable();
		// Only the scale tween carries oncomplete, so this fade ends at the same moment only while
		// both use the same time.
		tempHash2.Add("alpha",0f);
		tempHash2.Add("time",time);
		
		iTween.FadeTo(objectToCompletlyAnimate,tempHash2);
    }
	
	  /// <summary>
	  /// Each case first checks its own Control flag and ends the coroutine without spawning if it
	  /// is off; an index outside 0 to 5 matches no case and does nothing.
	  /// </summary>
	  public virtual IEnumerator CreateEffect(int ballNum)
    {
		//CHOQUE NORMAL (BOLA NORMAL)-----------------------------------
        switch (ballNum)
        {
            case 0:
			if(!Control.activateCannon)
				yield break;
			Object.Instantiate(Resources.Load("LineFlash"));
			Object.Instantiate(Resources.Load("BlastForce"),this.transform.position, this.transform.rotation);
			// Spawned with identity rotation, so setting the Euler Y to 180 below gives a final
			// rotation of (0, 180, 0).
			obj = (GameObject)Object.Instantiate(Resources.Load("Fx/FxBomb2"),this.transform.position, Quaternion.identity);
			int rotY = 180;
			Quaternion angleRotation = obj.transform.rotation;
			Vector3 euAngl = angleRotation.eulerAngles;
			euAngl.y = rotY;
			angleRotation.eulerAngles = euAngl;
			obj.transform.rotation = angleRotation;

			yield return new WaitForSeconds(0.2f);
			// The three follow-up blasts sit 5 units back in Z at X offsets of -2.5, 0 and 2.5,
			// each 0.2 seconds apart, so the whole sequence takes 0.6 seconds.
			Object.Instantiate(Resources.Load("BlastForce"),this.transform.position + new Vector3(-2.5f,0,-5), this.transform.rotation);
			obj = (GameObject)Object.Instantiate(Resources.Load("Fx/FxBomb2"),this.transform.position + new Vector3(-2.5f, 0, -5), Quaternion.identity);
			int rotY_01 = 180;
			Quaternion angleRotation_01 = obj.transform.rotation;
			Vector3 euAngl_01 = angleRotation_01.eulerAngles;
			euAngl_01.y = rotY_01;
			angleRotation_01.eulerAngles = euAngl_01;
			obj.transform.rotation = angleRotation_01;

			yield return new WaitForSeconds(0.2f);
			Object.Instantiate(Resources.Load("BlastForce"), this.transform.position + new Vector3(0, 0, -5), this.transform.rotation);
			obj = (GameObject)Object.Instantiate(Resources.Load("Fx/FxBomb2"), this.transform.position + new Vector3(0, 0, -5), Quaternion.identity);
			int rotY_02 = 180;
			Quaternion angleRotation_02 = obj.transform.rotation;
			Vector3 euAngl_02 = angleRotation_02.eulerAngles;
			euAngl_02.y = rotY_02;
			angleRotation_02.eulerAngles = euAngl_02;
			obj.transform.rotation = angleRotation_02;

			yield return new WaitForSeconds(0.2f);
			Object.Instantiate(Resources.Load("BlastForce"), this.transform.position + new Vector3(2.5f, 0, -5), this.transform.rotation);
			obj = (GameObject)Object.Instantiate(Resources.Load("Fx/FxBomb2"), this.transform.position + new Vector3(2.5f, 0, -5), Quaternion.identity);
			int rotY_03 = 180;
			Quaternion angleRotation_03 = obj.transform.rotation;
			Vector3 euAngl_03 = angleRotation_03.eulerAngles;
			euAngl_03.y = rotY_03;
			angleRotation_03.eulerAngles = euAngl_03;
			obj.transform.rotation = angleRotation_03;
			obj = null;
           
				 break;
			
			  case 1:
			if(!Control.activateIce)
				yield break;
			//FEITIÇO 1 (GELO DA BOLA 2)---------------------------------
			obj = (GameObject)Object.Instantiate(Resources.Load("IceFx"),this.transform.position + new Vector3(0, 0, -5), Quaternion.identity);
			IceFx icfx = (IceFx)obj.GetComponent(typeof(IceFx));
			icfx.activateSpell = true;
			obj = null;
			icfx = null;
			// Twelve pooled pieces are requested, six of each type, alternating between Z offsets
			// 0 and -1 at 0.8 above this object.
			ObjectPool.instance.GetObjectForType("IceObj", false,this.transform.position + new Vector3(0, 0.8f, 0),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false,this.transform.position + new Vector3(0, 0.8f, -1),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false,this.transform.position + new Vector3(0, 0.8f, 0),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false,this.transform.position + new Vector3(0, 0.8f, -1),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false,this.transform.position + new Vector3(0, 0.8f, 0),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj", false,this.transform.position + new Vector3(0, 0.8f, -1),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false,this.transform.position + new Vector3(0, 0.8f, 0),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false,this.transform.position + new Vector3(0, 0.8f, -1),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false,this.transform.position + new Vector3(0, 0.8f, 0),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false,this.transform.position + new Vector3(0, 0.8f, -1),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false,this.transform.position + new Vector3(0, 0.8f, 0),Quaternion.identity);
			ObjectPool.instance.GetObjectForType("IceObj_02", false,this.transform.position + new Vector3(0, 0.8f, -1),Quaternion.identity);
				break;
				
				case 2:
			if(!Control.activateShotgun)
				yield break;
			//FEITIÇO 2 (BALA DE ESPINGARDA da BOLA 3)---------------------------------
				for(int i = 0; i<15; i++){
				// Every mini ball spawns at the same fixed world point, not relative to this
				// object.
				GameObject mb = (GameObject) Object.Instantiate(Resources.Load("MiniBall"),new Vector3(0, 0.15f, 116), Quaternion.identity);
				Rigidbody mrb = (Rigidbody) mb.gameObject.GetComponent(typeof(Rigidbody));
				mrb.AddForce(new Vector3(0, 10, -250));
					// The integer overload of Random.Range excludes its maximum, so X is a whole
					// number from -100 to 99 and Z from -50 to -1; added to the base force, Z
					// lands between -300 and -251, and Y between 8 and 35.
					float rmX = Random.Range (-100, 100);
					float rmY = Random.Range(-2f, 25f);
					float rmZ = Random.Range (-50, 0);
					 mrb.AddForce(rmX, rmY, rmZ);
					 							
				}
				break;

				case 3:
			if(!Control.activateBouncing)
				yield break;
			//FEITIÇO 3 (SLOW MOTION DA BOLA 04)-------------------------------------
			StartCoroutine(SpellContainner.instance.SlowTime(0.1f,3));
				 break;
				
				case 4:
			if(!Control.activateThunder)
				yield break;
			//FEITIÇO 4 (RAIO DA BOLA 5)-------------------------------------------
			obj = (GameObject) Object.Instantiate(Resources.Load("FxThunder"), this.transform.position + new Vector3(0, 1.2f, 0), Quaternion.identity);
			int rotY_04 = 180;
			Quaternion angleRotation_04 = obj.transform.rotation;
			Vector3 euAngl_04 = angleRotation_04.eulerAngles;
			euAngl_04.y = rotY_04;
			angleRotation_04.eulerAngles = euAngl_04;
			obj.transform.rotation = angleRotation_04;

			float randX; float randZ; 
			Vector3 randV3;
			// Ten strikes at random points with X from -5 to 5 and Z from 90 to 107, 0.2 seconds
			// apart, take about 2 seconds in total.
			for(int i = 0; i<10; i++){
				randX = Random.Range(-5f, 5f);
				 randZ = Random.Range(90f, 107f);
				
				randV3 = new Vector3(randX,1.2f,randZ);
			obj = (GameObject) Object.Instantiate(Resources.Load("FxThunder"), randV3, Quaternion.Euler(0, 180, 0));
			int rotY_05 = 180;
			Vector3 euAngl_05 = obj.transform.eulerAngles;
			euAngl_05.y = rotY_05;
			obj.transform.eulerAngles = euAngl_05 ;
			yield return new WaitForSeconds(0.2f);
			}
			obj = null;
				 break;
				 
				 case 5:
			if(!Control.activateAcid)
				yield break;
			//FEITIÇO 5 (VENENO DA BOLA 06)--------------------------------------
			Object.Instantiate(Resources.Load("GreenFlash"));
			Collider[] colliders = Physics.OverlapSphere(this.transform.position, 200);
			
			foreach(Collider currentCollider in colliders)
			{
				// Unity's overloaded null check also skips colliders destroyed since the overlap
				// query.
				if(!currentCollider)
					continue;
				
				// Only enemies with an attached Rigidbody and the Enemy tag within 200 units are
				// poisoned.
				if(currentCollider.rigidbody && currentCollider.tag=="Enemy")
				{
					Enemy zom = (Enemy) currentCollider.gameObject.GetComponent("Enemy");
					zom.OnPoison();
				}
			}
				 break;
				
			
        }
		
	}
		
	

    /// <summary>
    /// Called by name through iTween's oncomplete; destroying the object also ends any CreateEffect
    /// coroutine still running on it.
    /// </summary>
    public virtual void Delete()
    {
        Object.Destroy(this.gameObject);
    }

}
