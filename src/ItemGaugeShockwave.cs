/*
 * Pulses the object while the game is not paused. Each frame its scale shrinks by 3 percent; once
 * the running factor has fallen to 0.3 or below, after 40 frames, the starting scale returns and
 * the cycle repeats.
 */
using UnityEngine;

public class ItemGaugeShockwave : MonoBehaviour {
	Transform objTransform;
	Vector3 startScale;
	float scaleCounter;
	float factor;
	private GameObject SoundController;

	void Start () {
		objTransform = gameObject.transform;
		startScale = objTransform.localScale;
		scaleCounter = 1.0f;
		factor = 0.97f;
	}
	
	void Update () {
		if(!GLOBAL.GAMEPAUSED){
			if(scaleCounter > 0.3f){
				objTransform.transform.localScale = objTransform.transform.localScale * factor;
				scaleCounter = scaleCounter * factor;
			}else{
				objTransform.transform.localScale = startScale;
				scaleCounter = 1.0f;
			}
		}
	}
}
