/*
 * Runs the game-over screen: Start counts the finished game, persists stats and the high score,
 * loads saved Twitter credentials, submits the score to the platform leaderboard and to a web
 * highscore script, and reports achievements plus the one-time AimShot unlock. Update raycasts
 * each left-button release and acts on the names of the hit objects to change scene, post a tweet
 * or close the bonus overlay. Tweeting works only after LoadTwitterUserInfo has set
 * enableTwitterPost, and OnPostTweet puts the layout back once the post finishes.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameOverController : MonoBehaviour {
	
	public GameObject ButtonMenu;
	public GameObject ButtonReplay;
	public GameObject ButtonRight;
	public GameObject ButtonTwitter;
	public GameObject ButtonTwitterTweet;
	public GameObject StatsGroup;
	public GameObject LabelTwitterSuccess;
	
	public GameObject FadeOutObject;
	/// <summary>
	/// Reused by Update on every click and holds every collider under the pointer, not just the
	/// nearest.
	/// </summary>
	RaycastHit[] hits;
	/// <summary>
	/// Set once a scene change has started so later clicks are ignored while the fade and load run.
	/// </summary>
	bool clicked;
	
	public GameObject ViewNormal;
	public GameObject ViewBonusUnlocked;
	public GameObject Perks;
	public GameObject Perk_Aimshot;
	GameObject SoundController;
	SoundController SoundControllerObject;
	
	Twitter.RequestTokenResponse m_RequestTokenResponse;
	/// <summary>
	/// Built from PlayerPrefs in LoadTwitterUserInfo and passed unchanged to every tweet post.
	/// </summary>
	Twitter.AccessTokenResponse m_AccessTokenResponse;
	
	/// <summary>
	/// True only when all four stored credential strings are non-empty; ReportTwitterScore does
	/// nothing otherwise.
	/// </summary>
	bool enableTwitterPost;
	
	string m_Tweet = string.Empty;
	
	// Use this for initialization
	void Start () {
		// SETUP VOICECONTROLLER REFERENCE
		if (PlayerPrefs.GetInt("AlternateVoice") == 1) { SoundController = GameObject.Find("SoundController_Alternate"); } else { SoundController = GameObject.Find("SoundController"); }
		// SaveStats runs before ManageAchievements, so the high score is written first; the Save
		// call after ManageAchievements is what persists the AimShot unlock flag it sets.
		SoundControllerObject = SoundController.GetComponent<SoundController>();
		
		// UPDATE STATS
		STATS.GAMESPLAYED ++;
		// Adds this round's GLOBAL.TIMER to the running total playtime that SaveStats stores as
		// "TIME".
		STATS.TIME = STATS.TIME + GLOBAL.TIMER;
		
		SaveStats();
		
		LoadTwitterUserInfo();
		
		StartCoroutine(ManageLeaderboards());
		
		// MANAGE ACHIEVEMENTS
		ManageAchievements();
		SaveGame.Save();
	}
	
	// MANAGE BUTTON PRESSES
	void LoadLevelMenu() { 
		Application.LoadLevel("MainMenu"); 
	}
	
	void LoadLevelReplay() { 
		Application.LoadLevel("ItemMenu");
	}
	
	/// <summary>
	/// Hides the button and moves the stats group to y 30 while the request is in flight;
	/// OnPostTweet moves it back to 33 and re-shows the button on failure.
	/// </summary>
	void ReportTwitterScore() {
		if (enableTwitterPost) {
			ButtonTwitter.SetActiveRecursively(false);
			StatsGroup.transform.localPosition = new Vector3(StatsGroup.transform.localPosition.x, 30f, StatsGroup.transform.localPosition.z);
			
			// "N0" groups digits by the current culture, then commas become dots, so 1234567 with
			// a comma-separated culture becomes "1.234.567".
			string scoreString = GLOBAL.POINTS.ToString("N0");
			
			m_Tweet = "I've achieved " + scoreString.Replace(",",".") + " points in #Diskobolos - Can YOU beat that? Get it from the AppStore: http://www.game-site.example/";	
			StartCoroutine(Twitter.API.PostTweet(m_Tweet, GLOBAL.TWITTER_CONSUMERKEY, GLOBAL.TWITTER_CONSUMERSECRET, m_AccessTokenResponse, new Twitter.PostTweetCallback(OnPostTweet)));
		}
	}
	
	void Update() {
		// Reacts on release, not press; the clicked guard stops a second navigation once one is
		// under way.
		if(Input.GetMouseButtonUp(0)) { if (!clicked) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
	    	hits = Physics.RaycastAll(ray, Mathf.Infinity);
	
			// Every hit is handled, so overlapping button colliders would each trigger their case
			// in the same click.
			for (int i = 0; i<hits.Length; i++) {
				switch (hits[i].transform.name) {
					case "ButtonTwitter":
						ButtonTwitterTweet.GetComponent<UVShifting>().Set(ButtonTwitterTweet.GetComponent<UVShifting>().xOffsetClicked, ButtonTwitterTweet.GetComponent<UVShifting>().yOffsetClicked);
						ReportTwitterScore(); if (!GLOBAL.DISABLESOUND) { audio.Play(); }
						break;
					case "ButtonMenu":
						ButtonMenu.GetComponent<UVShifting>().Set(ButtonMenu.GetComponent<UVShifting>().xOffsetClicked, ButtonMenu.GetComponent<UVShifting>().yOffsetClicked);
						// The scene loads only after GLOBAL.MENUFADESPEED seconds so the fade-out
						// can finish first.
						FadeOutObject.GetComponent<FadeInOut>().fadeOut(); Invoke("LoadLevelMenu", GLOBAL.MENUFADESPEED); if (!GLOBAL.DISABLESOUND) { audio.Play(); } clicked = true;
						break;
					case "ButtonReplay":
						ButtonReplay.GetComponent<UVShifting>().Set(ButtonReplay.GetComponent<UVShifting>().xOffsetClicked, ButtonReplay.GetComponent<UVShifting>().yOffsetClicked);
						FadeOutObject.GetComponent<FadeInOut>().fadeOut(); Invoke("LoadLevelReplay", GLOBAL.MENUFADESPEED); if (!GLOBAL.DISABLESOUND) { audio.Play(); } clicked = true; 
						break;
					case "ButtonRight":
						ButtonRight.GetComponent<UVShifting>().Set(ButtonRight.GetComponent<UVShifting>().xOffsetClicked, ButtonRight.GetComponent<UVShifting>().yOffsetClicked);
						// Unlike Menu and Replay, this loads at once without a fade.
						if (!GLOBAL.DISABLESOUND) { audio.Play(); } Application.LoadLevel("GameOver2"); clicked = true;
						break;
					// Dismisses the bonus overlay by swapping the two views back and un-pausing
					// time, undoing what ManageAchievements did; it does not set clicked, so it
					// can be pressed again.
					case "ButtonOK":
						ViewNormal.transform.position = new Vector3(0f, 0f, 0f);
						ViewBonusUnlocked.transform.position = new Vector3(0f, 120f, 0f);
						Time.timeScale = 1f;
						break;
				}
			}
		}}
	}
	
	IEnumerator ManageLeaderboards() {
		// MANAGE ONLINE LEADERBOARD
		AchievementListener.ReportLeaderboardScore(GLOBAL.LEADERBOARDID, GLOBAL.POINTS);
	    // The web submission is skipped when no device identifier is available; the platform
	    // leaderboard report above is always sent.
	    if (SystemInfo.deviceUniqueIdentifier != string.Empty)
	    {
            string secret = "LEADERBOARD_SECRET_PLACEHOLDER";
            string playerName = PlayerPrefs.GetString("PlayerName");
			// The hash covers name, score, device id and the shared string concatenated in exactly
			// that order, so changing the order or any part changes the hash sent with the same
			// parameters.
			string url = "http://www.game-site.example/highscores/add.php?name=" + WWW.EscapeURL(playerName) + "&id=" + WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) + "&score=" + GLOBAL.POINTS + "&hash=" + Md5Sum(playerName + GLOBAL.POINTS.ToString() + SystemInfo.deviceUniqueIdentifier + secret);
			WWW www = new WWW(url);
			// Waits for the request to complete; the response is not read.
			yield return www;
		}
	}
	
	/// <summary>
	/// Returns the lowercase hexadecimal MD5 of the UTF-8 bytes of the input.
	/// </summary>
	private string Md5Sum (string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);
 
		// hash bytes
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);
 
		// Convert the hash bytes to a string (base 16)
		string hashString = "";
 
		
		for (int i = 0; i < hashBytes.Length; i++)
		{
			// Each byte becomes two hex digits; PadLeft keeps leading zeros, so byte 10 gives "0a"
			// rather than "a".
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}
	
	/// <summary>
	/// Reports each achievement whose GLOBAL flag was raised during play as fully complete (100.0).
	/// </summary>
	void ManageAchievements() {
		if (GLOBAL.ACHIEVEMENT006) AchievementListener.ReportAchievement("Achievement006", 100.0);
		if (GLOBAL.ACHIEVEMENT041) AchievementListener.ReportAchievement("Achievement041", 100.0);
		if (GLOBAL.ACHIEVEMENT043) AchievementListener.ReportAchievement("Achievement043", 100.0);
		if (GLOBAL.ACHIEVEMENT044) AchievementListener.ReportAchievement("Achievement044", 100.0);
		if (GLOBAL.ACHIEVEMENT046) AchievementListener.ReportAchievement("Achievement046", 100.0);
		if (GLOBAL.ACHIEVEMENT047) AchievementListener.ReportAchievement("Achievement047", 100.0);
		if (GLOBAL.ACHIEVEMENT048) AchievementListener.ReportAchievement("Achievement048", 100.0);
		if (GLOBAL.ACHIEVEMENT049) AchievementListener.ReportAchievement("Achievement049", 100.0);
		if (GLOBAL.ACHIEVEMENT050) AchievementListener.ReportAchievement("Achievement050", 100.0);
		if (GLOBAL.ACHIEVEMENT052) AchievementListener.ReportAchievement("Achievement052", 100.0);
		// First Time Played, unlock AimShot
		if (STATS.GAMESPLAYED >= 1) {
			// The bonus screen appears only while the saved flag is still 0; setting it to 1 below
			// keeps it from showing again.
			if (SaveGame.GetInt("PERK_AIMSHOT_UNLOCKED", 0) == 0) {
				ViewNormal.transform.position = new Vector3(0f, 120f, 0f);
				ViewBonusUnlocked.transform.position = new Vector3(0f, 0f, 0f);
				Perks.SetActiveRecursively(false);
				Perk_Aimshot.SetActiveRecursively(true);
				
				SoundControllerObject.PlaySound_Voice(MenuSounds.GameReport_Upgrade);
				
				// Freezes scaled time while the unlock overlay is up; the ButtonOK case restores
				// it to 1.
				Time.timeScale = 0f;
			}
			// Both unlock values are written on every game over, whether or not the overlay was
			// shown.
			GLOBAL.STARTUPITEM3_UNLOCKED = 1;
			SaveGame.SetInt("PERK_AIMSHOT_UNLOCKED", 1);
		}
		
	}
	
	void SaveStats() {
		// SET HIGHSCORE
		if (GLOBAL.POINTS > 0) {
			// Example: stored high score 500 and 700 points replaces it and raises the
			// new-highscore audio flag; 300 points leaves it unchanged.
			if (STATS.HIGHSCORE == 0 || GLOBAL.POINTS > STATS.HIGHSCORE) {
				STATS.HIGHSCORE = GLOBAL.POINTS;
				SaveGame.SetInt("HIGHSCORE", GLOBAL.POINTS);
				GLOBAL.AUDIO_NEWHIGHSCORE = true;
			}
		}
		
		// The remaining counters are written unconditionally from STATS, overwriting the saved
		// values.
		SaveGame.SetInt("GAMESPLAYED", STATS.GAMESPLAYED);
		SaveGame.SetInt("XP", STATS.XP);
		SaveGame.SetFloat("TIME", STATS.TIME);
		
		SaveGame.SetInt("ENEMIESKILLED", STATS.ENEMIESKILLED);
		SaveGame.SetInt("ENEMIESKILLED_STOPSTART", STATS.ENEMIESKILLED_STOPSTART);
		SaveGame.SetInt("ENEMIESKILLED_STANDARD", STATS.ENEMIESKILLED_STANDARD);
		SaveGame.SetInt("ENEMIESKILLED_RABBID", STATS.ENEMIESKILLED_RABBID);
		SaveGame.SetInt("ENEMIESKILLED_BLACKHOLE", STATS.ENEMIESKILLED_BLACKHOLE);
		SaveGame.SetInt("ENEMIESKILLED_BARRICADES", STATS.ENEMIESKILLED_BARRICADES);
		SaveGame.SetInt("ENEMIESKILLED_LITTLEFRIEND", STATS.ENEMIESKILLED_LITTLEFRIEND);
		SaveGame.SetInt("ENEMIESKILLED_MISSILES", STATS.ENEMIESKILLED_MISSILES);
		
		SaveGame.SetInt("ENEMIESKILLED_BYBIGDISKS", STATS.ENEMIESKILLED_BYBIGDISKS);
		SaveGame.SetInt("ENEMIESKILLED_BYINTERRUPT", STATS.ENEMIESKILLED_BYINTERRUPT);
		SaveGame.SetInt("ENEMIESKILLED_INBULLETTIME", STATS.ENEMIESKILLED_INBULLETTIME);
		
		SaveGame.SetInt("DISKSSHOT", STATS.DISKSSHOT);
		SaveGame.SetInt("POWERDISKSSHOT", STATS.POWERDISKSSHOT);
		SaveGame.SetInt("BIGDISKSSHOT", STATS.BIGDISKSSHOT);
		SaveGame.SetInt("FIREWALLSAVES", STATS.FIREWALLSAVES);
		
		SaveGame.SetInt("BONUSCOUNT_X1", STATS.BONUSCOUNT_X1);
		SaveGame.SetInt("BONUSCOUNT_X2", STATS.BONUSCOUNT_X2);
		SaveGame.SetInt("BONUSCOUNT_X3", STATS.BONUSCOUNT_X3);
		SaveGame.SetInt("BONUSCOUNT_X4", STATS.BONUSCOUNT_X4);
		
		SaveGame.SetInt("WALLSHOTS", STATS.WALLSHOTS);
		SaveGame.SetInt("PERK_AIMSHOT", STATS.PERK_AIMSHOT);
		SaveGame.SetInt("PERK_ITEMGAUGE", STATS.PERK_ITEMGAUGE);
		SaveGame.SetInt("PERK_SLOWBOUNCE", STATS.PERK_SLOWBOUNCE);
		SaveGame.SetInt("PERK_FIREWALL", STATS.PERK_FIREWALL);
		
		SaveGame.SetInt("ITEM_3DISKS", STATS.ITEM_3DISKS);
		SaveGame.SetInt("ITEM_BIGDISKS", STATS.ITEM_BIGDISKS);
		SaveGame.SetInt("ITEM_POWERDISKS", STATS.ITEM_POWERDISKS);
		SaveGame.SetInt("ITEM_BULLETTIME", STATS.ITEM_BULLETTIME);
		SaveGame.SetInt("ITEM_INTERRUPT", STATS.ITEM_INTERRUPT);
		
		SaveGame.SetInt("MULTIPLIER_X2", STATS.MULTIPLIER_X2);
		SaveGame.SetInt("MULTIPLIER_X4", STATS.MULTIPLIER_X4);
		SaveGame.SetInt("MULTIPLIER_X8", STATS.MULTIPLIER_X8);
		SaveGame.SetInt("MULTIPLIER_X16", STATS.MULTIPLIER_X16);
		SaveGame.SetInt("MULTIPLIER_X32", STATS.MULTIPLIER_X32);
		SaveGame.SetInt("MULTIPLIER_X64", STATS.MULTIPLIER_X64);
		SaveGame.SetInt("MULTIPLIER_X128", STATS.MULTIPLIER_X128);
		SaveGame.SetInt("MULTIPLIER_X256", STATS.MULTIPLIER_X256);
		SaveGame.SetInt("MULTIPLIER_X512", STATS.MULTIPLIER_X512);
		SaveGame.SetInt("MULTIPLIER_X1024", STATS.MULTIPLIER_X1024);
		SaveGame.SetInt("MULTIPLIER_X2048", STATS.MULTIPLIER_X2048);
		SaveGame.SetInt("MULTIPLIER_X4096", STATS.MULTIPLIER_X4096);
		SaveGame.SetInt("MULTIPLIER_X8192", STATS.MULTIPLIER_X8192);
		SaveGame.SetInt("MULTIPLIER_X16384", STATS.MULTIPLIER_X16384);
		SaveGame.SetInt("MULTIPLIER_X32768", STATS.MULTIPLIER_X32768);
		
		// Commits the stats immediately, before Twitter and leaderboard work starts in Start.
		SaveGame.Save();
	}
	
	void LoadTwitterUserInfo() {

		// Access Token
		
		m_AccessTokenResponse = new Twitter.AccessTokenResponse();
		m_AccessTokenResponse.UserId = PlayerPrefs.GetString(GLOBAL.PLAYER_PREFS_TWITTER_USER_ID);
		m_AccessTokenResponse.ScreenName = PlayerPrefs.GetString(GLOBAL.PLAYER_PREFS_TWITTER_USER_SCREEN_NAME);
		m_AccessTokenResponse.Token = PlayerPrefs.GetString(GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN);
		m_AccessTokenResponse.TokenSecret = PlayerPrefs.GetString(GLOBAL.PLAYER_PREFS_TWITTER_USER_TOKEN_SECRET);

		// A missing or empty value in any of the four keys leaves posting disabled and the Twitter
		// button as the scene set it.
		if ( false == string.IsNullOrEmpty(m_AccessTokenResponse.UserId) &&
			 false == string.IsNullOrEmpty(m_AccessTokenResponse.ScreenName) &&
			 false == string.IsNullOrEmpty(m_AccessTokenResponse.Token) &&
			 false == string.IsNullOrEmpty(m_AccessTokenResponse.TokenSecret) )
		{
			string message = "LoadTwitterUserInfo - succeeded";
			message = message + "\n    UserId : " + m_AccessTokenResponse.UserId;
			message = message + "\n    ScreenName : " + m_AccessTokenResponse.ScreenName;
			Debug.Log(message);
			
			ButtonTwitter.SetActiveRecursively(true);
			enableTwitterPost = true;
			// Moves the stats group to y 33 to make room for the visible Twitter button.
			StatsGroup.transform.localPosition = new Vector3(StatsGroup.transform.localPosition.x, 33f, StatsGroup.transform.localPosition.z);
		}
	}
	
	/// <summary>
	/// Invoked by the PostTweet coroutine started in ReportTwitterScore with whether the post
	/// succeeded.
	/// </summary>
	void OnPostTweet(bool success)
	{
		Debug.Log("OnPostTweet - " + (success ? "succedded." : "failed."));
		
		// On failure the button and its normal texture offset return so the player can try again;
		// on success only the confirmation label is shown.
		if (!success) {
			ButtonTwitter.SetActiveRecursively(true);
			ButtonTwitterTweet.GetComponent<UVShifting>().Set(ButtonTwitterTweet.GetComponent<UVShifting>().xOffsetNormal, ButtonTwitterTweet.GetComponent<UVShifting>().yOffsetNormal);
			StatsGroup.transform.localPosition = new Vector3(StatsGroup.transform.localPosition.x, 33f, StatsGroup.transform.localPosition.z);
		} else {
			StatsGroup.transform.localPosition = new Vector3(StatsGroup.transform.localPosition.x, 33f, StatsGroup.transform.localPosition.z);
			LabelTwitterSuccess.SetActiveRecursively(true);
		}
	}
}
