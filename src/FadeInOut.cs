/*
 * Draws a full-screen texture whose alpha moves by fadeSpeed per second. It fades in from opaque
 * at load and calls fadeOut after fadeOutTime seconds.
 */
using UnityEngine;

public class FadeInOut : MonoBehaviour {
	
	public Texture2D		fadeOutTexture;
	public float			fadeSpeed 					= 0.5f;
	public int				fadeOutTime					= 3;
	
	public bool				fadeInAtLevelLoad			= true;
	
	private int 			drawDepth 					= -1000;
	private float			alpha 						= 1f;
	private int				fadeDir						= -1;
	
	private void OnGUI () {
		// At the default 0.5, a full fade takes 2 seconds; Clamp01 then holds alpha at 0 or 1.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		GUI.color = new Color (255f,255f,255f, alpha);
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}
	
	public void fadeIn() {
		fadeDir = -1;
	}
	
	public void fadeOut() {
		fadeDir = 1;
	}
	
	private void Start() {
		if(fadeInAtLevelLoad == true){
			alpha	= 1f;
			fadeIn();
		}else{
			alpha	= 0f;
		}
		if(fadeOutTime > 0){
			Invoke("fadeOut", fadeOutTime);
		}
	}
	
}
