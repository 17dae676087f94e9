/*
 * Plays the enemy-kill sound on one of two sound controllers, picked by the stored AlternateVoice
 * setting, and removes its own object half a second later.
 */
using UnityEngine;

public class PlayEnemyKillSound : MonoBehaviour {
	
	public bool			playSound = true;
	private GameObject	SoundController;
	
	private void Start(){
		GameObject.Destroy(gameObject, 0.5f);
		if(playSound == true){
			if(PlayerPrefs.GetInt("AlternateVoice") == 1){
				SoundController				= GameObject.Find("SoundController_Alternate");
			}else{
				SoundController				= GameObject.Find("SoundController");
			}
			SoundController.GetComponent<SoundController>().PlaySound_EnemyKill();
		}
	}
	
}
