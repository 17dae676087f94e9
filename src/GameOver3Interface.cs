/*
 * Start is empty, so this component does nothing at runtime.
 */
using UnityEngine;

public class GameOver3Interface : MonoBehaviour
{
	void  Start ()
	{
	}
}
