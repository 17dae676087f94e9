/*
 * Runs the pre-game perk menu. Start clears the four perk selections and shows locked perks with a
 * shifted texture. Update turns a released tap into a raycast that either toggles an unlocked perk
 * or starts a fade that loads the main menu or the game. Selections are kept in
 * GLOBAL.STARTUPITEM1 to 4 for the game scene to read, and the clicked flag blocks all further
 * input once a scene change has begun.
 */
using UnityEngine;

public class ItemMenuController : MonoBehaviour {
	
	
	public GameObject ButtonFirewall;
	public GameObject ButtonItemGauge;
	public GameObject ButtonAimShot;
	public GameObject ButtonSlowBounce;
	public GameObject ButtonBack;
	public GameObject ButtonStart;
	
	public GameObject FadeOutObject;

	RaycastHit[] hits;
	
	/// <summary>
	/// Set by Back or Start and never cleared, so a pending scene load cannot be triggered twice.
	/// </summary>
	bool clicked;
	
	void LoadLevelBack() {
		
		Application.LoadLevel("MainMenu");
	  
	}
	
	void LoadLevelPlay() {
	
		// Random.Range with ints excludes the maximum, so the value is 1 to 6.
		GLOBAL.BARRICADESPOSITION = Random.Range(1, 7);
		// Marks that a real game follows, so GameOverInterface later grades missions and XP.
		GLOBAL.FIRSTPLAY = false;
		Application.LoadLevel("Game");
	  
	}
	
	void Start()
	{
		GLOBAL.STARTUPITEM1 = false;
		GLOBAL.STARTUPITEM2 = false;
		GLOBAL.STARTUPITEM3 = false;
		GLOBAL.STARTUPITEM4 = false;
		
		// Locked buttons show the texture shifted 2.0 in U from normal. The toggles below use only
		// the normal and clicked offsets and are skipped while a perk is locked.
		if (GLOBAL.STARTUPITEM1_UNLOCKED == 0)
			ButtonFirewall.GetComponent<UVShifting>().Set(ButtonFirewall.GetComponent<UVShifting>().xOffsetNormal + 2.0f, ButtonFirewall.GetComponent<UVShifting>().yOffsetNormal);
		if (GLOBAL.STARTUPITEM2_UNLOCKED == 0)
			ButtonItemGauge.GetComponent<UVShifting>().Set(ButtonItemGauge.GetComponent<UVShifting>().xOffsetNormal + 2.0f, ButtonItemGauge.GetComponent<UVShifting>().yOffsetNormal);
		if (GLOBAL.STARTUPITEM3_UNLOCKED == 0)
			ButtonAimShot.GetComponent<UVShifting>().Set(ButtonAimShot.GetComponent<UVShifting>().xOffsetNormal + 2.0f, ButtonAimShot.GetComponent<UVShifting>().yOffsetNormal);
		if (GLOBAL.STARTUPITEM4_UNLOCKED == 0)
			ButtonSlowBounce.GetComponent<UVShifting>().Set(ButtonSlowBounce.GetComponent<UVShifting>().xOffsetNormal + 2.0f, ButtonSlowBounce.GetComponent<UVShifting>().yOffsetNormal);
		
		

		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Acts only on button release, and only before a scene change has been started.
		if (Input.GetMouseButtonUp(0) && !clicked) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// RaycastAll returns every collider along the ray, so a button and its label plane can
			// both be hit by one tap. The perk is toggled for the first of them only.
			hits = Physics.RaycastAll(ray, Mathf.Infinity);
			bool perkToggled = false;
			 
			// A hit on a locked perk does not set perkToggled, so the loop moves on to later hits.
			// Back and Start also leave it false, so the remaining hits are still examined in the
			// same frame.
			for ( int i = 0; i < hits.Length && !perkToggled; i++ )
			{
				switch (hits[i].transform.name) {
				case "ButtonFirewall":
				case "ItemLabelPlane_Firewall":
					if (GLOBAL.STARTUPITEM1_UNLOCKED == 1)
					{
						if (!GLOBAL.DISABLESOUND) audio.Play();
						perkToggled = true;
						// Selected perks show the clicked offset and deselected ones the normal
						// offset, so each button mirrors its GLOBAL flag.
						if (GLOBAL.STARTUPITEM1)
						{
							GLOBAL.STARTUPITEM1 = false;
							ButtonFirewall.GetComponent<UVShifting>().Set(ButtonFirewall.GetComponent<UVShifting>().xOffsetNormal, ButtonFirewall.GetComponent<UVShifting>().yOffsetNormal);
						}
						else
						{
							GLOBAL.STARTUPITEM1 = true;
							ButtonFirewall.GetComponent<UVShifting>().Set(ButtonFirewall.GetComponent<UVShifting>().xOffsetClicked, ButtonFirewall.GetComponent<UVShifting>().yOffsetClicked);
						}
					}
					break;
				case "ButtonItemGauge":
				case "ItemLabelPlane_ItemGauge":
					if (GLOBAL.STARTUPITEM2_UNLOCKED == 1)
					{
						if (!GLOBAL.DISABLESOUND) audio.Play();
						perkToggled = true;
						if (GLOBAL.STARTUPITEM2)
						{
							GLOBAL.STARTUPITEM2 = false;
							ButtonItemGauge.GetComponent<UVShifting>().Set(ButtonItemGauge.GetComponent<UVShifting>().xOffsetNormal, ButtonItemGauge.GetComponent<UVShifting>().yOffsetNormal);
						}
						else
						{
							GLOBAL.STARTUPITEM2 = true;
							ButtonItemGauge.GetComponent<UVShifting>().Set(ButtonItemGauge.GetComponent<UVShifting>().xOffsetClicked, ButtonItemGauge.GetComponent<UVShifting>().yOffsetClicked);
						}
					}
					break;
				case "ButtonAimShot":
				case "ItemLabelPlane_AimShot":
					if (GLOBAL.STARTUPITEM3_UNLOCKED == 1)
					{
						if (!GLOBAL.DISABLESOUND) audio.Play();
						perkToggled = true;
						if (GLOBAL.STARTUPITEM3)
						{
							GLOBAL.STARTUPITEM3 = false;
							ButtonAimShot.GetComponent<UVShifting>().Set(ButtonAimShot.GetComponent<UVShifting>().xOffsetNormal, ButtonAimShot.GetComponent<UVShifting>().yOffsetNormal);
						}
						else
						{
							GLOBAL.STARTUPITEM3 = true;
							ButtonAimShot.GetComponent<UVShifting>().Set(ButtonAimShot.GetComponent<UVShifting>().xOffsetClicked, ButtonAimShot.GetComponent<UVShifting>().yOffsetClicked);
						}
					}
					break;
				case "ButtonSlowBounce":
				case "ItemLabelPlane_SlowBounce":
					if (GLOBAL.STARTUPITEM4_UNLOCKED == 1)
					{
						if (!GLOBAL.DISABLESOUND) audio.Play();
						perkToggled = true;
						if (GLOBAL.STARTUPITEM4)
						{
							GLOBAL.STARTUPITEM4 = false;
							ButtonSlowBounce.GetComponent<UVShifting>().Set(ButtonSlowBounce.GetComponent<UVShifting>().xOffsetNormal, ButtonSlowBounce.GetComponent<UVShifting>().yOffsetNormal);
						}
						else
						{
							GLOBAL.STARTUPITEM4 = true;
							ButtonSlowBounce.GetComponent<UVShifting>().Set(ButtonSlowBounce.GetComponent<UVShifting>().xOffsetClicked, ButtonSlowBounce.GetComponent<UVShifting>().yOffsetClicked);
						}
					}
					break;
				case "ButtonBack":
					clicked = true; 
					ButtonBack.GetComponent<UVShifting>().Set(ButtonBack.GetComponent<UVShifting>().xOffsetClicked, ButtonBack.GetComponent<UVShifting>().yOffsetClicked);
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					// The load is delayed by the fade time so the fade-out finishes first.
					Invoke("LoadLevelBack", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					break;
				case "ButtonStart":
					clicked = true; 
					ButtonStart.GetComponent<UVShifting>().Set(ButtonStart.GetComponent<UVShifting>().xOffsetClicked, ButtonStart.GetComponent<UVShifting>().yOffsetClicked);
					FadeOutObject.GetComponent<FadeInOut>().fadeOut();
					// Same delayed load as Back, here leading to LoadLevelPlay.
					Invoke("LoadLevelPlay", GLOBAL.MENUFADESPEED);
					if (!GLOBAL.DISABLESOUND) audio.Play();
					break;
				default:
					break;
				}
			}
		}
	}
}
