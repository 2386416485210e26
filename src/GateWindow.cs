/*
 * Gem purchase dialog for a gate. unlockTriggered records which gate and what it costs. unlock
 * spends the gems, saves the gate as opened, raises the game level, destroys the gate and shows a
 * notice. A popup appears instead when gems fall short.
 */
using UnityEngine;
using UnityEngine.UI;
public class GateWindow : MonoBehaviour {
	
	public Text costText;
	public Text gemsCollected;
	private int Cost;
	private int GateNum;
	private int GameLevel;
	private GameObject gateProbe;
	public GameObject notEnoughGemPopup;
	public GameObject areaUnlocked;

	void Start (){
		gemsCollected.text = PlayerPrefs.GetInt ("playerGem").ToString ();
		gameObject.SetActive (false);
		notEnoughGemPopup.SetActive (false);
		areaUnlocked.SetActive (false);
	}
	public void unlockTriggered (int cost, int gateNum,GameObject gateprobe, int level){
		gateProbe = gateprobe;
		Cost = cost;
		GateNum = gateNum;
		GameLevel = level;
		costText.text = cost.ToString ();
		
	}
	public void unlock (){
		if (PlayerPrefs.GetInt ("playerGem") >= Cost) {
			PlayerPrefs.SetInt ("playerGem", PlayerPrefs.GetInt ("playerGem") - Cost);
			gemsCollected.text = PlayerPrefs.GetInt ("playerGem").ToString ();
			PlayerPrefs.SetInt ("Gate" + GateNum, 1);
			// Only raises the level: a gate granting 3 while GameLevel is 5 leaves it at 5.
			if(GameLevel > PlayerPrefs.GetInt("GameLevel")){
				PlayerPrefs.SetInt("GameLevel",GameLevel);
			}
			
			
			PlayerPrefs.Save ();
			// Removes the gate passed to unlockTriggered; on later loads GateProbe removes it
			// using the saved key.
			Destroy (gateProbe);
			areaUnlocked.SetActive (true);
			gameObject.SetActive (false);
		} else {
			notEnoughGemPopup.SetActive (true);		
		}
	}
}
