/*
 * Each frame writes the current score and run timer from GLOBAL into two text meshes.
 */
using UnityEngine;
using System;

public class GUI_Top : MonoBehaviour {
	
	public TextMesh		pointsText;
	public TextMesh		timerText;
	
	private void Update(){
		string scoreString			= GLOBAL.POINTS.ToString("N0");
		pointsText.text				= "Score: "+scoreString.Replace(",", ".");
		
		TimeSpan gameTime			= TimeSpan.FromSeconds (Math.Round(GLOBAL.TIMER, 3));
		// For example, 75.43 s shows as 1:15.4. Minutes is only the minutes part, so hours are not
		// shown.
		string timerString			= string.Format("{0:D1}:{1:D2}.{2:D1}", gameTime.Minutes, gameTime.Seconds, gameTime.Milliseconds / 100);
		timerText.text				= "Time: "+timerString;
	}
	
}
