using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle's characters: those set in the scene, then the enemies chosen at the portal. Index N
/// is the characterSetting of CharHealth and of Projectile_DB.
/// </summary>
public class GameSetting : MonoBehaviour {

	public List<StatsAndAttributes> Characters;
	public GameObject gameOverPanel;

	void Awake () {
		// LevelProperties keeps the chosen battle in a static field, so it survives the scene load.
		if (LevelProperties.levelSetting != null) {
			Characters.AddRange (LevelProperties.levelSetting.enemyList);
		}
	}

	/// <summary>
	/// Ends the battle as lost; while a home-base attack is pending, it is saved as a failed
	/// defence (1), which AttackAlert reports.
	/// </summary>
	public void PlayerDie () {
		gameOverPanel.SetActive (true);
		if (PlayerPrefs.HasKey ("UnderAttack")) {
			PlayerPrefs.SetInt ("UnderAttack", 1);
			PlayerPrefs.Save ();
		}
	}
}
