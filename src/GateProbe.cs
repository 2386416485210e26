/*
 * A locked gate. On enter, the gate window opens with this gate's gem cost, number and granted
 * level; on exit, it closes. Shortly after start, the gate removes itself if its "Gate"+number key
 * is already saved.
 */
using UnityEngine;
using System.Collections;

public class GateProbe : MonoBehaviour {

	public GameObject gateWindow;
	public int gateNum;
	public int unlockCost;

	/// <summary>
	/// Passed to GateWindow, which raises the saved GameLevel to this value.
	/// </summary>
	[Header("Player level after unlocking this")]
	public int LevelUnlocked;
	IEnumerator Start(){
		yield return new WaitForSeconds (0.02f);
		if (PlayerPrefs.HasKey ("Gate" + gateNum)) {
			gateWindow.SetActive(false);
			Destroy (gameObject);
		}



	}
	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {
			gateWindow.gameObject.SetActive(true);
			gateWindow.GetComponent<GateWindow>().unlockTriggered (unlockCost,gateNum,gameObject, LevelUnlocked);
			
		
		}
	}
	void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			gateWindow.gameObject.SetActive(false);
			
			
		}
	}
}
