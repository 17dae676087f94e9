/*
 * Ends the game by setting GLOBAL.GAMEOVER when an object tagged enemy enters this trigger.
 */
using UnityEngine;

public class EnemyFinish : MonoBehaviour {
	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "enemy"){
			GLOBAL.GAMEOVER = true;
		}
	}
}
