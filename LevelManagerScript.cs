/*
 * Holds the current level's cash in one static field any script can read.
 */
using UnityEngine;

public class LevelManagerScript : MonoBehaviour {

	public static int levelCash;
}
