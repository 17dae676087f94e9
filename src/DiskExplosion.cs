/*
 * Grows the explosion by 15% every 0.05 seconds and destroys it after 0.2 seconds.
 */
using UnityEngine;

public class DiskExplosion : MonoBehaviour {
	
	private Transform objTransform;
		
	void Start () {
		
		Destroy(gameObject, 0.2f);
		InvokeRepeating("ResizeExplosion", 0.05f, 0.05f);
		objTransform = gameObject.transform;
	}
	
	//GO BIGGER
	void ResizeExplosion () {
		
		objTransform.localScale *= 1.15f;
		
	}
}
