/*
 * Boots the game from LoadingStart twice on one data folder and checks the save store along the
 * way. The first launch writes default.sav and goes to Welcome. The second launch reads the saved
 * values back into the game's statics and goes to MainMenu. Two smaller tests cover saving,
 * reloading and deleting single values, and the encryption round trip.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootAndSaveTests : GameTest
{
	[Fact]
	public void FirstLaunchWritesADefaultSaveAndWelcomesALaterLaunchLoadsItAndGoesToTheMainMenu()
	{
		Engine.Load("LoadingStart");
		Engine.Step(2);

		Assert.Equal("Welcome", Application.loadedLevelName);
		Assert.True(File.Exists(Path.Combine(data, "default.sav")));
		// Clearing the in-memory values before Load means the checks below can only pass from what
		// default.sav holds on disk, not from what the boot left in memory.
		SaveGame.DeleteAll();
		SaveGame.Load();
		Assert.Equal(10000, SaveGame.GetInt("VERSION"));
		for (int i = 1; i <= 50; i++) Assert.Equal(0, SaveGame.GetInt("MISSION" + i, -1));
		Assert.Equal(new[] { 1, 2, 3 }, new[] { SaveGame.GetInt("ACTIVEMISSION1"), SaveGame.GetInt("ACTIVEMISSION2"), SaveGame.GetInt("ACTIVEMISSION3") });
		Assert.Equal(0, STATS.XP);
		Assert.True(Social.localUser.authenticated);
		Assert.Empty(Engine.Errors);

		SaveGame.SetInt("XP", 12);
		SaveGame.SetInt("HIGHSCORE", 4321);
		SaveGame.SetInt("PERK_AIMSHOT_UNLOCKED", 1);
		SaveGame.Save();
		PlayerPrefs.SetInt("DisableSound", 1);
		Engine.Quit();
		// Launch restores the launch-time statics but keeps the same data folder, so the second
		// boot finds the save written above.
		Launch();
		Engine.Load("LoadingStart");
		Engine.Step(2);

		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(12, STATS.XP);
		Assert.Equal(4321, STATS.HIGHSCORE);
		Assert.Equal(1, GLOBAL.STARTUPITEM3_UNLOCKED);
		Assert.True(GLOBAL.DISABLESOUND_BG);
		Assert.False(GLOBAL.DISABLESOUND);
	}

	[Fact]
	public void SavedValuesAreReadBackAfterARestartAndDeleteRemovesTheFile()
	{
		SaveGame.SetInt("KILLS", 7);
		SaveGame.SetFloat("TIME", 61.5f);
		SaveGame.SetString("NAME", "Ajax");
		SaveGame.Save();
		SaveGame.DeleteAll();
		SaveGame.Load();

		Assert.Equal(7, SaveGame.GetInt("KILLS"));
		Assert.Equal(61.5f, SaveGame.GetFloat("TIME"));
		Assert.Equal("Ajax", SaveGame.GetString("NAME"));

		SaveGame.DeleteSaveFile("default.sav");
		Assert.False(SaveGame.Exists("default.sav"));
		// Once the file is deleted, a key that is no longer present reads as 0.
		Assert.Equal(0, SaveGame.GetInt("KILLS"));
	}

	[Fact]
	public void EncryptThenDecryptGivesTheTextBack()
	{
		string secret = Encryption.Encrypt("HIGHSCORE=12345");
		Assert.NotEqual("HIGHSCORE=12345", secret);
		Assert.Equal("HIGHSCORE=12345", Encryption.Decrypt(secret));
	}
}
