/*
 * Building menu for an empty land slot. It lists as many buildings as the saved game level allows
 * and previews the selected one spinning on a podium. A BuildingProbe calls LandSlotTriggered, the
 * buttons call selectBuilding with their index, and build spends gold, saves the choice, places
 * the building through the probe and hands over to the structure window. buildingStats, the button
 * arrays and the BuildingList prefabs share one index.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingWindow : MonoBehaviour {
	public Text goldCollected;
	public GameObject gemCollected;

	public GameObject structureWindow;
	public GameObject secondaryCanvas;
	public GameObject secondaryCamera;
	public Transform podium;

	private GameObject structureOnPodium;
	public RectTransform buildingListPanel;
	public GameObject[] buttons;
	public Text buildingName;
	public Text BuildingDescription;
	public GameObject buildButton;
	public Text cost;
	public Text[] buttonNames;

	private int LandSlotNum;
	private int selectedBuilding;
	private GameObject LandSlot;
	public GameObject notEnoughGoldPopup;
	public GameObject BuiltWindow;


	public buildingProperties [] buildingStats;
	public GameObject BuildingList;

	/// <summary>
	/// Starts hidden; the gold display reads saved playerGold here and is refreshed in build.
	/// </summary>
	void Awake (){
		gameObject.SetActive (false);
		notEnoughGoldPopup.SetActive (false);
		BuiltWindow.SetActive (false);
		buildButton.SetActive (false);
		goldCollected.text = PlayerPrefs.GetInt ("playerGold").ToString ();
		
	}
	public void LandSlotTriggered (int landslotindex, GameObject landslot){
		buildingName.text = "This lot is empty";
		BuildingDescription.text = "You can build a structure here.";
		buildButton.SetActive (false);
		LandSlotNum = landslotindex;
		LandSlot = landslot;
		// GameLevel is the count of buildings offered, so buttons, buttonNames and buildingStats
		// need at least that many entries.
		int level = PlayerPrefs.GetInt ("GameLevel");
		foreach (GameObject g in buttons)
		{
			g.SetActive(false);
		}
		for (int i = 0; i < level; i++)
		{
			buttons[i].SetActive(true);
			buttonNames[i].text = buildingStats[i].Name;
			buttons[i].GetComponent<Image> ().color = Color.white;
			
		}


		// 95 units per entry, e.g. level 3 gives a height of 285.
		buildingListPanel.sizeDelta = new Vector2(410, level*95);


		secondaryCanvas.SetActive (true);
		secondaryCamera.SetActive (true);

	}
	public void exit (){
		Destroy (structureOnPodium);
		
		secondaryCanvas.SetActive (false);
		secondaryCamera.SetActive (false);
	}
	/// <summary>
	/// Resets every button to white, marks the chosen one red, and swaps the podium preview for the
	/// chosen prefab.
	/// </summary>
	public void selectBuilding (int Index){
		foreach (GameObject g in buttons)
		{
			g.GetComponent<Image> ().color = Color.white;
		}
		buildButton.SetActive (true);
		buildingName.text = buildingStats [Index].Name;
		BuildingDescription.text = buildingStats [Index].description+"\n"+buildingStats [Index].description2+"\n\n"+buildingStats [Index].description3+"\n\n"+buildingStats[Index].description4;
		buttons[Index].GetComponent<Image> ().color = Color.red;
		selectedBuilding = Index;

		cost.text = buildingStats[selectedBuilding].Cost.ToString ();

		Destroy (structureOnPodium);
		structureOnPodium =  Instantiate(BuildingList.GetComponent<BuildingList>().Buildings[Index],podium.position,podium.localRotation);
	}
	public void build (){
		// Proceeds only when saved gold covers the cost; e.g. 300 gold and cost 250 leaves 50.
		if (PlayerPrefs.GetInt("playerGold") >= buildingStats [selectedBuilding].Cost) {
			PlayerPrefs.SetInt("playerGold", PlayerPrefs.GetInt ("playerGold") - buildingStats [selectedBuilding].Cost);
			goldCollected.text = PlayerPrefs.GetInt ("playerGold").ToString ();
			// Saved before hasStructure below, which reads this key back to know which building to
			// show.
			PlayerPrefs.SetInt ("LandSlot" + LandSlotNum, selectedBuilding);
			PlayerPrefs.Save ();
			LandSlot.GetComponent<BuildingProbe> ().CreateBuilding (selectedBuilding);
			BuiltWindow.SetActive (true);
			// exit removes the preview and turns off the secondary canvas and camera before the
			// structure window turns them on again.
			exit ();
			LandSlot.GetComponent<BuildingProbe> ().hasStructure ();
			
			
			gameObject.SetActive (false);
		} else {
			notEnoughGoldPopup.SetActive (true);		
		}
	}

	void Update () {

		if(structureOnPodium){
			// Spins the preview 0.25 degrees about Y each frame.
			structureOnPodium.transform.eulerAngles+=new Vector3(0,0.25f,0);}
		
	}


}
/// <summary>
/// Display text and gold cost of one building, indexed like the BuildingList prefabs.
/// </summary>
[System.Serializable]
public class buildingProperties{
	public string Name;
	public string description;
	public string description2;
	public string description3;
	public string description4;
	public int Cost; 
}
