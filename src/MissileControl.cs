/*
 * Keeps every live missile in allMissiles under a name made from a running count, steers them all
 * each frame, and destroys those whose names arrive in the static destroyMissiles queue. Missiles
 * travel along the vector to DiskThrower taken at spawn and only turn to face its current
 * position. At game over the controller destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissileControl : MonoBehaviour {
	
	public static List<string> destroyMissiles = new List<string>();
	public Dictionary<string, Transform> allMissiles = new Dictionary<string, Transform>();
	public GameObject missile;
	public Transform target;
	
	// Speed of the missiles
	float speed = GLOBAL.MISSILESPEED;
	MissileControl missileStruct;
	int missileCount = 0;
	
	public GameObject explosionShine;
	
	void Start () {
		target = GameObject.Find ("DiskThrower").transform;
    }

	// Update is called once per frame
	void Update () 
	{
		if(!GLOBAL.GAMEOVER)
		{
			if(missileCount > 0) {
				foreach(Transform missile in allMissiles.Values) {
					// Movement follows the stored spawn-time vector, normalized, in world space;
					// LookAt changes only the facing.
					missile.Translate(missile.gameObject.GetComponent<Missile>().targetVector.normalized * Time.deltaTime * speed * GLOBAL.BULLETTIMESCALE, Space.World);
					missile.LookAt(target,Vector3.back);
				}
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void LateUpdate ()
	{
		if(!GLOBAL.GAMEOVER)
		{
			// The static queue is drained in order; DestroyMissile skips any id with no live
			// missile.
			while(destroyMissiles.Count>0)
			{
				DestroyMissile(destroyMissiles[0]);
				destroyMissiles.RemoveAt(0);
			}
		}
	}
	
	public void InstantiateMissile(GameObject tempMissile,Vector3 position,int number) {
		if(!GLOBAL.GAMEOVER)
		{
			for(int i = 0; i < number; i++)
			{
				missileCount += 1;
				
				// Offsets grow with the count: integer Random.Range excludes its top, so number =
				// 5 places each missile between -10 and 9 units from position on x and y.
				GameObject m = Instantiate(tempMissile,new Vector3(Random.Range(-2 * number,2 * number),Random.Range(-2 * number,2 * number),0)  + position,Quaternion.Euler(new Vector3(90,180,0))) as GameObject;
				m.GetComponent<Missile>().targetVector = target.position - m.transform.position;
				
				// missileCount never decreases, so each name is unique for this controller and is
				// the id Missile later queues.
				m.name = missileCount.ToString();
				allMissiles.Add(m.name,m.transform);
			}
		}
	}
	
	public void DestroyMissile(string id)
	{
		if(allMissiles.ContainsKey(id))
	    {
			Instantiate(explosionShine, allMissiles[id].gameObject.transform.position, allMissiles[id].gameObject.transform.rotation);
			Destroy(allMissiles[id].gameObject);
		}
		// Counted only for a missile still held, so a duplicate queue entry counts once.
		if(!allMissiles.Remove(id)) return;
		GLOBAL.MISSILESSHOTPERROUND += 1;
		STATS.ENEMIESKILLED_MISSILES						+= 1;
		
	}
	
	void OnDestroy()
	{
		allMissiles.Clear();
	}
}
