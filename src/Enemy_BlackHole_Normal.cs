/*
 * Drives a live black hole that catches the first disk to touch it, pulls certain enemies in after
 * that, and patrols back and forth on difficulty levels at or above GLOBAL.MOVINGBLACKHOLES.
 * LateUpdate watches the caught disk: once no child tagged disk remains, the hole fires five
 * missiles, records the kill and destroys itself. An interrupt destroys it outright. Every
 * destruction, game over included, passes through OnDestroy, which returns the enemy count, the
 * spawner's launch count and posID.
 */
using UnityEngine;

public class Enemy_BlackHole_Normal : MonoBehaviour {
	public int posID;
	string moveDirection = "right";
	
	Transform objTransform;
	
	bool catched				= false;
	GameObject enemySpawnerObject;
	float selfRotation			= 0f;
	bool center 				= false;
	float leftBoundary;
	float rightBoundary;
	float posX;
	float posY;
	
	public GameObject explosionShine;
	
	MissileControl missileControl;
	public GameObject missile;
	
	void Start () 
	{
		objTransform 			= gameObject.transform;
		posX 					= objTransform.position.x;
		posY 					= objTransform.position.y;
		
		// The side comes from the exact spawn x. A hole at x = 12 patrols x between 8 and 17,
		// starting leftward. One at x = 0 patrols x between -16 and 16, starting rightward.
		if(posX==0f)
		{
			//center black hole
			leftBoundary = -16f;
			rightBoundary = 16f;
		}
		else if(posX>0f)
		{
			//right black hole
			moveDirection = "left";
			rightBoundary = posX+5f;
			leftBoundary = 8f;
		}
		else if(posX<0f)
		{
			//left black hole
			moveDirection = "right";
			leftBoundary = posX-5f;
			rightBoundary = -8f;
		}
		
		enemySpawnerObject		= GameObject.Find("EnemySpawnpoint_BlackHole");

		missileControl 			= GameObject.Find ("MissileControl").GetComponent<MissileControl>();
	}
	
	void Update () 
	{
		if(!GLOBAL.GAMEPAUSED)
		{
			if(GLOBAL.DIFFICULTYLEVEL >= GLOBAL.MOVINGBLACKHOLES)
			{
				if(center)
				{
					if(moveDirection == "left"){ 
						posY -= GLOBAL.BULLETTIMESCALE * 0.2f;
					}
					else if(moveDirection == "right"){
						posY += GLOBAL.BULLETTIMESCALE * 0.2f;
					}
				
					if(objTransform.position.y >= rightBoundary) {
						moveDirection = "left";
					}
					else if(objTransform.position.y <= leftBoundary)
					{
						moveDirection = "right";
					}
				}
				else{
					if(moveDirection == "left"){ 
						posX -= GLOBAL.BULLETTIMESCALE * 0.2f;
					}
					else if(moveDirection == "right"){
						posX += GLOBAL.BULLETTIMESCALE * 0.2f;
					}
					// Bounds are checked against the transform, which still holds last frame's
					// position because posX is written back only below, so the hole can pass a
					// bound by one 0.2 × BULLETTIMESCALE step before turning.
					if(objTransform.position.x >= rightBoundary) {
						moveDirection = "left";
					}
					else if(objTransform.position.x <= leftBoundary)
					{
						moveDirection = "right";
					}
				}
				
				// The position is rebuilt from posX and posY, so on moving levels any other change
				// to this transform's x or y is overwritten each frame.
				objTransform.position = new Vector3(posX,posY,objTransform.position.z);
			}
			// Spin is 0.5 degrees per frame times BULLETTIMESCALE, regardless of frame time; at
			// scale 1 the angle wraps to 0 on reaching -359.
			if(selfRotation == -359f){selfRotation = 0f;}else{selfRotation -= 0.5f * GLOBAL.BULLETTIMESCALE;}
			objTransform.rotation = Quaternion.Euler(new Vector3(0,0,selfRotation));
		}
	}

	void LateUpdate ()
	{
		if(catched)
		{
			// The search covers this object and its active descendants, so it comes back empty
			// once the held disk is destroyed, deactivated or reparented away.
			GameObject child = findChildWithTag("disk", this.gameObject);
			
			if(child == null)
			{
				// Release payout: five missiles around the hole, then kill stats, and
				// DISKSINBLACKHOLES drops because this hole was holding a disk.
				missileControl.InstantiateMissile(missile,objTransform.position,5);
				explosionShine = Instantiate(explosionShine, objTransform.position, explosionShine.transform.rotation) as GameObject;
				STATS.ENEMIESKILLED 					+= 1;
				GLOBAL.ENEMYKILLPERROUND		 		+= 1;		
				STATS.ENEMIESKILLED_BLACKHOLE 			+= 1;
				GLOBAL.ENEMYKILLBLACKHOLEPERROUND 		+= 1;
				if(GLOBAL.DIFFICULTYLEVEL >= GLOBAL.MOVINGBLACKHOLES)
				{
					GLOBAL.ENEMYKILLMOVINGBLACKHOLEPERROUND += 1;
				}
				GLOBAL.DISKSINBLACKHOLES				-= 1;
				if(GLOBAL.ACTIVATEDITEM == 4){STATS.ENEMIESKILLED_INBULLETTIME 	+= 1;}
				Destroy(gameObject);
			}
		}

		if(GLOBAL.GAMEOVER)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter(Collider collider) 
	{	
		if(collider.gameObject.tag == "disk")
		{
			Disk disk = collider.GetComponent<Disk>();
			// A hole holds one disk; later disks pass through with no effect.
			if(catched)
			{ }
			else
			{
				catched = true;
				disk.catchedByBlackHole = true;
				disk.blackHoleObject = gameObject;
				GLOBAL.DISKSINBLACKHOLES					+= 1;
				if(disk.bigDisk)
				{
					objTransform.localScale = objTransform.localScale * 1.4f;
				}
				// The disk is stopped, put to sleep and parented at the hole's centre so it
				// follows the hole, and the hole's trigger radius is then set to 1.3.
				collider.rigidbody.velocity = new Vector3(0,0,0);
				collider.rigidbody.Sleep();
				collider.transform.parent = objTransform;
				collider.transform.position = objTransform.position;
				SphereCollider sphereCollider		= GetComponent(typeof(SphereCollider)) as SphereCollider;
				sphereCollider.radius 				= 1.3f;
				
				if(GLOBAL.DIFFICULTYLEVEL >= GLOBAL.MOVINGBLACKHOLES)
				{
					GLOBAL.ACHIEVEMENT044 = true;
				}
				
				if(disk.powerDisk)
				{
					GLOBAL.ACHIEVEMENT050 = true;
				}
			}
		}
		else if(collider.gameObject.tag == "interrupt")
		{
			STATS.ENEMIESKILLED 					+= 1;
			GLOBAL.ENEMYKILLPERROUND		 		+= 1;
			STATS.ENEMIESKILLED_BLACKHOLE 			+= 1;
			GLOBAL.ENEMYKILLBLACKHOLEPERROUND 		+= 1;
			if(GLOBAL.DIFFICULTYLEVEL >= GLOBAL.MOVINGBLACKHOLES)
			{
				GLOBAL.ENEMYKILLMOVINGBLACKHOLEPERROUND += 1;
			}
			STATS.ENEMIESKILLED_BYINTERRUPT			+= 1;
			// Only a hole that holds a disk gives one back.
			if(catched){GLOBAL.DISKSINBLACKHOLES				-= 1;}
			if(GLOBAL.ACTIVATEDITEM == 4){STATS.ENEMIESKILLED_INBULLETTIME 	+= 1;}
			collider.gameObject.GetComponent<ItemInterrupt>().objectsDestroyed += 1;
			
			explosionShine = Instantiate(explosionShine, objTransform.position, explosionShine.transform.rotation) as GameObject;
			Destroy(gameObject);			
		}
		else if(collider.gameObject.tag == "enemy" && catched)
		{
			// Instantiated clones carry a "(Clone)" suffix, which is stripped before matching; the
			// LittleFriend kind uses the Enemy_Rabbid component.
			string nameItem = collider.gameObject.name.Replace("(Clone)", string.Empty);
			if((nameItem == "Enemy_StopStart") || (nameItem == "Enemy_Standard") || (nameItem == "Enemy_Rabbid") || (nameItem == "Enemy_LittleFriend"))
			{
				// Parenting makes the enemy's localPosition relative to the hole, and with
				// blackHoleinSight set its Update lerps that toward zero, drawing it into the
				// centre.
				collider.transform.parent = transform;
				if(nameItem == "Enemy_StopStart"){collider.gameObject.GetComponent<Enemy_StopStart>().blackHoleinSight = true;}
				if(nameItem == "Enemy_Standard"){collider.gameObject.GetComponent<Enemy_Standard>().blackHoleinSight = true;}
				if((nameItem == "Enemy_Rabbid") || (nameItem == "Enemy_LittleFriend")){collider.gameObject.GetComponent<Enemy_Rabbid>().blackHoleinSight = true;}
			}
		}
	}

	void OnDestroy()
	{
		// Runs on every destruction path, including game over and the disk-release kill, so these
		// counters and the posID pool are restored once per hole.
		GLOBAL.ENEMYCOUNT 		-= 1;
		if(enemySpawnerObject!=null)
		{
			enemySpawnerObject.GetComponent<EnemySpawner>().instancesLaunched 		-= 1;
		}
		
		Controller.coordinatesBlackHole.Add(posID);
	}
	
	/// <summary>
	/// Returns the first object with a matching tag in the order GetComponentsInChildren yields
	/// them, the starting object included, or null if there is none.
	/// </summary>
	GameObject findChildWithTag (string tagToFind, GameObject startingObject) 
	{
	    var transforms = startingObject.GetComponentsInChildren<Transform>();
	    foreach (var item in transforms) 
		{
	        if (item.gameObject.tag == tagToFind) 
			{
	            return item.gameObject;
	        }
	    }
	
	    return null;
	}
}
