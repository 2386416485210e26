/*
 * Battle preview window. setting keeps the chosen LevelSetting in a static field, lists its
 * enemies as buttons, shows the gem reward and puts the first enemy on a podium. The buttons call
 * setupEnemiesOnStage with their index to swap the preview and stats. PlayLevel loads the
 * setting's scene, and reset hides everything and clears the stored setting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelProperties : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it and it survives the scene load in PlayLevel; null after
	/// reset.
	/// </summary>
	public static LevelSetting levelSetting;

	public GameObject Battlebutton;
	public GameObject secondaryCanvas;
	public GameObject SecondaryCam;
	public RectTransform rectPanelListing;
	public Image ElementBG;
	public Text gemReward;
	public Sprite[] elements;
	public Transform enemiesPos;
	
	public GameObject[] enemyButton;
	public Text[] text;

	public Text EnemyStats;
	private GameObject enemyOnPodium;
	private string stat;




	/// <summary>
	/// Starts hidden, with canvas, button and camera off, until a BattleProbe calls setting.
	/// </summary>
	void Awake () {
		Battlebutton.SetActive (false);
		secondaryCanvas.SetActive(false);
		gameObject.SetActive (false);
		SecondaryCam.SetActive (false);

	}
	public void PlayLevel()
	{
		SceneManager.LoadScene(levelSetting.sceneIndex);
	}
	public void setting(LevelSetting param)
	{
		foreach (GameObject g in enemyButton) {
			g.SetActive (false);		
		}
		secondaryCanvas.SetActive (true);
		Battlebutton.SetActive (true);
		SecondaryCam.SetActive (true);
		levelSetting = param;
		gemReward.text = levelSetting.gemReward.ToString ();


		// Previews the first enemy, so enemyList must not be empty.
		setupEnemiesOnStage (0);
		// One button and label per enemy; enemyButton and text need at least enemyList.Count
		// entries.
		for (int i = 0; i < levelSetting.enemyList.Count; i++) {
			enemyButton [i].SetActive (true);
			text [i].text = levelSetting.enemyList [i].CharacterPrefab.name;
		}
		// 95 units per enemy, e.g. three enemies give a height of 285.
		rectPanelListing.sizeDelta = new Vector2 (410, levelSetting.enemyList.Count * 95);


	}

	public void reset()
	{

		Battlebutton.SetActive (false);
		secondaryCanvas.SetActive(false);
		SecondaryCam.SetActive (false);
		levelSetting = null;
		Destroy (enemyOnPodium);
	}

	public void setupEnemiesOnStage (int index){


		foreach (GameObject g in enemyButton) {
			g.GetComponent<Image>().color =  Color.white;		
		}
		// index must be within both enemyButton and enemyList.
		enemyButton [index].GetComponent<Image>().color = Color.red;

		Destroy (enemyOnPodium);
		GameObject enemyObject = Instantiate(levelSetting.enemyList [index].CharacterPrefab,enemiesPos.position,enemiesPos.localRotation);
		// The podium copy is for display: these components and its healthbar child are switched
		// off, so the prefab must carry each of them.
		enemyObject.GetComponent<AI>().enabled=false;
		enemyObject.GetComponent<CharMove>().enabled=false;
		enemyObject.GetComponent<CharCombat>().enabled=false;
		enemyObject.GetComponent<CharHealth>().enabled=false;
		enemyObject.transform.GetComponentInChildren<healthbar> ().gameObject.SetActive (false);

		
		enemyOnPodium = enemyObject;


		stat = "Health: " + levelSetting.enemyList [index].MaxHealth.ToString ();
		 // ElementalArmor entries 1 to 3 are labelled water, fire and earth; entry 0 is not shown.
		 stat += "\nWater Defense: " +levelSetting.enemyList [index].ElementalArmor[1].ToString ();
		stat += "\nFire Defense: " + levelSetting.enemyList [index].ElementalArmor [2].ToString ();
		stat += "\nEarth Defense: " + levelSetting.enemyList [index].ElementalArmor [3].ToString ();

		// Damage comes from the first loadout only.
		stat += "\nAttack Damage: " + levelSetting.enemyList [index].LoadOuts[0].ProjectileDamage.ToString () + "\n";
		// The first zero armor among entries 1 to 3 picks the element text and background sprite.
		// If none is zero, the previous sprite stays.
		if (levelSetting.enemyList [index].ElementalArmor[1] == 0) {
			ElementBG.sprite =elements[1];
			stat+="\nWater Element\nDeals water attacks and are weak against water attacks";
		} else if (levelSetting.enemyList [index].ElementalArmor[2] == 0) {
			stat+="\nFire Element\nDeals fire attacks and are weak against fire attacks";
			ElementBG.sprite =elements[2];
		} else if (levelSetting.enemyList [index].ElementalArmor[3] == 0) {
			stat+="\nEarth Element\nDeals earth attacks and are weak against earth attacks";
			ElementBG.sprite =elements[3];

		}


		EnemyStats.text = stat;
	}
}
