/*
 * Runs the main menu. On a released tap it raycasts, and a hit on a navigation button shows its
 * pressed texture, fades out and loads the matching scene after GLOBAL.MENUFADESPEED seconds.
 * Setting clicked blocks input in later frames until the scene changes. The achievements button
 * instead opens the platform achievements UI without leaving the scene.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour {
	
	
	public GameObject ButtonPlay;
	public GameObject ButtonMissions;
	public GameObject ButtonHints;
	public GameObject ButtonProCamp;
	public GameObject ButtonTHEList;
	public GameObject ButtonGameCenterAchievements;
	public GameObject ButtonSettings;
	public GameObject ButtonTwitter;
	public GameObject FadeOutObject;

	RaycastHit[] hits;
	
	bool clicked;
	
	/// <summary>
	/// Until a game has been counted, Play leads to the tutorial instead of the perk menu.
	/// </summary>
	void LoadLevelPlay() {
	  if (STATS.GAMESPLAYED > 0) 
		Application.LoadLevel("ItemMenu");
	  else
	  	Application.LoadLevel("Tutorial");
	}
	
	/// <summary>
	/// Likewise, Missions shows an empty missions scene until a game has been played.
	/// </summary>
	void LoadLevelMissions() {
	  if (STATS.GAMESPLAYED > 0) 
		Application.LoadLevel("Missions");
	  else
	  	Application.LoadLevel("MissionsEmpty");
	}
	
	void LoadLevelHints() {
	  Application.LoadLevel("Tips");
	}
	
	void LoadLevelProCamp() {
	  Application.LoadLevel("ProCamp");
	}
	
	void LoadLevelSettings() {
	  Application.LoadLevel("Settings");
	}
	
	void LoadLevelTwitter() {
	  Application.LoadLevel("Twitter");
	}
	
	void LoadTHEList()
	{
		Application.LoadLevel("THEList");
	}
	
	void Update () {
		if (Input.GetMouseButtonUp(0) && !clicked) { 
		
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			hits = Physics.RaycastAll(ray, Mathf.Infinity);
			 
			// The loop does not stop after a match, so every hit in the same frame is still
			// checked; clicked only gates later frames.
			for ( int i = 0; i < hits.Length; i++ )
			{
				switch (hits[i].transform.name) {
				case "ButtonPlay":
					ButtonPlay.GetComponent<UVShifting>().Set(ButtonPlay.GetComponent<UVShifting>().xOffsetClicked, ButtonPlay.GetComponent<UVShifting>().yOffsetClicked);
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					Invoke("LoadLevelPlay", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					clicked = true;
					break;

				case "ButtonMissions":
					ButtonMissions.GetComponent<UVShifting>().Set(ButtonMissions.GetComponent<UVShifting>().xOffsetClicked, ButtonMissions.GetComponent<UVShifting>().yOffsetClicked);
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					Invoke("LoadLevelMissions", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					clicked = true;
					break;
				
				case "ButtonHints":
					ButtonHints.GetComponent<UVShifting>().Set(ButtonHints.GetComponent<UVShifting>().xOffsetClicked, ButtonHints.GetComponent<UVShifting>().yOffsetClicked);
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					Invoke("LoadLevelHints", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					clicked = true;
					break;
					
				case "ButtonProCamp":
					ButtonProCamp.GetComponent<UVShifting>().Set(ButtonProCamp.GetComponent<UVShifting>().xOffsetClicked, ButtonProCamp.GetComponent<UVShifting>().yOffsetClicked);
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					Invoke("LoadLevelProCamp", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					clicked = true;
					break;
				
				case "ButtonTHEList":
					ButtonTHEList.GetComponent<UVShifting>().Set(ButtonTHEList.GetComponent<UVShifting>().xOffsetClicked, ButtonTHEList.GetComponent<UVShifting>().yOffsetClicked);
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					Invoke("LoadTHEList", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					clicked = true;
					break;
				
				// Unlike the other navigation buttons, Settings and Twitter get no pressed
				// texture.
				case "ButtonSettings":
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					Invoke("LoadLevelSettings", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					clicked = true;
					break;
					
				case "ButtonGameCenterAchievements":
				
				  	// Only an authenticated local user gets the achievements UI; otherwise the tap
				  	// does nothing. clicked stays false either way, so the menu remains usable.
				  	if (Social.localUser.authenticated)
				  	{
						if (!GLOBAL.DISABLESOUND) audio.Play();
						Social.ShowAchievementsUI();
					}
					break;
				
				case "ButtonTwitter":
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					Invoke("LoadLevelTwitter", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					clicked = true;
					break;
				default:
					break;
				}
			}
		}
	}
}
