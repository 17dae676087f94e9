/*
 * Drives the GameOver report scene after a round whose totals RoundEnded plants in GLOBAL and
 * SaveGame. The tests then check the labels, what is stored, the perk panels and voices, and where
 * each button leads. Each test sets its globals and save keys before Engine.Load and steps once so
 * the report runs its start-up, and only then asserts. The Game Center test goes on into
 * LoadingStart and Settings to see the reported achievements logged and then reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Xunit;

public class ReportTests : GameTest
{
	/// <summary>A round that ended with 12345 points at 754.3 s and 7 kills, with missions 1 to 3 active.</summary>
	static void RoundEnded()
	{
		GLOBAL.POINTS = 12345;
		GLOBAL.TIMER = 754.3f;
		GLOBAL.ENEMYKILLPERROUND = 7;
		// Slot i holds mission i, so the highest active mission is 3 and the report's replacements
		// are numbered past it, 4 and 5 in the first test.
		for (int i = 1; i <= 3; i++) SaveGame.SetInt("ACTIVEMISSION" + i, i);
	}

	[Fact]
	public void TheReportShowsTheRoundSavesItSettlesMissionsAndUnlocksThePerkOfTheFirstGame()
	{
		RoundEnded();
		GLOBAL.X128COMBO = true;
		STATS.XP = 2;
		Engine.Load("GameOver");
		Engine.Step();

		Assert.Equal("12.345", Find<TextMesh>("LabelHighscore").text);
		// 754.3 s is 12 minutes (720 s) and 34.3 s, shown as 12:34.3; the score shows a dot as its
		// thousands separator.
		Assert.Equal("12:34.3", Find<TextMesh>("LabelTime").text);
		Assert.Equal("7", Find<TextMesh>("LabelEnemyKill").text);
		// The asserts below read back after DeleteAll and Load, so they check what the report
		// stored rather than the values RoundEnded set.
		SaveGame.DeleteAll();
		SaveGame.Load();
		Assert.Equal(12345, SaveGame.GetInt("HIGHSCORE"));
		Assert.Equal(1, SaveGame.GetInt("GAMESPLAYED"));
		// missions 1 (x128) and 3 (a minute) are done: they pay their stars, and their slots get the missions after the highest active one
		Assert.Equal((1, 0, 1), (SaveGame.GetInt("MISSION1"), SaveGame.GetInt("MISSION2"), SaveGame.GetInt("MISSION3")));
		Assert.Equal((4, 5), (SaveGame.GetInt("ACTIVEMISSION1"), SaveGame.GetInt("ACTIVEMISSION3")));
		// XP is the 2 already held plus the stars of the two finished missions; mission 2 pays
		// nothing.
		Assert.Equal(2 + MissionsListener.GetMissionStars(1) + MissionsListener.GetMissionStars(3), SaveGame.GetInt("XP"));
		Assert.Equal(1, SaveGame.GetInt("PERK_AIMSHOT_UNLOCKED"));
		// the first finished game unlocks the aim-shot perk: its panel shows and time stops until OK
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("Perk_Aimshot").active);
		Assert.Null(GameObject.Find("Perk_Firewall"));
		Engine.Run(0.5f);
		Assert.True(GameObject.Find("Voice3").audio.isPlaying);
		// OK closes the perk panel and restores time scale 1; the mission and personal-best voices
		// then start within 0.2 s.
		Tap("ButtonOK");
		Assert.Equal(1f, Time.timeScale);
		Engine.Run(0.2f);
		Assert.True(GameObject.Find("Voice" + MenuSounds.GameReport_Mission).audio.isPlaying);
		Assert.True(GameObject.Find("Voice" + MenuSounds.GameReport_Personalbest).audio.isPlaying);
		Tap("ButtonRight");
		Assert.Equal("GameOver2", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AReportAcrossLevel3WithTheAlternateVoiceSavesTheSlowBouncePerkForTheNextLaunch()
	{
		RoundEnded();
		STATS.XP = MissionsListener.GetLevelXP(3) - MissionsListener.GetMissionStars(3); // mission 3 (a minute) pays the rest
		SaveGame.SetInt("PERK_AIMSHOT_UNLOCKED", 1);
		PlayerPrefs.SetInt("AlternateVoice", 1);
		// Slot 2 is left empty (0), so the report must handle a slot with no mission.
		SaveGame.SetInt("ACTIVEMISSION2", 0);
		Engine.Load("GameOver");
		GameObject.Find("2ActiveMissionStars").name = "NoStars"; // an empty slot whose stars the scene lacks
		Engine.Step();
		Assert.True(GameObject.Find("Perk_Slowbounce").active);
		Assert.True(GameObject.Find("SoundController_Alternate/Voice" + MenuSounds.GameReport_Upgrade).audio.isPlaying);
		Assert.False(GameObject.Find("SoundController/Voice" + MenuSounds.GameReport_Upgrade).audio.isPlaying);
		Assert.Empty(Engine.Errors);

		// The slow-bounce unlock is checked only after Launch and LoadingStart, so it must persist
		// in the save and be picked up on the next start; the ItemMenu button then sets startup
		// item 4.
		Launch();
		Engine.Load("LoadingStart");
		Engine.Step(2);
		Assert.Equal(1, SaveGame.GetInt("PERK_SLOWBOUNCE_UNLOCKED"));
		Engine.Load("ItemMenu");
		Tap("ButtonSlowBounce");
		Assert.True(GLOBAL.STARTUPITEM4);
	}

	[Fact]
	public void MenuAndReplayFadeOutThenLoadTheirScene()
	{
		foreach (var (button, level) in new[] { ("ButtonMenu", "MainMenu"), ("ButtonReplay", "ItemMenu") })
		{
			Launch();
			RoundEnded();
			SaveGame.SetInt("PERK_AIMSHOT_UNLOCKED", 1);
			Engine.Load("GameOver");
			Engine.Step();
			Tap(button);
			// Right after the tap the scene is unchanged; the target loads only once a fade of
			// GLOBAL.MENUFADESPEED seconds has run.
			Assert.Equal("GameOver", Application.loadedLevelName);
			Engine.Run(GLOBAL.MENUFADESPEED);
			Assert.Equal(level, Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheRoundsAchievementsAndScoreReachGameCenterAndTheMenusShowAndLogThem()
	{
		RoundEnded();
		GLOBAL.ACHIEVEMENT047 = true;
		// With level 3 XP and flag 047 set, the report completes exactly these three achievements
		// and unlocks startup item 4.
		STATS.XP = MissionsListener.GetLevelXP(3);
		Engine.Load("GameOver");
		Engine.Step();

		IAchievement[] reported = null;
		Social.LoadAchievements(a => reported = a);
		Assert.Equal(new[] { "Achievement014", "Achievement035", "Achievement047" }, reported.Select(a => a.id).OrderBy(id => id));
		Assert.All(reported, a => Assert.True(a.completed));
		Assert.Equal(12345, Social.BestScore(GLOBAL.LEADERBOARDID));
		Assert.Equal(1, GLOBAL.STARTUPITEM4_UNLOCKED);

		// With WelcomePage set, LoadingStart ends in MainMenu rather than the Welcome scene, and
		// it logs the player's achievements and their descriptions on the way.
		PlayerPrefs.SetInt("WelcomePage", 1);
		Engine.Load("LoadingStart");
		Engine.Step(2);
		Assert.Contains(Engine.Log, l => l.StartsWith("My achievements:") && l.Contains("Achievement047 100 True"));
		Assert.Contains(Engine.Log, l => l.StartsWith("My achievement descriptions:") && l.Contains("Achievement014"));
		Tap("ButtonGameCenterAchievements");
		Assert.Contains(Engine.Log, l => l.StartsWith("Game Center achievements:") && l.Contains("Achievement035 100%"));
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Engine.AddScene("Settings", MenuTests.Settings);
		Engine.Load("Settings");
		Engine.Step();
		// Resetting Game Center and confirming with OK clears every reported achievement and
		// returns to LoadingStart.
		Tap("ButtonResetGameCenterOn");
		Tap("ButtonOK");
		Social.LoadAchievements(a => reported = a);
		Assert.Empty(reported);
		Assert.Equal("LoadingStart", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}
}
