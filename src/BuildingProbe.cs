/*
 * Links one numbered land slot to the build and structure windows. The key "LandSlot"+number holds
 * the index of the building on the slot. On enter, the structure window opens if that key exists,
 * and the building window opens if it does not. Start rebuilds a saved building. While a building
 * stands, the slot's own children are hidden; destroying the building shows them again.
 */
using UnityEngine;

public class BuildingProbe : MonoBehaviour {
	public GameObject BuildingWindow;
	public GameObject structureWindow;
	public int LandSlotNum;

	private GameObject[] buildings;
	private GameObject structure;
	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {

		
			if(PlayerPrefs.HasKey("LandSlot"+LandSlotNum))
			{
				hasStructure();
			}
			else
			{
				NoStructure();
			}
			
		}
	}
	public void hasStructure (){
		structureWindow.SetActive (true);
		structureWindow.GetComponent<structureWindow>().structureTriggered (PlayerPrefs.GetInt("LandSlot"+LandSlotNum),gameObject);
	}
	public void NoStructure(){
		BuildingWindow.SetActive (true);
		BuildingWindow.GetComponent<BuildingWindow> ().LandSlotTriggered (LandSlotNum,gameObject);	
	}

	/// <summary>
	/// Closes both windows whichever was open; each exit also removes its podium preview.
	/// </summary>
	void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			structureWindow.GetComponent<structureWindow>().exit ();
			structureWindow.SetActive(false);
			BuildingWindow.GetComponent<BuildingWindow>().exit ();
			BuildingWindow.SetActive(false);
			
			
		}
	}
	void Start (){
		// Prefabs come through the building window's list, so indices match those used by
		// BuildingWindow and structureWindow.
		buildings = BuildingWindow.GetComponent<BuildingWindow>().BuildingList.GetComponent<BuildingList>().Buildings;
		if (PlayerPrefs.HasKey ("LandSlot" + LandSlotNum)) {
			CreateBuilding (PlayerPrefs.GetInt ("LandSlot" + LandSlotNum));
		}

	}

	public void CreateBuilding (int Index){


		// Index must be within Buildings; the instance is kept so destroyBuilding can remove it.
		structure =  Instantiate(buildings[Index],transform.position,transform.rotation);

		foreach (Transform child in transform){
			
			child.gameObject.SetActive (false);
		}

		
	}
	public void destroyBuilding (){
		Destroy (structure);
		foreach (Transform child in transform){
			
			child.gameObject.SetActive (true);
		}
	}

}
