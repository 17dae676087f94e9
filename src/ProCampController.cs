/*
 * Drives a menu screen that, on start, turns the player's XP into a level, shows the title for
 * that level and lights stars for the XP earned within it. Afterwards a mouse release over one of
 * three buttons shows that button's pressed look and starts the fade-out. It plays a click unless
 * sound effects are off, and loads another scene after GLOBAL.MENUFADESPEED seconds. The clicked
 * flag stops any further press once one has been accepted.
 */
using UnityEngine;

public class ProCampController : MonoBehaviour {

public GameObject Button1;
public GameObject Button2;
public GameObject Button3;

public GameObject FadeOutObject;

private RaycastHit[] hits;

private bool clicked;

public TextMesh playerTitle;

private int playerLevel;
private int starsEarned;

void Start() {

playerLevel = MissionsListener.GetPlayerLevel(STATS.XP);
playerTitle.text = MissionsListener.GetPlayerTitle(playerLevel);

// Levels below 10 move their own star group to the origin and light XP minus the level's
// threshold. For example, if GetLevelXP(3) returned 20 and XP were 25, Level3Star1 to Level3Star5
// would be lit.
if (playerLevel < 10) {
GameObject.Find("Stars/Level" + playerLevel).transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
starsEarned = STATS.XP - MissionsListener.GetLevelXP(playerLevel);
for (int i = 1; i <= starsEarned; i++) {
GameObject star = GameObject.Find("Stars/Level" + playerLevel + "/Level" + playerLevel + "Star" + i);
// Star numbers with no matching object are skipped, and an earned star is marked by moving its
// texture offset to -0.75 on y.
if (star != null) {
star.renderer.material.mainTextureOffset = new Vector2(0.0f, -0.75f);
}
}
}
else if (playerLevel == 10) {
// Level 10 reuses the Level9 group and lights as many stars as the gap between the level 9 and
// level 10 thresholds; levels above 10 match no branch and show no stars.
GameObject.Find("Stars/Level9").transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
int starsLevel10 = MissionsListener.GetLevelXP(10) - MissionsListener.GetLevelXP(9);
for (int i = 1; i <= starsLevel10; i++) {
GameObject star = GameObject.Find("Stars/Level9/Level9Star" + i);
if (star != null) {
star.renderer.material.mainTextureOffset = new Vector2(0.0f, -0.75f);
}
}
}

}

void LoadLevelStats() {
Application.LoadLevel("Stats");
}

void LoadLevelSocial() {
Application.LoadLevel("Social");
}

void LoadLevelCredits() {
Application.LoadLevel("Credits");
}

void Update() {
if (Input.GetMouseButtonUp(0)) {
// Nothing in this class sets clicked back to false, so only the first accepted button press takes
// effect in this scene.
if (!clicked) {

Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
// RaycastAll returns every collider along the ray, and each one is matched by object name.
hits = Physics.RaycastAll(ray, Mathf.Infinity);

for (var i = 0; i < hits.Length; i++) {
switch(hits[i].transform.name) {

case "Button1":
Button1.GetComponent<UVShifting>().Set(Button1.GetComponent<UVShifting>().xOffsetClicked, Button1.GetComponent<UVShifting>().yOffsetClicked);
FadeOutObject.GetComponent<FadeInOut>().fadeOut();
// The scene load waits for the fade duration, so the fade-out plays before the scene changes.
Invoke("LoadLevelStats", GLOBAL.MENUFADESPEED);
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
clicked = true;
break;

case "Button2":
Button2.GetComponent<UVShifting>().Set(Button2.GetComponent<UVShifting>().xOffsetClicked, Button2.GetComponent<UVShifting>().yOffsetClicked);
FadeOutObject.GetComponent<FadeInOut>().fadeOut();
Invoke("LoadLevelSocial", GLOBAL.MENUFADESPEED);
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
clicked = true;
break;

case "Button3":
Button3.GetComponent<UVShifting>().Set(Button3.GetComponent<UVShifting>().xOffsetClicked, Button3.GetComponent<UVShifting>().yOffsetClicked);
FadeOutObject.GetComponent<FadeInOut>().fadeOut();
Invoke("LoadLevelCredits", GLOBAL.MENUFADESPEED);
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
clicked = true;
break;

}
}
}
}
}
}
