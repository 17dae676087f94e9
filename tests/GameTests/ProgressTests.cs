/*
 * Builds the progress screens by hand from quads, labels and buttons: GameOver2, ProCamp,
 * GameOver3, GameOver4 and Missions. It then checks their titles, lit stars, mission slots and the
 * scenes their buttons load. StarGroups and ActiveSlots build the star groups and mission slots
 * that several screens share. Lit and Shown read state only through object names and paths, so
 * those names must match what the controllers look up. The last test checks the count and timer
 * formats of StatsTextFromVariable.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scenes;

public class ProgressTests : GameTest
{
	/// <summary>Stars/Level1..9, each out of view (z 10) with LevelNStar1..k, k its level's XP span.</summary>
	static void StarGroups()
	{
		// Each group starts at z 10, and the tests read z 0 as that level's group being shown. A
		// group gets one star per XP point between its level's threshold and the next level's, as
		// MissionsListener.GetLevelXP reports them.
		GameObject stars = Obj("Stars");
		for (int l = 1; l <= 9; l++)
		{
			GameObject group = Obj("Level" + l, 0f, 0f, stars);
			group.transform.localPosition = new Vector3(0f, 0f, 10f);
			for (int k = 1; k <= MissionsListener.GetLevelXP(l + 1) - MissionsListener.GetLevelXP(l); k++) Add<Stars>(Quad("Level" + l + "Star" + k, 0f, 0f, group));
		}
	}

	/// <summary>The three active mission slots under ActiveMissions, and the champion plane.</summary>
	static (GameObject active, GameObject champion) ActiveSlots()
	{
		GameObject active = Obj("ActiveMissions");
		for (int i = 1; i <= 3; i++)
		{
			foreach (string part in new[] { "ActiveMissionStatusGreen", "ActiveMissionStatusRed", "ActiveMissionNew", "ActiveMissionStars" }) Quad(i + part, 0f, 0f, active);
			Label(i + "ActiveLabelChallenge", 0f, 0f, active);
		}
		return (active, Obj("ChampionPlane"));
	}

	static bool Shown(string name) => GameObject.Find(name) != null;
	/// <summary>
	/// A star counts as lit when its texture offset y is -0.75.
	/// </summary>
	static bool Lit(string path) => GameObject.Find(path).renderer.material.mainTextureOffset.y == -0.75f;

	[Fact]
	public void ReportProgressLightsNewStarsOneASecondLevelsUpAndCrownsTheChampion()
	{
		Engine.AddScene("GameOver2", () =>
		{
			SoundController();
			StarGroups();
			var (active, champion) = ActiveSlots();
			Add<GameOver2Interface>(Obj("GameOver2Interface"), g => { g.playerTitle = Label("PlayerTitle"); g.activeMissions = active; g.championPlane = champion; });
		});
		SaveGame.SetInt("ACTIVEMISSION1", 1);
		// XP rises from 7 to 9 across a level boundary. Level2Star4 is lit at once and Level2Star5
		// a second later with a sound. Then the title changes from Hobbyist to Enthusiast and
		// level 3's group moves to z 0.
		GLOBAL.OLDXP = 7; STATS.XP = 9;
		Engine.Load("GameOver2");
		GameObject.Find("2ActiveMissionStars").name = "NoStars"; // an empty slot whose stars the scene lacks
		Engine.Step();
		TextMesh title = Find<TextMesh>("PlayerTitle");
		Assert.Equal("Hobbyist", title.text);
		Assert.True(Lit("Stars/Level2/Level2Star4") && !Lit("Stars/Level2/Level2Star5"));
		Assert.False(Shown("ChampionPlane"));
		// Each new star takes about a second, so a 1.1 s run lights the next one.
		Engine.Run(1.1f);
		Assert.True(Lit("Stars/Level2/Level2Star5") && Find<AudioSource>("Other0").isPlaying);
		Engine.Run(1f);
		Assert.Equal("Enthusiast", title.text);
		Assert.Equal(0f, GameObject.Find("Stars/Level3").transform.localPosition.z);
		Assert.True(Find<AudioSource>("Voice0").isPlaying);
		// The last point lights Level3Star1, and afterwards OLDXP has been raised to the current
		// XP.
		Engine.Run(3.6f);
		Assert.True(Lit("Stars/Level3/Level3Star1") && !Lit("Stars/Level3/Level3Star2"));
		Assert.Equal(9, GLOBAL.OLDXP);

		// Going from 84 to 85 gives the Champion title. The champion plane appears, a voice plays
		// and the active mission labels are hidden.
		GLOBAL.OLDXP = 84; STATS.XP = 85;
		Engine.Load("GameOver2");
		Engine.Run(2.3f);
		Assert.Equal("Champion", Find<TextMesh>("PlayerTitle").text);
		Assert.True(Shown("ChampionPlane") && !Shown("1ActiveLabelChallenge") && Find<AudioSource>("Voice1").isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ProCampShowsTitleAndStarsOfTheXpAndItsButtonsLoadTheirScenes()
	{
		Engine.AddScene("ProCamp", () =>
		{
			StarGroups();
			GameObject[] b = Enumerable.Range(1, 3).Select(i => Button("Button" + i, 0f, 10f * i)).ToArray();
			Add<ProCampController>(Sound(Obj("ProCamp")).gameObject, p => { p.Button1 = b[0]; p.Button2 = b[1]; p.Button3 = b[2]; p.FadeOutObject = Fader(); p.playerTitle = Label("PlayerTitle"); });
		});
		// With XP 10 the screen shows Enthusiast with Level3Star2 lit and Level3Star3 unlit. The
		// scene is loaded again for each button, because each tap leaves it.
		STATS.XP = 10;
		foreach (var (button, level) in new[] { ("Button1", "Stats"), ("Button2", "Social"), ("Button3", "Credits") })
		{
			Engine.Load("ProCamp");
			Engine.Step();
			Assert.Equal("Enthusiast", Find<TextMesh>("PlayerTitle").text);
			Assert.True(Lit("Stars/Level3/Level3Star2") && !Lit("Stars/Level3/Level3Star3"));
			Assert.Equal(0f, GameObject.Find("Stars/Level3").transform.localPosition.z);
			Tap(button);
			Engine.Run(0.6f);
			Assert.Equal(level, Application.loadedLevelName);
		}
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TipsAfterARoundShowOneRandomPageAndTheirButtonsLoadOn()
	{
		Engine.AddScene("GameOver3", () =>
		{
			GameObject[] b = { Button("ButtonMenu", -20f, -40f), Button("ButtonReplay", 0f, -40f), Button("ButtonRight", 20f, -40f) };
			Add<GameOver3Controller>(Obj("GameOver3Controller"), c => { c.ButtonMenu = b[0]; c.ButtonReplay = b[1]; c.ButtonRight = b[2]; c.FadeOutObject = Fader(); });
		});
		Engine.AddScene("GameOver4", () =>
		{
			// All five pages start at y 100, and the interface moves exactly one of them to y 0.
			for (int i = 1; i <= 5; i++) Label("Page" + i, 0f, 100f);
			Add<GameOver4Interface>(Obj("GameOver4Interface"), g => g.Tips = 5);
			GameObject menu = Button("ButtonMenu", -20f, -40f), play = Button("ButtonPlay", 20f, -40f), controller = Obj("GameOver4Controller");
			Sound(controller);
			Add<GameOver4Controller>(controller, c => { c.ButtonMenu = menu; c.ButtonPlay = play; c.FadeOutObject = Fader(); });
		});
		Engine.Load("GameOver3");
		// Right loads GameOver4 at once, with no run in between, whereas Menu below waits for a
		// fade.
		Tap("ButtonRight");
		Assert.Equal("GameOver4", Application.loadedLevelName);
		Engine.Step();
		Assert.Single(Enumerable.Range(1, 5), i => GameObject.Find("Page" + i).transform.position.y == 0f);
		Tap("ButtonPlay");
		Engine.Run(0.6f);
		Assert.Equal("ItemMenu", Application.loadedLevelName);

		Engine.Load("GameOver3");
		Tap("ButtonMenu");
		Assert.Equal("GameOver3", Application.loadedLevelName);
		Engine.Run(0.6f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void MissionsScreenShowsActiveSlotsEveryMissionAndTheChampionWhenNoneIsActive()
	{
		Engine.AddScene("Missions", () =>
		{
			var (active, champion) = ActiveSlots();
			for (int a = 1; a <= GLOBAL.MISSIONS; a++)
			{
				foreach (string part in new[] { "MissionStatusGreen", "MissionStatusRed", "MissionStars" }) Quad(a + part);
				Label(a + "LabelChallenge");
			}
			Add<MissionsContentController>(Obj("MissionsContentController"), m => { m.activeMissions = active; m.championPlane = champion; });
		});
		// Slot 1 holds mission 4, marked done. Slot 2 holds mission 5, which is not done. Slot 3
		// is empty.
		SaveGame.SetInt("ACTIVEMISSION1", 4); SaveGame.SetInt("ACTIVEMISSION2", 5); SaveGame.SetInt("MISSION4", 1);
		Engine.Load("Missions");
		Engine.Step();
		Assert.True(Shown("1ActiveMissionStatusGreen") && !Shown("1ActiveMissionStatusRed"));
		Assert.Equal(MissionsListener.GetMissionDescription(4), Find<TextMesh>("1ActiveLabelChallenge").text);
		Assert.True(!Shown("2ActiveMissionStatusGreen") && Shown("2ActiveMissionStatusRed"));
		// An empty slot hides its status planes and its stars.
		Assert.True(!Shown("3ActiveMissionStatusGreen") && !Shown("3ActiveMissionStatusRed") && !Shown("3ActiveMissionStars"));
		Assert.False(Shown("ChampionPlane"));
		Assert.True(Shown("4MissionStatusGreen") && Shown("5MissionStatusRed") && !Shown("5MissionStatusGreen"));
		Assert.All(Enumerable.Range(1, GLOBAL.MISSIONS), a => Assert.Equal(MissionsListener.GetMissionDescription(a), Find<TextMesh>(a + "LabelChallenge").text));
		Assert.Equal(0.25f, Find<Renderer>("7MissionStars").material.mainTextureOffset.y);

		// With both slots cleared no mission is active, so ActiveMissions is hidden and the
		// champion plane is shown.
		SaveGame.SetInt("ACTIVEMISSION1", 0); SaveGame.SetInt("ACTIVEMISSION2", 0);
		Engine.Load("Missions");
		GameObject.Find("1ActiveMissionStars").name = "NoStars"; // an empty slot whose stars the scene lacks
		Engine.Step();
		Assert.True(Shown("ChampionPlane") && !Shown("ActiveMissions"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StatsLabelsShowGroupedCountsAndTimes()
	{
		SaveGame.SetInt("ENEMIESKILLED", 1234);
		SaveGame.SetFloat("TIME", 122.6f);
		TextMesh kills = Add<StatsTextFromVariable>(Label("Kills").gameObject, s => s.variable = "ENEMIESKILLED").GetComponent<TextMesh>();
		TextMesh time = Add<StatsTextFromVariable>(Label("Time").gameObject, s => { s.variable = "TIME"; s.type = "float"; s.isTimerVariable = true; }).GetComponent<TextMesh>();
		Engine.Step();
		// Counts are grouped with a dot every three digits, so 1234 becomes 1.234. A timer float
		// shows minutes, seconds and tenths, so 122.6 s becomes 2:02.6.
		Assert.Equal("1.234", kills.text);
		Assert.Equal("2:02.6", time.text);
	}
}
