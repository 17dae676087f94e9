/*
 * Holds a points value for the object, 0 unless set on it.
 */
using UnityEngine;

public class EnemyPoints : MonoBehaviour {
	public int points = 0;
}
