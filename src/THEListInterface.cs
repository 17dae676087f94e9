/*
 * Shows a paged online highscore table that is fetched as XML for this device. Each page change,
 * including the jump to the player's own page, starts GetHighscores. It waits pagingDelay, clears
 * the table and requests the page. If it is still the newest load, it reads the settings element
 * into the player's rank, name, score, page count and own page. It then builds one row of three
 * text objects per score element and highlights the player's rank. Buttons and the clicked guard
 * work as in SubMenuController.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class THEListInterface : MonoBehaviour {

public GameObject ButtonMenu;
public GameObject ButtonLeft;
public GameObject ButtonRight;
public TextMesh Paging;

public GameObject FadeOutObject;

private RaycastHit[] hits;

private float pagingDelay = 0.1f;

public bool clicked;

/// <summary>
/// Replaced by the server's maxpages value after each response that has a settings element.
/// </summary>
public int maxPages = 1;
public int page = 1;
public string loadLevelMenu = "MainMenu";

public GameObject HighscoreTable;
public TextMesh LoadingText;
public GameObject objTextElementLeft;
public GameObject objTextElementRight;
public GameObject objTextElementLeftOrange;
public GameObject objTextElementRightOrange;

public GameObject ButtonPersonal;
private int rankPersonal;
public TextMesh objMyRank;
public TextMesh objMyName;
public TextMesh objMyScore;
/// <summary>
/// Page that holds the player's rank, taken from pagerank; it stays 1 until a response has supplied
/// it.
/// </summary>
private int pagePersonal = 1;
/// <summary>
/// Counts the loads started; each GetHighscores keeps its own number so it can tell whether a newer
/// load has begun.
/// </summary>
private int loadsStarted;

void Start() {
StartCoroutine(GetHighscores(1, pagingDelay));
}

void LoadLevelMenu() {
Application.LoadLevel(this.loadLevelMenu);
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
clicked = true;
break;

case "ButtonLeft":
ButtonLeft.GetComponent<UVShifting>().Set(ButtonLeft.GetComponent<UVShifting>().xOffsetClicked, ButtonLeft.GetComponent<UVShifting>().yOffsetClicked);
Invoke("ResetButtonLeft", this.pagingDelay);
if (this.page > 1) {
this.page--;
StartCoroutine(GetHighscores(this.page, this.pagingDelay));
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
StartCoroutine(GetHighscores(this.page, this.pagingDelay));
}
if (!GLOBAL.DISABLESOUND) {
audio.Play();
}
clicked = true;
break;

case "ButtonPersonal":
ButtonPersonal.GetComponent<UVShifting>().Set(ButtonPersonal.GetComponent<UVShifting>().xOffsetClicked, ButtonPersonal.GetComponent<UVShifting>().yOffsetClicked);
Invoke("ResetButtonPersonal", this.pagingDelay);
// Before any response has set pagePersonal, this jumps to page 1.
this.page = pagePersonal;
StartCoroutine(GetHighscores(pagePersonal, this.pagingDelay));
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

void ResetButtonPersonal() {
ButtonPersonal.GetComponent<UVShifting>().Set(ButtonPersonal.GetComponent<UVShifting>().xOffsetNormal, ButtonPersonal.GetComponent<UVShifting>().yOffsetNormal);
clicked = false;
}

IEnumerator GetHighscores(int page, float pagingDelay) {
// The parameters shadow the page and pagingDelay fields, so this load works on the page it was
// started with.
int load = ++loadsStarted;
LoadingText.text = "Loading ...";
yield return new WaitForSeconds(pagingDelay);

// The table is emptied before the request, so it stays blank while loading and stays blank if the
// request fails.
foreach (Transform child in HighscoreTable.transform) {
Destroy(child.gameObject);
}

WWW highscoresWWW = new WWW("http://www.norteto.example/highscores/xml.php?id=" + SystemInfo.deviceUniqueIdentifier + "&page=" + page);
yield return highscoresWWW;
// A load started after this one owns the table, so this one's answer is dropped.
if (load != loadsStarted) yield break;

// On an error no rows are built; only the paging label is refreshed and the loading text is
// cleared.
if (highscoresWWW.error == null) {
XmlDocument xmlDoc = new XmlDocument();
xmlDoc.XmlResolver = null;
xmlDoc.LoadXml(highscoresWWW.data);
XmlNodeList settings = xmlDoc.SelectNodes("/highscores/settings");

if (settings != null) {
// If several settings elements arrive, the values from the last one are kept.
foreach (XmlElement personal in settings) {
objMyRank.text = personal.Attributes["rank"].Value + ".";
objMyName.text = PlayerPrefs.GetString("PlayerName");
objMyScore.text = personal.Attributes["score"].Value;

// A missing attribute or a non-numeric value throws here and ends the coroutine, which leaves
// "Loading ..." on screen.
this.maxPages = int.Parse(personal.Attributes["maxpages"].Value);

this.pagePersonal = int.Parse(personal.Attributes["pagerank"].Value);
this.rankPersonal = int.Parse(personal.Attributes["rank"].Value);
}
}

XmlNodeList highscores = xmlDoc.SelectNodes("/highscores/score");

if (highscores != null) {
// Rows start at y=32 and step down by 4; for example, the third row sits at y=24, with rank at
// x=-32, name at x=-24 and score at x=32.
int yOffset = 32;

foreach (XmlElement score in highscores) {
GameObject text;

// rankPersonal is 0 until a settings element has been read, so before then only a row with rank 0
// would be highlighted.
if (this.rankPersonal == int.Parse(score.Attributes["rank"].Value)) {
text = Instantiate(objTextElementLeftOrange, new Vector3(-32, yOffset, 0), Quaternion.identity) as GameObject;
// Parenting to HighscoreTable lets the next load's clearing loop remove these rows.
text.transform.parent = HighscoreTable.transform;
text.GetComponent<TextMesh>().text = score.Attributes["rank"].Value + ".";

text = Instantiate(objTextElementLeftOrange, new Vector3(-24, yOffset, 0), Quaternion.identity) as GameObject;
text.transform.parent = HighscoreTable.transform;
text.GetComponent<TextMesh>().text = score.Attributes["name"].Value;

text = Instantiate(objTextElementRightOrange, new Vector3(32, yOffset, 0), Quaternion.identity) as GameObject;
text.transform.parent = HighscoreTable.transform;
text.GetComponent<TextMesh>().text = score.Attributes["score"].Value;
}
else {
text = Instantiate(objTextElementLeft, new Vector3(-32, yOffset, 0), Quaternion.identity) as GameObject;
text.transform.parent = HighscoreTable.transform;
text.GetComponent<TextMesh>().text = score.Attributes["rank"].Value + ".";

text = Instantiate(objTextElementLeft, new Vector3(-24, yOffset, 0), Quaternion.identity) as GameObject;
text.transform.parent = HighscoreTable.transform;
text.GetComponent<TextMesh>().text = score.Attributes["name"].Value;

text = Instantiate(objTextElementRight, new Vector3(32, yOffset, 0), Quaternion.identity) as GameObject;
text.transform.parent = HighscoreTable.transform;
text.GetComponent<TextMesh>().text = score.Attributes["score"].Value;
}

yOffset -= 4;
}
}
}

// Uses this load's page argument and the maxPages value just read.
Paging.text = page.ToString() + " / " + this.maxPages;
LoadingText.text = "";
}

}
