/*
 * Moves a barricade up with the field scroll and wraps it from y 160 back to -160. It drives its
 * Pulsating component so the barricade fades in once it rises to y -20 and turns solid, with its
 * collider on, five seconds later. Non-power disks that touch it are destroyed, and power disks
 * are counted as passing through. An object tagged interrupt knocks the barricade back to z 10
 * until its next wrap.
 */
using UnityEngine;

public class Barricade : MonoBehaviour {
	
	private Transform			objTransform;
	
	private float				offsetY;
	private float				startOffset;
	private float				offsetBoundaries					= 160f;
	
	private bool				hitByInterrupt						= false;
	
	private bool				makeVisible = true;
	
	private Pulsating			objPulsating;
	
	private void Start () {
		objTransform				= gameObject.transform;
		objPulsating				= gameObject.GetComponent<Pulsating>();
		gameObject.collider.enabled = false;
		switch(GLOBAL.BARRICADESPOSITION){
			case 1:
				startOffset 		= -23f;
			break;
			case 2:
				startOffset 		= 25f;
			break;
			case 3:
				startOffset 		= 109f;
			break;
			case 4:
				startOffset 		= -90f;
			break;
			case 5:
				startOffset 		= -62f;
			break;
			case 6:
				startOffset			= 80f;
			break;
		}
		
		// The layout offset is added to the placed height and wrapped into the ±160 range. For
		// example, at y 150 with layout 3, 150 + 109 = 259 ≥ 160, so the start becomes -160 + 99 =
		// -61.
		float tempOffset		= objTransform.position.y + startOffset;
		
		if(tempOffset >= offsetBoundaries){
			startOffset			= -offsetBoundaries + (tempOffset - offsetBoundaries);
		}else{
			startOffset			= tempOffset;			
		}
		
		// z 10 is the hidden depth it also returns to after a wrap or a hit; -0.05 is used while
		// it is shown.
		objTransform.position		= new Vector3(objTransform.position.x, startOffset, 10);
	}
	
	private void Update () {
		if(GLOBAL.SCROLLFIELD == true && GLOBAL.GAMEOVER == false){
			offsetY 					= objTransform.position.y + Time.deltaTime * GLOBAL.SCROLLSPEED * GLOBAL.BULLETTIMESCALE;
			objTransform.position 		= new Vector3(objTransform.position.x, offsetY, objTransform.position.z);
		}
	}
	
	private void LateUpdate(){
		// Wrapping resets the pulse to a faint 0.15–0.3 range, turns the collider off and re-arms
		// makeVisible so the next pass can fade in again.
		if(objTransform.position.y >= offsetBoundaries){
			hitByInterrupt				= false;
			objTransform.position		= new Vector3(objTransform.position.x, -offsetBoundaries, objTransform.position.z);
			objTransform.position		= new Vector3(objTransform.position.x, objTransform.position.y, 10);
			objPulsating.pulsate		= false;
			objPulsating.maxToMin 		= false;
			objPulsating.alphaValue		= 0f;
			objPulsating.startAlpha		= 0f;
			objPulsating.minAlpha 		= 0.15f;
			objPulsating.maxAlpha 		= 0.3f;
			objPulsating.alphaChange 	= 0.0025f;
			gameObject.collider.enabled = false;
			makeVisible 				= true;
		}else if(objTransform.position.y >= -20f && hitByInterrupt == false && makeVisible == true){
			// makeVisible lets this branch run only once per pass, so the solidify timer is
			// scheduled once.
			objPulsating.alphaValue		= 0f;
			objPulsating.maxToMin 		= false;
			objPulsating.pulsate		= true;
			objPulsating.ChangeAlpha();
			objTransform.position		= new Vector3(objTransform.position.x, objTransform.position.y, -0.05f);
			makeVisible					= false;
			Invoke("makeBarricadeSolid", 5f);
		}
		
		if(GLOBAL.GAMEOVER == true){
			Destroy(gameObject);
		}
	}
	
	private void makeBarricadeSolid(){
		objPulsating.startAlpha		= 0f;
		// With min and max both 1, Pulsating climbs to full opacity and then stays at or just
		// under it, flipping direction every step.
		objPulsating.minAlpha 		= 1f;
		objPulsating.maxAlpha 		= 1f;
		objPulsating.alphaChange 	= 0.01f;
		gameObject.collider.enabled = true;
	}
	
	private void OnTriggerEnter(Collider collider){
		if(collider.gameObject.tag == "disk"){
			Disk diskScript			= collider.gameObject.GetComponent<Disk>();
			GLOBAL.DISKSDESTROYEDONBARRICADESPERROUND++;
			if(diskScript.powerDisk == false){
				if(diskScript.catchedByBlackHole == false){
					diskScript.InstantiateExplosion();
					Destroy(collider.gameObject);
				}else{
					GLOBAL.DISKSINBLACKHOLEDESTROYEDONBARRICADESPERROUND++;
					GLOBAL.DISKSINBLACKHOLES--;
					diskScript.InstantiateExplosion();
					// For a disk held by a black hole, the disk's parent object is destroyed,
					// which removes the disk with it.
					Destroy(collider.gameObject.transform.parent.gameObject);
				}
			}else{
				diskScript.passedThroughBarricades++;
				if(diskScript.passedThroughBarricades >= 2){
					GLOBAL.MISSION23 = true;
				}
				GLOBAL.ACHIEVEMENT049 = true;
			}
		}
		if(collider.gameObject.tag == "interrupt"){
			STATS.ENEMIESKILLED++;
			STATS.ENEMIESKILLED_BARRICADES++;
			STATS.ENEMIESKILLED_BYINTERRUPT++;
			if(GLOBAL.ACTIVATEDITEM == 4){
				STATS.ENEMIESKILLED_INBULLETTIME++;
			}
			hitByInterrupt			= true;
			objTransform.position 	= new Vector3(objTransform.position.x, objTransform.position.y, 10);
			makeVisible				= false;
			GLOBAL.SCROLLFIELD		= true;
		}
	}
	
}
