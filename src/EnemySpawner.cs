/*
 * Spawns one enemy prefab on a random timer. Update launches only when the interval has passed,
 * the shared enemy counts are below both limits, the difficulty has reached this prefab's level,
 * this spawner's own cap is not reached and a coordinate is queued. launchEnemyType takes the next
 * coordinate from Controller's shared lists, creates the enemy and rolls a new interval.
 * DifficultyRaise, scheduled in Start, speeds enemies up over time and shortens the longest
 * interval.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour {
	public GameObject enemy;
	public int enemySpeedMinimum = 5;
	public int enemySpeedMaximum = 7;
	public int difficultyRaiseSpeed = 1;
	private int difficultyLevelLocal = 1;
	public float startTime;
	public float timeInterval = 2f;
	public float spawnTimeMinimum = 0.5f;
	public float spawnTimeMaximum = 1f;
	public int maxInstances = 10;
	private float lastSpawnPositionX;
	private int launchEnemyLevel;
	public int instancesLaunched = 0;

	void launchEnemyType(GameObject type){
		Vector3 instancePosition;
		GameObject instance;
		int position;
		int positionY = 0;
		int coordinatesBlackHoleID = 0;
		if(type.name == "Enemy_BlackHole"){
			// Black holes take the next slot ID from the shared queue. IDs 1 to 9 map to fixed
			// spots in columns at x -16, 0 and 16; any other ID falls back to x 0.
			coordinatesBlackHoleID = Controller.coordinatesBlackHole[0];
			Controller.coordinatesBlackHole.RemoveAt(0);
			if(coordinatesBlackHoleID == 1) {position = 0; positionY = -25;}
			else if(coordinatesBlackHoleID == 2) {position = -16; positionY = -11;}
			else if(coordinatesBlackHoleID == 3) {position = 16; positionY = -11;}
			else if(coordinatesBlackHoleID == 4) {position = 0; positionY = 1;}
			else if(coordinatesBlackHoleID == 5) {position = -16; positionY = 15;}
			else if(coordinatesBlackHoleID == 6) {position = 16; positionY = 15;}
			else if(coordinatesBlackHoleID == 7) {position = 0; positionY = 28;}
			else if(coordinatesBlackHoleID == 8) {position = -16; positionY = 42;}
			else if(coordinatesBlackHoleID == 9) {position = 16; positionY = 42;}
			else {position = 0;}
		}else{
			// Other enemies take the next column index and scale it to world x by
			// GLOBAL.XCOORDINATESFACTOR; removing it means each entry is used once.
			position = Controller.coordinates[0];
			Controller.coordinates.RemoveAt(0);
			position = position * GLOBAL.XCOORDINATESFACTOR;

		}
		if(type.name == "Enemy_StopStart"){
			// Integer Random.Range excludes its upper bound, so stop-start enemies start from 20
			// below to 29 above the spawner. Speeds also run from the minimum to one less than the
			// maximum: 5 or 6 with the defaults.
			instancePosition = new Vector3(position, transform.position.y + Random.Range(-20,30), transform.position.z);
			instance = Instantiate(enemy, instancePosition, Quaternion.identity) as GameObject;
			instance.GetComponent<Enemy_StopStart>().speed = Random.Range(enemySpeedMinimum, enemySpeedMaximum);
		}else if(type.name == "Enemy_Standard"){
			instancePosition = new Vector3(position, transform.position.y, transform.position.z);
			instance = Instantiate(enemy, instancePosition, Quaternion.identity) as GameObject;
			instance.GetComponent<Enemy_Standard>().speed = Random.Range(enemySpeedMinimum, enemySpeedMaximum);
		}else if(type.name == "Enemy_Rabbid"  || type.name == "Enemy_LittleFriend"){
			instancePosition = new Vector3(position, transform.position.y, transform.position.z);
			instance = Instantiate(enemy, instancePosition, Quaternion.identity) as GameObject;
			instance.GetComponent<Enemy_Rabbid>().speed = Random.Range(enemySpeedMinimum, enemySpeedMaximum);
		}else if(type.name == "Enemy_BlackHole"){
			// A black hole is created only for a nonzero slot ID.
			if(coordinatesBlackHoleID != 0){
				instancePosition = new Vector3(position, positionY, 5f);
				instance = Instantiate(enemy, instancePosition, Quaternion.identity) as GameObject;	
				instance.GetComponent<Enemy_BlackHole>().posID = coordinatesBlackHoleID;
			}
		}
		instancesLaunched++;
		GLOBAL.ENEMYCOUNT++;
		GLOBAL.TOTALENEMYCOUNT++;
		startTime = Time.time;
		// Float Random.Range can return either bound, so the next gap lies between
		// spawnTimeMinimum and spawnTimeMaximum seconds.
		timeInterval = Random.Range(spawnTimeMinimum,spawnTimeMaximum);
	}
	
	void DifficultyRaise(){
		if(!GLOBAL.GAMEOVER){
			// Raises only after this spawner's enemy is unlocked, so a late enemy starts from its
			// base values. With the defaults, two raises bring speeds to 7 to 9 and cut
			// spawnTimeMaximum from 1 to 0.9.
			if(GLOBAL.DIFFICULTYLEVEL >= launchEnemyLevel ) {
				difficultyLevelLocal++;
				enemySpeedMinimum = enemySpeedMinimum + difficultyRaiseSpeed;
				enemySpeedMaximum = enemySpeedMaximum + difficultyRaiseSpeed;
				if(spawnTimeMaximum > 0){
					spawnTimeMaximum = spawnTimeMaximum - 0.05f;
				}
			}
		}
	}

	void Start () {
		startTime = Time.time;
		InvokeRepeating("DifficultyRaise", GLOBAL.ENEMYDIFFICULTYRAISE, GLOBAL.ENEMYDIFFICULTYRAISE);
		// The prefab's name sets the difficulty at which this spawner starts; a name not listed
		// leaves it at 0.
		if(enemy.name == "Enemy_StopStart"){
			launchEnemyLevel = GLOBAL.ENEMYSTOPSTART;
		}else if(enemy.name == "Enemy_Standard"){
			launchEnemyLevel = GLOBAL.ENEMYSTANDARD;
		}else if(enemy.name == "Enemy_BlackHole"){
			launchEnemyLevel = GLOBAL.ENEMYBLACKHOLE;
		}else if(enemy.name == "Enemy_Rabbid"){
			launchEnemyLevel = GLOBAL.ENEMYRABBID;
		}else if(enemy.name == "Enemy_LittleFriend"){
			launchEnemyLevel = GLOBAL.ENEMYLITTLEFRIEND;
		}
	}
	
	void Update () {
		if(!GLOBAL.GAMEOVER && Time.time-startTime >= timeInterval && GLOBAL.ENEMYCOUNT < GLOBAL.MAXENEMYCOUNT && GLOBAL.ENEMYCOUNT < GLOBAL.MAXENEMYINSTANCES && GLOBAL.DIFFICULTYLEVEL >= launchEnemyLevel && instancesLaunched < maxInstances){		
			if((enemy.name == "Enemy_BlackHole" && Controller.coordinatesBlackHole.Count > 0) ||
				(enemy.name != "Enemy_BlackHole" && Controller.coordinates.Count > 0)){
				launchEnemyType(enemy);
			}
		}
	}
}
