/*
 * Rebuilds a debug readout of GLOBAL counters every frame, one value per line, in the object's
 * GUIText: frame rate, disk and enemy counts, multiplier, difficulty, timer, item gauge progress
 * and points.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour {
	
	private void Update () {
		guiText.text 			= 	"FPS: " + GLOBAL.FPS.ToString("#,##0.0") + "\n" + 
									"Disks: " + GLOBAL.DISKCOUNT.ToString() + " / " + GLOBAL.MAXDISKCOUNT.ToString() + "\n" +
									"Basic Muliplier: x" + GLOBAL.BASICMULTIPLIER.ToString() + "\n" +
									"Difficulty: " + GLOBAL.DIFFICULTYLEVEL.ToString() + "\n" +
									"Enemies: " + GLOBAL.ENEMYCOUNT.ToString() + "\n" +
									"Tot. En.: " + GLOBAL.TOTALENEMYCOUNT.ToString() + "\n" +
									"Disks i. BH: " + GLOBAL.DISKSINBLACKHOLES.ToString() + "\n" +
									"Timer: " + GLOBAL.TIMER.ToString() + "\n" +
									"Item Gauge: " + GLOBAL.ITEMGAUGE.ToString() + " / " + GLOBAL.ITEMGAUGEACTIVATEATPOINTS.ToString() + "\n" +
									"Points: " + GLOBAL.POINTS.ToString();
	}
}
