/*
 * Holds a character's mana and writes the mana-burn notice to statusText.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharCombat : MonoBehaviour {

	public float CurrentMana;
	public Text statusText;

	public void displayManaBurned () {
		statusText.text = "Mana Burned";
	}
}
