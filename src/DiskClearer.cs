/*
 * Removes any disk touching this object, counting it as useless in GLOBAL when it had scored
 * nothing.
 */
using UnityEngine;

public class DiskClearer : MonoBehaviour {

	void OnCollisionEnter(Collision collision) {
		
		if (collision.collider.gameObject.tag == "disk") {
			if (collision.collider.gameObject.GetComponent<Disk>().score == 0) // Disk explosion destroyed disk with score = 0
				GLOBAL.USELESSDISKSPERROUND++;
			Destroy(collision.collider.gameObject);
		}
		
	}
}
