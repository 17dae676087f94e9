/*
 * Moves one random tip page, Page1 to PageTips, to the world origin.
 */
using UnityEngine;

public class GameOver4Interface : MonoBehaviour
{		
	public int Tips;

	void  Start ()
	{
		int randomTip = Random.Range(1, Tips+1);
		GameObject Page = GameObject.Find("Page" + randomTip);
		Page.transform.position = new Vector3(0, 0, 0);
	}
}
