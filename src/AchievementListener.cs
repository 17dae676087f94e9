/*
 * Static helpers that forward achievement progress, leaderboard scores and an achievement reset to
 * Unity's social API, each logging whether the platform reported success.
 */
using UnityEngine;

public class AchievementListener : ScriptableObject {

	/// <summary>
	/// achievementProgress is passed straight through as the percentage ReportProgress expects, so
	/// 100.0 marks the achievement complete.
	/// </summary>
	public static void ReportAchievement(string achievementID, double achievementProgress)
	{
		Social.ReportProgress(achievementID, achievementProgress, success => Debug.Log("Social: Reported " + achievementID + (success ? " succeeded" : " failed")));
	}
	
	/// <summary>
	/// ReportScore takes the score before the board ID, the reverse of this method's parameter
	/// order.
	/// </summary>
	public static void ReportLeaderboardScore(string leaderboardID, long score)
	{	
		Social.ReportScore(score, leaderboardID, success => Debug.Log("Social: Reported score " + score + " to " + leaderboardID + (success ? " succeeded" : " failed")));
	}
	
	public static void ResetAchievements()
	{
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ResetAllAchievements(success => Debug.Log("Social: Reset achievements" + (success ? " succeeded" : " failed")));
	}
	
	#region Singleton stuff
	// --------------------------------------------------
	private static AchievementListener _instance;
	private AchievementListener()
	{
		_instance = this;
	}
	private static AchievementListener instance
	{
		get {
			if( _instance == null )
				new AchievementListener();
			return _instance;
		}
	}
	#endregion //singleton stuff
}
