/*
 * Edits the player's display name: tapping the edit button moves the start button and opens a
 * keyboard, and OnGUI then mirrors the typed text into the name label and PlayerPrefs.
 */
using UnityEngine;

public class WelcomeController : MonoBehaviour {
	
	public GameObject subMenuController;	
	
	public TextMesh playerName;
	
	string playerNameString = string.Empty;
	
	RaycastHit[] hits;
	
	GameObject bgSoundObject;
	
	public GameObject StartButton;
	
	private iPhoneKeyboard nameKey;
	
	void Start ()
	{
		bgSoundObject = GameObject.Find("OverallBackgroundSound");
		playerName.text = PlayerPrefs.GetString("PlayerName");
	}
	
	void OnGUI()
	{
		if (nameKey != null)
		{
			playerNameString = nameKey.text;
			// Caps the name at 16 characters and stores an empty entry as "Player".
			if (playerNameString.Length > 16)
				playerNameString = playerNameString.Substring(0,16);
			if (string.IsNullOrEmpty(playerNameString))
				playerNameString = "Player";
			playerName.text = playerNameString;
			// Written on every OnGUI pass once a keyboard has been opened.
			PlayerPrefs.SetString("PlayerName",playerNameString);
			PlayerPrefs.Save();
		}		
	}

	
	void Update () {	
		
		if( Input.GetMouseButtonUp(0))
		{
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			hits = Physics.RaycastAll(ray,Mathf.Infinity);
			for(int hit=0;hit< hits.Length;hit++)
			{
				switch (hits[hit].transform.name)
				{
				case "ButtonEditPlayerName":
					if (!GLOBAL.DISABLESOUND) audio.Play();
					StartButton.transform.position = new Vector3(17.5f,-44.5f,0);				
					nameKey = iPhoneKeyboard.Open("", iPhoneKeyboardType.ASCIICapable, false, false, false);					
					break;
				}
			}
		}
		
	}
	
	void ResetClickVariable()
	{
		subMenuController.GetComponent<SubMenuController>().clicked = false;
	}

}
