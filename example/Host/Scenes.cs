/*
 * Provides the helpers all scene builders share and the menu scenes' builders. Obj makes a placed
 * object, Add attaches and configures a component, Quad and Label build on Obj, and Button builds
 * on Quad. RegisterAll gives each scene name its builder, so a scene name passed to Engine.Load or
 * LoadLevel must match one registered here. Each builder configures components through Add's
 * setter before it moves on.
 */
using System;
using UnityEngine;

/// <summary>
/// The engine's part of loading a scene: each builder makes the objects that scene holds, with the
/// names the scripts look up and the fields the scene would set. Missing art is a blank placeholder.
/// </summary>
public static partial class Scenes
{
	public static GameObject Obj(string name, float x = 0f, float y = 0f, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		// The z coordinate is always 0; callers that need depth move the object afterwards.
		g.transform.position = new Vector3(x, y, 0f);
		return g;
	}

	public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
	{
		T c = g.AddComponent<T>();
		// The setter runs right after the component is attached and before Add returns. A null
		// setter leaves the defaults.
		set?.Invoke(c);
		return c;
	}

	/// <summary>A blank quad: four vertices and their uvs.</summary>
	public static GameObject Quad(string name, float x = 0f, float y = 0f, GameObject parent = null)
	{
		GameObject g = Obj(name, x, y, parent);
		Add<Renderer>(g);
		// Corners at ±1 make a 2 by 2 square with uvs running 0 to 1.
		Add<MeshFilter>(g).mesh = new Mesh
		{
			vertices = new[] { new Vector3(-1f, -1f, 0f), new Vector3(1f, -1f, 0f), new Vector3(-1f, 1f, 0f), new Vector3(1f, 1f, 0f) },
			uv = new[] { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) },
		};
		return g;
	}

	/// <summary>A tappable button: a quad with UVShifting and a box collider of w x h.</summary>
	public static GameObject Button(string name, float x, float y, GameObject parent = null, float w = 8f, float h = 4f)
	{
		GameObject g = Quad(name, x, y, parent);
		Add<UVShifting>(g, u => { u.xOffsetClicked = 0.5f; });
		// Defaults to 8 by 4. The trigger flag is left as it is.
		Add<BoxCollider>(g, b => b.size = new Vector3(w, h, 1f));
		return g;
	}

	public static TextMesh Label(string name, float x = 0f, float y = 0f, GameObject parent = null) => Add<TextMesh>(Obj(name, x, y, parent));

	/// <summary>
	/// The clip is named after the object and lasts length seconds, 1 by default.
	/// </summary>
	public static AudioSource Sound(GameObject g, float length = 1f) => Add<AudioSource>(g, a => a.clip = new AudioClip(g.name, length));

	/// <summary>
	/// Each call makes a new "FadeOut" object with a fade time of 0.
	/// </summary>
	public static GameObject Fader() => Add<FadeInOut>(Obj("FadeOut"), f => f.fadeOutTime = 0).gameObject;

	/// <summary>A voice set with its sounds as children: backgrounds, voices and effects, each a silent clip.</summary>
	public static SoundController SoundController(string name = "SoundController")
	{
		GameObject root = Obj(name);
		GameObject[] Set(string kind, int count, float length)
		{
			var sounds = new GameObject[count];
			// Children are named by kind and index, such as Voice0 to Voice12.
			for (int i = 0; i < count; i++) { sounds[i] = Obj(kind + i, 0f, 0f, root); Sound(sounds[i], length); }
			return sounds;
		}
		return Add<SoundController>(root, s =>
		{
			s.AudioSource_Background = Set("Background", 4, 60f);
			// Thirteen voices of 2 seconds each.
			s.AudioSource_Voice = Set("Voice", 13, 2f);
			s.AudioSource_Other = Set("Other", 4, 0.5f);
			s.AudioSource_EnemyKill = Set("EnemyKill", 1, 0.5f)[0];
			s.AudioSource_BlackHole = Set("BlackHole", 1, 2f)[0];
		});
	}

	/// <summary>
	/// These names must match the level names loaded elsewhere.
	/// </summary>
	public static void RegisterAll()
	{
		Engine.AddScene("LoadingStart", LoadingStart);
		Engine.AddScene("Welcome", Welcome);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Tutorial", Tutorial);
		Engine.AddScene("ItemMenu", ItemMenu);
		Engine.AddScene("GameOver", GameOver);
		Engine.AddScene("Game", Game);
	}

	public static void LoadingStart()
	{
		Add<Setup>(Obj("Setup"));
		TextMesh loading = Label("LoadingText");
		// The loading label is handed to AchievementController.
		Add<AchievementController>(Obj("AchievementController"), a => a.loadingText = loading);
		GameObject music = Obj("OverallBackgroundSound");
		Sound(music, 120f);
		Add<OverallBackgroundSound>(music);
	}

	/// <summary>Welcome: edit the name, then ButtonMenu (the start button) goes on to MainMenu.</summary>
	public static void Welcome()
	{
		// This one button is both SubMenuController's ButtonMenu and WelcomeController's
		// StartButton.
		GameObject start = Button("ButtonMenu", 17.5f, -30f);
		GameObject menu = Obj("SubMenuController");
		Sound(menu);
		Add<SubMenuController>(menu, s => { s.ButtonMenu = start; s.FadeOutObject = Fader(); });
		Button("ButtonEditPlayerName", 0f, 10f, null, 30f, 6f);
		// The label sits at the edit button's position (0, 10).
		TextMesh name = Label("PlayerName", 0f, 10f);
		GameObject welcome = Obj("WelcomeController");
		Sound(welcome);
		Add<WelcomeController>(welcome, w => { w.subMenuController = menu; w.playerName = name; w.StartButton = start; });
	}

	public static void MainMenu()
	{
		string[] names = { "ButtonPlay", "ButtonMissions", "ButtonHints", "ButtonProCamp", "ButtonTHEList", "ButtonGameCenterAchievements", "ButtonSettings", "ButtonTwitter" };
		var buttons = new GameObject[names.Length];
		// Buttons run from y 30 for ButtonPlay down to y -26 for ButtonTwitter, 8 apart.
		for (int i = 0; i < names.Length; i++) buttons[i] = Button(names[i], 0f, 30f - 8f * i);
		Add<UVShifting>(Quad("Background"));
		GameObject controller = Obj("MainMenuController");
		Sound(controller);
		Add<MainMenuController>(controller, m =>
		{
			m.ButtonPlay = buttons[0]; m.ButtonMissions = buttons[1]; m.ButtonHints = buttons[2]; m.ButtonProCamp = buttons[3];
			m.ButtonTHEList = buttons[4]; m.ButtonGameCenterAchievements = buttons[5]; m.ButtonSettings = buttons[6]; m.ButtonTwitter = buttons[7];
			m.FadeOutObject = Fader();
		});
	}

	/// <summary>Paged screen: Page1..PageN, the paging label, Left, Right and Menu.</summary>
	public static SubMenuController Paged(int pages, string menuLevel = "MainMenu")
	{
		// All pages lie at y 100, named "Page1" to "PageN".
		for (int i = 1; i <= pages; i++) Label("Page" + i, 0f, 100f);
		TextMesh paging = Label("Paging", 0f, -40f);
		GameObject menu = Button("ButtonMenu", -25f, -45f), left = Button("ButtonLeft", -10f, -45f), right = Button("ButtonRight", 10f, -45f);
		GameObject controller = Obj("SubMenuController");
		Sound(controller);
		return Add<SubMenuController>(controller, s =>
		{
			s.ButtonMenu = menu; s.ButtonLeft = left; s.ButtonRight = right; s.Paging = paging.gameObject;
			s.FadeOutObject = Fader(); s.maxPages = pages; s.loadLevelMenu = menuLevel;
		});
	}

	public static void Tutorial()
	{
		SubMenuController pages = Paged(6);
		// Sits at (10, -45), the same point as Paged's ButtonRight.
		GameObject start = Button("ButtonStart", 10f, -45f);
		GameObject controller = Obj("TutorialController");
		Sound(controller);
		// Reuses the paged screen's fader and right button, so the scene has only one fader.
		Add<TutorialController>(controller, t => { t.SubMenuController = pages.gameObject; t.ButtonRight = pages.ButtonRight; t.ButtonStart = start; t.FadeOutObject = pages.FadeOutObject; });
	}

	public static void ItemMenu()
	{
		GameObject firewall = Button("ButtonFirewall", -15f, 20f), gauge = Button("ButtonItemGauge", 15f, 20f);
		GameObject aim = Button("ButtonAimShot", -15f, 0f), bounce = Button("ButtonSlowBounce", 15f, 0f);
		// each perk's label plane lies under its button and overlaps the button's lower edge
		foreach (GameObject b in new[] { firewall, gauge, aim, bounce })
			Add<BoxCollider>(Obj(b.name.Replace("Button", "ItemLabelPlane_"), b.transform.position.x, b.transform.position.y - 2f), c => c.size = new Vector3(12f, 2f, 1f));
		GameObject back = Button("ButtonBack", -20f, -40f), start = Button("ButtonStart", 20f, -40f);
		GameObject controller = Obj("ItemMenuController");
		Sound(controller);
		Add<ItemMenuController>(controller, m =>
		{
			m.ButtonFirewall = firewall; m.ButtonItemGauge = gauge; m.ButtonAimShot = aim; m.ButtonSlowBounce = bounce;
			// Each menu gets its own fader.
			m.ButtonBack = back; m.ButtonStart = start; m.FadeOutObject = Fader();
		});
	}
}
