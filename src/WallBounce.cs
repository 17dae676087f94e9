using UnityEngine;

public class WallBounce : MonoBehaviour {

	private Color objectColor;
	private float alphaValue;
	
	// Use this for initialization
	void Start () {
		objectColor 			= gameObject.renderer.material.color;
		alphaValue				= gameObject.renderer.material.color.a;
	}
	
	// Update is called once per frame
	void Update () {
		if(alphaValue > 0){
			// Fades 0.075 per frame, so a full-alpha object is gone after about 14 frames.
			alphaValue -= 0.075f;
			gameObject.renderer.material.color = new Color(objectColor.r, objectColor.g, objectColor.b, alphaValue);
		}else{
			Destroy(gameObject);
		}
	}
}
