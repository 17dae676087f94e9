/*
 * Pins a black hole's visual to one of four fixed orientations, picked at random on Start and
 * reapplied every frame so a spinning parent cannot turn it.
 */
using UnityEngine;

public class Enemy_BlackHole_NoRotation : MonoBehaviour {
	
	Transform objTransform;
	Quaternion nullRotation;
	
	void Start () {
		
		objTransform = gameObject.transform;
		
		nullRotation = objTransform.rotation;
		int randRot = Random.Range(0,4);
		switch(randRot)
		{
		case 0:
			nullRotation = Quaternion.Euler(90f, 180f, 0f);
			break;
		case 1:
			nullRotation = Quaternion.Euler(0f, 270f, 90f);
			break;
		case 2:
			nullRotation = Quaternion.Euler(270f, 90f, 270f);
			break;
		case 3:
			nullRotation = Quaternion.Euler(0f, 90f, 270f);
			break;
		default:
		break;
		};
	}
	
	void Update ()
	{
		objTransform.rotation = nullRotation;
	}
}
