/*
 * Fades a material's alpha back and forth between minAlpha and maxAlpha, one alphaChange step per
 * frame, while the game is unpaused, the renderer is visible and pulsate is set. Barricade retunes
 * these public fields to change the effect.
 */
using UnityEngine;

public class Pulsating : MonoBehaviour {
	public bool pulsate				= true;
	public float startAlpha			= 1f;
	public float maxAlpha			= 1f;
	public float minAlpha;
	public float alphaChange		= 0.05f;
	public bool maxToMin 			= true;
	
	public float alphaValue;
	private Color objectColor;
	private Material objMaterial;
	
	// Use this for initialization
	void Start () {
		objMaterial 			= gameObject.renderer.material;
		objectColor 			= objMaterial.color;
		// alphaValue starts from the material's own alpha, not startAlpha, so the first pulse step
		// begins from that value.
		alphaValue				= objMaterial.color.a;
		objMaterial.color 		= new Color(objectColor.r, objectColor.g, objectColor.b, startAlpha);
	}
	
	// Update is called once per frame
	void Update () {
		if(!GLOBAL.GAMEPAUSED && renderer.isVisible && pulsate) {
			if(maxToMin){
				// With the default 0.05 step, going from 1 to 0 takes 20 frames, since the step is
				// per frame, not per second.
				alphaValue -= alphaChange;
				if(alphaValue < 0){
					alphaValue = 0;
				}
				if(alphaValue <= minAlpha){
					maxToMin = false;
				}
			}else{
				alphaValue += alphaChange;
				if(alphaValue > 1){
					alphaValue = 1;
				}
				if(alphaValue >= maxAlpha){
					maxToMin = true;
				}
			}
			objMaterial.color	= new Color(objectColor.r, objectColor.g, objectColor.b, alphaValue);
		}
	}
	
	public void ChangeAlpha(){
		if(objMaterial != null){
			objMaterial.color 		= new Color(objectColor.r, objectColor.g, objectColor.b, startAlpha);
		}
	}
	
}
