/*
 * Keeps one background music object across scene loads and loads the sound-off preferences into
 * GLOBAL flags. On each loaded scene it plays the music outside the "Game" scene, or stops it when
 * music is disabled.
 */
using UnityEngine;

public class OverallBackgroundSound : MonoBehaviour
{
	void Start ()
	{
		DontDestroyOnLoad(this.gameObject);
		
		// These flags are only set to true here, never cleared.
		if (PlayerPrefs.GetInt("DisableSound") == 1)
		{
			GLOBAL.DISABLESOUND_BG = true;
		}

		if (PlayerPrefs.GetInt("DisableSoundEffects") == 1)
		{
			GLOBAL.DISABLESOUND = true;
		}

		if (PlayerPrefs.GetInt("DisableVoice") == 1)
		{
			GLOBAL.DISABLESOUND_VOICE = true;
		}
		

	}
	void OnLevelWasLoaded () {

		if (  (GLOBAL.DISABLESOUND_BG)   )
		{
			if (audio.isPlaying == true)
			{
				audio.Stop();
			}
			return;
		} else {
			if (Application.loadedLevelName != "Game")
			{
				if (audio.isPlaying == false)
				{
					audio.Play();
				}
			}
			else
			{
				if (audio.isPlaying == true)
				{
					audio.Stop();
				}
			}
		}
		
	}
}
