/*
 * Checks the SoundController children that play each kind of sound, named by kind and index,
 * through Playing, which joins the names of the AudioSources currently playing. One test builds a
 * small Report scene and switches the sound settings off and then on; it also pauses, resumes, and
 * picks the alternate controller. The other test follows the menu music across scene loads and
 * after sound is disabled in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class SoundTests : GameTest
{
	static string Playing(SoundController s) => string.Join(",", s.GetComponentsInChildren<AudioSource>().Where(a => a.isPlaying).Select(a => a.name));

	[Fact]
	public void EachKindPlaysUnlessItsSettingIsOffPauseResumesWhatPlayedAndTheAlternateSetIsChosen()
	{
		// A report scene: the voice cue and an enemy-kill effect, each script picking its controller.
		Engine.AddScene("Report", () => { SoundController(); Add<GameOverVoiceController>(Obj("Voice")); Add<PlayEnemyKillSound>(Obj("Kill")); });
		GLOBAL.AUDIO_NEWHIGHSCORE = true;
		foreach (bool off in new[] { true, false })
		{
			// All three settings are first turned off together, so nothing plays. Switched on, the
			// background, the voice cue (Voice4 with AUDIO_NEWHIGHSCORE set) and the kill effect
			// all play.
			GLOBAL.DISABLESOUND = GLOBAL.DISABLESOUND_VOICE = GLOBAL.DISABLESOUND_BG = off;
			Engine.Load("Report");
			SoundController s = Find<SoundController>("SoundController");
			s.StartCoroutine(s.PlaySound_Background(0, 0.2f));
			Engine.Run(0.3f);
			Assert.Equal(off ? "" : "Background0,Voice4,EnemyKill0", Playing(s));
		}
		SoundController sound = Find<SoundController>("SoundController");
		sound.PauseSound();
		Assert.Equal("", Playing(sound));
		// Unpausing resumes what was paused, and starting a new background replaces Background0
		// with Background3.
		sound.UnpauseSound();
		sound.StartCoroutine(sound.PlaySound_Background(3, 0f));
		Engine.Step();
		Assert.Equal("Background3,Voice4,EnemyKill0", Playing(sound));

		PlayerPrefs.SetInt("AlternateVoice", 1);
		Engine.Load("Game");
		Engine.Step(2);
		Assert.Equal("Background0,Voice0", Playing(Find<SoundController>("SoundController_Alternate")));
		Assert.Equal("", Playing(Find<SoundController>("SoundController")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MenuMusicSurvivesSceneLoadsStopsInTheGameAndStaysOffWhenDisabled()
	{
		Engine.Load("LoadingStart");
		Engine.Step(2);
		AudioSource music = Find<AudioSource>("OverallBackgroundSound");
		Assert.Equal("Welcome", Application.loadedLevelName);
		Assert.True(music.isPlaying);
		Engine.Load("Game");
		Assert.False(music.isPlaying);
		Engine.Load("MainMenu");
		Assert.True(music.isPlaying);
		// Assert.Same shows the music object is kept across loads rather than created again.
		Assert.Same(music, Find<AudioSource>("OverallBackgroundSound"));

		Engine.Quit();
		Launch();
		PlayerPrefs.SetInt("DisableSound", 1);
		Engine.Load("LoadingStart");
		Engine.Step(2);
		Engine.Load("MainMenu");
		Assert.False(Find<AudioSource>("OverallBackgroundSound").isPlaying);
		Assert.Empty(Engine.Errors);
	}
}
