using UnityEngine;

public class AchievementListener : ScriptableObject {

	/// <summary>
	/// These report methods do nothing as shown.
	/// </summary>
	public static void ReportAchievement(string achievementID, double achievementProgress)
	{
	}
	
	public static void ReportLeaderboardScore(string leaderboardID, long score)
	{	
	}
	
	public static void ResetAchievements()
	{
	}
	
	#region Singleton stuff
	// --------------------------------------------------
	private static AchievementListener _instance;
	/// <summary>
	/// The constructor stores itself as the single instance.
	/// </summary>
	private AchievementListener()
	{
		_instance = this;
	}
	/// <summary>
	/// The first access creates the instance on demand.
	/// </summary>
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
