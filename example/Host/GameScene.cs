/*
 * Builds the objects of one round and wires their references to each other. Shared templates come
 * first (shine, explosion, wall bounce, multiplier label, missile), then local helpers that
 * capture them: Disk gives each disk the same five template references, and Enemy and Spawner make
 * trigger enemies and their spawn points. The field's colliders, the item objects, the pause layer
 * and the HUD follow. DiskThrower and Controller are added last, so every object they are handed
 * already exists. Most spawn points, the barricades, the firewall, the aim line and the pause
 * layer are switched off here.
 */
using UnityEngine;

/// <summary>
/// The Game scene: one round. The field runs from the interrupt's rest at y -57.1 up to the disk
/// clearer at 62, between walls whose inner faces stand at x = +/-34; the launcher sits at y -52.5
/// with the finish line below it. Menus and HUD buttons lie at z -10, out of the disks' way, and
/// what a difficulty step or a perk switches on starts switched off.
/// </summary>
public static partial class Scenes
{
	/// <summary>A template that is not in the scene.</summary>
	static GameObject Template(string name, string tag = "Untagged")
	{
		GameObject g = Engine.Prefab(name);
		g.tag = tag;
		return g;
	}

	/// <summary>A sphere collider of radius r with a rigidbody, kinematic unless it is a disk.</summary>
	static GameObject Sphere(GameObject g, float r, bool trigger = true)
	{
		Add<SphereCollider>(g, s => { s.radius = r; s.isTrigger = trigger; });
		// One flag drives both settings: a trigger sphere gets a kinematic body, and a solid one
		// gets a dynamic body. Disk is the only caller here that passes false.
		Add<Rigidbody>(g, b => b.isKinematic = trigger);
		return g;
	}

	/// <summary>
	/// The depth is fixed at 1. Boxes are triggers by default; only the two walls and the
	/// DiskClearer pass false and are solid.
	/// </summary>
	static BoxCollider Box(GameObject g, float w, float h, bool trigger = true) => Add<BoxCollider>(g, b => { b.size = new Vector3(w, h, 1f); b.isTrigger = trigger; });

	public static void Game()
	{
		SoundController();
		// Two independent voice sets, "SoundController" and "SoundController_Alternate", each with
		// its own child sound objects.
		SoundController("SoundController_Alternate");

		GameObject shine = Template("ExplosionShine"), explosion = Template("DiskExplosion"), bounce = Template("WallBounce"), label = Template("MultiplierGUI");
		Add<PlayEnemyKillSound>(shine);
		Add<DiskExplosion>(explosion);
		Add<Renderer>(bounce);
		Add<WallBounce>(bounce);
		Add<Renderer>(label);
		// Four vertices and four uvs, as Quad has, but all left at zero instead of the unit
		// square.
		Add<MeshFilter>(label).mesh = new Mesh { vertices = new Vector3[4], uv = new Vector2[4] };
		Add<UVShifting>(label);
		Add<MultiplierGUI>(label);
		GameObject missile = Sphere(Template("Missile", "missile"), 1f);
		Add<Missile>(missile);
		// MissileControl gets the same missile template that every disk and enemy below is handed.
		Add<MissileControl>(Obj("MissileControl"), m => { m.missile = missile; m.explosionShine = shine; });

		// Captures explosion, label, bounce, missile and shine, so it only works once those are
		// made above; it is first called inside DiskThrower's setter.
		GameObject Disk(string name, float r)
		{
			GameObject d = Sphere(Template(name, "disk"), r, false);
			Add<Disk>(d, k => { k.DiskExplosion = explosion; k.multiplierGUI = label; k.wallBounceObject = bounce; k.missile = missile; k.explosionShine = shine; });
			return d;
		}
		GameObject Enemy(string name) => Sphere(Template(name, "enemy"), 2.5f);
		GameObject Spawner(string name, float y, GameObject enemy)
		{
			GameObject s = Obj("EnemySpawnpoint_" + name, 0f, y);
			Add<EnemySpawner>(s, p => p.enemy = enemy);
			// Only "StopStart" starts active. "Standard", "Rabbid", "LittleFriend" and "BlackHole"
			// start inactive and are handed to Controller.
			s.active = name == "StopStart";
			return s;
		}

		GameObject stopStart = Enemy("Enemy_StopStart"), moving = Quad("TextureMove", 0f, 0f, stopStart);
		Add<EnemyAnimation>(moving);
		// TextureStart and TextureMove are both children of the enemy template; only the moving
		// one is animated.
		Add<Enemy_StopStart>(stopStart, e => { e.explosionShine = shine; e.missile = missile; e.textureStart = Quad("TextureStart", 0f, 0f, stopStart); e.textureMove = moving; });
		Spawner("StopStart", 20f, stopStart);
		GameObject standard = Spawner("Standard", 60f, Enemy("Enemy_Standard"));
		// The enemy template is reached back through the spawner's enemy field, because Spawner
		// created it inline.
		Add<Enemy_Standard>(standard.GetComponent<EnemySpawner>().enemy, e => { e.explosionShine = shine; e.missile = missile; });
		GameObject Rabbid(string name)
		{
			GameObject s = Spawner(name, 60f, Enemy("Enemy_" + name));
			// For "LittleFriend" both flags are true and the name given is
			// "EnemySpawnpoint_LittleFriend"; for "Rabbid" both are false and the name is
			// "EnemySpawnpoint_Rabbid".
			Add<Enemy_Rabbid>(s.GetComponent<EnemySpawner>().enemy, r => { r.enemySpawnerObjectName = s.name; r.isLittleFriend = r.shootMissiles = name == "LittleFriend"; r.explosionShine = shine; r.missile = missile; });
			return s;
		}
		GameObject rabbid = Rabbid("Rabbid"), littleFriend = Rabbid("LittleFriend");

		GameObject hole = Template("Enemy_BlackHole_Normal"), warning = Template("Enemy_BlackHole");
		hole.transform.localScale = Vector3.one * 4f;
		Add<SphereCollider>(hole, s => s.isTrigger = true);
		Add<Enemy_BlackHole_Normal>(hole, h => { h.explosionShine = shine; h.missile = missile; });
		Add<Enemy_BlackHole_Shockwave>(Obj("Shockwave", 0f, 0f, hole));
		Add<Enemy_BlackHole_NoRotation>(Obj("Swirl", 0f, 0f, hole));
		Add<SphereCollider>(warning, s => { s.radius = 2.5f; s.isTrigger = true; });
		// The spawner below spawns this warning object, not the hole. The warning holds the hole
		// template and uses shine for both of its shine fields.
		Add<Enemy_BlackHole>(warning, w => { w.enemyBlackHole = hole; w.explosionShine = w.explosionShineInstantiate = shine; });
		GameObject blackHoles = Spawner("BlackHole", 0f, warning);

		// Layout offsets move these; each scrolls up and wraps from 160 to -160.
		GameObject barricades = Obj("Barricades");
		// Gives Barricade1 to Barricade4 at y -100, -60, 20 and 60; each is a 24 by 3 trigger.
		float[] heights = { -100f, -60f, 20f, 60f };
		for (int i = 0; i < 4; i++)
		{
			GameObject b = Quad("Barricade" + (i + 1), 0f, heights[i], barricades);
			Add<Pulsating>(b);
			Box(b, 24f, 3f);
			Add<Barricade>(b);
		}
		// The whole group stays off until Controller, which gets it as parentBarricade, switches
		// it on.
		barricades.SetActiveRecursively(false);

		// Each wall is 1 wide at x ±34.5, so its inner face is at ±34. Being 130 tall around y
		// 2.5, it spans y -62.5 to 67.5.
		foreach (float x in new[] { -34.5f, 34.5f }) Box(Obj("Wall", x, 2.5f), 1f, 130f, false).tag = "wall";
		// Solid and 68 wide, the exact gap between the walls' inner faces; it spans y 64 to 68.
		Add<DiskClearer>(Box(Obj("DiskClearer", 0f, 66f), 68f, 4f, false).gameObject);
		// A trigger spanning y -57 to -55, 69 wide, so it reaches half a unit into each wall.
		Add<EnemyFinish>(Box(Obj("EnemyFinish", 0f, -56f), 69f, 2f).gameObject);
		GameObject firewall = Obj("itemFirewall", 0f, -47f);
		Box(firewall, 69f, 1f);
		Add<ItemFirewall>(firewall);
		// Both DiskThrower and Controller hold the firewall; it starts off.
		firewall.active = false;

		TextMesh itemLabel = Label("ItemTimerGUI", 0f, -45f);
		GameObject interrupt = Obj("ItemInterrupt", 0f, -57.1f);
		interrupt.tag = "interrupt";
		Box(interrupt, 69f, 2f);
		// Kinematic, so the body does not fall or get pushed, while the trigger box detects
		// contacts.
		Add<Rigidbody>(interrupt, b => b.isKinematic = true);
		Add<ItemInterrupt>(interrupt, i => i.itemTimerGUI = itemLabel.gameObject);

		GameObject pie = Quad("ItemGaugePie", 0f, -52.5f), plate = Quad("BackgroundPlate"), over = Quad("GameOverPlane"), bottom = Quad("GameOverBottom", 0f, -57f);
		Add<ItemGauge>(pie);
		Add<BackgroundPlate>(plate);
		// GameOverPlane starts hidden; GameOverBottom, at y -57, is handed to DiskThrower.
		over.active = false;
		string[] colours = { "Green", "Orange", "Blue" };
		var looks = new GameObject[6];
		for (int i = 0; i < 3; i++)
		{
			looks[i] = Quad("DiskThrowerPlane" + colours[i], 0f, -52.5f);
			// Slots 0 to 2 hold the thrower planes and 3 to 5 the matching shockwaves. For
			// example, i = 1 puts the Orange plane in looks[1] and the Orange shockwave in
			// looks[4]; the assignments in DiskThrower's setter rely on this order.
			Add<ItemGaugeShockwave>(looks[i + 3] = Quad("ItemGaugeShockwave" + colours[i], 0f, -52.5f));
		}
		GameObject aim = Obj("itemAimshot"), top = Obj("Line1TopPoint", 0f, -52.5f, aim), junction = Obj("LineRendererJunctionObject", 0f, 0f, aim);
		GameObject line = Quad("LinePlane1", 0f, -52.5f, top);
		Add<LineRendererAnimation>(line);
		// The whole aim line, including the animated plane under Line1TopPoint, starts off and is
		// handed to Controller as itemAimshot.
		aim.SetActiveRecursively(false);

		// The pause layer; its mission group is the round's active-missions group, which Controller
		// fills and hides at Start.
		GameObject pause = Obj("PauseLayer"), head1 = Label("HeadlinePause1", 0f, 45f, pause).gameObject, head2 = Label("HeadlinePause2", 0f, 45f, pause).gameObject;
		GameObject missions = Obj("PauseMissions", 0f, 0f, pause), replay = Button("ButtonReplay", 0f, -20f, pause), confirm = Obj("ReplayConfirmGroup", 0f, -20f, pause);
		for (int i = 1; i <= 3; i++)
		{
			// Rows lie at y 28, 16 and 4, with names such as "2ActiveLabelChallenge".
			Label(i + "ActiveLabelChallenge", 0f, 40f - 12f * i, missions);
			Label(i + "ActiveMissionLabelNumber", -25f, 40f - 12f * i, missions);
			Quad(i + "ActiveMissionStars", 25f, 40f - 12f * i, missions);
		}
		Button("ButtonReplayOK", -10f, -30f, confirm);
		Button("ButtonReplayCancel", 10f, -30f, confirm);
		pause.SetActiveRecursively(false);
		// The order matters: the whole layer is switched off first, then only the mission group
		// and its slots are switched back on.
		missions.SetActiveRecursively(true);
		// Done after all children are parented, so they are built at z 0 and only the layer itself
		// is moved.
		pause.transform.position = new Vector3(0f, 0f, -10f);
		GameObject pauseButton = Button("PauseButton", 28f, 57f);
		// Vector3.back is (0, 0, -1), so the button goes from (28, 57, 0) to (28, 57, -10).
		pauseButton.transform.position += Vector3.back * 10f;

		GameObject hud = Obj("GUI_Top");
		// The Points and Timer labels are made inside the setter and parented to the HUD, at x -20
		// and 20 on y 60.
		Add<GUI_Top>(hud, g => { g.pointsText = Label("Points", -20f, 60f, hud); g.timerText = Label("Timer", 20f, 60f, hud); });
		Add<GameGUI>(Add<GUIText>(Obj("GameGUI")).gameObject);

		GameObject thrower = Obj("DiskThrower", 0f, -52.5f);
		Box(thrower, 8f, 5f);
		Add<DiskThrower>(thrower, t =>
		{
			t.target = thrower.transform; t.itemTimerGUI = itemLabel; t.itemFirewall = firewall; t.itemInterrupt = interrupt; t.GameOverBottom = bottom;
			// The disk templates are made here, when Add runs the setter. The big ones have radius
			// 3.25 and the others 2.5.
			t.disk = Disk("Disk", 2.5f); t.disk2 = Disk("Disk2", 2.5f); t.diskbig = Disk("DiskBig", 3.25f); t.diskbig2 = Disk("DiskBig2", 3.25f); t.powerdisk = Disk("PowerDisk", 2.5f);
			t.Line1TopPoint = top; t.LineRendererJunctionObject = junction; t.LinePlane1 = line;
			t.PauseLayer = pause; t.HeadlinePause1 = head1; t.HeadlinePause2 = head2; t.PauseMissions = missions; t.ReplayButton = replay; t.ReplayConfirmGroup = confirm;
			t.DiskThrowerPlaneGreen = looks[0]; t.DiskThrowerPlaneOrange = looks[1]; t.DiskThrowerPlaneBlue = looks[2];
			t.ItemGaugeShockwaveGreen = looks[3]; t.ItemGaugeShockwaveOrange = looks[4]; t.ItemGaugeShockwaveBlue = looks[5];
		});
		Add<Controller>(Obj("Controller"), c =>
		{
			c.activeMissionsGroup = missions; c.itemFirewall = firewall; c.itemAimshot = aim; c.parentBarricade = barricades;
			// StopStart's spawn point is not handed over; it is the only one already active.
			c.spawnPointStandard = standard; c.spawnPointRabbid = rabbid; c.spawnPointLittleFriend = littleFriend; c.spawnPointBlackHole = blackHoles;
			c.PauseButton = pauseButton; c.BackgroundPlate = plate; c.GameOverPlane = over; c.ItemGaugePie = pie;
		});
	}
}
