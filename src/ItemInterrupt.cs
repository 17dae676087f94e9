/*
 * While start is set, sweeps the object up at 100 units per second until y 62. Reset then clears
 * the active item, hides the timer GUI, puts the object back at y -57.1 and settles mission 25
 * from objectsDestroyed.
 */
using UnityEngine;

public class ItemInterrupt : MonoBehaviour {
	
	private Transform			objTransform;

	public GameObject			itemTimerGUI;
	
	public bool					start				= false;
	
	public int					objectsDestroyed	= 0;
	
	private void Start(){
		objTransform			= gameObject.transform;
	}
	
	private void Reset(){
		start					= false;
		GLOBAL.ACTIVATEDITEM	= 0;
		GLOBAL.ITEMREADY		= false;
		itemTimerGUI.gameObject.active = false;
		objTransform.position	= new Vector3(objTransform.position.x, -57.1f, objTransform.position.z);
		// Mission 25 is judged once the sweep is over.
		if(objectsDestroyed <= 10){
			GLOBAL.MISSION25 = true;
		}
		objectsDestroyed		= 0;
	}
	
	private void Update () {
		if(start == true){
			if(objTransform.position.y < 62f){
				objTransform.position	= new Vector3(objTransform.position.x, objTransform.position.y + 100 * Time.deltaTime, objTransform.position.z);
			}else{
				Reset();
			}
			
			// Checked every frame of the sweep, so mission 21 is set as soon as 20 destroyed
			// objects are reached.
			if(objectsDestroyed >= 20){
				GLOBAL.MISSION21 = true;
			}
			
		}
		
		if(GLOBAL.GAMEOVER == true){
			Destroy(gameObject);
		}
	}
	
}
