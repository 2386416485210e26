/*
 * Holds an enemy's stunned and slowed flags; each Scenes.Enemy has one.
 */
using UnityEngine;

public class AI : MonoBehaviour {

	public bool stunned;
	public bool slowed;
}
