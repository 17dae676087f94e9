/*
 * Moves a wandering enemy, used for both the Rabbid and the LittleFriend kind, that alternates
 * each second between falling and a random sideways move, and optionally shoots missiles on a
 * timer. A disk or interrupt hit records kill stats by kind and destroys it. OnDestroy then
 * returns the enemy count, the launch count of the spawner named by enemySpawnerObjectName, and
 * the spawn column to Controller.coordinates.
 */
using UnityEngine;

public class Enemy_Rabbid : MonoBehaviour 
{
	public float speedXAxis = 1f;
	
	int xCoordSpawned;
	string direction 			= "down";
	public int speed;
	public string enemySpawnerObjectName;
	GameObject enemySpawnerObject;
	public bool isLittleFriend;
	public bool shootMissiles;
	public bool missilesOnDestroy;
	public bool blackHoleinSight;
	
	public GameObject explosionShine;
	
	MissileControl missileControl;
	public GameObject missile;
	
	Transform objTransform;
	
	void Start () {
		objTransform 			= gameObject.transform;
		InvokeRepeating("getDirection", 1f, 1f);
		enemySpawnerObject		= GameObject.Find(enemySpawnerObjectName);

		missileControl 			= GameObject.Find ("MissileControl").GetComponent<MissileControl>();
		// Spawn x is truncated toward zero to an int and later divided by XCOORDINATESFACTOR to
		// give the column returned on destroy.
		xCoordSpawned 			= (int)gameObject.rigidbody.position.x;
		
		if(shootMissiles)
		{
			// The delay is divided by the current BULLETTIMESCALE: with a 2 s interval and a scale
			// of 0.5 the shot comes after 4 s. ShootMissiles reschedules itself the same way, so
			// each gap uses the scale at that moment.
			Invoke("ShootMissiles", GLOBAL.LITTLEFRIEND_SHOOTINTERVAL / GLOBAL.BULLETTIMESCALE); 
		}
    }

	void getDirection()
	{
		// Any sideways second is followed by a down second. From down, integer Random.Range
		// excludes its upper bound: normally 1 to 3 gives left, down or right. Past x = 25 only
		// left or down is possible, and past x = -25 only down or right, steering the enemy back
		// inward.
		if(direction != "down")
		{
			direction = "down";
		}
		else
		{			
			int lowerBoundary = 1;
			int upperBoundary = 4;
			if(objTransform.position.x>25f)
			{
				upperBoundary = 3;
			}
			else if(objTransform.position.x<-25f)
			{
				lowerBoundary = 2;
			}
			
			int rand = Random.Range(lowerBoundary,upperBoundary);						
			if(rand == 1)		direction = "left";
			else if(rand == 2)	direction = "down";
			else 				direction = "right";
		}
	}	

	void ShootMissiles()
	{
		missileControl.InstantiateMissile(missile,objTransform.position,1);
		Invoke("ShootMissiles", GLOBAL.LITTLEFRIEND_SHOOTINTERVAL / GLOBAL.BULLETTIMESCALE); 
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
			// Set by a black hole that has parented this enemy; it then only lerps toward the
			// hole's centre and drops its normal movement.
			objTransform.localPosition = Vector3.Lerp (objTransform.localPosition, Vector3.zero, 0.75f * Time.deltaTime);
		}
		else
		{
			if(direction == "left")
			{
				// Sideways moves stop at x = ±30, but the direction is kept until the next
				// getDirection call.
				if(objTransform.position.x > -30f)
				{
					this.transform.Translate(new Vector3(-GLOBAL.BULLETTIMESCALE * speed * Time.deltaTime,0f,0f));
				}
			}
			else if(direction == "right")
			{
				if(objTransform.position.x < 30f)
				{
					this.transform.Translate(new Vector3(GLOBAL.BULLETTIMESCALE * speed * Time.deltaTime,0f,0f));
				}
			}
			else
			{
				this.transform.Translate(new Vector3(0f, -GLOBAL.BULLETTIMESCALE * speed * Time.deltaTime, 0f));
			}
		}
    }
	
	void OnTriggerEnter(Collider collider) 
	{
		if(collider.gameObject.tag=="disk" || collider.gameObject.tag=="interrupt")
		{
			STATS.ENEMIESKILLED 					+= 1;
			GLOBAL.ENEMYKILLPERROUND		 		+= 1;
			
			if(isLittleFriend)
			{
				STATS.ENEMIESKILLED_LITTLEFRIEND			+= 1;
			}
			else
			{
				STATS.ENEMIESKILLED_RABBID 					+= 1;
			}		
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
			
			// Only disk kills drop missiles; interrupt kills never do.
			if(collider.gameObject.tag!="interrupt")if(missilesOnDestroy)missileControl.InstantiateMissile(missile,transform.position,1);
			
			explosionShine = Instantiate(explosionShine, gameObject.transform.position, explosionShine.transform.rotation) as GameObject;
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
