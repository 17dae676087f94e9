/*
 * Keeps a missile inactive for 0.2 s after spawning; an interrupt hit credits the interrupt and
 * queues the missile's name for MissileControl to destroy.
 */
using UnityEngine;

public class Missile : MonoBehaviour {
	public GameObject gObject;
	public Transform gTransform;
	public Vector3 targetVector;
	public float speed;
	
	void Start () {
		gameObject.active = false;
		Invoke ("ActivateMissile",0.2f);
    }
	
	void ActivateMissile()
	{
		gameObject.active = true;
	}
	
	void OnTriggerEnter(Collider collider) 
	{
		if(collider.gameObject.tag=="interrupt")
		{
			collider.gameObject.GetComponent<ItemInterrupt>().objectsDestroyed += 1;
			MissileControl.destroyMissiles.Add(gameObject.name);
		}
	}
}
