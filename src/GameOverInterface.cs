/*
 * Builds the game-over report. Start writes the score, time and kill labels from GLOBAL. Outside
 * the first play and below level 10, it grades the three active mission slots, awards XP, refills
 * completed slots and saves. It then checks STATS.XP against level thresholds to report
 * achievements and unlock perks, and switches to the bonus view the first time a perk's saved flag
 * is still 0. checkActiveMissions fills animateMissionLEDs, which the animateLEDs coroutine later
 * brings forward one per second, and GameOverVoiceController reads the AUDIO_MISSIONACCOMPLISHED
 * flag set here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverInterface : MonoBehaviour {
	
	// TEXTSLOTS
	public TextMesh labelHighscore;
	public TextMesh labelTime;
	public TextMesh labelEnemyKill;
	
	// MISSIONSLOTS
	public GameObject missionGreenLED1;
	public GameObject missionRedLED1;
	public TextMesh missionLabel1;
	
	public GameObject missionGreenLED2;
	public GameObject missionRedLED2;
	public TextMesh missionLabel2;
	
	public GameObject missionGreenLED3;
	public GameObject missionRedLED3;
	public TextMesh missionLabel3;
	
    private GameObject SoundController;
    private SoundController SoundControllerObject;
	
// champion plane
	public GameObject championPlane;
	public GameObject activeMissions;
	public GameObject missionsGroup;
	private int activeMissionsCount;
	public int missionAccomplishedCount;
	/// <summary>
	/// Status LEDs picked by checkActiveMissions, pushed back to z 10 there and brought forward in
	/// list order by animateLEDs.
	/// </summary>
	private List<GameObject> animateMissionLEDs = new List<GameObject>();
	
// perk plane
	public GameObject ViewNormal;
	public GameObject ViewBonusUnlocked;
	
	public GameObject Perks;
	public GameObject Perk_Slowbounce;
	public GameObject Perk_ItemGauge;
	public GameObject Perk_Firewall;

	void Start () {
        if (PlayerPrefs.GetInt("AlternateVoice") == 1)
        {
            SoundController = GameObject.Find("SoundController_Alternate");
        }
        else
        {
            SoundController = GameObject.Find("SoundController");
        }
		SoundControllerObject = SoundController.GetComponent<SoundController>();

		// Cleared first so that checkActiveMissions sets only the flag of each slot whose mission
		// was just accomplished.
		GLOBAL.ANIMATEACTIVEMISSION1 = false;
		GLOBAL.ANIMATEACTIVEMISSION2 = false;
		GLOBAL.ANIMATEACTIVEMISSION3 = false;
		
// Report highscore		
		string scoreString;
		
		scoreString = GLOBAL.POINTS.ToString("N0");
		// "N0" adds group separators from the current culture, and the replace turns commas into
		// dots, so 12345 shows as 12.345 where the culture groups with commas.
		labelHighscore.text = scoreString.Replace(",",".");

//  Time
		TimeSpan gameTime = TimeSpan.FromSeconds(Math.Round(GLOBAL.TIMER, 3));

		// Shows minutes, two-digit seconds and tenths: TIMER 83.456 gives 1:23.4, the tenths being
		// 456 ms / 100 = 4.
		labelTime.text = string.Format("{0:D1}:{1:D2}.{2:D1}", 
		gameTime.Minutes,
		gameTime.Seconds,
		gameTime.Milliseconds / 100);


// Report EnemyKill
		scoreString = GLOBAL.ENEMYKILLPERROUND.ToString("N0");
		labelEnemyKill.text = scoreString.Replace(",",".");

// Check Active Missions and add XP
		int _playerLevel = MissionsListener.GetPlayerLevel(STATS.XP);
		// The level comes from XP before any mission XP is added below.
		if ((GLOBAL.FIRSTPLAY == false) && (_playerLevel < 10))
		{	
			// Snapshot of XP taken before checkActiveMissions adds mission stars, so the previous
			// total stays available.
			GLOBAL.OLDXP = STATS.XP;
			
			activeMissionsCount = 0;
			missionAccomplishedCount = 0;
			checkActiveMissions();
			// With no mission in any slot, the champion plane replaces the mission list; otherwise
			// the LED animation runs.
			if (activeMissionsCount == 0)
			{
				activeMissions.SetActiveRecursively(false);
				championPlane.SetActiveRecursively(true);
			}
			else
			{
				championPlane.SetActiveRecursively(false);
				StartCoroutine(animateLEDs());
			}
		
			// Persists the XP, mission results and refilled slots written by checkActiveMissions.
			SaveGame.Save();
        } else {
			missionsGroup.SetActiveRecursively(false);
		}
		
		// Only ever set to true here; GameOverVoiceController plays the mission voice from it
		// after its short delay.
		if (missionAccomplishedCount > 0)
		   GLOBAL.AUDIO_MISSIONACCOMPLISHED = true;
		
		
		// These threshold checks run on every game over and are not gated by saved flags, so
		// achievements are reported again each time the XP still qualifies.
		if (STATS.XP >= MissionsListener.GetLevelXP(2))
		{
			AchievementListener.ReportAchievement("Achievement035",100.0);	
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(3))
		{
			// The bonus view appears only while the saved flag is 0, and the flag set below keeps
			// later reports on the normal view. If several perks unlock in one report, each block
			// hides all perks and shows its own, so the highest-level one stays visible.
			// Time.timeScale 0 pauses the game while it is shown.
			if (SaveGame.GetInt("PERK_SLOWBOUNCE_UNLOCKED", 0) == 0)
			{
				ViewNormal.transform.position = new Vector3(0.0f, 120.0f, 0.0f);
				ViewBonusUnlocked.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
				Perks.SetActiveRecursively(false);
				Perk_Slowbounce.SetActiveRecursively(true);
				SoundControllerObject.PlaySound_Voice(MenuSounds.GameReport_Upgrade);
				Time.timeScale = 0.0f;
			}
			AchievementListener.ReportAchievement("Achievement014",100.0);
			GLOBAL.STARTUPITEM4_UNLOCKED = 1;
			SaveGame.SetInt("PERK_SLOWBOUNCE_UNLOCKED", 1);
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(4))
		{
			AchievementListener.ReportAchievement("Achievement036",100.0);	
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(5))
		{
			if (SaveGame.GetInt("PERK_ITEMGAUGE_UNLOCKED", 0) == 0)
			{
				ViewNormal.transform.position = new Vector3(0.0f, 120.0f, 0.0f);
				ViewBonusUnlocked.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
				Perks.SetActiveRecursively(false);
				Perk_ItemGauge.SetActiveRecursively(true);
				SoundControllerObject.PlaySound_Voice(MenuSounds.GameReport_Upgrade);
				Time.timeScale = 0.0f;
			}
			AchievementListener.ReportAchievement("Achievement015",100.0);
			GLOBAL.STARTUPITEM2_UNLOCKED = 1;
			SaveGame.SetInt("PERK_ITEMGAUGE_UNLOCKED", 1);
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(6))
		{
			AchievementListener.ReportAchievement("Achievement037",100.0);	
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(7))
		{
			AchievementListener.ReportAchievement("Achievement038",100.0);	
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(8))
		{
			if (SaveGame.GetInt("PERK_FIREWALL_UNLOCKED", 0) == 0)
			{
				ViewNormal.transform.position = new Vector3(0.0f, 120.0f, 0.0f);
				ViewBonusUnlocked.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
				Perks.SetActiveRecursively(false);
				Perk_Firewall.SetActiveRecursively(true);
				SoundControllerObject.PlaySound_Voice(MenuSounds.GameReport_Upgrade);
				Time.timeScale = 0.0f;
			}
			AchievementListener.ReportAchievement("Achievement013",100.0);
			GLOBAL.STARTUPITEM1_UNLOCKED = 1;
			SaveGame.SetInt("PERK_FIREWALL_UNLOCKED", 1);
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(9))
		{
			AchievementListener.ReportAchievement("Achievement039",100.0);	
		}
		if (STATS.XP >= MissionsListener.GetLevelXP(10))
		{
			AchievementListener.ReportAchievement("Achievement040",100.0);
		}

    }
	
	/// <summary>
	/// Walks slots 1 to 3 and finds each slot's objects by the slot number prefixed to fixed names.
	/// A saved mission number of 0 marks the slot as empty, which hides its LEDs and stars.
	/// </summary>
	void checkActiveMissions () {
		for (int a=1; a<=3; a++)
		{
			GameObject _statusGreen = GameObject.Find(a.ToString() + "ActiveMissionStatusGreen");
			GameObject _statusRed = GameObject.Find(a.ToString() + "ActiveMissionStatusRed");
			TextMesh _label = GameObject.Find(a.ToString() + "ActiveLabelChallenge").GetComponent<TextMesh>();
			GameObject _stars = GameObject.Find(a.ToString() + "ActiveMissionStars");
			int _missionNumber = SaveGame.GetInt("ACTIVEMISSION" + a.ToString(), 0);
			
			if (_missionNumber > 0)
			{
				bool _missionAccomplished = MissionsListener.CheckMissionAccomplished(_missionNumber);
				_statusGreen.SetActiveRecursively(_missionAccomplished);
				_statusRed.SetActiveRecursively(!_missionAccomplished);
				
				// Finds whichever LED was just activated, pushes it to z 10 and queues it for
				// animateLEDs.
				GameObject _activeMissionAccomplished = GameObject.Find(a.ToString() + "ActiveMissionStatus" + ((_missionAccomplished == true) ? "Green" : "Red"));
				_activeMissionAccomplished.transform.localPosition = new Vector3(_activeMissionAccomplished.transform.localPosition.x, _activeMissionAccomplished.transform.localPosition.y, 10.0f);
				animateMissionLEDs.Add(_activeMissionAccomplished);
				
				// Records this run's result for the mission, writing 0 when it was not
				// accomplished.
				SaveGame.SetInt("MISSION" + _missionNumber.ToString(), (_missionAccomplished == true) ? 1 : 0);
				
				if (_missionAccomplished == true)
				{
					missionAccomplishedCount++;
					
					// The XP gained equals the mission's star count. The slot is then refilled,
					// but the label and stars below still show the completed mission because
					// _missionNumber is unchanged.
					STATS.XP += MissionsListener.GetMissionStars(_missionNumber);
					SaveGame.SetInt("XP", STATS.XP);
					getNewActiveMission(a);
					if (a == 1) GLOBAL.ANIMATEACTIVEMISSION1 = true;
					if (a == 2) GLOBAL.ANIMATEACTIVEMISSION2 = true;
					if (a == 3) GLOBAL.ANIMATEACTIVEMISSION3 = true;
				}
				
				_label.text = MissionsListener.GetMissionDescription(_missionNumber);
				
				if (_stars)
				{
					int _missionStars = MissionsListener.GetMissionStars(_missionNumber);
					// The V offset moves 0.25 per star above one, so 1 star gives 0 and 3 stars
					// give 0.5; zero stars hides the object.
					if (_missionStars > 0)
						_stars.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.25f * (_missionStars - 1));
					else
						_stars.SetActiveRecursively(false);
				}
				
				activeMissionsCount++;
			}
			else
			{
				_statusGreen.SetActiveRecursively(false);
				_statusRed.SetActiveRecursively(false);
				if (_stars) _stars.SetActiveRecursively(false);
			}
		}
	}
	/// <summary>
	/// Gives slot id the mission after the highest number in any slot, or 0 when the highest is
	/// already GLOBAL.MISSIONS. With slots 4, 5, 6 and both slots 1 and 2 completed in one run,
	/// slot 1 gets 7, then slot 2 sees 7 and gets 8.
	/// </summary>
	int getNewActiveMission(int id)
	{
		// Get highest active mission
		int _highestActiveMissionCount = SaveGame.GetInt("ACTIVEMISSION1", 0);
		
		for (int i = 2; i <= 3; i++) {
			int _active_mission = SaveGame.GetInt("ACTIVEMISSION" + i.ToString(), 0);	
			if (_active_mission > _highestActiveMissionCount)
				_highestActiveMissionCount = _active_mission;
		}
		
		if (_highestActiveMissionCount == GLOBAL.MISSIONS) 
			_highestActiveMissionCount = 0;
		else
			_highestActiveMissionCount += 1;
		
		SaveGame.SetInt("ACTIVEMISSION" + id, _highestActiveMissionCount);
		
		return _highestActiveMissionCount;
	}
	/// <summary>
	/// Waits a second, then for each queued LED plays the check sound, moves it in front to z -1
	/// and scales it by 1.75, one LED per second.
	/// </summary>
	IEnumerator animateLEDs () {
		yield return new WaitForSeconds(1.0f);
		
		for (int a=0; a<animateMissionLEDs.Count; a++) {
			SoundControllerObject.PlaySound_Other(OtherSounds.GameReport_Missioncheck);
			GameObject LED = animateMissionLEDs[a];
			LED.transform.localPosition = new Vector3(LED.transform.localPosition.x, LED.transform.localPosition.y, -1.0f);
			LED.transform.localScale *= 1.75f;
			yield return new WaitForSeconds(1.0f);
		}
	}
}
