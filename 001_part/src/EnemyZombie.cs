/*
 * Plain enemy that runs the base Init and then tints its material gray.
 */
using UnityEngine;

[System.Serializable]
public class EnemyZombie : Enemy {
	
	public EnemyZombie ()
	{
	}
	
	public override void Init ()
	{
		base.Init();
		render.material.color = Color.gray;
	}
}
