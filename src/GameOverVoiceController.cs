/*
 * Plays the game-over voice lines. It locates the sound controller chosen by the AlternateVoice
 * preference, waits briefly, then plays the mission and personal-best lines whose GLOBAL flags are
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverVoiceController : MonoBehaviour {
	
    private GameObject SoundController;
    private SoundController SoundControllerObject;

	void Start () {
        if (PlayerPrefs.GetInt("AlternateVoice") == 1)
        {
            SoundController = GameObject.Find("SoundController_Alternate");
        }
        else
        {
            SoundController = GameObject.Find("SoundController");
        }
		
		SoundControllerObject = SoundController.GetComponent<SoundController>();
		
		// PATCH: Lightswitch gets played with reportscreen --> wait
		StartCoroutine(Voice());
	}

	IEnumerator Voice() 
    {
		// Resuming in a later frame also means every Start in the scene has already run, including
		// GameOverInterface setting AUDIO_MISSIONACCOMPLISHED.
		yield return new WaitForSeconds(0.1f);
	
   		if (GLOBAL.AUDIO_MISSIONACCOMPLISHED)
        {
    		SoundControllerObject.PlaySound_Voice(MenuSounds.GameReport_Mission);
    	}
    	
   		if (GLOBAL.AUDIO_NEWHIGHSCORE)
        {
    		SoundControllerObject.PlaySound_Voice(MenuSounds.GameReport_Personalbest);
    	}
    }
}
