/*
 * Animates a pulsing shockwave. Each unpaused frame it shrinks by factor until scaleCounter falls
 * to 0.3, which takes about 60 frames at 0.98. It then snaps back to its start scale and lowers
 * factor by 0.35 × deltaTime, so later pulses shrink faster. The black hole sound plays once, 0.5
 * s after Start.
 */
using UnityEngine;

public class Enemy_BlackHole_Shockwave : MonoBehaviour {

	Transform objTransform;
	Vector3 startScale;
	float scaleCounter;
	float factor;
	GameObject SoundController;

	void Start () {
		objTransform 		= gameObject.transform;
		startScale 			= objTransform.localScale;
		scaleCounter 		= 1f;
		factor 				= 0.98f;

		if(PlayerPrefs.GetInt("AlternateVoice")==1){SoundController = GameObject.Find("SoundController_Alternate");}else{SoundController = GameObject.Find("SoundController");}
		Invoke("PlayBlackHoleSound",0.5f);
	}
	
	void Update () {
		if(!GLOBAL.GAMEPAUSED)
		{
			if(scaleCounter > 0.3f)
			{
				this.transform.localScale = this.transform.localScale * factor;
				scaleCounter			= scaleCounter * factor;
			}
			else
			{
				this.transform.localScale = startScale;
				scaleCounter			= 1f;
				factor -= 0.35f * Time.deltaTime;
			} 
		}
    }
	
	void PlayBlackHoleSound()
	{
		SoundController.GetComponent<SoundController>().PlaySound_BlackHole();
	}
}
