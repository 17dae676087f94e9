// Stand-in for Game Center behind Unity 3.x's Social API: a sign-in service, not rebuilt. A local
// player signs in, and achievements and scores are kept in memory for the run. Not Unity's or
// Apple's code: written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; }
		double percentCompleted { get; }
		bool completed { get; }
		DateTime lastReportedDate { get; }
	}

	public interface IAchievementDescription
	{
		string id { get; }
		string title { get; }
		bool hidden { get; }
		int points { get; }
		string achievedDescription { get; }
		string unachievedDescription { get; }
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public static class GameCenterPlatform
	{
		public static bool showsCompletionBanner { get; private set; }
		public static void ShowDefaultAchievementCompletionBanner(bool value) => showsCompletionBanner = value;
		public static void ResetAllAchievements(Action<bool> callback)
		{
			Social.achievements.Clear();
			callback?.Invoke(true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName => Environment.UserName;
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
		}

		internal class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }
			public bool completed => percentCompleted >= 100.0;
			public DateTime lastReportedDate { get; set; }
		}

		/// <summary>Only the id is known: the stand-in invents no titles or texts.</summary>
		class Description : IAchievementDescription
		{
			public string id { get; set; }
			public string title => "";
			public bool hidden => false;
			public int points => 0;
			public string achievedDescription => "";
			public string unachievedDescription => "";
		}

		static LocalUser user = new LocalUser();
		internal static readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		internal static void Reset() { user = new LocalUser(); achievements.Clear(); scores.Clear(); }

		public static ILocalUser localUser => user;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (!achievements.TryGetValue(achievementID, out Achievement a)) achievements[achievementID] = a = new Achievement { id = achievementID };
			a.percentCompleted = Math.Max(a.percentCompleted, progress);
			a.lastReportedDate = DateTime.Now;
			callback?.Invoke(true);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = scores.TryGetValue(board, out long best) ? Math.Max(best, score) : score;
			callback?.Invoke(true);
		}

		/// <summary>The best score reported to a board, 0 when none: for the host and the tests.</summary>
		public static long BestScore(string board) => scores.TryGetValue(board, out long best) ? best : 0;

		public static void LoadAchievements(Action<IAchievement[]> callback) => callback(achievements.Values.ToArray<IAchievement>());

		public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback) =>
			callback(achievements.Keys.Select(id => new Description { id = id }).ToArray<IAchievementDescription>());

		/// <summary>The stand-in's "UI": the achievements, printed.</summary>
		public static void ShowAchievementsUI()
		{
			Debug.Log("Game Center achievements:" + string.Concat(achievements.Values.Select(a => "\n\t" + a.id + " " + a.percentCompleted + "%")));
		}
	}
}
