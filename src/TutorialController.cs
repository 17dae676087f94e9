/*
 * Replaces the tutorial's right arrow with a start button once SubMenuController reaches page 6
 * and its clicked flag is clear, which happens after the paging delay has passed. From then on, a
 * release on ButtonStart fades out the screen. After GLOBAL.MENUFADESPEED seconds it picks a
 * random barricade position, flags a first play and loads the Game scene.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour {

public GameObject SubMenuController;
public GameObject ButtonRight;
public GameObject ButtonStart;

private SubMenuController objSubMenuController;

private bool ready;

public GameObject FadeOutObject;

private RaycastHit[] hits;

public bool clicked;

void Start() {
objSubMenuController = SubMenuController.GetComponent<SubMenuController>();
ButtonRight.SetActiveRecursively(true);
ButtonStart.SetActiveRecursively(false);
}

void LoadLevelGame() {
// Random.Range with int arguments excludes the maximum, so the position is 1 to 6.
GLOBAL.BARRICADESPOSITION = Random.Range(1, 7);
GLOBAL.FIRSTPLAY = true;
Application.LoadLevel("Game");
}

void Update() {
if (!ready) {
// ready is never cleared, so going back a page still leaves the start button showing.
if (objSubMenuController.page == 6 && !objSubMenuController.clicked) {
ready = true;
ButtonRight.SetActiveRecursively(false);
ButtonStart.SetActiveRecursively(true);
}
}
else {
if (Input.GetMouseButtonUp(0)) {
// Only the start button is checked, and clicked keeps any further press from scheduling a second
// load.
if (!clicked) {

Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
hits = Physics.RaycastAll(ray, Mathf.Infinity);

for (var i = 0; i < hits.Length; i++) {
switch(hits[i].transform.name) {

case "ButtonStart":
ButtonStart.GetComponent<UVShifting>().Set(ButtonStart.GetComponent<UVShifting>().xOffsetClicked, ButtonStart.GetComponent<UVShifting>().yOffsetClicked);
FadeOutObject.GetComponent<FadeInOut>().fadeOut();
Invoke("LoadLevelGame", GLOBAL.MENUFADESPEED);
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
}
