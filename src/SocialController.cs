/*
 * Opens an external page or mail link when a mouse release lands on one of five named buttons.
 * Unlike the other menu controllers, it has no clicked guard, so each release can open a link.
 */
using UnityEngine;

public class SocialController : MonoBehaviour {

private RaycastHit[] hits;

void Update() {
if (Input.GetMouseButtonUp(0)) {
Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
hits = Physics.RaycastAll(ray, Mathf.Infinity);

for (var i = 0; i < hits.Length; i++) {
switch(hits[i].transform.name) {

case "ButtonTwitter":
Application.OpenURL("http://twitter.com/lorvono");
break;

case "ButtonFacebook":
Application.OpenURL("http://fb.me/lorvono");
break;

case "ButtonPelsaVo":
Application.OpenURL("http://www.lorvono.example/");
break;

case "ButtonNorteto":
Application.OpenURL("http://www.norteto.example/");
break;

case "ButtonMail":
Application.OpenURL("mailto:feedback@lorvono.example");
break;

}
}
}
}
}
