/*
 * When a Ball-tagged collider not named MiniBall(Clone) leaves this trigger, every Ball-tagged
 * object is destroyed.
 */
using UnityEngine;

public class TriggerExit : MonoBehaviour {

	public void OnTriggerExit(Collider trg){ 
	if(trg.gameObject.tag=="Ball"){
	if(trg.gameObject.name!="MiniBall(Clone)"){
	Ball ball = (Ball)trg.gameObject.GetComponent(typeof(Ball));
	GameObject[] gameObj =GameObject.FindGameObjectsWithTag("Ball");
	foreach (GameObject t in gameObj){ 
	Destroy(t);
	
	}
	Debug.Log("Ball Exit Area");
	}else {
	Destroy(trg);
	}
	
	}	
		
		
		}
		

}
