/*
 * Spawns civilians from the object pool while the game is in play. Init stores the spawn points,
 * waits two seconds and restarts SpawnRoutine. SpawnRoutine loops until gameState leaves "PLAY".
 * In KENDO or DODGEBALL, and only while CannonSpawn.monsterCount is above 1, it takes an
 * "EnemyCivilian" object from the pool at a spawn position and calls its Enemy.Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class CivilianSpawn : MonoBehaviour
{
	
	public Transform[] spawnPoints;


	// Use this for initialization
	public virtual IEnumerator  Init ( Transform[] sp  )
	{
		Debug.Log("Civilian spawner created");
		
		spawnPoints = sp;
		
		yield return new WaitForSeconds(2);
		
		// Stopping the routine by name before starting it means a second Init call restarts the
		// loop instead of running two loops side by side.
		StopCoroutine("SpawnRoutine");	
		StartCoroutine("SpawnRoutine");	
		
	}

	public virtual IEnumerator  SpawnRoutine (  ) { 
		// The loop exits for good once gameState is not "PLAY"; only another Init call starts it
		// again.
		while(Control.gameState == "PLAY") {
			if ( (Control.state == GameState.KENDO) || (Control.state == GameState.DODGEBALL) ) {
				// Random.Range with int arguments excludes the upper bound, so with n points this
				// picks an index from 0 to n-1.
				float pointIndex = Random.Range(0,(spawnPoints).Length);
				Vector3 pos = spawnPoints[(int)pointIndex].position;
				
				// In dodgeball the spawn point's own position is discarded and the index only
				// spreads spawns along z, e.g. index 2 gives z = 81.
				if (Control.state == GameState.DODGEBALL) pos = new Vector3(-5, 0, pointIndex*3 + 75);
				if (CannonSpawn.monsterCount > 1) Spawn(pos);
				Debug.Log ("spawn civilian");
			}
			// The int overload gives 0 to 9, so the wait between passes is 5 to 14 seconds.
			int _spawnRate = Random.Range(0, 10);
			yield return new WaitForSeconds(5+_spawnRate);			
		}
	
	}

	public virtual void  Spawn ( Vector3 position  )
	{
		Enemy enemy = null;
		GameObject enemyObj = null;
		enemyObj = ObjectPool.instance.GetObjectForType("EnemyCivilian", false, position, Quaternion.identity);
		enemy = (Enemy) enemyObj.GetComponent("Enemy");
		enemy.Init();
	}

	public virtual void  Main (  ){}
}
