/*
 * Eases localScale back to the scale captured in Start whenever it differs, closing deltaTime×10
 * of the gap each frame.
 */
using UnityEngine;

public class Stars : MonoBehaviour {

private Vector3 scale;

void Start() {
scale = transform.localScale;
}

void Update() {
if (scale != transform.localScale) {
transform.localScale = Vector3.Lerp(transform.localScale, scale, Time.deltaTime * 10.0f);
}
}
}
