/*
 * On start, reads a saved stat by name through SaveGame and shows it in this object's TextMesh. It
 * appears either as a grouped number with dots as separators or as an m:ss.t time.
 */
using UnityEngine;
using System;

public class StatsTextFromVariable : MonoBehaviour {
	
	public string variable;
	public bool isTimerVariable;
	public string type			= "int";
	
	private void Start () {
		if(variable != string.Empty){
			string variableString;
			float variableFloat	= 0f;
			
			if(type == "float"){
				variableFloat	= SaveGame.GetFloat(variable, 0f);
			}else if(type == "int"){
				// Any type other than float or int leaves the value at 0.
				variableFloat	= SaveGame.GetInt(variable, 0);
			}
			
			if(isTimerVariable == false){
				variableString			= variableFloat.ToString("N0");
				gameObject.GetComponent<TextMesh>().text = variableString.Replace(",", ".");
			}else{
				TimeSpan gameTime		= TimeSpan.FromSeconds (Math.Round(variableFloat, 3));
				gameObject.GetComponent<TextMesh>().text = string.Format("{0:D1}:{1:D2}.{2:D1}", gameTime.Minutes, gameTime.Seconds, gameTime.Milliseconds / 100);
			}
		}
	}
	
}
