/*
 * Holds the player's stun and slow flags and writes either state to the shared statusText.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControls : MonoBehaviour {

	public bool stunned;
	public bool slowed;
	public Text statusText;

	public void displayStun () {
		statusText.text = "Stunned";
	}

	public void displaySlow () {
		statusText.text = "Slowed";
	}
}
