/*
 * Turns the gauge needle to match the shared item gauge each frame and removes it at game over.
 * The x angle is gauge / full mark × 180 − 90, using float division, so empty sits at −90, half
 * full at 0 and full at 90.
 */
using UnityEngine;

public class ItemGauge : MonoBehaviour {
	void Update () {
		if(GLOBAL.GAMEOVER){
			Destroy(gameObject);
		}else if(!GLOBAL.GAMEOVER){
			transform.rotation = Quaternion.Euler(new Vector3 (GLOBAL.ITEMGAUGE * 1f / GLOBAL.ITEMGAUGEACTIVATEATPOINTS * 180.0f - 90f, 90f, 270f));
		}
	}
}
