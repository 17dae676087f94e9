/*
 * Loads the scene named levelname delay seconds after Start.
 */
using UnityEngine;

public class ProceedLevel : MonoBehaviour {

public float delay = 0.0f;
public string levelname;

void Start() {
Invoke("Proceed", this.delay);
}

void Proceed() {
Application.LoadLevel(this.levelname);
}

}
