/*
 * Builds the GameOver report scene. The normal view at the origin holds the stats, buttons and
 * mission slots, and the bonus view at y 120 holds an OK button and the four perk planes.
 * GameOverInterface and GameOverController each receive their own share of these objects. The
 * Twitter button and its success label start switched off.
 */
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The three active-mission slots of a report or missions screen under parent: status lights,
	/// label and stars, named as the scripts look them up ("1ActiveLabelChallenge", ...).
	/// </summary>
	public static void MissionSlots(GameObject parent, string prefix = "Active")
	{
		for (int i = 1; i <= 3; i++)
		{
			// Rows lie at y 12, 4 and -4. The green and red lights share one spot. For example, i
			// = 2 with prefix "Active" gives "2ActiveMissionStatusGreen".
			Quad(i + prefix + "MissionStatusGreen", -30f, 20f - 8f * i, parent);
			Quad(i + prefix + "MissionStatusRed", -30f, 20f - 8f * i, parent);
			Quad(i + prefix + "MissionNew", -25f, 20f - 8f * i, parent);
			Label(i + prefix + "LabelChallenge", 0f, 20f - 8f * i, parent);
			Quad(i + prefix + "MissionStars", 25f, 20f - 8f * i, parent);
		}
	}

	/// <summary>GameOver: the report (GameOverController, GameOverInterface, GameOverVoiceController).</summary>
	public static void GameOver()
	{
		SoundController();
		SoundController("SoundController_Alternate");
		GameObject normal = Obj("ViewNormal"), bonus = Obj("ViewBonusUnlocked", 0f, 120f);
		GameObject stats = Obj("StatsGroup", 0f, 33f, normal);
		TextMesh score = Label("LabelHighscore", 0f, 0f, stats), time = Label("LabelTime", 0f, -5f, stats), kills = Label("LabelEnemyKill", 0f, -10f, stats);
		GameObject menu = Button("ButtonMenu", -25f, -45f, normal), replay = Button("ButtonReplay", 0f, -45f, normal), right = Button("ButtonRight", 25f, -45f, normal);
		GameObject twitter = Button("ButtonTwitter", 0f, 45f, normal, 30f, 6f);
		GameObject tweet = Quad("ButtonTwitterTweet", 0f, 45f, twitter);
		Add<UVShifting>(tweet);
		// Switches off the Twitter button together with its tweet child.
		twitter.SetActiveRecursively(false);
		GameObject success = Label("LabelTwitterSuccess", 0f, 45f, normal).gameObject;
		// The success label starts hidden beside the disabled button.
		success.active = false;
		GameObject missions = Obj("MissionsGroup", 0f, 0f, normal), active = Obj("ActiveMissions", 0f, 0f, missions);
		MissionSlots(active);
		GameObject champion = Quad("ChampionPlane", 0f, 0f, missions);
		Button("ButtonOK", 0f, -45f, bonus);
		GameObject perks = Obj("Perks", 0f, 0f, bonus);
		GameObject aim = Quad("Perk_Aimshot", 0f, 0f, perks), slow = Quad("Perk_Slowbounce", 0f, 0f, perks);
		GameObject gauge = Quad("Perk_ItemGauge", 0f, 0f, perks), firewall = Quad("Perk_Firewall", 0f, 0f, perks);
		// the interface starts first: its perk unlocks are stored by the controller's closing Save
		Add<GameOverInterface>(Obj("GameOverInterface"), r =>
		{
			r.labelHighscore = score; r.labelTime = time; r.labelEnemyKill = kills;
			r.championPlane = champion; r.activeMissions = active; r.missionsGroup = missions;
			r.ViewNormal = normal; r.ViewBonusUnlocked = bonus; r.Perks = perks;
			// The interface gets three perk planes; Perk_Aimshot goes only to the controller.
			r.Perk_Slowbounce = slow; r.Perk_ItemGauge = gauge; r.Perk_Firewall = firewall;
		});
		GameObject report = Obj("GameOverController");
		// The controller's object gets its own one-second silent sound.
		Sound(report);
		Add<GameOverController>(report, c =>
		{
			c.ButtonMenu = menu; c.ButtonReplay = replay; c.ButtonRight = right; c.ButtonTwitter = twitter; c.ButtonTwitterTweet = tweet;
			// A fresh fader is made for this scene.
			c.StatsGroup = stats; c.LabelTwitterSuccess = success; c.FadeOutObject = Fader();
			c.ViewNormal = normal; c.ViewBonusUnlocked = bonus; c.Perks = perks; c.Perk_Aimshot = aim;
		});
		Add<GameOverVoiceController>(Obj("GameOverVoiceController"));
	}
}
