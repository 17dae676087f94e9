/*
 * Destroys an enemy that touches it, counts the save, then deactivates itself and its children.
 */
using UnityEngine;

public class ItemFirewall : MonoBehaviour {
	
	private void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "enemy"){
			STATS.FIREWALLSAVES++;
			Destroy(collider.gameObject);
			gameObject.SetActiveRecursively(false);
		}
	}
	
}
