/*
 * Shifts the background texture's vertical offset while the field scrolls and the game is not
 * over. The starting offset is picked from GLOBAL.BARRICADESPOSITION values 1 to 6, and any other
 * value leaves it at 0.
 */
using UnityEngine;

public class BackgroundPlate : MonoBehaviour {
	
	private float		offsetY;
	private Material	objMaterial;
	
	private float		scaleFactor = 0.003116478f;
	
	private void Start(){
		objMaterial				= gameObject.renderer.material;
		switch(GLOBAL.BARRICADESPOSITION){
			case 1:
				offsetY 		= -0.0475f;
			break;
			case 2:
				offsetY 		= 0.0525f;
			break;
			case 3:
				offsetY 		= 0.2895f;
			break;
			case 4:
				offsetY 		= -0.0885f;
			break;
			case 5:
				offsetY 		= -0.1755f;
			break;
			case 6:
				offsetY			= 0.1315f;
			break;
		}
		objMaterial.mainTextureOffset = new Vector2(0, offsetY);
	}
	
	private void Update(){
		if(GLOBAL.SCROLLFIELD == true && GLOBAL.GAMEOVER == false){
			// The step is per second, scaled by scroll speed and the bullet-time factor, so a
			// factor of 0 freezes the background.
			offsetY -= scaleFactor * Time.deltaTime * GLOBAL.SCROLLSPEED * GLOBAL.BULLETTIMESCALE;
			objMaterial.mainTextureOffset = new Vector2(0, offsetY);
		}
	}
	
}
