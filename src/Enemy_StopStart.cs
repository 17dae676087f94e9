/*
 * Runs an enemy that waits in place for startDelay seconds with its start texture showing, then
 * switches to its move texture and falls while swaying around its spawn column. Missiles, kill
 * stats, black-hole capture and the release of counters and spawn column in OnDestroy follow the
 * same pattern as the other basic enemies, with EnemySpawnpoint_StopStart as its spawner.
 */
using UnityEngine;

public class Enemy_StopStart : MonoBehaviour 
{
	public float startDelay = 5f;
	int xCoordSpawned;
	float xOffset;
	bool start 					= false;
	string swipe;
	public int speed;
	GameObject enemySpawnerObject;
	public bool shootMissiles;
	public bool missilesOnDestroy;
	public bool blackHoleinSight;
	
	public GameObject explosionShine;
	public GameObject textureStart;
	public GameObject textureMove;
	
	MissileControl missileControl;
	public GameObject missile;
	
	Transform objTransform;
	
	void Start () {
		textureStart.SetActiveRecursively(true);
		textureMove.SetActiveRecursively(false);
		objTransform 			= gameObject.transform;
		// Stop at the beginning for startDelay seconds
		Invoke("waitForIt", startDelay); 
		
		enemySpawnerObject		= GameObject.Find("EnemySpawnpoint_StopStart");
		
		missileControl 			= GameObject.Find ("MissileControl").GetComponent<MissileControl>();
		// Truncated to an int, so once moving, x snaps to this whole-number column plus xOffset.
		xCoordSpawned 			= (int)gameObject.rigidbody.position.x;
		xOffset 					= 0;
		swipe 					= "left";
		
		if(shootMissiles)
		{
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
			objTransform.localPosition = Vector3.Lerp (objTransform.localPosition, Vector3.zero, 0.75f * Time.deltaTime);
		}
		else if(start)
		{
			if(!GLOBAL.GAMEPAUSED)
			{
				// Each unpaused frame moves xOffset by 0.05 × BULLETTIMESCALE and reverses at
				// ±0.5. At scale 1 it reaches -0.5 in about 10 frames and then takes about 20 to
				// cross to +0.5, so the sway speed depends on frame rate.
				if(swipe == "left")
				{
					xOffset -= 0.05f * GLOBAL.BULLETTIMESCALE;
					if(xOffset <= -0.5f)
					{
						swipe = "right";
					}
				}
				else if(swipe == "right")
				{
					xOffset += 0.05f * GLOBAL.BULLETTIMESCALE;
					if(xOffset >= 0.5f)
					{
						swipe = "left";
					}
				}
			}
			
			// The fall uses deltaTime and sits outside the pause check, while the sway above
			// advances only when unpaused.
			objTransform.position = new Vector3(xCoordSpawned + xOffset, objTransform.position.y - GLOBAL.BULLETTIMESCALE * speed * Time.deltaTime, objTransform.position.z);
		}
    }
	
	/// <summary>
	/// Invoked once from Start; until then Update leaves the position alone unless a black hole has
	/// caught the enemy.
	/// </summary>
	void waitForIt()
	{
		start = true;
		textureStart.SetActiveRecursively(false);
		textureMove.SetActiveRecursively(true);
	}
	
	void OnTriggerEnter(Collider collider) 
	{	
		if(collider.gameObject.tag=="disk" || collider.gameObject.tag=="interrupt")
		{
			STATS.ENEMIESKILLED 					+= 1;
			STATS.ENEMIESKILLED_STOPSTART	 		+= 1;
			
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
				// Only disk kills drop missiles.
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
		Controller.coordinates.Add(xCoordSpawned / GLOBAL.XCOORDINATESFACTOR);
	}
}
