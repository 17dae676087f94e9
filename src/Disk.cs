/*
 * Scores a thrown disk over its flight. Each enemy it passes banks points and doubles its
 * multiplier, and a wall resets the multiplier. When it hits another disk, its banked score
 * becomes a bonus and the disk is destroyed. The score multiplier, the item-gauge multiplier and
 * the last popup label are fields shared by OnTriggerEnter and OnCollisionEnter, so the order of
 * enemy and wall hits decides each payout. Every change spawns a multiplierGUI popup whose
 * UVShifting offsets pick a texture cell, and the previous popup is shrunk. Progress goes into
 * static GLOBAL and STATS flags and counters, and OnDestroy keeps GLOBAL.DISKCOUNT in step.
 */
using UnityEngine;

public class Disk : MonoBehaviour {
	
	/// <summary>
	/// Doubles on each enemy hit below GLOBAL.MAXMULTIPLIER. It starts at half the basic value and
	/// a wall sets it to the full basic value.
	/// </summary>
	private int scoreMultiplier;
	private int basicScoreMultiplier;
	public int score;
	public GameObject DiskExplosion;
	public GameObject multiplierGUI;
	public GameObject wallBounceObject;
	/// <summary>
	/// Amount added to the item gauge per enemy or disk hit. It doubles with each enemy hit outside
	/// a black hole and falls back to 1 on a wall.
	/// </summary>
	private int itemGaugeMultiplier = 1;
	/// <summary>
	/// Most recent popup, shrunk to 80% on x and z when the next popup appears.
	/// </summary>
	private GameObject lastMultiplierGUI;
	public bool bigDisk;
	public bool powerDisk;
	public bool catchedByBlackHole;
	public GameObject blackHoleObject;
	private MissileControl missileControl;
	public GameObject missile;
	/// <summary>
	/// Set on the first enemy hit at or above the cap. Nothing in this class clears it, so every
	/// later hit skips the stats and achievements block.
	/// </summary>
	private bool maxMultiplier;
	public GameObject explosionShine;
	public int wallBounceCount;
	/// <summary>
	/// Ensures Mission30Check is scheduled only once per disk.
	/// </summary>
	private bool mission30Invoke;
	public int passedThroughBarricades;
	private int enemyCount;
	/// <summary>
	/// Lets the max-combo voice line play at most once per disk.
	/// </summary>
	private bool audioMaxCombo;
	private GameObject SoundController;
	private SoundController SoundControllerObject;
	
	
	void Start () {
		
		// Set the voice depending on the playerpref AlternateVoice
		if (PlayerPrefs.GetInt("AlternateVoice") == 1)
			SoundController = GameObject.Find("SoundController_Alternate");
		else
			SoundController = GameObject.Find("SoundController");
		SoundControllerObject = SoundController.GetComponent<SoundController>();
		
		// A new disk starts at half the basic value, so its first enemy hit pays ENEMYPOINTS times
		// this half value.
		scoreMultiplier = GLOBAL.BASICMULTIPLIER/2;
		basicScoreMultiplier = GLOBAL.BASICMULTIPLIER;
		
		missileControl = GameObject.Find ("MissileControl").GetComponent<MissileControl>();
	}
	
	
	void Update () {
				
		// Destroying here also runs OnDestroy, so DISKCOUNT drops for each disk cleared at game
		// over.
		if (GLOBAL.GAMEOVER) {
			
			Destroy(gameObject);
			
		}
		
	}
	
	// do some further stuff if a disk collides with disk, wall or enemy
	void OnCollisionEnter(Collision collision) {
		
		// This disk pays out only its own score and destroys only itself. otherDisk is read only
		// for the achievement and mission checks.
		if (collision.collider.gameObject.tag == "disk") { 			// disk collision
			
			Disk otherDisk = collision.collider.GetComponent<Disk>();
			// A disk that hit no enemy has score 0, so it pays no bonus, fires no missile and
			// leaves its black hole in place.
			if (score > 0) {
				
				int bonus;
				if (catchedByBlackHole)
					bonus = score * GLOBAL.BONUSDISKMULITPLIERBLACKHOLE;
				else
					bonus = score * GLOBAL.BONUSDISKMULITPLIER;
				GLOBAL.POINTS += bonus;
				
				// The gauge only grows while no item is active. The clamp below runs either way,
				// keeping ITEMGAUGE at most ITEMGAUGEACTIVATEATPOINTS.
				if (GLOBAL.ACTIVATEDITEM == 0) // If not active currently
					if (GLOBAL.STARTUPITEM2) 
						GLOBAL.ITEMGAUGE += GLOBAL.FASTERITEMGAUGEMULTIPLIER * itemGaugeMultiplier;
					else
						GLOBAL.ITEMGAUGE += itemGaugeMultiplier;
				if (GLOBAL.ITEMGAUGE > GLOBAL.ITEMGAUGEACTIVATEATPOINTS)
					GLOBAL.ITEMGAUGE = GLOBAL.ITEMGAUGEACTIVATEATPOINTS;
					
				GameObject multiplierGUIObject = Instantiate(multiplierGUI, transform.position, multiplierGUI.transform.rotation) as GameObject;
				Transform multiplierGUIObjectTransform = multiplierGUIObject.transform;
				// Keeps the popup's x between -25 and 25, leaving y and z unchanged.
				if (multiplierGUIObjectTransform.position.x < -25f)
					multiplierGUIObjectTransform.position = new Vector3(-25f, multiplierGUIObjectTransform.position.y, multiplierGUIObjectTransform.position.z);
				else if (multiplierGUIObjectTransform.position.x > 25f)
					multiplierGUIObjectTransform.position = new Vector3(25f, multiplierGUIObjectTransform.position.y, multiplierGUIObjectTransform.position.z);
				UVShifting multiplierGUIObjectUV = multiplierGUIObject.GetComponent<UVShifting>();
				// Column 2 of the label texture holds the bonus rows, and the row number falls as
				// the bonus grows. For example, a bonus of 60000 selects row 1 and counts one
				// BONUSCOUNT_X3.
				multiplierGUIObjectUV.xOffsetNormal = 2f;
				if (bonus >= 100000) {
					multiplierGUIObjectUV.yOffsetNormal = 0f;
					STATS.BONUSCOUNT_X4++;
					GLOBAL.INSANEBONUSESPERROUND++;
					GLOBAL.ACHIEVEMENT048 = true;// Insane Bonus achieved
				} else if (bonus >= 50000) {
					multiplierGUIObjectUV.yOffsetNormal = 1f;
					STATS.BONUSCOUNT_X3++;
				} else if (bonus >= 10000) {
					multiplierGUIObjectUV.yOffsetNormal = 2f;
					STATS.BONUSCOUNT_X2++;
				} else {
					multiplierGUIObjectUV.yOffsetNormal = 3f;
					STATS.BONUSCOUNT_X1++;
				}
				if (lastMultiplierGUI)
					lastMultiplierGUI.transform.localScale = new Vector3(lastMultiplierGUI.transform.localScale.x * 0.8f, 1f, lastMultiplierGUI.transform.localScale.z * 0.8f);
				// A disk held by a black hole turns the collision into a kill. A missile is
				// launched through MissileControl, the kill counters rise, DISKSINBLACKHOLES drops
				// by one and the black hole is destroyed. The null check skips all of this when
				// the black hole is already gone.
				if (catchedByBlackHole && blackHoleObject != null) {
					missileControl.InstantiateMissile(missile, transform.position, 5);
					Instantiate(explosionShine, gameObject.transform.position, explosionShine.transform.rotation);
					STATS.ENEMIESKILLED++;
					GLOBAL.ENEMYKILLPERROUND++;
					STATS.ENEMIESKILLED_BLACKHOLE++;
					GLOBAL.ENEMYKILLBLACKHOLEPERROUND++;
					if (GLOBAL.DIFFICULTYLEVEL >= GLOBAL.MOVINGBLACKHOLES)
						GLOBAL.ENEMYKILLMOVINGBLACKHOLEPERROUND++;
					GLOBAL.DISKSINBLACKHOLES--;
					if (GLOBAL.ACTIVATEDITEM == 4) // If bullet-time item is active
						STATS.ENEMIESKILLED_INBULLETTIME++;
					if (bigDisk)
						STATS.ENEMIESKILLED_BYBIGDISKS++;
					Destroy(blackHoleObject);
				}
				
				// Requires both disks to carry a score.
				if (otherDisk.score > 0)
					GLOBAL.ACHIEVEMENT047 = true; // Destructive Fun achieved
				
			}
			
			// Requires both disks to be empty.
			if (otherDisk.score == 0 && score == 0)
				GLOBAL.ACHIEVEMENT052 = true; // TicTacToe achieved
			
			GLOBAL.DISKSSHOTPERROUND++;
			
			// Missions 9 and 24 accept either disk's bounce count, while missions 20 and 29 need
			// both disks to reach it.
			if (wallBounceCount >= 5 || otherDisk.wallBounceCount >= 5)
				GLOBAL.MISSION09 = true; // Mission 9 completed
			
			if (wallBounceCount >= 10 || otherDisk.wallBounceCount >= 10)
				GLOBAL.MISSION24 = true; // Mission 24 completed
			
			if (wallBounceCount >= 1 && otherDisk.wallBounceCount >= 1)
				GLOBAL.MISSION20 = true; // Mission 20 completed
			
			if (wallBounceCount >= 2 && otherDisk.wallBounceCount >= 2)
				GLOBAL.MISSION29 = true; // Mission 29 completed
			
			// Plays the kill sound and spawns the explosion at the disk's position before the disk
			// is removed.
			InstantiateExplosion();
			Destroy(gameObject);
		}
		
		if (collision.collider.gameObject.tag == "wall") { 			// wall collision
			
			// The multiplier returns to the full basic value, not the half value a new disk starts
			// from, so a bounced disk's next enemy hit pays at the full basic rate.
			scoreMultiplier = basicScoreMultiplier;
			if (lastMultiplierGUI)
				lastMultiplierGUI.transform.localScale = new Vector3(lastMultiplierGUI.transform.localScale.x * 0.8f, 1f, lastMultiplierGUI.transform.localScale.z * 0.8f);
			// Places the bounce effect at x = 34.5 or -34.5 on the disk's side, at the disk's y
			// and at z = -4.
			Instantiate(wallBounceObject, new Vector3((gameObject.transform.position.x >0) ? 34.5f : -34.5f, transform.position.y, -4f), wallBounceObject.transform.rotation);
			itemGaugeMultiplier = 1;
			// Integer log2 of the multiplier, for example 3 for a multiplier of 8. It chooses both
			// the texture row and the popup size.
			int multiplierFactor = (int)(Mathf.Log(scoreMultiplier, 2));
			GameObject multiplierGUIObject = Instantiate(multiplierGUI, transform.position, multiplierGUI.transform.rotation) as GameObject;
			UVShifting multiplierGUIObjectUV = multiplierGUIObject.GetComponent<UVShifting>();
			// Up to 128 uses column 0, row 7 minus factor (8 gives row 4, 128 gives row 0). Up to
			// 16384 uses column 1, row 14 minus factor (256 gives row 6). Up to MAXMULTIPLIER uses
			// column 2, row 21 minus factor (32768 gives row 6). Above MAXMULTIPLIER no branch
			// runs and the prefab's offsets stay.
			if (scoreMultiplier <= 128) {
				multiplierGUIObjectUV.xOffsetNormal = 0f;
				multiplierGUIObjectUV.yOffsetNormal = 7 - multiplierFactor;
			} else if (scoreMultiplier <= 16384) {
				multiplierGUIObjectUV.xOffsetNormal = 1f;
				multiplierGUIObjectUV.yOffsetNormal = 14 - multiplierFactor;
			} else if (scoreMultiplier <= GLOBAL.MAXMULTIPLIER) {
				multiplierGUIObjectUV.xOffsetNormal = 2f;
				multiplierGUIObjectUV.yOffsetNormal = 21 - multiplierFactor;
			}
			
			// Scale is 1 + MULTIPLIERSCALEFACTOR × (factor − 2). A multiplier of 4 keeps the
			// prefab size, each further doubling adds one MULTIPLIERSCALEFACTOR, and a multiplier
			// of 2 shrinks it.
			multiplierGUIObject.transform.localScale = new Vector3(multiplierGUIObject.transform.localScale.x * (1 - 2*GLOBAL.MULTIPLIERSCALEFACTOR + GLOBAL.MULTIPLIERSCALEFACTOR*multiplierFactor), 1f, multiplierGUIObject.transform.localScale.z * (1 - 2*GLOBAL.MULTIPLIERSCALEFACTOR + GLOBAL.MULTIPLIERSCALEFACTOR*multiplierFactor));
	
			lastMultiplierGUI = multiplierGUIObject;
			// Startup item 4 scales the velocity at every wall hit, so the effect compounds over
			// several bounces.
			if (GLOBAL.STARTUPITEM4)
				gameObject.rigidbody.velocity *= GLOBAL.BOUNCEITEMFACTOR;
			
			STATS.MULTIPLIER_X2++;
			STATS.WALLSHOTS++;
			GLOBAL.WALLSHOTSPERROUND++;
			wallBounceCount++;
			// wallBounceCount belongs to this disk, so the five bounces for mission 8 must come
			// from a single disk.
			if (wallBounceCount >=5)
				GLOBAL.MISSION08 = true; // Mission 8 completed
			
		}
		
	}
	
	// Increase the multiplier by 2 if disk hit an enemy
	void OnTriggerEnter(Collider collider) {
		
		if (collider.gameObject.tag == "enemy") {
			
			// Below the cap, the hit scores at the current multiplier and then doubles it, so the
			// popup shows the new value. For example, a multiplier of 4 adds ENEMYPOINTS × 4 to
			// score and POINTS, and the popup shows 8.
			if (scoreMultiplier < GLOBAL.MAXMULTIPLIER) {
				
				int newScore = GLOBAL.ENEMYPOINTS * scoreMultiplier;
				score += newScore;
				GLOBAL.POINTS += newScore;
				
				// Disks held by a black hole keep scoring but neither fill the gauge nor grow
				// itemGaugeMultiplier.
				if (!catchedByBlackHole) {
					if (GLOBAL.ACTIVATEDITEM == 0) { // If not active currently
						if (GLOBAL.STARTUPITEM2) 
							GLOBAL.ITEMGAUGE += GLOBAL.FASTERITEMGAUGEMULTIPLIER * itemGaugeMultiplier;
						else
							GLOBAL.ITEMGAUGE += itemGaugeMultiplier;
					}
					if (GLOBAL.ITEMGAUGE > GLOBAL.ITEMGAUGEACTIVATEATPOINTS)
						GLOBAL.ITEMGAUGE = GLOBAL.ITEMGAUGEACTIVATEATPOINTS;
					// Doubling after the add means successive enemy hits since the last wall add
					// 1, 2, 4 and so on to the gauge, before the startup item 2 factor.
					itemGaugeMultiplier *= 2;
				}
				scoreMultiplier *= 2;
				
				if (lastMultiplierGUI)
					lastMultiplierGUI.transform.localScale = new Vector3(lastMultiplierGUI.transform.localScale.x * 0.8f, 1f, lastMultiplierGUI.transform.localScale.z * 0.8f);
				
				int multiplierFactor = (int)(Mathf.Log(scoreMultiplier, 2));
				
				GameObject multiplierGUIObject = Instantiate(multiplierGUI, transform.position, multiplierGUI.transform.rotation) as GameObject;
				UVShifting multiplierGUIObjectUV = multiplierGUIObject.GetComponent<UVShifting>();
				if (scoreMultiplier <= 128) {
					multiplierGUIObjectUV.xOffsetNormal = 0f;
					multiplierGUIObjectUV.yOffsetNormal = 7 - multiplierFactor;
				} else if (scoreMultiplier <= 16384) {
					multiplierGUIObjectUV.xOffsetNormal = 1f;
					multiplierGUIObjectUV.yOffsetNormal = 14 - multiplierFactor;
				} else if (scoreMultiplier <= GLOBAL.MAXMULTIPLIER) {
					multiplierGUIObjectUV.xOffsetNormal = 2f;
					multiplierGUIObjectUV.yOffsetNormal = 21 - multiplierFactor;
				}

				multiplierGUIObject.transform.localScale = new Vector3(multiplierGUIObject.transform.localScale.x * (1 - 2*GLOBAL.MULTIPLIERSCALEFACTOR + GLOBAL.MULTIPLIERSCALEFACTOR*multiplierFactor), 1f, multiplierGUIObject.transform.localScale.z * (1 - 2*GLOBAL.MULTIPLIERSCALEFACTOR + GLOBAL.MULTIPLIERSCALEFACTOR*multiplierFactor));
				
				lastMultiplierGUI = multiplierGUIObject;
				
			} else {
				
				// At the cap, no points are added and the multiplier stays put. The fixed max
				// label at column 2, row 4 is shown, sized by the current factor.
				maxMultiplier = true;
				
				if (lastMultiplierGUI)
					lastMultiplierGUI.transform.localScale = new Vector3(lastMultiplierGUI.transform.localScale.x * 0.8f, 1f, lastMultiplierGUI.transform.localScale.z * 0.8f);
				
				int multiplierFactor = (int)(Mathf.Log(scoreMultiplier, 2));

				GameObject multiplierGUIObject = Instantiate(multiplierGUI, transform.position, multiplierGUI.transform.rotation) as GameObject;
				UVShifting multiplierGUIObjectUV = multiplierGUIObject.GetComponent<UVShifting>();
				multiplierGUIObjectUV.xOffsetNormal = 2f;
				multiplierGUIObjectUV.yOffsetNormal = 4f;
				
				multiplierGUIObject.transform.localScale = new Vector3(multiplierGUIObject.transform.localScale.x * (1 - 2*GLOBAL.MULTIPLIERSCALEFACTOR + GLOBAL.MULTIPLIERSCALEFACTOR*multiplierFactor), 1f, multiplierGUIObject.transform.localScale.z * (1 - 2*GLOBAL.MULTIPLIERSCALEFACTOR + GLOBAL.MULTIPLIERSCALEFACTOR*multiplierFactor));
				
				lastMultiplierGUI = multiplierGUIObject;
				
			}
			// Records the multiplier just reached, but only while this disk has never hit the cap.
			// The chain matches exact powers of two from 2 to 32768.
			if (!maxMultiplier) { // When max multiplier is reached, no count for this combo
				if (scoreMultiplier == 2) // STATS
					STATS.MULTIPLIER_X2++;
				if (scoreMultiplier == 4) // STATS
					STATS.MULTIPLIER_X4++;
				if (scoreMultiplier == 8) // STATS
					STATS.MULTIPLIER_X8++;
				if (scoreMultiplier == 16) // STATS
					STATS.MULTIPLIER_X16++;
				if (scoreMultiplier == 32) // STATS
					STATS.MULTIPLIER_X32++;
				if (scoreMultiplier == 64) // STATS
					STATS.MULTIPLIER_X64++;
				if (scoreMultiplier == 128) // STATS
					STATS.MULTIPLIER_X128++;
				if (scoreMultiplier == 256) // STATS
					STATS.MULTIPLIER_X256++;
				if (scoreMultiplier == 512) // STATS
					STATS.MULTIPLIER_X512++;
				if (scoreMultiplier == 1024) // STATS
					STATS.MULTIPLIER_X1024++;
				if (scoreMultiplier == 2048) // STATS
					STATS.MULTIPLIER_X2048++;
				if (scoreMultiplier == 4096) // STATS
					STATS.MULTIPLIER_X4096++;
				if (scoreMultiplier == 8192) // STATS
					STATS.MULTIPLIER_X8192++;
				if (scoreMultiplier == 16384) // STATS
					STATS.MULTIPLIER_X16384++;
				if (scoreMultiplier == 32768) // STATS
					STATS.MULTIPLIER_X32768++;
			
				// Achievements
				if (!catchedByBlackHole) {
					if (scoreMultiplier == 128) // Max combo achieved
						GLOBAL.X128COMBO = true;
					if (scoreMultiplier == 256 && wallBounceCount == 0) // Max combo achieved
						GLOBAL.X256COMBO_NOWALL = true;
					if (scoreMultiplier == 512) // Max combo achieved
						GLOBAL.X512COMBO = true;
					if (scoreMultiplier == 2048) // Max combo achieved
						GLOBAL.X2048COMBO = true;
					if (scoreMultiplier == 2048 && wallBounceCount == 0) // Max combo achieved
						GLOBAL.X2048COMBO_NOWALL = true;
					if (scoreMultiplier == 16384) // Max combo achieved
						GLOBAL.X16384COMBO = true;
				} else { // If disk catched by black hole
					// DISKSINBLACKHOLES is a shared count, so these need another disk held in a
					// black hole at the same time.
					if (scoreMultiplier >= 256 && GLOBAL.DISKSINBLACKHOLES == 2) // 2 disks caught in 2 black holes
						GLOBAL.MAXCOMBO_MISSION45 = true;
					if (scoreMultiplier >= 1024 && GLOBAL.DISKSINBLACKHOLES == 2 && GLOBAL.DIFFICULTYLEVEL >= GLOBAL.MOVINGBLACKHOLES) // 2 disks caught in 2 moving black holes
						GLOBAL.MAXCOMBO_MISSION39 = true;
				}
				
				// Fires on the hit that doubles the multiplier to exactly MAXMULTIPLIER inside a
				// black hole.
				if (scoreMultiplier == GLOBAL.MAXMULTIPLIER && catchedByBlackHole) // Max multiplier in black hole
					GLOBAL.ACHIEVEMENT046 = true;
				
			} else {
				// The voice plays on the first capped hit only.
				if (!audioMaxCombo) {
					audioMaxCombo = true;
					SoundControllerObject.PlaySound_Voice(9);
				}
				
				if (!catchedByBlackHole) // STATS
					GLOBAL.MAXCOMBO = true;
				
				if (catchedByBlackHole && bigDisk)
					GLOBAL.MAXCOMBO_BIGDISKINBLACKHOLE = true;

				if (catchedByBlackHole && powerDisk)
					GLOBAL.MAXCOMBO_POWERDISKINBLACKHOLE = true;
				
				// Mission30Check runs once, 30 seconds after the first capped hit, and sets its
				// flag without checking anything else.
				if (!mission30Invoke) { // Stay 30 seconds combo
					mission30Invoke = true;
					Invoke ("Mission30Check", 30f);
				}
			}
			
			// Counts every enemy passed over this disk's life, capped or not. Reaching 30
			// completes mission 46.
			enemyCount++;
			if (enemyCount >= 30) // Mission 46 completed
				GLOBAL.MISSION46 = true;

		}
		
		if (collider.gameObject.tag == "missile") { // Destroy missile
			
			if (catchedByBlackHole)
				GLOBAL.MISSILESHITINBLACKHOLEPERROUND++;
			// MissileControl identifies the missile to remove by its object name.
			missileControl.DestroyMissile(collider.gameObject.name);
		}
		
		if (collider.gameObject.tag == "interrupt") { // Destroy disk
			
			// An interrupt only destroys disks once its ItemInterrupt.start is set. A held black
			// hole is removed with the disk but, unlike a disk collision, counts no kill.
			if (collider.gameObject.GetComponent<ItemInterrupt>().start) {
				if (catchedByBlackHole && blackHoleObject != null) {
					Destroy(blackHoleObject);
				}
				InstantiateExplosion();
				Destroy(gameObject);
			}
		}
		
	}
	
	// Method enables the achievement for a max combo for 30+ seconds
	void Mission30Check() {
		GLOBAL.MAXCOMBO_FOR30SECS = true;
	}
	
	void OnDestroy () {
		
		// The clamp keeps the shared count from going below zero when more disks are destroyed
		// than were counted.
		GLOBAL.DISKCOUNT--;
		if (GLOBAL.DISKCOUNT < 0)
			GLOBAL.DISKCOUNT = 0;
		
	}
	
	// Instantiate an explosion and return it
	public GameObject InstantiateExplosion() {
		
		// Plays the kill sound and spawns DiskExplosion at the disk's position and rotation.
		// Callers here ignore the returned object.
		SoundControllerObject.PlaySound_EnemyKill();
		
		return Instantiate(DiskExplosion, transform.position, transform.rotation) as GameObject;
	}
	
}
