/*
 * Runs a settings screen whose buttons toggle background sound, sound effects, voice and alternate
 * voice, edit the player name and confirm resets. Each toggle sets a GLOBAL flag or a PlayerPrefs
 * key and swaps which button of its On/Off pair is active; CheckStartupButtons rebuilds all four
 * pairs from the stored state. The reset buttons switch to the warning view and record a pending
 * action, which ButtonOK then carries out. The keyboard opened in Update is read back in OnGUI.
 * Cancel and OK also set SubMenuController.clicked, which blocks that controller's buttons for one
 * second.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {

public GameObject subMenuController;
public GameObject viewNormal;
public GameObject viewWarning;

public GameObject buttonSoundOn;
public GameObject buttonSoundOff;

public GameObject buttonSoundEffectsOn;
public GameObject buttonSoundEffectsOff;

public GameObject buttonVoiceOn;
public GameObject buttonVoiceOff;

public GameObject buttonVoiceAlternateOn;
public GameObject buttonVoiceAlternateOff;

public TextMesh playerName;
private RaycastHit[] hits;

private GameObject bgSoundObject;

/// <summary>
/// Holds an empty string, "reset" or "achievements"; the reset buttons set it and ButtonOK consumes
/// and clears it.
/// </summary>
private string action = "";

private iPhoneKeyboard nameKey;
private string playerNameString = "";

void Start() {
this.bgSoundObject = GameObject.Find("OverallBackgroundSound");
this.viewNormal.SetActiveRecursively(true);
this.viewWarning.SetActiveRecursively(false);
this.playerName.text = PlayerPrefs.GetString("PlayerName");
this.CheckStartupButtons();
}

/// <summary>
/// Alternate voice is read only from the PlayerPrefs key AlternateVoice, where 1 means on; the
/// other three pairs follow GLOBAL flags.
/// </summary>
void CheckStartupButtons() {
if (GLOBAL.DISABLESOUND_BG) {
this.buttonSoundOn.SetActiveRecursively(false);
this.buttonSoundOff.SetActiveRecursively(true);
}
else {
this.buttonSoundOn.SetActiveRecursively(true);
this.buttonSoundOff.SetActiveRecursively(false);
}
if (GLOBAL.DISABLESOUND) {
this.buttonSoundEffectsOn.SetActiveRecursively(false);
this.buttonSoundEffectsOff.SetActiveRecursively(true);
}
else {
this.buttonSoundEffectsOn.SetActiveRecursively(true);
this.buttonSoundEffectsOff.SetActiveRecursively(false);
}
if (GLOBAL.DISABLESOUND_VOICE) {
this.buttonVoiceOn.SetActiveRecursively(false);
this.buttonVoiceOff.SetActiveRecursively(true);
}
else {
this.buttonVoiceOn.SetActiveRecursively(true);
this.buttonVoiceOff.SetActiveRecursively(false);
}
if (PlayerPrefs.GetInt("AlternateVoice") == 1) {
this.buttonVoiceAlternateOn.SetActiveRecursively(true);
this.buttonVoiceAlternateOff.SetActiveRecursively(false);
}
else {
this.buttonVoiceAlternateOn.SetActiveRecursively(false);
this.buttonVoiceAlternateOff.SetActiveRecursively(true);
}
}

/// <summary>
/// Runs on every GUI event once a keyboard exists, so the label and the saved name follow the typed
/// text as it changes. Text longer than 16 characters is cut to 16, and empty text becomes
/// "Player".
/// </summary>
void OnGUI() {
if (this.nameKey != null) {
this.playerNameString = this.nameKey.text;
if (this.playerNameString.Length > 16) {
this.playerNameString = this.playerNameString.Substring(0, 16);
}
if (string.IsNullOrEmpty(this.playerNameString)) {
this.playerNameString = "Player";
}
this.playerName.text = this.playerNameString;
PlayerPrefs.SetString("PlayerName", this.playerNameString);
PlayerPrefs.Save();
}
}

void Update() {
if (Input.GetMouseButtonUp(0)) {

Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
hits = Physics.RaycastAll(ray, Mathf.Infinity);

for (var i = 0; i < hits.Length; i++) {
switch(hits[i].transform.name) {

// The keyboard opens with empty text, so until something is typed OnGUI shows and stores "Player".
case "ButtonEditPlayerName":
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
this.nameKey = iPhoneKeyboard.Open("", iPhoneKeyboardType.ASCIICapable, false, false, false);
break;

// Both reset buttons only switch to the warning view; nothing is deleted until ButtonOK confirms.
case "ButtonResetGameOn":
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
this.viewNormal.SetActiveRecursively(false);
this.viewWarning.SetActiveRecursively(true);
this.action = "reset";
break;

case "ButtonResetGameCenterOn":
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
this.viewNormal.SetActiveRecursively(false);
this.viewWarning.SetActiveRecursively(true);
this.action = "achievements";
break;

// Each button is named for the state it shows: pressing ButtonSoundOn turns background sound off,
// stores DisableSound=1 and stops the source found in Start.
case "ButtonSoundOn":
this.buttonSoundOn.SetActiveRecursively(false);
this.buttonSoundOff.SetActiveRecursively(true);
GLOBAL.DISABLESOUND_BG = true;
PlayerPrefs.SetInt("DisableSound", 1);
PlayerPrefs.Save();
Debug.Log("Disabled sound");
// The click depends on the sound-effects flag, not on the background flag just changed.
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
bgSoundObject.audio.Stop();
break;

case "ButtonSoundOff":
this.buttonSoundOn.SetActiveRecursively(true);
this.buttonSoundOff.SetActiveRecursively(false);
GLOBAL.DISABLESOUND_BG = false;
PlayerPrefs.SetInt("DisableSound", 0);
PlayerPrefs.Save();
Debug.Log("Enabled sound");
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
bgSoundObject.audio.Play();
break;

// The sound-effects toggles play no click, whichever way they switch.
case "ButtonSoundEffectsOn":
this.buttonSoundEffectsOn.SetActiveRecursively(false);
this.buttonSoundEffectsOff.SetActiveRecursively(true);
GLOBAL.DISABLESOUND = true;
PlayerPrefs.SetInt("DisableSoundEffects", 1);
PlayerPrefs.Save();
Debug.Log("Disabled sound effects");
break;

case "ButtonSoundEffectsOff":
this.buttonSoundEffectsOn.SetActiveRecursively(true);
this.buttonSoundEffectsOff.SetActiveRecursively(false);
GLOBAL.DISABLESOUND = false;
PlayerPrefs.SetInt("DisableSoundEffects", 0);
PlayerPrefs.Save();
Debug.Log("Enabled sound effects");
break;

case "ButtonVoiceOn":
this.buttonVoiceOn.SetActiveRecursively(false);
this.buttonVoiceOff.SetActiveRecursively(true);
GLOBAL.DISABLESOUND_VOICE = true;
PlayerPrefs.SetInt("DisableVoice", 1);
PlayerPrefs.Save();
Debug.Log("Disabled voice");
break;

case "ButtonVoiceOff":
this.buttonVoiceOn.SetActiveRecursively(true);
this.buttonVoiceOff.SetActiveRecursively(false);
GLOBAL.DISABLESOUND_VOICE = false;
PlayerPrefs.SetInt("DisableVoice", 0);
PlayerPrefs.Save();
Debug.Log("Enabled voice");
break;

// AlternateVoice stores 1 for enabled, which is the opposite sense of the Disable keys.
case "ButtonVoiceAlternateOn":
this.buttonVoiceAlternateOn.SetActiveRecursively(false);
this.buttonVoiceAlternateOff.SetActiveRecursively(true);
PlayerPrefs.SetInt("AlternateVoice", 0);
PlayerPrefs.Save();
Debug.Log("Disabled alternate voice");
break;

case "ButtonVoiceAlternateOff":
this.buttonVoiceAlternateOn.SetActiveRecursively(true);
this.buttonVoiceAlternateOff.SetActiveRecursively(false);
PlayerPrefs.SetInt("AlternateVoice", 1);
PlayerPrefs.Save();
Debug.Log("Enabled alternate voice");
break;

case "ButtonCancel":
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
this.viewNormal.SetActiveRecursively(true);
this.viewWarning.SetActiveRecursively(false);
// CheckStartupButtons runs after the recursive activation, so any toggle pair under viewNormal
// ends up with only one button active.
this.CheckStartupButtons();
// This blocks SubMenuController taps until ResetClickVariable runs one second later.
this.subMenuController.GetComponent<SubMenuController>().clicked = true;
Invoke("ResetClickVariable", 1.0f);
this.action = "";
break;

case "ButtonOK":
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
// The save is deleted and the game reloaded only when default.sav exists; otherwise the code just
// returns to the normal view.
if (this.action == "reset") {
if (SaveGame.Exists("default.sav")) {
SaveGame.DeleteSaveFile("default.sav", true);
Debug.Log("Successfully deleted save file");
Application.LoadLevel("LoadingStart");
}
}
else if (this.action == "achievements") {
AchievementListener.ResetAchievements();
Debug.Log("Successfully reset Game Center achievements");
Application.LoadLevel("LoadingStart");
}
this.action = "";
this.viewNormal.SetActiveRecursively(true);
this.viewWarning.SetActiveRecursively(false);
this.CheckStartupButtons();
this.subMenuController.GetComponent<SubMenuController>().clicked = true;
Invoke("ResetClickVariable", 1.0f);
break;
}
}
}
}

/// <summary>
/// Invoked one second after Cancel or OK to unblock SubMenuController.
/// </summary>
void ResetClickVariable() {
this.subMenuController.GetComponent<SubMenuController>().clicked = false;
}

}
