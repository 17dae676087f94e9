/*
 * Moves an enemy straight down at speed × BULLETTIMESCALE units per second and, when shootMissiles
 * is set, fires one missile each second. A disk or interrupt hit records kill stats, may drop
 * missiles, spawns the shine and destroys it. OnDestroy then hands back the enemy count, the
 * EnemySpawnpoint_Standard launch count and the spawn column in Controller.coordinates.
 */
using UnityEngine;

public class Enemy_Standard : MonoBehaviour {
	
	int xCoordSpawned;
	public int speed;
	GameObject enemySpawnerObject;
	public bool shootMissiles;
	public bool missilesOnDestroy;
	public bool blackHoleinSight;
	
	public GameObject explosionShine;
	
	MissileControl missileControl;
	public GameObject missile;
	
	Transform objTransform;

	void Start () {
		objTransform 			= gameObject.transform;
		enemySpawnerObject	= GameObject.Find("EnemySpawnpoint_Standard");

		missileControl = GameObject.Find ("MissileControl").GetComponent<MissileControl>();
		// Truncated spawn x, divided by XCOORDINATESFACTOR in OnDestroy to name the freed column.
		xCoordSpawned 			= (int)gameObject.rigidbody.position.x;
		
		if(shootMissiles)
		{
			// InvokeRepeating keeps the 1 s interval fixed, so BULLETTIMESCALE does not stretch
			// the firing rate the way it slows the fall.
			InvokeRepeating("ShootMissiles",1f, 1f); 
		}
	}
	
	void ShootMissiles()
	{
		missileControl.InstantiateMissile(missile,objTransform.position,1);
	}
	
	void LateUpdate ()
	{
		if(GLOBAL.GAMEOVER)
		{
			Destroy(gameObject);
		}
	}
	
	void Update () 
	{
		if(blackHoleinSight)
		{
			// While a black hole is its parent, it only lerps toward the hole's centre and stops
			// falling.
			objTransform.localPosition = Vector3.Lerp (objTransform.localPosition, Vector3.zero, 0.75f * Time.deltaTime);
		}
		else
		{
			objTransform.position = new Vector3(objTransform.position.x, objTransform.position.y - GLOBAL.BULLETTIMESCALE * speed * Time.deltaTime, objTransform.position.z);
		}
	}

	void OnTriggerEnter(Collider collider) 
	{	
		if(collider.gameObject.tag=="disk" || collider.gameObject.tag=="interrupt")
		{
			STATS.ENEMIESKILLED 					+= 1;
			STATS.ENEMIESKILLED_STANDARD	 		+= 1;
			
			GLOBAL.ENEMYKILLPERROUND		 		+= 1;
			if(collider.gameObject.tag=="interrupt")
			{
				STATS.ENEMIESKILLED_BYINTERRUPT += 1;
			}
			if(GLOBAL.ACTIVATEDITEM == 4){STATS.ENEMIESKILLED_INBULLETTIME 	+= 1;}
			if(collider.gameObject.tag=="disk")
			{
				if(collider.gameObject.GetComponent<Disk>().bigDisk)
				{
					STATS.ENEMIESKILLED_BYBIGDISKS	+= 1;
				}
			}
			
			if(collider.gameObject.tag=="interrupt")
			{
				collider.gameObject.GetComponent<ItemInterrupt>().objectsDestroyed += 1;
			}
			
			if(collider.gameObject.tag!="interrupt")
			{
				// Missiles drop only on disk kills.
				if(missilesOnDestroy)missileControl.InstantiateMissile(missile,objTransform.position,1);
			}
			
			explosionShine = Instantiate(explosionShine, objTransform.position, explosionShine.transform.rotation) as GameObject;
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		GLOBAL.ENEMYCOUNT 		-= 1;
		if(enemySpawnerObject!=null)
		{
			enemySpawnerObject.GetComponent<EnemySpawner>().instancesLaunched 		-= 1;
		}
		// Runs for every destruction, including game over, so the column becomes free again
		// however the enemy dies.
		Controller.coordinates.Add(xCoordSpawned / GLOBAL.XCOORDINATESFACTOR);
	}
}
