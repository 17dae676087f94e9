/*
 * Fills the post-game progress screen: the star track for the player's level, three active mission
 * slots and, when none is active, the champion plane. Start reads the level from GLOBAL.OLDXP,
 * lights the stars already earned, then runs checkActiveMissions, whose count decides whether the
 * missions panel or the champion plane stays visible. When STATS.XP is ahead of GLOBAL.OLDXP below
 * level 10, the Stars coroutine lights each gained star one second apart, moving to the next
 * level's star group whenever a level fills.
 */
using UnityEngine;
using System.Collections;

public class GameOver2Interface : MonoBehaviour
{
	public GameObject missionGreenLED1;
	public GameObject missionRedLED1;
	public TextMesh missionLabel1;
	
	public GameObject missionGreenLED2;
	public GameObject missionRedLED2;
	public TextMesh missionLabel2;
	
	public GameObject missionGreenLED3;
	public GameObject missionRedLED3;
	public TextMesh missionLabel3;
	
	/// <summary>
	/// Chosen in Start by the AlternateVoice preference; Stars plays its star sound and level-up
	/// voices through it.
	/// </summary>
	GameObject SoundController;
	SoundController SoundControllerObject;
	
	public TextMesh playerTitle;
	int playerLevel;
	/// <summary>
	/// XP still needed for the next level; Stars counts it down and levels up when it reaches zero.
	/// </summary>
	int starsLeft;
	/// <summary>
	/// Stars of the current level lit before the animation; Stars starts lighting at the next
	/// index.
	/// </summary>
	int starsEarned;
	
	public GameObject championPlane;
	public GameObject activeMissions;
	int activeMissionsCount;
	
	void  Start ()
	{
		if (PlayerPrefs.GetInt("AlternateVoice") == 1)
		{
			SoundController = GameObject.Find("SoundController_Alternate");
		}
		else
		{
			SoundController = GameObject.Find("SoundController");
		}
		SoundControllerObject = SoundController.GetComponent<SoundController>();
	
		// On the first game every filled mission slot shows its green light and New marker.
		if (STATS.GAMESPLAYED <= 1)
		{
			GLOBAL.ANIMATEACTIVEMISSION1 = true;
			GLOBAL.ANIMATEACTIVEMISSION2 = true;
			GLOBAL.ANIMATEACTIVEMISSION3 = true;
		}

		playerLevel = MissionsListener.GetPlayerLevel(GLOBAL.OLDXP);
		playerTitle.text = MissionsListener.GetPlayerTitle(playerLevel);
		// For example, if level 3 began at 20 XP and level 4 at 30, an OLDXP of 24 lights 4 stars
		// and leaves 6.
		if (playerLevel < 10)
		{
			GameObject StarObjectPrev = GameObject.Find("Stars/Level" + playerLevel);
			StarObjectPrev.transform.localPosition = new Vector3(0f, 0f, 0f);
			
			starsLeft = MissionsListener.GetLevelXP(playerLevel+1) - GLOBAL.OLDXP;
			starsEarned = GLOBAL.OLDXP - MissionsListener.GetLevelXP(playerLevel);
			
			for (int i = 1; i <= starsEarned; i++)
			{
				GameObject StarObject = GameObject.Find("Stars/Level" + playerLevel + "/Level" + playerLevel + "Star" + i);
				if (StarObject != null)
				{
					// The -0.75 vertical offset is the look every earned star gets in this class.
					StarObject.renderer.material.mainTextureOffset = new Vector2(0, -0.75f);
				}
			}
		}
		else if (playerLevel == 10)
		{
			GameObject StarObjectPrev = GameObject.Find("Stars/Level9");
			StarObjectPrev.transform.localPosition = new Vector3(0f, 0f, 0f);

			int maxStars = MissionsListener.GetLevelXP(10) - MissionsListener.GetLevelXP(9);
			for (int i = 1; i <= maxStars; i++)
			{
				GameObject StarObject = GameObject.Find("Stars/Level9/Level9Star" + i);
				if (StarObject != null)
				{
					StarObject.renderer.material.mainTextureOffset = new Vector2(0, -0.75f);
				}
			}
		}
		
		activeMissionsCount = 0;		
		checkActiveMissions();
		
		if (activeMissionsCount == 0)
		{
			activeMissions.SetActiveRecursively(false);
			championPlane.SetActiveRecursively(true);
		}
		else
		{
			championPlane.SetActiveRecursively(false);
		}
		
		// Only XP gained below level 10 is animated; at level 10 the whole track is already lit.
		if (STATS.XP != GLOBAL.OLDXP && playerLevel < 10)
		{
			StartCoroutine (Stars());
		}
	}
		
	void checkActiveMissions()
	{
		for (int i = 1; i <= 3; i++)
		{
			GameObject statusGreen = GameObject.Find(i + "ActiveMissionStatusGreen");
			GameObject statusRed = GameObject.Find(i + "ActiveMissionStatusRed");
			GameObject statusNew = GameObject.Find(i + "ActiveMissionNew");
			TextMesh label = GameObject.Find(i + "ActiveLabelChallenge").GetComponent<TextMesh>();
			GameObject starsObject = GameObject.Find(i + "ActiveMissionStars");
			
			int missionID = SaveGame.GetInt("ACTIVEMISSION" + i, 0);
			
			// Green and New show while the slot's animate flag is set, red otherwise.
			if (missionID > 0)
			{
				if (i == 1)
				{
					statusGreen.SetActiveRecursively(GLOBAL.ANIMATEACTIVEMISSION1);
					statusRed.SetActiveRecursively(!GLOBAL.ANIMATEACTIVEMISSION1);
					statusNew.SetActiveRecursively(GLOBAL.ANIMATEACTIVEMISSION1);
				}
				else if (i == 2)
				{
					statusGreen.SetActiveRecursively(GLOBAL.ANIMATEACTIVEMISSION2);
					statusRed.SetActiveRecursively(!GLOBAL.ANIMATEACTIVEMISSION2);
					statusNew.SetActiveRecursively(GLOBAL.ANIMATEACTIVEMISSION2);
				}
				else if (i == 3)
				{
					statusGreen.SetActiveRecursively(GLOBAL.ANIMATEACTIVEMISSION3);
					statusRed.SetActiveRecursively(!GLOBAL.ANIMATEACTIVEMISSION3);
					statusNew.SetActiveRecursively(GLOBAL.ANIMATEACTIVEMISSION3);
				}

				label.text = MissionsListener.GetMissionDescription(missionID);
				
				if(starsObject)
				{
					int stars = MissionsListener.GetMissionStars(missionID);
					if (stars > 0)
					{
						// Star rows sit a quarter apart: 1 star uses offset 0, 3 stars use 0.5.
						starsObject.renderer.material.mainTextureOffset = new Vector2(0, 0.25f * (stars - 1));
					}
					else
					{
						starsObject.SetActiveRecursively(false);
					}
				}
				activeMissionsCount = activeMissionsCount + 1;
			}
			else
			{
				statusGreen.SetActiveRecursively(false);
				statusRed.SetActiveRecursively(false);
				if (starsObject) starsObject.SetActiveRecursively(false);
			}
		}
	}
	
	IEnumerator Stars()
	{
		// Say starsEarned is 4, 8 XP were gained and 6 were left: stars 5 to 10 light, the level
		// fills, and the loop restarts on the next level with 2 stars to go.
		int newStars = STATS.XP - GLOBAL.OLDXP;
		int loopStart = starsEarned+1;
		int loopEnd = starsEarned + newStars;
		
		yield return new WaitForSeconds (1.0f);
		
		for (int i = loopStart; i <= loopEnd; i++)
		{
			GameObject StarObject = GameObject.Find("Stars/Level" + playerLevel + "/Level" + playerLevel + "Star" + i);
			if (StarObject != null)
			{
				StarObject.renderer.material.mainTextureOffset = new Vector2(0, -0.75f);
				StarObject.transform.localScale = StarObject.transform.localScale * 1.75f;
				SoundControllerObject.PlaySound_Other(0);
			}
			yield return new WaitForSeconds (1.0f);
			
			starsLeft = starsLeft - 1;
			newStars = newStars - 1;
			// OLDXP advances with each star shown, so it stays in step with the track.
			GLOBAL.OLDXP = GLOBAL.OLDXP + 1;

			if (starsLeft == 0 && playerLevel < 10)
			{
				GameObject StarObjectPrev = GameObject.Find("Stars/Level" + playerLevel);
				// The filled group leaves the origin for z 10 before the next level's group takes
				// the origin.
				StarObjectPrev.transform.localPosition = new Vector3(0f, 0f, 10f);
				
				playerLevel = playerLevel + 1;
				
				if (playerLevel < 10)
				{
					SoundControllerObject.PlaySound_Voice(0);
					StarObject = GameObject.Find("Stars/Level" + playerLevel);
					StarObject.transform.localPosition = new Vector3(0f, 0f, 0f);
					StarObject.transform.localScale = StarObject.transform.localScale * 1.75f;
					playerTitle.transform.localScale = playerTitle.transform.localScale * 1.75f;
				
					playerTitle.text = MissionsListener.GetPlayerTitle(playerLevel);
				
					// Setting i to 0 lets the loop's increment restart at star 1, running up to
					// the stars still unshown.
					i = 0;
					loopStart = 1;
					loopEnd = newStars;
					starsLeft = MissionsListener.GetLevelXP(playerLevel+1) - GLOBAL.OLDXP;
					yield return new WaitForSeconds (2.5f);
				}
			}
		}
		
		// Reaching level 10 shows the last group and title enlarged, swaps the missions for the
		// champion plane and plays the second voice.
		if (playerLevel == 10)
		{
			GameObject StarObject = GameObject.Find("Stars/Level9");
			StarObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			StarObject.transform.localScale = StarObject.transform.localScale * 1.75f;
			playerTitle.transform.localScale = playerTitle.transform.localScale * 1.75f;

			playerTitle.text = MissionsListener.GetPlayerTitle(playerLevel);
			activeMissions.SetActiveRecursively(false);
			championPlane.SetActiveRecursively(true);
			SoundControllerObject.PlaySound_Voice(1);
		}
	}
}
