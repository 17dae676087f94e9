/*
 * Signs the local user in to the social platform, then sends the player to the next scene without
 * waiting for the callback. On success, ProcessAuthentication asks for both the achievement list
 * and the achievement descriptions. Each callback writes what it got to the log and updates
 * loadingText when it still exists.
 */
using UnityEngine;

public class AchievementController : MonoBehaviour {

	public TextMesh			loadingText;
	
	void Start(){
		Social.localUser.Authenticate(ProcessAuthentication);
		// Asks Game Center to show its own banner whenever an achievement is completed.
		UnityEngine.SocialPlatforms.GameCenter.GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
		loadingText.text = "Ready to rumble!";
		
		// GetInt returns 0 for a key that was never saved, so only the first run sees the welcome
		// scene. The flag is stored as 1 before loading, so later launches go straight to
		// MainMenu.
		if(PlayerPrefs.GetInt("WelcomePage") == 0){
			PlayerPrefs.SetInt("WelcomePage", 1);
			Application.LoadLevel("Welcome");
		}else{
			Application.LoadLevel("MainMenu");
		}
	}
	
	/// <summary>
	/// The callbacks test loadingText before use because they run later than Start, once the
	/// platform answers.
	/// </summary>
	void ProcessAuthentication (bool success) {
		if (loadingText) loadingText.text = "Authenticating user ...";
		if (success) {
			Debug.Log ("Social: Authenticated, checking achievements");
			Social.LoadAchievements (ProcessLoadedAchievements);

			Debug.Log ("Social: Authenticated, checking friendslist");
			Social.LoadAchievementDescriptions(HandleAchievementDescriptionsLoaded);
		}
		else {
			Debug.Log ("Social: Failed to authenticate");
		}
	}
	
	void ProcessLoadedAchievements (UnityEngine.SocialPlatforms.IAchievement[] achievements) {
		if (loadingText) loadingText.text = "Loading achievements ...";
		if (achievements.Length == 0)
			Debug.Log ("Social: No achievements found");
		else {
			Debug.Log ("Social: Got " + achievements.Length + " achievements");

			string myAchievements = "My achievements:\n";
			foreach (UnityEngine.SocialPlatforms.IAchievement achievement in achievements)
				myAchievements += '\t' + achievement.id + " " + achievement.percentCompleted + " " + achievement.completed + " " + achievement.lastReportedDate + "\n";

			Debug.Log (myAchievements);

		}
	}
	
	void HandleAchievementDescriptionsLoaded (UnityEngine.SocialPlatforms.IAchievementDescription[] achievementDescriptions) {
		if (loadingText) loadingText.text = "Loading achievement data ...";
		if (achievementDescriptions.Length == 0)
			Debug.Log ("Social: No achievement descriptions found");
		else {
			Debug.Log ("Social: Got " + achievementDescriptions.Length + " achievement descriptions");

			string descriptions = "My achievement descriptions:\n";
			foreach (UnityEngine.SocialPlatforms.IAchievementDescription achievementDescription in achievementDescriptions)
				descriptions += '\t' + achievementDescription.id + " " + achievementDescription.title + " " + achievementDescription.hidden
					+ " " + achievementDescription.points + " " + achievementDescription.achievedDescription + " " + achievementDescription.unachievedDescription + "\n";

			Debug.Log (descriptions);

		}
	}
	
}
