/*
 * Wraps Unity's Social API for Game Center. Start asks for authentication of the local user. On
 * success, the callback loads the achievements and turns on the built-in completion banner. The
 * other methods report achievement progress and leaderboard scores and open the system UIs. Most
 * of them first check that the local user is authenticated.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

[Serializable]
public class GameCenterManager : MonoBehaviour{

	[NonSerialized]
	public static GameCenterManager instance;
	
	public virtual void Awake(){
		instance = this;
	}
	
	public virtual void Start (){
		Social.localUser.Authenticate(ProcessAuthentication);
	}
	
	/// <summary>
	/// The callback of the authentication request made in Start; on success it loads achievements
	/// and turns on the completion banner.
	/// </summary>
	public virtual void ProcessAuthentication (bool success){
		if(success){
			Debug.Log("Authenticated, checking achievements");
			Social.LoadAchievements(ProcessLoadedAchievements);
			if(Social.localUser.authenticated){
				GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
			}
		} else{
			Debug.Log("Failed to authenticate");
		}
	}
	
	/// <summary>
	/// Logs the number of loaded achievements, then reports the "ud_test" achievement as fully
	/// complete whether or not any achievements were found.
	/// </summary>
	public virtual void ProcessLoadedAchievements (IAchievement[] achievements){
		if(achievements.Length == 0){
			Debug.Log("Error: no achievements found");
		} else{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Got ", achievements.Length), " achievements"));
		}
		Social.ReportProgress("ud_test", 100.0f, delegate(bool result) {
			if(result){
				Debug.Log("Successfully reported achievement progress");
			} else{
				Debug.Log("Failed to report achievement");
			}
		});
	}
	
	/// <summary>
	/// percentCompleted uses the Social API's 0–100 scale, so 100.0 marks the achievement as
	/// complete. The outcome is only logged.
	/// </summary>
	public virtual void AddAchievement (string aId, double progress){
		IAchievement achievement = Social.CreateAchievement();
		achievement.id = aId;
		achievement.percentCompleted = progress;
		achievement.ReportProgress(delegate(bool result) {
			if(result){
				Debug.Log("Successfully reported progress");
			} else{
				Debug.Log("Failed to report progress");
			}
		});
	}
	
	public virtual void ShowAchievement (){
		if(Social.localUser.authenticated){
			Social.ShowAchievementsUI();
		}
	}
	
	public virtual void AddLeaderBoard (string lId){
		ILeaderboard leaderboard = Social.CreateLeaderboard();
		leaderboard.id = lId;
	}
	
	/// <summary>
	/// When the user is not authenticated, the score is dropped without a log or a retry.
	/// </summary>
	public virtual void ReportScore (string leaderboardId, long score){
		if(Social.localUser.authenticated){
			Social.ReportScore(score, leaderboardId, HandleScoreReported);
		}
	}
	
	public virtual void HandleScoreReported (bool success){
		Debug.Log(RuntimeServices.op_Addition("*** HandleScoreReported: success = ", success));
	}
	
	public virtual void ShowLeaderboard (){
		if(Social.localUser.authenticated){
			Social.ShowLeaderboardUI();
		}
	}
	
	public virtual void Main (){
	}
}
