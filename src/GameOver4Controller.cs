/*
 * The first mouse release over Menu or Play shows its clicked texture, fades out, plays this
 * object's audio unless sound is disabled, and loads MainMenu or ItemMenu after
 * GLOBAL.MENUFADESPEED seconds; later releases are ignored.
 */
using UnityEngine;

public class GameOver4Controller : MonoBehaviour
{
	public GameObject ButtonMenu;
	public GameObject ButtonPlay;
	public GameObject FadeOutObject;
	
	RaycastHit[] hits;
	/// <summary>
	/// Set by the first button hit so the fade and scene load start only once.
	/// </summary>
	bool clicked;
	
	void LoadLevelMenu()
	{
		Application.LoadLevel ("MainMenu");
	}
	
	void LoadLevelPlay()
	{
		Application.LoadLevel ("ItemMenu");
	}
	
	void Update ()
	{
		if (Input.GetMouseButtonUp(0) && !clicked)
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			hits = Physics.RaycastAll(ray, Mathf.Infinity);

			for (int i = 0; i < hits.Length; i++)
			{
				switch(hits[i].transform.name)
				{
					case "ButtonMenu":
						ButtonMenu.GetComponent<UVShifting>().Set(ButtonMenu.GetComponent<UVShifting>().xOffsetClicked, ButtonMenu.GetComponent<UVShifting>().yOffsetClicked);
						FadeOutObject.GetComponent<FadeInOut>().fadeOut();
						Invoke("LoadLevelMenu", GLOBAL.MENUFADESPEED);
						if (!GLOBAL.DISABLESOUND)
						{
							audio.Play();
						}
						clicked = true;
						break;
					case "ButtonPlay":
						ButtonPlay.GetComponent<UVShifting>().Set(ButtonPlay.GetComponent<UVShifting>().xOffsetClicked, ButtonPlay.GetComponent<UVShifting>().yOffsetClicked);
						FadeOutObject.GetComponent<FadeInOut>().fadeOut();
						Invoke("LoadLevelPlay", GLOBAL.MENUFADESPEED);
						if (!GLOBAL.DISABLESOUND)
						{
							audio.Play();
						}
						clicked = true;
						break;
				}
			}
		}
	}
}
