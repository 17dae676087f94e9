/*
 * Drives the player's launcher: it aims toward the mouse within a clamped arc, builds throw force
 * while the button is held, throws a disk on release, and turns the shared item gauge in GLOBAL
 * into items. Each Update refreshes the ready state and gauge visuals, then handles clicks on
 * pause, replay and the launcher, then item use, item expiry, aiming, the guide line and the
 * throw. Click flags set during the raycast are read by the item and throw checks later in that
 * frame. useItem applies a timed effect and resetItem undoes it. Missile hits drain the gauge.
 */
using UnityEngine;

public class DiskThrower : MonoBehaviour {
	public Vector3 mousePosition;
	public Transform target;
	public Vector3 objectPosition;
	public float angle;
	/// <summary>
	/// Set on each aiming pass to 1 when the aim is clamped at 95 degrees, -1 when clamped at 265
	/// and 0 otherwise; the throw then swaps the mouse direction for a fixed edge direction.
	/// </summary>
	int angleManipulation;
	public GameObject disk;
	public GameObject disk2;
	public GameObject diskbig;
	public GameObject diskbig2;
	public GameObject powerdisk;
	public float diskForce;
	private float itemStartTime;
	private float itemTimerTime;
	public GameObject GameOverBottom;
	public GameObject itemFirewall;
	public GameObject itemInterrupt;
	public TextMesh itemTimerGUI;
	/// <summary>
	/// Flips after every throw, so normal and big disks alternate between the two prefabs of each
	/// pair.
	/// </summary>
	private bool whichDisk = true;
	private bool itemBigDisks = false;
	private bool itemPowerDisks = false;
	private RaycastHit[] hits;
	/// <summary>
	/// Set by a release on the pause or replay-confirm button; it blocks the throw in that frame
	/// and is cleared at the end of Update.
	/// </summary>
	private bool clickedPauseButton = false;
	/// <summary>
	/// Set by a release on the launcher itself; it fires the item and blocks the throw in that
	/// frame, then is cleared at the end of Update.
	/// </summary>
	private bool launchItemThroughClick = false;
	public GameObject Line1TopPoint;
	public GameObject LineRendererJunctionObject;
	public GameObject LinePlane1;
	public GameObject PauseLayer;
	public GameObject HeadlinePause1;
	public GameObject HeadlinePause2;
	public GameObject PauseMissions;
	public GameObject ReplayButton;
	public GameObject ReplayConfirmGroup;
	public GameObject ItemGaugeShockwaveGreen;
	public GameObject ItemGaugeShockwaveOrange;
	public GameObject ItemGaugeShockwaveBlue;
	public GameObject DiskThrowerPlaneGreen;
	public GameObject DiskThrowerPlaneOrange;
	public GameObject DiskThrowerPlaneBlue;
	private GameObject SoundController;
	private SoundController SoundControllerObject;
	/// <summary>
	/// Each flag marks that the ready announcement for its tier (3 disks, item, interrupt) has
	/// played. Update uses them to sound the voice and recolour the planes once per tier, not every
	/// frame.
	/// </summary>
	private bool audioItem3Disks = false;
	private bool audioItemItemReady = false;
	private bool audioItemInterrupt = false;

	/// <summary>
	/// A stored AlternateVoice value of 1 selects the alternate sound controller object. Either
	/// way, its SoundController component is cached for all later sound calls.
	/// </summary>
	void Start () {
		if(PlayerPrefs.GetInt("AlternateVoice") == 1){
			SoundController =  GameObject.Find("SoundController_Alternate");
		}else{
			SoundController =  GameObject.Find("SoundController");
		}
		SoundControllerObject = SoundController.GetComponent<SoundController>();
	}
	
	/// <summary>
	/// Spends the gauge only when no item is active, choosing the tier the same way Update's ready
	/// check does. Setting all three announcement flags keeps Update from announcing again for any
	/// gauge left over.
	/// </summary>
	private void useItem(){
		if(GLOBAL.ACTIVATEDITEM == 0){
			audioItemInterrupt = true;
			audioItemItemReady = true;
			audioItem3Disks = true;
			// Checked first because a full gauge also passes the lower thresholds. With a full
			// mark of 100 and a factor of 0.2: exactly 100 gives the interrupt, 70 gives a random
			// item and leaves 10, and 25 gives 3 disks and leaves 5.
			if(GLOBAL.ITEMGAUGE == GLOBAL.ITEMGAUGEACTIVATEATPOINTS){
				GLOBAL.ACTIVATEDITEM = 5;
				GLOBAL.ITEMGAUGE = 0;
			}else if(GLOBAL.ITEMGAUGE >= 3 * GLOBAL.ITEMGAUGEACTIVATEATPOINTS * GLOBAL.ITEMGAUGELIMITFACTOR){
				if(GLOBAL.DIFFICULTYLEVEL >= GLOBAL.ENEMYBARRICADE){
					// Random.Range with ints excludes the upper bound, so this picks 2, 3 or 4,
					// and power disks only appear once the barricades come.
					GLOBAL.ACTIVATEDITEM = Random.Range(2,5);
				}else{
					GLOBAL.ACTIVATEDITEM = Random.Range(3,5);
				}
				// Takes the three units the item required.
				GLOBAL.ITEMGAUGE -= (int)(3 * GLOBAL.ITEMGAUGEACTIVATEATPOINTS * GLOBAL.ITEMGAUGELIMITFACTOR);
			}else if(GLOBAL.ITEMGAUGE >= GLOBAL.ITEMGAUGEACTIVATEATPOINTS * GLOBAL.ITEMGAUGELIMITFACTOR){
				GLOBAL.ACTIVATEDITEM = 1;
				GLOBAL.ITEMGAUGE -= (int)(GLOBAL.ITEMGAUGEACTIVATEATPOINTS * GLOBAL.ITEMGAUGELIMITFACTOR);
			}
			// The interrupt has no timer. It is handed to the ItemInterrupt component, which is
			// told to start, and the black hole sound is stopped.
			if(GLOBAL.ACTIVATEDITEM == 5){
				itemInterrupt.GetComponent<ItemInterrupt>().start = true;
				STATS.ITEM_INTERRUPT++;
				GLOBAL.ITEMINTERRUPTUSEDPERROUND++;
				SoundControllerObject.StopSound_BlackHole();
				SoundControllerObject.PlaySound_Other(1);
				SoundControllerObject.PlaySound_Voice(2);
			}else{
				// Timed items record their start time here. Update counts down from it and calls
				// resetItem once ITEMRESETTIMER has passed.
				itemStartTime = Time.time;
				if(GLOBAL.ACTIVATEDITEM == 1){
					// Raises the disk limit above the 2 that resetItem restores.
					GLOBAL.MAXDISKCOUNT = 3;
					STATS.ITEM_3DISKS++;
					SoundControllerObject.PlaySound_Voice(3);
					if(GLOBAL.DISKSINBLACKHOLES == 2){
						//Achievement 43
						GLOBAL.ACHIEVEMENT043 = true;
					}							
				}else if(GLOBAL.ACTIVATEDITEM == 2){
					itemPowerDisks = true;
					STATS.ITEM_POWERDISKS++;
					SoundControllerObject.PlaySound_Voice(7);
				}else if(GLOBAL.ACTIVATEDITEM == 3){
					itemBigDisks = true;
					STATS.ITEM_BIGDISKS++;
					SoundControllerObject.PlaySound_Voice(12);
				}else if(GLOBAL.ACTIVATEDITEM == 4){
					GLOBAL.BULLETTIMESCALE = 0.3f;
					STATS.ITEM_BULLETTIME++;
					SoundControllerObject.PlaySound_Voice(8);
				}
				// Shows the countdown text, which Update overwrites every frame while the item
				// runs.
				if(GLOBAL.ACTIVATEDITEM > 0) {itemTimerGUI.gameObject.active = true;}
				if(GLOBAL.ACTIVATEDITEM == 2 || GLOBAL.ACTIVATEDITEM == 3 || GLOBAL.ACTIVATEDITEM == 4){
					GLOBAL.ITEMSUSEDPERROUND++;
				}else if(GLOBAL.ACTIVATEDITEM == 1){
					GLOBAL.ITEM3DISKSSUSEDPERROUND++;
				}
			}
			// Clears ready so the item cannot fire again at once. The plane returns to green and
			// all shockwaves are hidden.
			GLOBAL.ITEMRECEIVED = true;
			GLOBAL.ITEMREADY = false;
			
			DiskThrowerPlaneGreen.SetActiveRecursively(true);
			DiskThrowerPlaneOrange.SetActiveRecursively(false);
			DiskThrowerPlaneBlue.SetActiveRecursively(false);
			ItemGaugeShockwaveGreen.SetActiveRecursively(false);
			ItemGaugeShockwaveOrange.SetActiveRecursively(false);
			ItemGaugeShockwaveBlue.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Undoes whichever timed effect useItem applied, then frees the item slot. It also clears the
	/// announcement flags so the next threshold reached is announced again.
	/// </summary>
	private void resetItem(){
		if(GLOBAL.ACTIVATEDITEM == 1){
			GLOBAL.MAXDISKCOUNT = 2;
		}else if(GLOBAL.ACTIVATEDITEM == 2){
			itemPowerDisks = false;
		}else if(GLOBAL.ACTIVATEDITEM == 3){
			itemBigDisks = false;
		}else if(GLOBAL.ACTIVATEDITEM == 4){
			GLOBAL.BULLETTIMESCALE = 1f;
		}
		GLOBAL.ACTIVATEDITEM = 0;
		itemTimerGUI.gameObject.active = false;
		audioItemInterrupt = false;
		audioItemItemReady = false;
		audioItem3Disks = false;
	}

	void Update () {
		if(!GLOBAL.GAMEOVER){
			// Tiers are checked from highest to lowest, with the exact-full check first. Each tier
			// announces once and clears the other two flags, so moving to a different tier
			// announces again.
			if(GLOBAL.ITEMGAUGE == GLOBAL.ITEMGAUGEACTIVATEATPOINTS){
				if(!audioItemInterrupt){
					GLOBAL.ITEMREADY = true;
					itemTimerGUI.GetComponent<TextMesh>().text = "Interrupt ready";
					itemTimerGUI.gameObject.active = true;
					SoundControllerObject.PlaySound_Voice(6);
					audioItemInterrupt = true;
					audioItemItemReady = false;
					audioItem3Disks = false;
					DiskThrowerPlaneGreen.SetActiveRecursively(false);
					DiskThrowerPlaneOrange.SetActiveRecursively(false);
					DiskThrowerPlaneBlue.SetActiveRecursively(true);
					ItemGaugeShockwaveGreen.SetActiveRecursively(false);
					ItemGaugeShockwaveOrange.SetActiveRecursively(false);
					ItemGaugeShockwaveBlue.SetActiveRecursively(true);
				}
			}else if(GLOBAL.ITEMGAUGE >= 3 * GLOBAL.ITEMGAUGELIMITFACTOR * GLOBAL.ITEMGAUGEACTIVATEATPOINTS){
				if(!audioItemItemReady){
					GLOBAL.ITEMREADY = true;
					itemTimerGUI.GetComponent<TextMesh>().text = "Item ready";
					itemTimerGUI.gameObject.active = true;
					SoundControllerObject.PlaySound_Voice(4);
					audioItemInterrupt = false;
					audioItemItemReady = true;
					audioItem3Disks = false;
					DiskThrowerPlaneGreen.SetActiveRecursively(false);
					DiskThrowerPlaneOrange.SetActiveRecursively(true);
					DiskThrowerPlaneBlue.SetActiveRecursively(false);
					ItemGaugeShockwaveGreen.SetActiveRecursively(false);
					ItemGaugeShockwaveOrange.SetActiveRecursively(true);
					ItemGaugeShockwaveBlue.SetActiveRecursively(false);
				}
			}else if(GLOBAL.ITEMGAUGE >= GLOBAL.ITEMGAUGELIMITFACTOR * GLOBAL.ITEMGAUGEACTIVATEATPOINTS) {
				if(!audioItem3Disks){
					GLOBAL.ITEMREADY = true;
					itemTimerGUI.GetComponent<TextMesh>().text = "3 Disks ready";
					itemTimerGUI.gameObject.active = true;
					SoundControllerObject.PlaySound_Voice(11);
					audioItemInterrupt = false;
					audioItemItemReady = false;
					audioItem3Disks = true;
					DiskThrowerPlaneGreen.SetActiveRecursively(true);
					DiskThrowerPlaneOrange.SetActiveRecursively(false);
					DiskThrowerPlaneBlue.SetActiveRecursively(false);
					ItemGaugeShockwaveGreen.SetActiveRecursively(true);
					ItemGaugeShockwaveOrange.SetActiveRecursively(false);
					ItemGaugeShockwaveBlue.SetActiveRecursively(false);
				}
			}else if(GLOBAL.ACTIVATEDITEM == 0){
				GLOBAL.ITEMREADY = false;
				itemTimerGUI.gameObject.active = false;
				audioItemInterrupt = false;
				audioItemItemReady = false;
				audioItem3Disks = false;
				DiskThrowerPlaneGreen.SetActiveRecursively(true);
				DiskThrowerPlaneOrange.SetActiveRecursively(false);
				DiskThrowerPlaneBlue.SetActiveRecursively(false);
				ItemGaugeShockwaveGreen.SetActiveRecursively(false);
				ItemGaugeShockwaveOrange.SetActiveRecursively(false);
				ItemGaugeShockwaveBlue.SetActiveRecursively(false);
			}
			
			// RaycastAll returns every collider under the cursor, so one release can trigger
			// several cases. Hits are matched by object name.
			if(Input.GetMouseButtonUp(0)){
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);			
				hits = Physics.RaycastAll(ray, Mathf.Infinity);
				for(int i = 0; i < hits.Length; i++){
					RaycastHit hit = hits[i];
					switch (hit.transform.name){
						case "PauseButton":
							GLOBAL.GAMEPAUSED = !GLOBAL.GAMEPAUSED;
							clickedPauseButton = true;
							if(GLOBAL.GAMEPAUSED){
								SoundControllerObject.PauseSound();
								// A time scale of 0 freezes physics and Time.time while the menu
								// is open.
								Time.timeScale = 0.0F; 
								PauseLayer.SetActiveRecursively(true);
								// Returning players who are not champions keep the first headline
								// and the missions; everyone else sees the second headline without
								// missions.
								if(STATS.GAMESPLAYED > 0 && !GLOBAL.ISCHAMPION){
									HeadlinePause2.SetActiveRecursively(false);
								}else{
									HeadlinePause1.SetActiveRecursively(false);
									PauseMissions.SetActiveRecursively(false);
								}
								ReplayButton.SetActiveRecursively(true);
								ReplayConfirmGroup.SetActiveRecursively(false);
							}else{
								Time.timeScale = 1.0F; 
								SoundControllerObject.UnpauseSound();
								PauseLayer.SetActiveRecursively(false);
							}
							break;
						case "DiskThrower":
							launchItemThroughClick = true;
							break;
						case "ButtonReplayOK":
							SoundControllerObject.PlaySound_Other(0);
							clickedPauseButton = true;
							// Unpausing before the load matters because Time.timeScale carries
							// over into the next scene.
							GLOBAL.GAMEPAUSED = false;
							Time.timeScale = 1.0F;
							// A player who has never finished a game goes to the tutorial.
							if(STATS.GAMESPLAYED > 0){
								Application.LoadLevel("ItemMenu");
							}else{
								Application.LoadLevel("Tutorial");								
							}
							break;
						// ButtonReplay and ButtonReplayCancel swap between the replay button and
						// its confirm group, so a replay takes two clicks.
						case "ButtonReplayCancel":
							SoundControllerObject.PlaySound_Other(0);
							ReplayButton.SetActiveRecursively(true);
							ReplayConfirmGroup.SetActiveRecursively(false);
							break;
						case "ButtonReplay":
							SoundControllerObject.PlaySound_Other(0);
							ReplayButton.SetActiveRecursively(false);
							ReplayConfirmGroup.SetActiveRecursively(true);
							break;
					}
				}
			}
			//Handle Item-Button-Hit on Keyboard
			if(GLOBAL.ITEMREADY && !GLOBAL.GAMEPAUSED){ 
				if(Input.GetKeyUp(KeyCode.Space) || launchItemThroughClick){//Space
					useItem();
				}
			}
			//Handle Item-Reset-Timer:
			if(GLOBAL.ACTIVATEDITEM > 0 && GLOBAL.ACTIVATEDITEM != 5){
				// Remaining seconds are rounded to tenths. If ITEMRESETTIMER were 10 and 3.46 s
				// had passed, Round(34.6) is 35, giving 10 - 3.5 = 6.5.
				itemTimerTime = GLOBAL.ITEMRESETTIMER - (Mathf.Round((Time.time-itemStartTime)*10f)/10f);			
				itemTimerGUI.GetComponent<TextMesh>().text = itemTimerTime.ToString();
			}
			
			// Item 5 is left out here and above because the interrupt never sets itemStartTime.
			if(GLOBAL.ACTIVATEDITEM > 0 && (Time.time-itemStartTime) > GLOBAL.ITEMRESETTIMER && GLOBAL.ACTIVATEDITEM != 5){
				resetItem();
			}
			
			// The angle is measured in screen space from the launcher's projected position, plus
			// 90, so straight up is 180. A mouse to the right gives 90, clamped to 95; to the left
			// gives 270, clamped to 265. Downward aims at 0 or below snap to 265, and down-right
			// aims between 0 and 95 snap to 95. While paused, the last angle and clamp value are
			// kept.
			if(!GLOBAL.GAMEPAUSED){
				mousePosition = Input.mousePosition;
				mousePosition.z = 45f;
				objectPosition = Camera.main.WorldToScreenPoint(target.position);
				mousePosition.x = mousePosition.x - objectPosition.x;
				mousePosition.y = mousePosition.y - objectPosition.y;
				angle = Mathf.Atan2(mousePosition.y, mousePosition.x) * Mathf.Rad2Deg;
				angle += 90f;
				angleManipulation = 0;
				if(angle > 0f && angle < 180f){
					if(angle < 95f){
						angle = 95f;
						angleManipulation = 1;
					}
				}else if(angle >= 180f && angle > 265f || angle <= 0f){
					angle = 265f;
					angleManipulation = -1;
				}
				transform.rotation = Quaternion.Euler(new Vector3 (0f, 0f, angle));
			}
			// Places the guide line's junction where the aim ray meets x = ±(34 minus half the
			// disk width): 31.5 for normal disks, 30.75 for big ones, on the side the aim points
			// to. At angle 135 the elevation is 45, so the junction sits at (31.5, 31.5 - 52.5).
			if(GLOBAL.STARTUPITEM3 && !GLOBAL.GAMEPAUSED){
				int yDirection = 1;
				float itemDiskWidth = itemBigDisks ? 6.5f : 5f;
				if(angle - 90f > 90f) { yDirection = -1; }
				float xPosition = yDirection * (34f-itemDiskWidth/2);									
				float yPosition = Mathf.Tan((angle-90f)*Mathf.Deg2Rad) * xPosition;
				LineRendererJunctionObject.transform.position = new Vector3(xPosition,yPosition-52.5f, 0f);
				LineRendererJunctionObject.transform.rotation = Quaternion.Euler(0f, 0f, -(angle-90f));
				// Between 75 and 105 degrees of elevation the tangent grows very large. So the
				// first line's top is pinned at the launcher height, turned round, and its texture
				// scroll reversed.
				if(angle-90f >= 75f && angle-90f <= 105f){
					Line1TopPoint.transform.position = new Vector3(0f, -52.5f, 0f);
					Line1TopPoint.transform.localRotation = Quaternion.Euler(new Vector3 (0f, 0f, 180f));
					LinePlane1.GetComponent<LineRendererAnimation>().speedDirection = -1f;
				}else{
					Line1TopPoint.transform.position = LineRendererJunctionObject.transform.position;
					Line1TopPoint.transform.localRotation = Quaternion.Euler(new Vector3 (0f, 0f, 0f));
					LinePlane1.GetComponent<LineRendererAnimation>().speedDirection = 1f;
				}
			}
			
			Vector3 vectorForce;
			// A clamped aim is rebuilt at 5 degrees above horizontal instead of using the mouse
			// offset. For a launcher at x = 0, a value of 1 gives (1, tan 5°) to the right and -1
			// gives (-1, tan 5°) to the left.
			if(angleManipulation != 0){
				vectorForce = new Vector3(gameObject.transform.position.x + angleManipulation, Mathf.Tan(angleManipulation * 5 * Mathf.Deg2Rad) * (gameObject.transform.position.x + angleManipulation), 0f);
			}else{
				vectorForce = new Vector3(mousePosition.x, mousePosition.y, 0f);
			}
			// Force grows by 1000 for each frame the button is held and reaches its 8000 cap after
			// eight frames, so strength depends on frame count, not seconds.
			if(Input.GetMouseButton(0) && !GLOBAL.GAMEPAUSED){
				if(diskForce < 8000f) {
					diskForce += 1000f;
				}
			}
			// A throw is skipped when the release opened the pause menu, confirmed a replay or fired
			// an item, or when the disk limit is reached.
			if(Input.GetMouseButtonUp(0) && GLOBAL.DISKCOUNT < GLOBAL.MAXDISKCOUNT && !launchItemThroughClick && !GLOBAL.GAMEPAUSED && !clickedPauseButton){
				GameObject newDisk;
				// While active, power disks replace both the normal and the big disks.
				if(itemPowerDisks){
					// Every disk spawns one unit from the launcher along the throw direction.
					newDisk = Instantiate(powerdisk, transform.position + vectorForce.normalized, Quaternion.identity) as GameObject;	
					STATS.POWERDISKSSHOT++;
				}else{
					if(whichDisk){
						if(!itemBigDisks){
							newDisk = Instantiate(disk, transform.position + vectorForce.normalized, Quaternion.identity) as GameObject;
							STATS.DISKSSHOT++;
						}else{
							newDisk = Instantiate(diskbig,  transform.position + vectorForce.normalized, Quaternion.identity) as GameObject;
							newDisk.GetComponent<Disk>().bigDisk = true;
							STATS.BIGDISKSSHOT++;
						}
					}else{
						if(!itemBigDisks){
							newDisk = Instantiate(disk2,  transform.position + vectorForce.normalized, Quaternion.identity) as GameObject;
							STATS.DISKSSHOT++;
						}else{
							newDisk = Instantiate(diskbig2,  transform.position + vectorForce.normalized, Quaternion.identity) as GameObject;
							newDisk.GetComponent<Disk>().bigDisk = true;
							STATS.BIGDISKSSHOT++;
						}
					}
				}
				if(itemPowerDisks) {newDisk.GetComponent<Disk>().powerDisk = true;}
				// Only the direction comes from vectorForce; the strength is the charged force
				// scaled by GLOBAL.TIMESTEP.
				newDisk.rigidbody.AddForce(vectorForce.normalized * diskForce * GLOBAL.TIMESTEP);
				GLOBAL.DISKCOUNT++;
				if(GLOBAL.DISKCOUNT == 3){
					GLOBAL.THREEDISKSONFIELD = true;
				}
				GLOBAL.DISKSUSEDPERROUND++;
				whichDisk = !whichDisk;
				diskForce = 0.0f;
			}
			// A release that threw nothing drops the force held for it.
			if(Input.GetMouseButtonUp(0)){ diskForce = 0.0f; }
			// Click flags last one frame only, so a click on a button never blocks a later throw.
			launchItemThroughClick = false;
			clickedPauseButton = false;
		}else{
			// On the first frame after game over, the launcher removes the firewall item, the
			// timer text and the bottom game-over object, then itself.
			Destroy(itemFirewall);
			Destroy(itemTimerGUI);
			Destroy(GameOverBottom);
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// A missile reaching the launcher drains the gauge by MISSILEDAMAGE, with a floor of 0.
	/// MissileControl then removes the missile by its object name.
	/// </summary>
	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "missile"){
			GLOBAL.ITEMGAUGE -= GLOBAL.MISSILEDAMAGE;
			GLOBAL.MISSILESHITPERROUND++;
			if(GLOBAL.ITEMGAUGE < 0){
				GLOBAL.ITEMGAUGE = 0;
			}
			GameObject.Find("MissileControl").GetComponent<MissileControl>().DestroyMissile(collider.gameObject.name);
		}
	}
}
