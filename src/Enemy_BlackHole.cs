/*
 * Runs the spawn-in phase of a black hole: the object spins and drifts toward z = 0, then after
 * 5.5 seconds replaces itself with a live Enemy_BlackHole_Normal that inherits its posID, leaving
 * a muted shine effect where it stood. An interrupt hit ends it early instead. That path records
 * the kill, then hands the enemy count, the spawner's launch count and posID back to their pools.
 */
using UnityEngine;

public class Enemy_BlackHole : MonoBehaviour {

	public int posID;
	public GameObject enemyBlackHole;
	public GameObject explosionShine;
	public GameObject explosionShineInstantiate;
	GameObject enemySpawnerObject;
	Transform objTransform;
	GameObject SoundController;

	
	void Start () 
	{
		objTransform = gameObject.transform;
		enemySpawnerObject		= GameObject.Find("EnemySpawnpoint_BlackHole");
		// The swap is scheduled once; after it the new hole's own OnDestroy is what returns posID
		// to the pool.
		Invoke("InstantiateBlackHole",5.5f);
		if(PlayerPrefs.GetInt("AlternateVoice")==1){SoundController = GameObject.Find("SoundController_Alternate");}else{SoundController = GameObject.Find("SoundController");}
		SoundController.GetComponent<SoundController>().PlaySound_Voice(10);
	}
	
	void Update () 
	{
		if(!GLOBAL.GAMEPAUSED)
		{
			objTransform.RotateAround (Vector3.forward, -0.05f);
			// Each unpaused frame closes 0.75 × deltaTime of the remaining z gap, about 1.25% at
			// 60 fps, so z only nears 0 over several seconds.
			objTransform.position = Vector3.Lerp (objTransform.position, new Vector3(objTransform.position.x,objTransform.position.y,0), 0.75f * Time.deltaTime);
		}
    }
	
	void InstantiateBlackHole()
	{
		// The clone comes from explosionShineInstantiate but takes its rotation from the
		// explosionShine prefab, then is pushed to z = 0.5.
		explosionShine = Instantiate(explosionShineInstantiate, objTransform.position, explosionShine.transform.rotation) as GameObject;
		explosionShine.transform.position = new Vector3(explosionShine.transform.position.x,explosionShine.transform.position.y,0.5f);
		explosionShine.GetComponent<PlayEnemyKillSound>().playSound = false;
		
		GameObject blackHole = Instantiate(enemyBlackHole,objTransform.position,Quaternion.identity) as GameObject;
		blackHole.GetComponent<Enemy_BlackHole_Normal>().posID = posID;

		Destroy(gameObject);
	}

	void LateUpdate ()
	{
		if(GLOBAL.GAMEOVER)
		{
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider collider) 
	{
		if(collider.gameObject.tag == "interrupt")
		{
			STATS.ENEMIESKILLED 					+= 1;
			GLOBAL.ENEMYKILLPERROUND		 		+= 1;
			STATS.ENEMIESKILLED_BLACKHOLE 			+= 1;
			GLOBAL.ENEMYKILLBLACKHOLEPERROUND 		+= 1;
			STATS.ENEMIESKILLED_BYINTERRUPT			+= 1;
			if(GLOBAL.ACTIVATEDITEM == 4){STATS.ENEMIESKILLED_INBULLETTIME 	+= 1;}
			collider.gameObject.GetComponent<ItemInterrupt>().objectsDestroyed += 1;
			
			explosionShine = Instantiate(explosionShine, objTransform.position, explosionShine.transform.rotation) as GameObject;
			
			GLOBAL.ENEMYCOUNT 		-= 1;
			if(enemySpawnerObject!=null)
			{
				enemySpawnerObject.GetComponent<EnemySpawner>().instancesLaunched 		-= 1;
			}
			
			Controller.coordinatesBlackHole.Add(posID);
			
			Destroy(gameObject);			
		}
	}
}
