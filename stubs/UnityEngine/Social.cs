// Stand-in for Unity's engine API (Social and the SocialPlatforms interfaces), not Unity.
// A sign-in stand-in: the local user is never authenticated, every report answers false, nothing is sent.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		void ReportProgress(Action<bool> callback);
	}

	public interface ILeaderboard
	{
		string id { get; set; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public class GameCenterPlatform
	{
		/// <summary>No Game Center here: does nothing.</summary>
		public static void ShowDefaultAchievementCompletionBanner(bool value)
		{
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		private static readonly ILocalUser s_LocalUser = new LocalUser();

		public static ILocalUser localUser { get { return s_LocalUser; } }

		public static IAchievement CreateAchievement()
		{
			return new Achievement();
		}

		public static ILeaderboard CreateLeaderboard()
		{
			return new Leaderboard();
		}

		/// <summary>Calls back at once with no achievements.</summary>
		public static void LoadAchievements(Action<IAchievement[]> callback)
		{
			if (callback != null)
			{
				callback(new IAchievement[0]);
			}
		}

		/// <summary>Nothing is sent: calls back at once with false.</summary>
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		/// <summary>Nothing is sent: calls back at once with false.</summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (callback != null)
			{
				callback(false);
			}
		}

		public static void ShowAchievementsUI()
		{
			Debug.Log("Social: ShowAchievementsUI (no social platform)");
		}

		public static void ShowLeaderboardUI()
		{
			Debug.Log("Social: ShowLeaderboardUI (no social platform)");
		}

		private sealed class LocalUser : ILocalUser
		{
			public string id { get { return "0"; } }
			public bool authenticated { get { return false; } }

			/// <summary>Sign-in always fails: calls back at once with false.</summary>
			public void Authenticate(Action<bool> callback)
			{
				if (callback != null)
				{
					callback(false);
				}
			}
		}

		private sealed class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }

			public void ReportProgress(Action<bool> callback)
			{
				Social.ReportProgress(id, percentCompleted, callback);
			}
		}

		private sealed class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
		}
	}
}
