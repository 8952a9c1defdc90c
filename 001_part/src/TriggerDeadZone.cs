/*
 * During play, when an enemy-tagged collider enters this trigger, that enemy attacks the player
 * and is marked as having reached the dead zone.
 */
using UnityEngine;

[System.Serializable]
public class TriggerDeadZone : MonoBehaviour {

	public virtual void  OnTriggerEnter ( Collider other  ){
		if (Control.gameState == "PLAY") {
			
			if(other.tag == "Enemy"){
				Enemy _enemy = (Enemy) other.GetComponent(typeof(Enemy));
				_enemy.AttackPlayer();
				_enemy.hitDeadZone = true;
			}
		}
	
	}
	public virtual void  Main (){}
}
