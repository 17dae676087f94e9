/*
 * While unpaused, moves the object up one unit per frame and along z by -3 per second, and
 * destroys it after half a second.
 */
using UnityEngine;

public class MultiplierGUI : MonoBehaviour {
	
	private void Update () {
		if(!GLOBAL.GAMEPAUSED){
			gameObject.transform.Translate(new Vector3(0, 1, -3f * Time.deltaTime));
		}
	}
	
	private void Start(){
		GameObject.Destroy(gameObject, 0.5f);
	}
	
}
