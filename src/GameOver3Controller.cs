/*
 * Handles the first mouse release over a button by casting a ray from the cursor. Menu and Replay
 * show their clicked texture, start a fade and load MainMenu or ItemMenu after
 * GLOBAL.MENUFADESPEED seconds; the right button loads GameOver4 at once. The clicked flag then
 * ignores later releases.
 */
using UnityEngine;

public class GameOver3Controller : MonoBehaviour
{
	public GameObject ButtonMenu;
	public GameObject ButtonReplay;
	public GameObject ButtonRight;
	public GameObject FadeOutObject;
	
	RaycastHit[] hits;
	bool clicked;
	
	void LoadLevelMenu()
	{
		Application.LoadLevel ("MainMenu");
	}
	
	void LoadLevelReplay()
	{
		Application.LoadLevel ("ItemMenu");
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonUp(0) && !clicked)
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			// RaycastAll returns every collider on the ray, so overlapping buttons can each act on
			// one release.
			hits = Physics.RaycastAll(ray, Mathf.Infinity);

			for (int i = 0; i < hits.Length; i++)
			{
				switch(hits[i].transform.name)
				{
					case "ButtonMenu":
						ButtonMenu.GetComponent<UVShifting>().Set(ButtonMenu.GetComponent<UVShifting>().xOffsetClicked, ButtonMenu.GetComponent<UVShifting>().yOffsetClicked);
						FadeOutObject.GetComponent<FadeInOut>().fadeOut();
						Invoke("LoadLevelMenu", GLOBAL.MENUFADESPEED);
						clicked = true;
						break;
					case "ButtonReplay":
						ButtonReplay.GetComponent<UVShifting>().Set(ButtonReplay.GetComponent<UVShifting>().xOffsetClicked, ButtonReplay.GetComponent<UVShifting>().yOffsetClicked);
						FadeOutObject.GetComponent<FadeInOut>().fadeOut();
						Invoke("LoadLevelReplay", GLOBAL.MENUFADESPEED);
						clicked = true;
						break;
					case "ButtonRight":
						ButtonRight.GetComponent<UVShifting>().Set(ButtonRight.GetComponent<UVShifting>().xOffsetClicked, ButtonRight.GetComponent<UVShifting>().yOffsetClicked);
						Application.LoadLevel ("GameOver4");
						clicked = true;
						break;
				}
			}
		}
	}
}
