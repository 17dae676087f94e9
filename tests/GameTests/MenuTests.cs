/*
 * Drives the menu scenes with taps, typed text and frame steps, then checks what they load, show
 * and store. Settings builds a Settings scene by hand and wires its controllers to the buttons and
 * label it creates. The other scenes come from the builders registered at launch. A tap on a
 * button that fades out is followed by Engine.Run long enough for the fade to finish before the
 * loaded level is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class MenuTests : GameTest
{
	/// <summary>Settings: toggle pairs and reset in the normal view, OK/Cancel in the warning view, a name field.</summary>
	internal static void Settings()
	{
		GameObject normal = Obj("ViewNormal"), warning = Obj("ViewWarning");
		// SelectMany yields the On button and then the Off button for each name. Both buttons of a
		// pair sit at the same spot, at y 30, 22, 14 and 6, so toggles[2i] is On and toggles[2i+1]
		// is Off. A tap there hits whichever button of the pair is shown.
		GameObject[] toggles = new[] { "Sound", "SoundEffects", "Voice", "VoiceAlternate" }
			.SelectMany((t, i) => new[] { Button("Button" + t + "On", 0f, 30f - 8f * i, normal), Button("Button" + t + "Off", 0f, 30f - 8f * i, normal) }).ToArray();
		Button("ButtonResetGameOn", 0f, -10f, normal);
		Button("ButtonResetGameCenterOn", 0f, -20f, normal);
		Button("ButtonEditPlayerName", 0f, 40f, normal);
		Button("ButtonOK", -20f, 0f, warning); Button("ButtonCancel", 20f, 0f, warning);
		TextMesh name = Label("PlayerName", 0f, 40f);
		GameObject menu = Obj("SubMenuController");
		Sound(menu);
		Add<SubMenuController>(menu, s => { s.ButtonMenu = Button("ButtonMenu", -25f, -45f); s.FadeOutObject = Fader(); });
		GameObject settings = Obj("SettingsController");
		Sound(settings);
		Add<SettingsController>(settings, s =>
		{
			s.subMenuController = menu; s.viewNormal = normal; s.viewWarning = warning; s.playerName = name;
			s.buttonSoundOn = toggles[0]; s.buttonSoundOff = toggles[1]; s.buttonSoundEffectsOn = toggles[2]; s.buttonSoundEffectsOff = toggles[3];
			s.buttonVoiceOn = toggles[4]; s.buttonVoiceOff = toggles[5]; s.buttonVoiceAlternateOn = toggles[6]; s.buttonVoiceAlternateOff = toggles[7];
		});
	}

	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// Reads the x of the mesh's first UV, which the tests use to tell a button's pressed or locked
	/// frame.
	/// </summary>
	static float U(string name) => Find<MeshFilter>(name).mesh.uv[0].x;

	[Fact]
	public void PlayerNameIsCutAt16CharactersAndAnEmptyEntryIsSavedAsPlayer()
	{
		Engine.Load("Welcome");
		Tap("ButtonEditPlayerName");
		// Thirty-one characters are typed, and both the label and the PlayerName pref keep only
		// the first 16.
		Engine.Type("Alexandros the Great of Macedon");
		Engine.Step();
		Assert.Equal("Alexandros the G", Find<TextMesh>("PlayerName").text);
		Assert.Equal("Alexandros the G", PlayerPrefs.GetString("PlayerName"));

		Engine.AddScene("Settings", Settings);
		Engine.Load("Settings");
		Engine.Step();
		Assert.Equal("Alexandros the G", Find<TextMesh>("PlayerName").text);
		Tap("ButtonEditPlayerName");
		Engine.Type("");
		Engine.Step();
		Assert.Equal("Player", Find<TextMesh>("PlayerName").text);
		Assert.Equal("Player", PlayerPrefs.GetString("PlayerName"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MainMenuButtonsFadeAndLoadTheirSceneByGamesPlayedAndOnlyTheFirstTapActs()
	{
		// GAMESPLAYED picks the target scene. At 0, Play goes to Tutorial and Missions to
		// MissionsEmpty; at 1, they go to ItemMenu and Missions.
		foreach (var (played, button, level) in new[] { (0, "ButtonPlay", "Tutorial"), (1, "ButtonPlay", "ItemMenu"), (0, "ButtonMissions", "MissionsEmpty"), (1, "ButtonMissions", "Missions") })
		{
			STATS.GAMESPLAYED = played;
			Engine.Load("MainMenu");
			Tap(button);
			// The tapped button's UV x becomes 0.5 at once, but the scene only changes after the
			// 0.6 s run.
			Assert.Equal(0.5f, U(button));
			// A second tap during the fade has no effect. The level is still MainMenu now, it
			// becomes the first button's target after the run, and Tips is never loaded.
			Tap("ButtonHints");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Engine.Run(0.6f);
			Assert.Equal(level, Application.loadedLevelName);
		}
		Assert.DoesNotContain("Tips", Engine.LevelsLoaded);

		Engine.Load("MainMenu");
		Tap("ButtonGameCenterAchievements");
		// Before sign-in the achievements button logs nothing. After Authenticate sets
		// authenticated, the same tap logs the list that ShowAchievementsUI prints.
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Game Center achievements"));
		Social.localUser.Authenticate(null);
		Tap("ButtonGameCenterAchievements");
		Assert.Contains(Engine.Log, l => l.StartsWith("Game Center achievements"));
		Tap("ButtonHints");
		Engine.Run(0.6f);
		Assert.Equal("Tips", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PagedScreenShowsOnePageAndStopsAtBothEndsAndMenuGoesBack()
	{
		Paged(4, "ProCamp");
		Engine.Step();
		string Page() => Find<TextMesh>("Paging").text;
		// Left on the first page leaves the screen at 1 / 4.
		Tap("ButtonLeft"); Engine.Run(0.2f);
		Assert.Equal("1 / 4", Page());
		Tap("ButtonRight"); Engine.Run(0.2f);
		Assert.Equal("2 / 4", Page());
		// The shown page sits at y 0 and every other page at y 100.
		Assert.Equal(new[] { 100f, 0f, 100f, 100f }, Enumerable.Range(1, 4).Select(i => GameObject.Find("Page" + i).transform.position.y));
		// Three more Right taps from page 2 would pass page 4, but paging stops at 4 / 4.
		for (int i = 0; i < 3; i++) { Tap("ButtonRight"); Engine.Run(0.2f); }
		Assert.Equal("4 / 4", Page());
		Tap("ButtonMenu");
		Engine.Run(0.6f);
		Assert.Equal("ProCamp", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SettingsTogglesFlipPersistAndStopTheMusicAndResetAsksFirst()
	{
		Engine.AddScene("Settings", Settings);
		// The music object is created and stepped before Settings loads, and the test expects it
		// to still be playing after the load.
		AudioSource music = Sound(Obj("OverallBackgroundSound"), 120f);
		Add<OverallBackgroundSound>(music.gameObject);
		Engine.Step();
		Engine.Load("Settings");
		Engine.Step();
		Assert.True(music.isPlaying);

		// Each tap hits the button of its pair that is shown now and writes 1 to the matching
		// pref. For the alternate voice that means tapping Off sets AlternateVoice to 1.
		Tap("ButtonSoundOn"); Tap("ButtonSoundEffectsOn"); Tap("ButtonVoiceOn"); Tap("ButtonVoiceAlternateOff");
		Assert.False(music.isPlaying);
		Assert.True(GLOBAL.DISABLESOUND_BG && GLOBAL.DISABLESOUND && GLOBAL.DISABLESOUND_VOICE);
		string[] prefs = { "DisableSound", "DisableSoundEffects", "DisableVoice", "AlternateVoice" };
		Assert.All(prefs, p => Assert.Equal(1, PlayerPrefs.GetInt(p)));
		Engine.Load("Settings");
		Engine.Step();
		// After a reload the other button of each pair is shown, which proves the prefs were read
		// back.
		Assert.True(new[] { "ButtonSoundOff", "ButtonSoundEffectsOff", "ButtonVoiceOff", "ButtonVoiceAlternateOn" }.All(Shown));
		Tap("ButtonSoundOff"); Tap("ButtonSoundEffectsOff"); Tap("ButtonVoiceOff"); Tap("ButtonVoiceAlternateOn");
		Assert.True(music.isPlaying);
		Assert.False(GLOBAL.DISABLESOUND_BG || GLOBAL.DISABLESOUND || GLOBAL.DISABLESOUND_VOICE);
		Assert.All(prefs, p => Assert.Equal(0, PlayerPrefs.GetInt(p)));

		SaveGame.SetInt("XP", 5);
		SaveGame.Save();
		// Reset swaps the normal view for the warning view. Cancel brings the normal view back and
		// keeps default.sav; OK deletes it and loads LoadingStart.
		Tap("ButtonResetGameOn");
		Assert.False(Shown("ButtonSoundOn"));
		Tap("ButtonCancel");
		Assert.True(Shown("ButtonSoundOn") && !Shown("ButtonOK") && SaveGame.Exists("default.sav"));
		Tap("ButtonResetGameOn"); Tap("ButtonOK");
		Assert.False(SaveGame.Exists("default.sav"));
		Assert.Contains("LoadingStart", Engine.LevelsLoaded);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PerkPickerTogglesUnlockedPerksIgnoresLockedOnesAndStartsOrGoesBack()
	{
		GLOBAL.STARTUPITEM3_UNLOCKED = 1;
		GLOBAL.FIRSTPLAY = true;
		Engine.Load("ItemMenu");
		Tap("ButtonAimShot");
		Assert.True(GLOBAL.STARTUPITEM3);
		// The unlocked perk's tap sets STARTUPITEM3 and moves its UV x to 0.5. The next tap turns
		// both back.
		Assert.Equal(0.5f, U("ButtonAimShot"));
		Engine.Click(-15f, -1.5f); // where the button and its label plane overlap: one toggle
		Assert.False(GLOBAL.STARTUPITEM3);
		Assert.Equal(0f, U("ButtonAimShot"));
		// Firewall is locked here, so the tap leaves STARTUPITEM1 false and its UV x reads 2.
		Tap("ButtonFirewall");
		Assert.False(GLOBAL.STARTUPITEM1);
		Assert.Equal(2f, U("ButtonFirewall"));
		Tap("ButtonStart");
		Engine.Run(0.6f);
		Assert.Equal("Game", Application.loadedLevelName);
		// Starting the game sets BARRICADESPOSITION within 1 to 6 and clears FIRSTPLAY.
		Assert.InRange(GLOBAL.BARRICADESPOSITION, 1, 6);
		Assert.False(GLOBAL.FIRSTPLAY);

		Engine.Load("ItemMenu");
		Tap("ButtonBack");
		Engine.Run(0.6f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TutorialSwapsRightForStartOnPage6AndStartLoadsTheGameAsFirstPlay()
	{
		Engine.Load("Tutorial");
		Engine.Step();
		Assert.False(Shown("ButtonStart"));
		// Five Right taps go from page 1 to page 6, where Right is hidden and Start appears.
		for (int i = 0; i < 5; i++) { Tap("ButtonRight"); Engine.Run(0.2f); }
		Assert.Equal("6 / 6", Find<TextMesh>("Paging").text);
		Assert.False(Shown("ButtonRight"));
		Tap("ButtonStart");
		Engine.Run(0.6f);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.True(GLOBAL.FIRSTPLAY);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SocialButtonsOpenTheirAddresses()
	{
		string[] buttons = { "ButtonTwitter", "ButtonFacebook", "ButtonPelsaVo", "ButtonNorteto", "ButtonMail" };
		// The buttons are stacked 10 units apart so that each tap hits only one of them.
		for (int i = 0; i < buttons.Length; i++) Button(buttons[i], 0f, 10f * i);
		Add<SocialController>(Obj("SocialController"));
		foreach (string b in buttons) Tap(b);
		// OpenedUrls is expected to keep the order of the taps.
		Assert.Equal(new[] { "http://twitter.com/lorvono", "http://fb.me/lorvono", "http://www.lorvono.example/", "http://www.norteto.example/", "mailto:feedback@lorvono.example" }, Engine.OpenedUrls);
	}

	[Fact]
	public void ScreenEffectsChangeAlphaUvsScaleAndRemoveOrLoadOnTime()
	{
		FadeInOut fade = Fader().GetComponent<FadeInOut>();
		UVShifting uv = Add<UVShifting>(Quad("Shifted"));
		Material pulse = Add<Pulsating>(Quad("Pulse"), p => { p.minAlpha = 0.5f; p.alphaChange = 0.25f; }).renderer.material;
		GameObject boom = Obj("Boom"), popup = Obj("Popup");
		Add<DiskExplosion>(boom); Add<MultiplierGUI>(popup);
		// Pulsating with a minimum of 0.5 and a step of 0.25 gives alphas of 0.75, 0.5, 0.75, 1
		// and 0.75 over five frames, turning back at each bound.
		var alphas = Enumerable.Range(0, 5).Select(_ => { Engine.Step(); return pulse.color.a; }).ToArray();
		Assert.Equal(new[] { 0.75f, 0.5f, 0.75f, 1f, 0.75f }, alphas);
		Assert.True(boom.transform.localScale.x > 1.2f);

		uv.Set(0.25f, 0.5f); uv.Set(0.5f, 0f);
		Assert.Equal(new Vector2(1.5f, 1f), Find<MeshFilter>("Shifted").mesh.uv[3]);
		// After 2 s, DiskExplosion and MultiplierGUI have removed their objects and the fade-in
		// has brought the GUI alpha to 0. fadeOut then raises it to 1 within 2.1 s.
		Engine.Run(2f);
		Assert.True(boom == null && popup == null);
		Assert.Equal(0f, GUI.color.a);
		fade.fadeOut();
		Engine.Run(2.1f);
		Assert.Equal(1f, GUI.color.a);

		Add<ProceedLevel>(Obj("Proceed"), p => { p.delay = 1f; p.levelname = "Credits"; });
		// With a delay of 1, nothing is loaded at 0.9 s, and Credits is loaded by 1.1 s.
		Engine.Run(0.9f);
		Assert.Equal("", Application.loadedLevelName);
		Engine.Run(0.2f);
		Assert.Equal("Credits", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}
}
