/*
 * Shows the missions screen. The three active slots and the full mission list are filled from
 * saved mission numbers and MissionsListener, with each row's objects found by number-prefixed
 * names. Unlike the game-over report it only reads state, awarding no XP and saving nothing. The
 * champion plane replaces the active list when no slot holds a mission.
 */
using UnityEngine;

public class MissionsContentController : MonoBehaviour {
	
	public GameObject championPlane;
	public GameObject activeMissions;
	private int activeMissionsCount;
	
	void Start () {
		activeMissionsCount = 0;
			
		checkActiveMissions();
		if (activeMissionsCount == 0)
		{
			activeMissions.SetActiveRecursively(false);
			championPlane.SetActiveRecursively(true);
		}
		else
		{
			championPlane.SetActiveRecursively(false);
		}
		
		checkAllMissions();
	}
	
	void checkActiveMissions () {
		for (int a=1; a<=3; a++)
		{
			GameObject _statusGreen = GameObject.Find(a.ToString() + "ActiveMissionStatusGreen");
			GameObject _statusRed = GameObject.Find(a.ToString() + "ActiveMissionStatusRed");
			TextMesh _label = GameObject.Find(a.ToString() + "ActiveLabelChallenge").GetComponent<TextMesh>();
			GameObject _stars = GameObject.Find(a.ToString() + "ActiveMissionStars");
			int _missionNumber = SaveGame.GetInt("ACTIVEMISSION" + a.ToString(), 0);
			
			if (_missionNumber > 0)
			{
				// Status here comes from GetMissionStatus rather than the CheckMissionAccomplished
				// test used at game over.
				_statusGreen.SetActiveRecursively(MissionsListener.GetMissionStatus(_missionNumber));
				_statusRed.SetActiveRecursively(!MissionsListener.GetMissionStatus(_missionNumber));
				
				_label.text = MissionsListener.GetMissionDescription(_missionNumber);
				
				if (_stars)
				{
					int _missionStars = MissionsListener.GetMissionStars(_missionNumber);
					// Same star offset as the report: 0.25 per star above one, and zero stars
					// hides the object.
					if (_missionStars > 0)
						_stars.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.25f * (_missionStars - 1));
					else
						_stars.SetActiveRecursively(false);
				}
				activeMissionsCount++;
			}
			else
			{
				_statusGreen.SetActiveRecursively(false);
				_statusRed.SetActiveRecursively(false);
				if (_stars) _stars.SetActiveRecursively(false);
			}
		}
	}
	
	void checkAllMissions () {
		
		// Row objects must exist for every number from 1 to GLOBAL.MISSIONS, as only the stars
		// object is null-checked.
		for (int a=1; a<=GLOBAL.MISSIONS; a++)
		{
			GameObject _statusGreen = GameObject.Find(a.ToString() + "MissionStatusGreen");
			GameObject _statusRed = GameObject.Find(a.ToString() + "MissionStatusRed");
			TextMesh _label = GameObject.Find(a.ToString() + "LabelChallenge").GetComponent<TextMesh>();
			GameObject _stars = GameObject.Find(a.ToString() + "MissionStars");
			
			_statusGreen.SetActiveRecursively(MissionsListener.GetMissionStatus(a));
			_statusRed.SetActiveRecursively(!MissionsListener.GetMissionStatus(a));
			
			_label.text = MissionsListener.GetMissionDescription(a);
			
			if (_stars)
			{
				int _missionStars = MissionsListener.GetMissionStars(a);
				if (_missionStars > 0)
					_stars.renderer.material.mainTextureOffset = new Vector2(0.0f, 0.25f * (_missionStars - 1));
				else
					_stars.SetActiveRecursively(false);
			}
		}
	}
}
