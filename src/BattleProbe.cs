/*
 * Opens the battle window with this probe's level setting when the player enters the trigger, and
 * resets and hides it on exit. A regular probe stays shut while an "UnderAttack" key exists. A
 * town hall probe stays shut while that key is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleProbe : MonoBehaviour {

	public GameObject BattleWindow;
	public LevelSetting setting;

	public bool isTownHall;

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			// && binds tighter than ||, so this reads as (regular and attack saved) or (town hall
			// and no attack saved).
			if(!isTownHall && PlayerPrefs.HasKey ("UnderAttack") ||isTownHall && !PlayerPrefs.HasKey ("UnderAttack")){
				BattleWindow.GetComponent<LevelProperties> ().reset ();
				BattleWindow.SetActive (false);
			}else{
			BattleWindow.SetActive(true);
			
			BattleWindow.GetComponent<LevelProperties>().setting (setting);
			}

		}
	}

	void OnTriggerExit ( Collider other){
		if (other.tag == "Player") {
			BattleWindow.GetComponent<LevelProperties>().reset ();

			BattleWindow.SetActive(false);
			
			
		}
	}
}
/// <summary>
/// Parameters for one battle; LevelProperties displays and plays them, and LevelRandomizer fills
/// them in.
/// </summary>
[System.Serializable]
public class LevelSetting{
	public List<StatsAndAttributes> enemyList;
	public int sceneIndex = 7;
	public int maxOnScene = 3;
	public int maxTotal = 12;
	public float spawnInterval = 0.5f;
	public int gemReward = 1;
}
