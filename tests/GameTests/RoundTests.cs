/*
 * Plays rounds of the Game scene frame by frame through Engine.Step and Engine.Run, aiming disks
 * with mouse clicks and firing items with the space key. After each stage the tests check the
 * GLOBAL and STATS counters. Most tests first tune GLOBAL limits such as MAXENEMYINSTANCES,
 * MAXENEMYCOUNT or the enemy-type settings, so that only the enemy under test appears. They then
 * wait for that enemy by name with Await.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>A round in the Game scene, played with the mouse and the space key.</summary>
public class RoundTests : GameTest, IDisposable
{
	/// <summary>
	/// xUnit disposes the class instance after each test, so every test here also fails if the
	/// engine recorded any error.
	/// </summary>
	public void Dispose() => Assert.Empty(Engine.Errors);

	static GameObject Await(string name, float seconds = 20f)
	{
		// Steps until an object with that name exists or seconds * 30 steps have passed, which is
		// 600 for the default of 20; the result is null if the object never appeared.
		for (int i = 0; i < seconds * 30 && !GameObject.Find(name); i++) Engine.Step();
		return GameObject.Find(name);
	}

	/// <summary>Holds the button aimed at x/y for hold frames (1000 force each), then releases.</summary>
	static void Throw(Vector3 at, int hold = 8) => Engine.Click(at.x, at.y, hold);

	/// <summary>
	/// A key-up of space followed by one step; the tests use it to fire whichever item the gauge
	/// has made ready.
	/// </summary>
	static void Space()
	{
		Engine.KeyUp(KeyCode.Space);
		Engine.Step();
	}

	// Round
	[Fact]
	public void TheRoundResetsShowsTheActiveMissionsAndRaisesItsDifficultyStepByStep()
	{
		SaveGame.SetInt("ACTIVEMISSION1", 3);
		GLOBAL.POINTS = 99;
		// Leftover POINTS and GAMEOVER from an earlier round must be reset by the scene's first
		// step.
		GLOBAL.GAMEOVER = true;
		GLOBAL.ENEMYSTOPSTART = 99; // no early enemy ends the round before level 5
		Engine.Load("Game");
		TextMesh mission = Find<TextMesh>("1ActiveLabelChallenge"), number = Find<TextMesh>("1ActiveMissionLabelNumber"), none = Find<TextMesh>("2ActiveMissionLabelNumber");
		TextMesh score = Find<TextMesh>("Points"), time = Find<TextMesh>("Timer");
		Engine.Step();

		Assert.False(GLOBAL.GAMEOVER);
		Assert.Equal(0, GLOBAL.POINTS);
		Assert.Equal(MissionsListener.GetMissionDescription(3), mission.text);
		// Only slot 1 holds a mission, so slot 2's number label stays empty.
		Assert.Equal(("3", ""), (number.text, none.text));
		Assert.False(GLOBAL.ISCHAMPION);
		Assert.Null(GameObject.Find("PauseMissions"));
		Assert.Null(GameObject.Find("EnemySpawnpoint_Standard"));

		// The timer shows minutes:seconds with one decimal, so 19.8 s in it reads 0:19.8.
		Engine.Run(19.8f);
		Assert.NotNull(GameObject.Find("EnemySpawnpoint_Standard"));
		Assert.Equal((3, 7, 2), (GLOBAL.DIFFICULTYLEVEL, GLOBAL.MAXENEMYINSTANCES, GLOBAL.BASICMULTIPLIER));
		Assert.Equal("Time: 0:19.8", time.text);

		// POINTS is set directly to check the score format; 14.3 s more (34.1 s in all) brings
		// difficulty 5 and multiplier 4.
		GLOBAL.POINTS = 12345;
		Engine.Run(14.3f);
		Assert.Equal((5, 4), (GLOBAL.DIFFICULTYLEVEL, GLOBAL.BASICMULTIPLIER));
		Assert.Equal("Score: 12.345", score.text);
		Assert.Contains("Difficulty: 5", Find<GUIText>("GameGUI").text);
	}

	// Throwing and scoring
	[Fact]
	public void AThrownDiskKillsTheEnemyItIsAimedAtScoresBouncesOffWallsAndNoThirdFlies()
	{
		Engine.Load("Game");
		Engine.Step();
		GLOBAL.MAXENEMYINSTANCES = 1;
		GameObject enemy = Await("Enemy_StopStart(Clone)");
		GLOBAL.MAXENEMYCOUNT = 0; // no other enemy is in the way or ends the round
		// The cast binds before the division, so x is first truncated to an int and then divided
		// by XCOORDINATESFACTOR; for example, x 25.7 with a factor of 10 gives 25 / 10 = 2. This
		// slot must appear in Controller.coordinates only after the kill.
		int slot = (int)enemy.transform.position.x / GLOBAL.XCOORDINATESFACTOR;
		Assert.DoesNotContain(slot, Controller.coordinates);

		Throw(enemy.transform.position);
		Assert.Equal(1, GLOBAL.DISKCOUNT);
		Engine.Run(1f);
		Assert.True(enemy == null);
		Assert.Equal((10, 1, 1), (GLOBAL.POINTS, GLOBAL.ENEMYKILLPERROUND, STATS.ENEMIESKILLED));
		Assert.Contains(slot, Controller.coordinates);

		Engine.Run(2f);
		Assert.Equal(0, GLOBAL.DISKCOUNT);
		int walls = GLOBAL.WALLSHOTSPERROUND;
		// The first of these throws holds for 8 frames and the next two for only 1. Only two disks
		// fly at once, so the third throw is refused. The used count of 3 is the earlier kill
		// throw plus these two.
		Throw(new Vector3(-30f, -40f, 0f));
		Throw(new Vector3(-10f, 0f, 0f), 1);
		Throw(new Vector3(10f, 0f, 0f), 1);
		Assert.Equal((2, 3), (GLOBAL.DISKCOUNT, GLOBAL.DISKSUSEDPERROUND));
		Engine.Run(0.5f);
		Assert.True(GLOBAL.WALLSHOTSPERROUND > walls);

		// straight below the launcher is clamped to an edge, and that disk comes back too
		Engine.Run(7f);
		Assert.Equal(0, GLOBAL.DISKCOUNT);
		Throw(new Vector3(0f, -80f, 0f));
		Assert.Equal(265f, Find<DiskThrower>("DiskThrower").angle);
		Engine.Run(10f); // at the edge's 5 degree slope it climbs the field wall to wall
		Assert.Equal((0, false), (GLOBAL.DISKCOUNT, GLOBAL.GAMEOVER));
	}

	// Items
	[Fact]
	public void TheInterruptSweepsTheFieldAndThreeDisksLastFifteenSeconds()
	{
		Engine.Load("Game");
		TextMesh label = Find<TextMesh>("ItemTimerGUI");
		ItemInterrupt interrupt = Find<ItemInterrupt>("ItemInterrupt");
		Engine.Step();
		// Three enemies are let in, then spawning is stopped so that the sweep's kills can be
		// counted exactly.
		GLOBAL.MAXENEMYINSTANCES = 3;
		while (GLOBAL.ENEMYCOUNT < 3) Engine.Step();
		GLOBAL.MAXENEMYINSTANCES = 0;

		// A gauge of 500 readies the interrupt, 300 a premium item and 100 the three-disk item, as
		// the label texts in these tests show.
		GLOBAL.ITEMGAUGE = 500;
		Engine.Step();
		Assert.Equal("Interrupt ready", label.text);
		Space();
		Engine.Run(0.3f);
		Assert.True(interrupt.start);
		Assert.False(GLOBAL.MISSION25); // judged when the sweep ends
		Engine.Run(1.2f);
		Assert.False(interrupt.start);
		Assert.Equal(-57.1f, interrupt.transform.position.y);
		Assert.Equal((3, 0, 0), (GLOBAL.ENEMYKILLPERROUND, GLOBAL.ENEMYCOUNT, GLOBAL.ACTIVATEDITEM));
		Assert.True(GLOBAL.MISSION25);

		GLOBAL.ITEMGAUGE = 100;
		Engine.Step();
		Assert.Equal("3 Disks ready", label.text);
		// Tapping the thrower fires the ready three-disk item: the gauge empties and the label
		// counts down from 15. MAXDISKCOUNT drops back to 2 between 14.8 s and 15.1 s, and the
		// label hides.
		Tap("DiskThrower");
		Assert.Equal((3, 0, "15"), (GLOBAL.MAXDISKCOUNT, GLOBAL.ITEMGAUGE, label.text));
		Engine.Run(14.8f);
		Assert.Equal(3, GLOBAL.MAXDISKCOUNT);
		Engine.Run(0.3f);
		Assert.Equal(2, GLOBAL.MAXDISKCOUNT);
		Assert.False(label.gameObject.active);
	}

	[Fact]
	public void APremiumItemTakesThreeGaugeUnits()
	{
		Engine.Load("Game");
		TextMesh label = Find<TextMesh>("ItemTimerGUI");
		Engine.Step();
		GLOBAL.ITEMGAUGE = 300;
		Engine.Step();
		Assert.Equal("Item ready", label.text);
		Space();
		// The premium item may be either 3 or 4, so only the range is checked.
		Assert.InRange(GLOBAL.ACTIVATEDITEM, 3, 4);
		Assert.Equal(0, GLOBAL.ITEMGAUGE);
	}

	[Fact]
	public void ASweepThatDestroysMoreThanTenObjectsMissesMission25()
	{
		Engine.Load("Game");
		Engine.Step();
		MissileControl missiles = Find<MissileControl>("MissileControl");
		// Eleven missiles at (0, 20) give the sweep more than ten objects to destroy; the shot
		// count is only bounded, between 11 and 20.
		missiles.InstantiateMissile(missiles.missile, new Vector3(0f, 20f, 0f), 11);
		GLOBAL.ITEMGAUGE = 500;
		Engine.Step();
		Space();
		Engine.Run(1.5f);
		Assert.InRange(GLOBAL.MISSILESSHOTPERROUND, 11, 20);
		Assert.False(GLOBAL.MISSION25);
	}

	// Enemies and missiles
	static GameObject BlackHole()
	{
		// Setting these before Load fits the scene to a single black hole; Await returns it once
		// it spawns, or null after 20 s.
		GLOBAL.ENEMYSTOPSTART = 99;
		GLOBAL.ENEMYBLACKHOLE = 2;
		GLOBAL.MAXENEMYCOUNT = 1; // one hole at a time, so none stands in the throw's way
		Engine.Load("Game");
		return Await("Enemy_BlackHole_Normal(Clone)");
	}

	[Fact]
	public void ABlackHoleCatchesADiskAndExplodesIntoMissilesThatDrainTheGauge()
	{
		GameObject hole = BlackHole();
		// The first disk is caught and held as a child of the hole; the second disk makes the hole
		// explode into 5 missiles.
		Throw(hole.transform.position);
		Engine.Run(1f);
		Assert.Equal(1, GLOBAL.DISKSINBLACKHOLES);
		Assert.Equal("disk", hole.transform.GetComponentsInChildren<Disk>()[0].tag);

		Throw(hole.transform.position);
		Engine.Run(1f);
		Assert.True(hole == null);
		Assert.Equal((0, 1), (GLOBAL.DISKSINBLACKHOLES, GLOBAL.ENEMYKILLBLACKHOLEPERROUND));
		Assert.Equal(5, Find<MissileControl>("MissileControl").allMissiles.Count);

		// Each of the 5 missiles that hits takes MISSILEDAMAGE from the gauge, so 200 falls by 5 *
		// MISSILEDAMAGE within 8 s.
		GLOBAL.ITEMGAUGE = 200;
		Engine.Run(8f);
		Assert.Equal(5, GLOBAL.MISSILESHITPERROUND);
		Assert.Equal(200 - 5 * GLOBAL.MISSILEDAMAGE, GLOBAL.ITEMGAUGE);
	}

	[Fact]
	public void AnInterruptThroughAnEmptyBlackHoleLeavesNoDiskCounted()
	{
		GameObject hole = BlackHole();
		// The sweep destroys the hole before any disk was caught, and DISKSINBLACKHOLES must stay
		// at 0.
		GLOBAL.ITEMGAUGE = 500;
		Engine.Step();
		Space();
		Engine.Run(1.5f);
		Assert.True(hole == null);
		Assert.Equal(0, GLOBAL.DISKSINBLACKHOLES);
	}

	// Barricades
	[Fact]
	public void BarricadesStartAtTheirLayoutOffsetAndOnceSolidStopDisksButNotPowerDisks()
	{
		GLOBAL.BARRICADESPOSITION = 3;
		GLOBAL.ENEMYSTOPSTART = 99;
		GLOBAL.ENEMYBARRICADE = 2;
		Engine.Load("Game");
		// After 8.6 s the barricades are placed; a further 5.1 s makes them solid, after which a
		// plain disk aimed at the origin is destroyed on them.
		Engine.Run(8.6f);
		Assert.Equal(new Vector3(0f, -151f, 10f), Await("Barricade4").transform.position); // 60 + 109 wraps past 160
		Assert.Equal(9f, GameObject.Find("Barricade1").transform.position.y);

		Engine.Run(5.1f);
		Throw(Vector3.zero);
		Engine.Run(1f);
		Assert.Equal((0, 1), (GLOBAL.DISKCOUNT, GLOBAL.DISKSDESTROYEDONBARRICADESPERROUND));

		Throw(Vector3.zero);
		// Disk2(Clone) is the disk just thrown; as a power disk it is not stopped, the count rises
		// from 1 to 3, and mission 23 is completed.
		GameObject.Find("Disk2(Clone)").GetComponent<Disk>().powerDisk = true;
		Engine.Run(1f);
		Assert.Equal(3, GLOBAL.DISKSDESTROYEDONBARRICADESPERROUND);
		Assert.True(GLOBAL.MISSION23);
	}

	// Pause
	[Fact]
	public void PauseStopsTimeAndReplayGoesToTheTutorialBeforeAnyFinishedGame()
	{
		Engine.Load("Game");
		Engine.Step();
		Tap("PauseButton");
		Assert.True(GLOBAL.GAMEPAUSED);
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("PauseLayer/HeadlinePause2"));
		// Time.time staying fixed over 10 steps shows that game time is frozen while paused.
		float time = Time.time;
		Engine.Step(10);
		Assert.Equal(time, Time.time);

		Tap("PauseButton");
		Assert.Equal((false, 1f), (GLOBAL.GAMEPAUSED, Time.timeScale));
		Assert.Null(GameObject.Find("PauseLayer"));

		Tap("PauseButton");
		// Cancel must keep the pause menu open, so Replay can be tapped again; OK then unpauses
		// and, with no finished game, loads Tutorial.
		Tap("ButtonReplay");
		Tap("ButtonReplayCancel");
		Tap("ButtonReplay");
		Tap("ButtonReplayOK");
		Assert.Equal(("Tutorial", false, 1f), (Application.loadedLevelName, GLOBAL.GAMEPAUSED, Time.timeScale));
	}

	[Fact]
	public void ReplayAfterOneFinishedGameGoesToTheItemMenu()
	{
		STATS.GAMESPLAYED = 1;
		Engine.Load("Game");
		Engine.Step();
		Tap("PauseButton");
		Tap("ButtonReplay");
		Tap("ButtonReplayOK");
		Assert.Equal("ItemMenu", Application.loadedLevelName);
	}

	// Game over
	[Fact]
	public void AnEnemyAtTheFinishEndsTheRoundAndGameOverLoadsAfterTheVoice()
	{
		Engine.Load("Game");
		// With no GLOBAL limits changed, waits at most 30 * 60 steps for the round to end on its
		// own.
		for (int i = 0; i < 30 * 60 && !GLOBAL.GAMEOVER; i++) Engine.Step();
		Assert.True(GLOBAL.GAMEOVER);
		Engine.Step(2);
		Assert.Null(GameObject.Find("PauseButton"));
		Assert.Null(GameObject.Find("DiskThrower"));
		Assert.True(Find<AudioSource>("SoundController/Background3").isPlaying);

		// The GameOver voice starts by 3.3 s, and the GameOver scene loads only in the 0.3 s after
		// it.
		Engine.Run(3.3f);
		Assert.True(Find<AudioSource>("SoundController/Voice1").isPlaying);
		Assert.DoesNotContain("GameOver", Engine.LevelsLoaded);
		Engine.Run(0.3f);
		Assert.Equal("GameOver", Application.loadedLevelName);
	}
}
