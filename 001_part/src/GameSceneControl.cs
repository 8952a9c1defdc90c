/*
 * Loads stage prefabs from Resources by the name "Scene/Scene00/stage_NN", parents them under the
 * SceneControl object and tracks the stage in play in currentScene. Each stage's "sky" child is
 * detached and renamed "tempSky", so the next transition can find it by name, fade it out and
 * destroy it. The transition methods place the new stage and tween the container with iTween. A
 * delayed delegate from YieldDelegateCtrl then destroys the old stage and sky, re-inits
 * CannonSpawn and resumes play. Awake must run before the others, because it sets instance and
 * SceneObject and builds the first stage from Control.sceneId.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameSceneControl : YieldDelegateCtrl
{
	/// <summary>
	/// Container found by the name "SceneControl" in Awake; every stage is parented under it, and
	/// the transition tweens move it rather than the stages.
	/// </summary>
	public GameObject SceneObject;
	/// <summary>
	/// Stage currently in play; the transitions replace it only inside their delayed delegates,
	/// after the old one is destroyed.
	/// </summary>
	public GameObject currentScene;
	public GameObject nextScene;
	/// <summary>
	/// Snapshot of Control.life taken at init and at each transition; SetLife keeps the two equal.
	/// </summary>
	protected int tempLife;
	
    [System.NonSerialized]
	public static GameSceneControl instance;
	
	/// <summary>
	/// Returns the object assigned in Awake; only when none has been assigned does it construct one
	/// directly.
	/// </summary>
	public static GameSceneControl Instance()
	{
		if (instance == null){
			instance = new GameSceneControl();	
		}
		return instance;
	}
	
	public virtual void  Awake (){
		instance = this;
		SceneObject = GameObject.Find("SceneControl");
		 
		InitScene(Control.sceneId);
	}
	
	/// <summary>
	/// Unlocks the ball type tied to a stage index, but only while its UNLOCK value is 0, so repeat
	/// calls change nothing. Indexes 3 and 7 or above unlock no ball.
	/// </summary>
	public virtual void UnlockBall (int scene){
		
		switch(scene){
		case 0:
			if(UserData.Instance().GetBallData(BallType.PUSH,BALLUPGRADETYPEKEY.UNLOCK)==0){
				UserData.Instance().UnlockBall(BallType.PUSH);	
			}
			
			break;
		case 1:
			if(UserData.Instance().GetBallData(BallType.CANNON,BALLUPGRADETYPEKEY.UNLOCK)==0){
				UserData.Instance().UnlockBall(BallType.CANNON);	
			}
			
			break;
		case 2:
			if(UserData.Instance().GetBallData(BallType.ICE,BALLUPGRADETYPEKEY.UNLOCK)==0){
				UserData.Instance().UnlockBall(BallType.ICE);	
			}
			
			break;
		case 4:
			if(UserData.Instance().GetBallData(BallType.SHOTGUN,BALLUPGRADETYPEKEY.UNLOCK)==0){
				UserData.Instance().UnlockBall(BallType.SHOTGUN);	
			}
			
			break;
		case 5:
			if(UserData.Instance().GetBallData(BallType.THUNDER,BALLUPGRADETYPEKEY.UNLOCK)==0){
				UserData.Instance().UnlockBall(BallType.THUNDER);	
			}
			
			break;
		case 6:
			if(UserData.Instance().GetBallData(BallType.ACID,BALLUPGRADETYPEKEY.UNLOCK)==0){
				UserData.Instance().UnlockBall(BallType.ACID);	
			}
			
			break;
		}
	}
	
	public override void Update (){
		base.Update();
	}
	
	/// <summary>
	/// Index wraps modulo 8, e.g. scene 11 loads "stage_03". The new stage is placed 96.6 units
	/// along -z from the current one. The container then slides +96.6 on z over 2 seconds, so the
	/// new stage ends where the old one stood.
	/// </summary>
	public virtual void AddNextScene (int scene){
		
		UnlockBall(scene);
				
		tempLife = Control.life;
		string sceneName;
		string numSceneReduice;
		
		numSceneReduice=string.Format("{0:00}", (scene%8));
			
		sceneName= "stage_"+numSceneReduice;
			
		GameObject nextScene = Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
		GameObject tempSky = GameObject.Find("tempSky");
				
		GameObject skySprite=nextScene.transform.FindChild("sky").gameObject;
			
		skySprite.transform.parent=null;
		tempSky.transform.parent=null;
		// Each stage's sky sits 0.1 units further back per scene index; scene 5 shifts it 0.5
		// units along -z.
		skySprite.transform.position+= Vector3.back * 0.1f * scene;
			
		nextScene.transform.parent=SceneObject.transform;
		var nextSceneTo =Vector3.back * 96.6f;
		
		nextScene.transform.position= currentScene.transform.position+nextSceneTo;
			
		iTween.FadeTo(tempSky,0,2f);
		iTween.MoveBy(SceneObject, new Hashtable{{"x", -nextSceneTo.x},{"y", -nextSceneTo.y},{"z", -nextSceneTo.z},{"time", 2f}});
				
		// Delay equals the 2-second tween, so the old stage and sky are destroyed only after the
		// slide ends. Renaming the new sky makes it the "tempSky" the next transition looks up.
		AddYieldDelegate(delegate
		{
			Destroy(currentScene);
			Destroy(tempSky);
			skySprite.name = "tempSky";
				
			currentScene=nextScene;
				
			CannonSpawn.instance.myInit();
			Control.gameState="PLAY";
			Control.pause=false;
		},2f);
	}
	
	/// <summary>
	/// Same swap as the other overload, but with no modulo wrap and no ball unlock. It uses a fixed
	/// 84-unit offset and a 0.5-second tween and delay.
	/// </summary>
	public virtual void AddNextScene (int scene,MOVEDIRECTION direction){
		tempLife = Control.life;
		string sceneName;
		string numSceneReduice;
		
		numSceneReduice=string.Format("{0:00}", scene);
			
		sceneName= "stage_"+numSceneReduice;
			
		GameObject nextScene = Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
		GameObject tempSky = GameObject.Find("tempSky");
		GameObject skySprite=nextScene.transform.FindChild("sky").gameObject;
			
		skySprite.transform.parent=null;
		tempSky.transform.parent=null;
			
		nextScene.transform.parent=SceneObject.transform;
			
		var nextSceneTo = new Vector3();
			
		nextSceneTo=Vector3.back * 84;
			
		nextScene.transform.position= currentScene.transform.position+nextSceneTo;
			
		iTween.FadeTo(tempSky,0,0.5f);
		iTween.MoveBy(SceneObject, new Hashtable{{"x", -nextSceneTo.x},{"y", -nextSceneTo.y},{"z", -nextSceneTo.z},{"time", 0.5f}});
			
		AddYieldDelegate(delegate
		{
			Destroy(currentScene);
			Destroy(tempSky);
			skySprite.name = "tempSky";
				
			currentScene=nextScene;
				
			CannonSpawn.instance.myInit();
			Control.gameState="PLAY";
			Control.pause=false;
		},0.5f);
	}
	
	/// <summary>
	/// Resets and removes the ball gauge if one exists, reactivates and re-inits the spawner,
	/// resets Control, resumes play and restores the camera.
	/// </summary>
	public virtual void ResetScene (){
		GameObject gauge = GameObject.FindGameObjectWithTag("BallGauge"); 
		
		if(gauge != null){
			Debug.Log("reset ball guage");
			(gauge.GetComponent("BallGauge") as BallGauge).ResetBall();
			Destroy(gauge);
		}
				
		CannonSpawn.instance.active=true;
		
		CannonSpawn.instance.myInit();
		
		Control.Reset();
		
		Control.gameState="PLAY";
		Control.pause = false;
		MoveCam.instance.SetOriginalTransform();
	}//end reset
	
	/// <summary>
	/// Builds the first stage with no transition, so there is no old sky to fade. Life becomes
	/// startLife plus hearts from UserData; for example, 3 and 2 give 5.
	/// </summary>
	public virtual void InitScene (int scene){
		
		UnlockBall(scene);
				
		string sceneName;
		string numSceneReduice;
		
		
		numSceneReduice=string.Format("{0:00}", scene);
			
		sceneName= "stage_"+numSceneReduice;
		
		string currentSceneName ="Scene/Scene00/" + sceneName;
			
		currentScene = Instantiate(Resources.Load(currentSceneName)) as GameObject;
		
		currentScene.transform.parent = SceneObject.transform;
		
		GameObject skySprite=currentScene.transform.FindChild("sky").gameObject;
		
		skySprite.transform.parent=null;
		
		// Naming this sky "tempSky" lets the first later transition find and destroy it.
		skySprite.name = "tempSky";
		
		Control.isLoseLife = false;
		Control.life = Control.startLife+UserData.Instance().GetHeart();
		
		tempLife = Control.life;
	}//end init 
	
	/// <summary>
	/// Shows the load screen and stops spawning, then after 1.5 seconds resets and swaps the stage
	/// in place with no tween. ResetScene inside the delegate has already set gameState to "PLAY".
	/// The countdown GUI is spawned 0.5 seconds after the load screen hides.
	/// </summary>
	public virtual void ReplaceScene (int scene){
		LoadScreen.instance.Show();
		CannonSpawn.instance.active=false;
		
		AddYieldDelegate (delegate{ 
				ResetScene();
			
				tempLife = Control.life;
				string sceneName;
				string numSceneReduice;
				numSceneReduice=string.Format("{0:00}", scene);
				
				sceneName= "stage_"+numSceneReduice;

				GameObject nextScene = Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
				GameObject tempSky = GameObject.Find("tempSky");
				GameObject skySprite=nextScene.transform.FindChild("sky").gameObject;
				
				skySprite.transform.parent=null;
				tempSky.transform.parent=null;
				
				nextScene.transform.parent=SceneObject.transform;
				
				Destroy(currentScene);
				Destroy(tempSky);
				
				skySprite.name = "tempSky";
				
				currentScene=nextScene;
				
				LoadScreen.instance.Hide();
				Control.pause = false;
				AddYieldDelegate (delegate{ 
										Instantiate(Resources.Load("GUI/GUICountdown"));
				},0.5f);
				
				}, 1.5f);
	}//end  replace scene
	
	/// <summary>
	/// Puts the new stage at absolute z = -90, keeping its own x and y. The container is tweened
	/// with MoveTo to absolute z = 150, not by a relative offset, over 0.5 seconds.
	/// </summary>
	public virtual void MoveScene (int scene){
		
		tempLife=Control.life;

		string sceneName;
		string numSceneReduice;
		numSceneReduice=string.Format("{0:00}", scene);
				
		sceneName= "stage_"+numSceneReduice;

		GameObject nextScene = Instantiate(Resources.Load("Scene/Scene00/"+sceneName)) as GameObject;
		GameObject tempSky = GameObject.Find("tempSky");
		GameObject skySprite=nextScene.transform.FindChild("sky").gameObject;
				
		skySprite.transform.parent=null;
		tempSky.transform.parent=null;
				
		nextScene.transform.parent=SceneObject.transform;
		var endX = -90;
		
		var nextSceneTo = new Vector3();
		nextSceneTo=nextScene.transform.position;
		// Chained assignment updates both the local vector and the stage position.
		nextScene.transform.position= nextSceneTo = new Vector3(nextSceneTo.x,nextSceneTo.y,endX);
			
		iTween.FadeTo(tempSky,0,0.5f);
		iTween.MoveTo(SceneObject, new Hashtable{{"z", 150},{"time", 0.5f}});
				
		AddYieldDelegate(delegate
		{
			Destroy(currentScene);
			Destroy(tempSky);
			skySprite.name = "tempSky";
				
			currentScene=nextScene;
			
			            CannonSpawn.instance.myInit();
			Control.gameState="PLAY";
			Control.pause=false;
			
		},0.5f);
	}
	
	public virtual void SetLife (int life){
		Control.life = life;
		tempLife = life;	
	}//end set life
	
	/// <summary>
	/// Clears gameplay objects by tag. Enemies go back to ObjectPool and coins are only
	/// deactivated. HP gauges, effects, balls, ball gauges and power-ups are destroyed, and the
	/// spell container is emptied.
	/// </summary>
	public virtual void ClearScene(){
		var i = 0;
		var allHpGuage =GameObject.FindGameObjectsWithTag("HpGuage");		
		for(i = 0;i < allHpGuage.Length;i++){
			Destroy(allHpGuage[i]);
		}
		
		SpellContainner.instance.ClearItem();
		
		
		var allEnemy = GameObject.FindGameObjectsWithTag("Enemy");		
		
		for(i = 0;i < allEnemy.Length;i++){
			ObjectPool.instance.PoolObject(allEnemy[i]);
		}
		
		var allTempObj = GameObject.FindGameObjectsWithTag("Effect");		
		
		for(i = 0;i < allTempObj.Length;i++){
			Destroy(allTempObj[i]);
		}
		
		var allBall = GameObject.FindGameObjectsWithTag("Ball");
		
		for(i=0;i<allBall.Length;i++){
			Destroy(allBall[i]);
		}
		
		allBall = GameObject.FindGameObjectsWithTag("BallGauge");
		
		for(i=0;i<allBall.Length;i++){
			Destroy(allBall[i]);
		}
		
		allBall = GameObject.FindGameObjectsWithTag("Coin");
		
		for(i=0;i<allBall.Length;i++){
			// Deactivates the coin and its children instead of destroying it.
			allBall[i].SetActiveRecursively(false);
		}
		
		
		allBall = GameObject.FindGameObjectsWithTag("powerUp");
		
		for(i=0;i<allBall.Length;i++){
			Destroy(allBall[i]);
		
		}
		
		
	}//end clearscene
	
	
	
	/// <summary>
	/// Rounds the container position to whole units, e.g. (0.2, 0, 96.58) becomes (0, 0, 97).
	/// </summary>
	public virtual void CorrectScenePos (){
		var position = SceneObject.transform.position;
		
		SceneObject.transform.position= new Vector3(Mathf.RoundToInt(position.x),Mathf.RoundToInt(position.y),Mathf.RoundToInt(position.z));
	}
}//end class
