/*
 * Runs one round of play. Start resets the round's GLOBAL counters and flags, fills the active
 * mission labels, builds the shuffled spawn coordinate lists and schedules the timed checks.
 * GlobalDifficultyRaise then fires on a fixed interval and switches on new enemy spawners as the
 * level climbs. Update keeps GLOBAL.TIMER and GLOBAL.FPS current, and once GLOBAL.GAMEOVER becomes
 * true it starts the GameOver coroutine, which plays a voice line and loads the GameOver scene.
 * The two static coordinate lists are shared state that Start refills each round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Controller : MonoBehaviour {
	
	public GameObject activeMissionsGroup;
	/// <summary>
	/// Counted by checkActiveMissions during Start; a count of zero marks the player as champion.
	/// </summary>
	private int activeMissionsCount;

	/// <summary>
	/// Shuffled spawn offsets from -COORDBOUNDARY to +COORDBOUNDARY, which gives 13 values with the
	/// default of 6; Start clears and refills the list each round.
	/// </summary>
	public static List<int> coordinates = new List<int>();
	/// <summary>
	/// Shuffled black hole slots 1 to 9, minus the slots the current barricade layout occupies;
	/// those slots are added back once the field starts scrolling.
	/// </summary>
	public static List<int> coordinatesBlackHole = new List<int>();
	/// <summary>
	/// Time.time at Start, so the round timer counts from zero.
	/// </summary>
	private float startTime;
	
	public GameObject itemFirewall;
	public GameObject itemAimshot;
	
	public GameObject spawnPointStandard;
	public GameObject spawnPointRabbid;
	public GameObject spawnPointLittleFriend;
	public GameObject spawnPointBlackHole;
	public GameObject parentBarricade;
	
	private GameObject SoundController;
	private SoundController SoundControllerObject;
	/// <summary>
	/// Set once the game over sequence has started, so Update does not start it again on later
	/// frames.
	/// </summary>
	private bool gameOverActivated;
	
	public GameObject PauseButton;
	public GameObject BackgroundPlate;
	public GameObject GameOverPlane;
	public GameObject ItemGaugePie;

	/// <summary>
	/// Shuffles the list in place by walking from the end and swapping each element with an earlier
	/// one; it returns the same list it was given.
	/// </summary>
	private static List<int> RandomizeArray(List<int> arr)
	{
	    for (int i = arr.Count - 1; i > 0; i--)
	    {
	        // The int overload of Random.Range excludes its maximum, so r lies in 0..i-1 and
	        // position i always swaps with a lower index.
	        int r = Random.Range(0,i);
	        int tmp = arr[i];
	        arr[i] = arr[r];
	        arr[r] = tmp;
	    }
	    return arr;
	}
	
	/// <summary>
	/// Called every GLOBAL.DIFFICULTYRAISE seconds through InvokeRepeating, and does nothing once
	/// the game is over.
	/// </summary>
	void GlobalDifficultyRaise(){
		if (GLOBAL.GAMEOVER == false){
			GLOBAL.DIFFICULTYLEVEL++;
			// Enemy instances grow by one per raise and stop at MAXENEMYCOUNT; with the defaults
			// they go from 5 to 13 after 8 raises.
			if (GLOBAL.MAXENEMYINSTANCES<GLOBAL.MAXENEMYCOUNT){
				GLOBAL.MAXENEMYINSTANCES++;
			}
			
			// With MULTIPLIERLEVELRAISE at 5, the multiplier doubles at levels 5, 10, 15 and so
			// on: 2, 4, ..., 256, 512. At 512 the check fails, so it stops there.
			if ((GLOBAL.DIFFICULTYLEVEL%GLOBAL.MULTIPLIERLEVELRAISE==0) && (GLOBAL.BASICMULTIPLIER<GLOBAL.MAXBASICMULTIPLIER)){
				GLOBAL.BASICMULTIPLIER = GLOBAL.BASICMULTIPLIER*2;
			}
			
			// Each spawner turns on only when the level equals its exact threshold, so it is
			// switched on once, and at most one branch runs per raise.
			if (GLOBAL.DIFFICULTYLEVEL==GLOBAL.ENEMYSTANDARD){
				spawnPointStandard.gameObject.active = true;
			} else if (GLOBAL.DIFFICULTYLEVEL==GLOBAL.ENEMYBLACKHOLE){
				spawnPointBlackHole.gameObject.active = true;
			} else if (GLOBAL.DIFFICULTYLEVEL==GLOBAL.ENEMYRABBID){
				spawnPointRabbid.gameObject.active = true;
			} else if (GLOBAL.DIFFICULTYLEVEL==GLOBAL.ENEMYBARRICADE){
				parentBarricade.SetActiveRecursively(true);				
			} else if (GLOBAL.DIFFICULTYLEVEL==GLOBAL.ENEMYLITTLEFRIEND){
				spawnPointLittleFriend.gameObject.active = true;
			} else if (GLOBAL.DIFFICULTYLEVEL ==GLOBAL.STARTSCROLLFIELD){ 
				//COMMENT HERE TO DISABLE BARRICADE scrolling when entering Scroll difficulty level
				GLOBAL.SCROLLFIELD = true;
				//COMMENT HERE TO DISABLE MOVING BLACKHOLES in BARRICADE for scrolling mode
				switch(GLOBAL.BARRICADESPOSITION){
					// Appends the same slots that Start removed for this layout, so black holes
					// can reach the barricade positions after scrolling starts. A
					// BARRICADESPOSITION outside 0 to 6 adds nothing.
					case 0: case 4:
						coordinatesBlackHole.Add(2);
						coordinatesBlackHole.Add(4);
						coordinatesBlackHole.Add(9);
						break;
					case 1:
						coordinatesBlackHole.Add(1);
						coordinatesBlackHole.Add(6);
						break;
					case 2: case 5:
						coordinatesBlackHole.Add(3);
						coordinatesBlackHole.Add(5);
						coordinatesBlackHole.Add(7);
						break;
					case 3:
						coordinatesBlackHole.Add(5);
						coordinatesBlackHole.Add(7);
						break;
					case 6:
						coordinatesBlackHole.Add(2);
						coordinatesBlackHole.Add(4);
						coordinatesBlackHole.Add(9);
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Invoked once, 30 seconds into the round. It sets both flags only if no wall shot has been
	/// counted by then.
	/// </summary>
	void Achievement006(){
		if (GLOBAL.WALLSHOTSPERROUND == 0){
			GLOBAL.ACHIEVEMENT006=true;
			GLOBAL.NOWALLSHOTS30SECONDS=true;			
		}
	}
	
	void Awake() {
		// Caps the frame rate at GLOBAL.FRAMERATE, which is 30 by default.
		Application.targetFrameRate = GLOBAL.FRAMERATE;
	}

	// Update is called once per frame
	void Update () {
		// While paused, or after the game over sequence has started, the timer and FPS are left
		// unchanged.
		if (GLOBAL.GAMEPAUSED == false && gameOverActivated == false){
			GLOBAL.FPS = 1.0f/Time.smoothDeltaTime;
			if (GLOBAL.GAMEOVER==false){
				// Rounds elapsed seconds to one decimal place; 12.345 s becomes 123.45, which
				// rounds to 123 and gives 12.3.
				GLOBAL.TIMER = Mathf.Round((Time.time-startTime)*10)/10;
			} else {
				// Runs on the first frame that sees GAMEOVER, because gameOverActivated blocks
				// this block on later frames.
				PauseButton.SetActiveRecursively(false);
				ItemGaugePie.SetActiveRecursively(false);
				SoundControllerObject.PauseSound();
				StartCoroutine(SoundControllerObject.PlaySound_Background(3,0.0f));
				gameOverActivated = true;
				StartCoroutine(GameOver());
			}	
		}
		// Forces a garbage collection every 30 frames, which is about once a second at the 30 fps
		// target.
		if (Time.frameCount % 30 == 0){
			System.GC.Collect ();
		}
	}
	
	IEnumerator GameOver()
	{		
		// Records the achievement when item 4 is the one active at game over.
		if (GLOBAL.ACTIVATEDITEM == 4){
			GLOBAL.ACHIEVEMENT041=true;				
		}
		// Moves the plate to z = -2 and keeps its x and y.
		BackgroundPlate.transform.position = new Vector3(BackgroundPlate.transform.position.x,BackgroundPlate.transform.position.y, -2.0f);
		GameOverPlane.SetActiveRecursively(true);
	    yield return new WaitForSeconds(0.5f);
		SoundControllerObject.PlaySound_Voice(1);		
		// Waits for the length of the voice clip plus one second, so the clip finishes before the
		// scene changes.
		yield return new WaitForSeconds(SoundControllerObject.AudioSource_Voice[1].audio.clip.length + 1.0f);
		
		Application.LoadLevel("GameOver");
	    yield break;
	}
	
	/// <summary>
	/// Invoked once at 300 seconds; it succeeds only if no missile has hit by then.
	/// </summary>
	void CheckMission27(){
		if (GLOBAL.MISSILESHITPERROUND == 0){
			GLOBAL.MISSION27=true;
		}
	}
	
	void CheckMission40(){
		// Invoked once at 300 seconds; it needs all three item-use counters to still be zero.
		if (GLOBAL.ITEMSUSEDPERROUND == 0 && GLOBAL.ITEM3DISKSSUSEDPERROUND == 0 && GLOBAL.ITEMINTERRUPTUSEDPERROUND == 0){
			GLOBAL.MISSION40=true;
		}
	}

	// Use this for initialization
	void Start () {
		
		activeMissionsCount = 0;
		// Must run before activeMissionsGroup is deactivated, because GameObject.Find only finds
		// active objects and the labels would not be found afterwards.
		checkActiveMissions();
		
		activeMissionsGroup.SetActiveRecursively(false);
		if (activeMissionsCount == 0){
			GLOBAL.ISCHAMPION = true;
		} else {
			GLOBAL.ISCHAMPION = false;
		}

		// The first raise comes after one interval (8.5 s by default) and then repeats at the same
		// interval.
		InvokeRepeating("GlobalDifficultyRaise",GLOBAL.DIFFICULTYRAISE,GLOBAL.DIFFICULTYRAISE);
		Invoke ("Achievement006", 30);
		Invoke ("CheckMission27", 300);
		Invoke ("CheckMission40", 300);
		startTime = Time.time;
		
		GLOBAL.GAMEOVER = false;
		GLOBAL.DIFFICULTYLEVEL = 1;
		GLOBAL.POINTS = 0;
		GLOBAL.DISKCOUNT = 0;
		GLOBAL.MAXDISKCOUNT = 2;
		GLOBAL.ENEMYCOUNT = 0;
		GLOBAL.TOTALENEMYCOUNT = 0;
		GLOBAL.BASICMULTIPLIER = 2;
		GLOBAL.BONUSDISKMULITPLIER = 4;
		// Overrides the default of 10 in GLOBAL for every round.
		GLOBAL.MULTIPLIERLEVELRAISE = 5;
		GLOBAL.TIMER = Time.time;
		GLOBAL.ACTIVATEDITEM = 0;
		GLOBAL.ITEMRESETTIMER = 15.0f;
		GLOBAL.BULLETTIMESCALE = 1.0f;
		GLOBAL.ITEMGAUGE = 0;
		GLOBAL.ITEMGAUGEACTIVATEATPOINTS = 500;
		GLOBAL.MAXENEMYINSTANCES = 5;
		GLOBAL.ITEMRECEIVED = false;
		GLOBAL.ITEMREADY = false;
		GLOBAL.SCROLLFIELD = false;
		GLOBAL.TIMER = 0.0f;
		GLOBAL.DISKSINBLACKHOLES = 0;
		GLOBAL.NOWALLSHOTS30SECONDS = false;
		
		//ROUND RESET
		GLOBAL.X128COMBO = false;
		GLOBAL.X512COMBO = false;
		GLOBAL.X256COMBO_NOWALL = false;
		GLOBAL.X2048COMBO = false;
		GLOBAL.X16384COMBO = false;
		GLOBAL.X2048COMBO_NOWALL = false;
		GLOBAL.MAXCOMBO = false;
		GLOBAL.MAXCOMBO_BIGDISKINBLACKHOLE=false;
		GLOBAL.MAXCOMBO_POWERDISKINBLACKHOLE = false;
		GLOBAL.MAXCOMBO_FOR30SECS = false;
		GLOBAL.MAXCOMBO_MISSION39 = false;
		GLOBAL.MAXCOMBO_MISSION45 = false;
		GLOBAL.THREEDISKSONFIELD = false;
		
		//MISSION ROUND CHECKS
		GLOBAL.MISSION08 = false;
		GLOBAL.MISSION09 = false;
		GLOBAL.MISSION20 = false;
		GLOBAL.MISSION21 = false;
		GLOBAL.MISSION23 = false;
		GLOBAL.MISSION24 = false;
		GLOBAL.MISSION25 = false;
		GLOBAL.MISSION27 = false;
		GLOBAL.MISSION29 = false;
		GLOBAL.MISSION40 = false;
		GLOBAL.MISSION46 = false;
		
		//ACHIEVEMENT ROUND CHECKS
		GLOBAL.ACHIEVEMENT006 = false;
		GLOBAL.ACHIEVEMENT041 = false;
		GLOBAL.ACHIEVEMENT043 = false;
		GLOBAL.ACHIEVEMENT044 = false;
		GLOBAL.ACHIEVEMENT046 = false;
		GLOBAL.ACHIEVEMENT047 = false;
		GLOBAL.ACHIEVEMENT048 = false;
		GLOBAL.ACHIEVEMENT049 = false;
		GLOBAL.ACHIEVEMENT050 = false;
		GLOBAL.ACHIEVEMENT052 = false;
		
		//AUDIO CHECKS
		GLOBAL.AUDIO_MISSIONACCOMPLISHED = false;
		GLOBAL.AUDIO_NEWHIGHSCORE = false;
		
		//ROUND STATS RESET
		GLOBAL.ENEMYKILLPERROUND = 0;
		GLOBAL.ENEMYKILLBLACKHOLEPERROUND = 0;
		GLOBAL.ENEMYKILLMOVINGBLACKHOLEPERROUND = 0;
		GLOBAL.MISSILESSHOTPERROUND = 0;
		GLOBAL.ITEMSUSEDPERROUND = 0;
		GLOBAL.ITEM3DISKSSUSEDPERROUND = 0;
		GLOBAL.ITEMINTERRUPTUSEDPERROUND = 0;
		GLOBAL.DISKSUSEDPERROUND = 0;
		GLOBAL.MISSILESHITPERROUND = 0;
		GLOBAL.MISSILESHITINBLACKHOLEPERROUND = 0;
		GLOBAL.WALLSHOTSPERROUND = 0;
		GLOBAL.DISKSDESTROYEDONBARRICADESPERROUND = 0;
		GLOBAL.DISKSINBLACKHOLEDESTROYEDONBARRICADESPERROUND = 0;
		GLOBAL.DISKSSHOTPERROUND = 0;
		GLOBAL.INSANEBONUSESPERROUND = 0;
		GLOBAL.USELESSDISKSPERROUND = 0;

		//Init random coordinates
		coordinates.Clear();
		// Inclusive range; with COORDBOUNDARY 6 this adds -6 through 6.
		for (int i = -GLOBAL.COORDBOUNDARY; i <= GLOBAL.COORDBOUNDARY; i++){  
		   coordinates.Add(i);
		}
		RandomizeArray(coordinates);
		//Init random blacholes coordinates
		coordinatesBlackHole.Clear();
		for (int i = 1; i <= 9; i++){
		   coordinatesBlackHole.Add(i);
		}
		RandomizeArray(coordinatesBlackHole);
		//Delete blackholes coordinates from active barrices
		switch(GLOBAL.BARRICADESPOSITION){
			case 0: case 4:
				coordinatesBlackHole.Remove(2);
				coordinatesBlackHole.Remove(4);
				coordinatesBlackHole.Remove(9);
				break;
			case 1:
				coordinatesBlackHole.Remove(1);
				coordinatesBlackHole.Remove(6);
				break;
			case 2: case 5:
				coordinatesBlackHole.Remove(3);
				coordinatesBlackHole.Remove(5);
				coordinatesBlackHole.Remove(7);
				break;
			case 3:
				coordinatesBlackHole.Remove(5);
				coordinatesBlackHole.Remove(7);
				break;
			case 6:
				coordinatesBlackHole.Remove(2);
				coordinatesBlackHole.Remove(4);
				coordinatesBlackHole.Remove(9);
				break;
		}
		
		//ACTIVATE STARTUP ITEMS
		if (GLOBAL.STARTUPITEM1){
			itemFirewall.gameObject.SetActiveRecursively(true);
		}
		if (GLOBAL.STARTUPITEM3){
			itemAimshot.gameObject.SetActiveRecursively(true);
		}
		
		//STATISTICS STARTUPITEMS
		if (GLOBAL.STARTUPITEM1){
			STATS.PERK_FIREWALL++;
		}
		if (GLOBAL.STARTUPITEM2){
			STATS.PERK_ITEMGAUGE++;
		}
		if (GLOBAL.STARTUPITEM3){
			STATS.PERK_AIMSHOT++;
		}
		if (GLOBAL.STARTUPITEM4){
			STATS.PERK_SLOWBOUNCE++;
		}
	
		//LOAD SOUND CONTROLLER
		if (PlayerPrefs.GetInt("AlternateVoice")==1){
			SoundController = GameObject.Find("SoundController_Alternate");
		} else {
			SoundController = GameObject.Find("SoundController");
		}
		SoundControllerObject = (SoundController)SoundController.GetComponent(typeof(SoundController));
	
		//PLAY BACKGROUND MUSIC
		StartCoroutine(SoundControllerObject.PlaySound_Background(0,0.0f));
	
		//PLAY GAME INTRO
		SoundControllerObject.PlaySound_Voice(0);
	}
	
	/// <summary>
	/// For slots 1 to 3, finds the labels by slot-prefixed names, fills them from the saved active
	/// mission, and counts each slot that holds a mission.
	/// </summary>
	private void checkActiveMissions(){
		for (int i = 1; i <= 3; i++){
			//Get all labels
			TextMesh label_missionDescription = GameObject.Find(i + "ActiveLabelChallenge").GetComponent<TextMesh>();
			TextMesh label_missionNumber = GameObject.Find(i + "ActiveMissionLabelNumber").GetComponent<TextMesh>();
			GameObject missionStars = GameObject.Find(i + "ActiveMissionStars");
			
			//Get all properties
			int tmpActiveMission = SaveGame.GetInt("ACTIVEMISSION"+i, 0);
			
			// A stored value of 0 or less means the slot is empty, so its number is cleared and
			// its star object is destroyed.
			if (tmpActiveMission>0){
				label_missionDescription.text = MissionsListener.GetMissionDescription(tmpActiveMission);
				label_missionNumber.text = tmpActiveMission.ToString();
				
				// The star object is optional; Unity's null check skips the star handling when it
				// was not found.
				if (missionStars){
					int tmpMissionStars = MissionsListener.GetMissionStars(tmpActiveMission);
					if (tmpMissionStars>0){
						// Shifts the texture by a quarter per star: 1 star gives offset 0 and 3
						// stars give 0.5.
						missionStars.renderer.material.mainTextureOffset = new Vector2(0, 0.25f*(tmpMissionStars-1));		
					} else {
						// With no stars, the number is blanked and the stars are removed, but the
						// slot still counts as active.
						label_missionNumber.text = string.Empty;
						Destroy(missionStars);
					}
				} 	
				activeMissionsCount++;
			} else {
				label_missionNumber.text = string.Empty;
				Destroy(missionStars);
			}
		}
	}
}
