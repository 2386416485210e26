using UnityEngine;

/// <summary>
/// Health of the character at characterSetting in GameSetting.Characters; its ElementalArmor takes
/// its percent off the damage of each element.
/// </summary>
public class CharHealth : MonoBehaviour {

	public int characterSetting;
	public float health;
	public bool burned;
	public float burnDamage;

	GameSetting GS;

	void Start () {
		GS = (GameSetting) FindObjectOfType (typeof(GameSetting));
		health = GS.Characters [characterSetting].MaxHealth;
	}

	void Update () {
		// A burn deals its damage once, as fire, on the frame after it was set.
		if (burned) {
			burned = false;
			applyDamage (burnDamage, 2);
		}
	}

	public void applyDamage (float damage, int elementalIndex) {
		health -= damage - damage * GS.Characters [characterSetting].ElementalArmor [elementalIndex] / 100;
		if (health <= 0) {
			if (tag == "Player") {
				GS.PlayerDie ();
			}
			else {
				Destroy (gameObject);
			}
		}
	}
}
