/*
 * Pages through maxPages scene objects named Page1 to PageN and offers a button back to a menu
 * scene. A left or right press shows the pressed look and changes page within 1 to maxPages. After
 * pagingDelay it restores the button, clears clicked and shows the new page. Other scripts also
 * set the public clicked flag to block input here.
 */
using UnityEngine;

public class SubMenuController : MonoBehaviour {

public GameObject ButtonMenu;
public GameObject ButtonLeft;
public GameObject ButtonRight;

public GameObject Paging;

public GameObject FadeOutObject;

private RaycastHit[] hits;

private float pagingDelay = 0.1f;

public bool clicked;

public int maxPages = 4;
public int page = 1;

/// <summary>
/// Scene loaded by the menu button once the fade delay has passed.
/// </summary>
public string loadLevelMenu = "MainMenu";



void LoadLevelMenu() {
Application.LoadLevel(this.loadLevelMenu);
}

void Start() {
SwitchPage();
}

void Update() {
if (Input.GetMouseButtonUp(0)) {
if (!clicked) {

Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
hits = Physics.RaycastAll(ray, Mathf.Infinity);

for (var i = 0; i < hits.Length; i++) {
switch(hits[i].transform.name) {

case "ButtonMenu":
ButtonMenu.GetComponent<UVShifting>().Set(ButtonMenu.GetComponent<UVShifting>().xOffsetClicked, ButtonMenu.GetComponent<UVShifting>().yOffsetClicked);
FadeOutObject.GetComponent<FadeInOut>().fadeOut();
Invoke("LoadLevelMenu", GLOBAL.MENUFADESPEED);
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
// No reset is scheduled for the menu press, so input stays blocked while the scene fades out.
clicked = true;
break;

case "ButtonLeft":
ButtonLeft.GetComponent<UVShifting>().Set(ButtonLeft.GetComponent<UVShifting>().xOffsetClicked, ButtonLeft.GetComponent<UVShifting>().yOffsetClicked);
Invoke("ResetButtonLeft", this.pagingDelay);
// On page 1 the press still animates and plays a sound, but the page does not change.
if (this.page > 1) {
this.page--;
Invoke("SwitchPage", this.pagingDelay);
}
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
clicked = true;
break;

case "ButtonRight":
ButtonRight.GetComponent<UVShifting>().Set(ButtonRight.GetComponent<UVShifting>().xOffsetClicked, ButtonRight.GetComponent<UVShifting>().yOffsetClicked);
Invoke("ResetButtonRight", this.pagingDelay);
if (this.page < this.maxPages) {
this.page++;
Invoke("SwitchPage", this.pagingDelay);
}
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

void ResetButtonLeft() {
ButtonLeft.GetComponent<UVShifting>().Set(ButtonLeft.GetComponent<UVShifting>().xOffsetNormal, ButtonLeft.GetComponent<UVShifting>().yOffsetNormal);
clicked = false;
}

void ResetButtonRight() {
ButtonRight.GetComponent<UVShifting>().Set(ButtonRight.GetComponent<UVShifting>().xOffsetNormal, ButtonRight.GetComponent<UVShifting>().yOffsetNormal);
clicked = false;
}

void SwitchPage() {
// Without a Paging object this does nothing, so the pages are not moved either.
if (Paging != null) {
for (var i = 1; i <= this.maxPages; i++) {
// Every page is parked at y=100 and the current one is placed at the origin; for example, page 2
// of 4 shows Page2 and the label "2 / 4".
GameObject.Find("Page" + i).transform.position = new Vector3(0.0f, 100.0f, 0.0f);
}
GameObject.Find("Page" + page).transform.position = new Vector3(0.0f, 0.0f, 0.0f);

Paging.GetComponent<TextMesh>().text = page + " / "+ maxPages;
}
}

}
