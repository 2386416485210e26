/*
 * At startup, rebuilds the building saved under "LandSlot"+number, placing its prefab here and
 * hiding this object's own children. It keeps no reference to the instance and reacts to no
 * triggers.
 */
using UnityEngine;

public class TowerProbe : MonoBehaviour {
	public GameObject buildingList;

	public int LandSlotNum;
	void Start (){
		
		if (PlayerPrefs.HasKey ("LandSlot" + LandSlotNum)) {
			CreateBuilding (PlayerPrefs.GetInt ("LandSlot" + LandSlotNum));
		}
				
	}
	
	public void CreateBuilding (int Index){
		
		Instantiate(buildingList.GetComponent<BuildingList>().Buildings[Index],transform.position,transform.rotation);
		
		foreach (Transform child in transform){
			
			child.gameObject.SetActive (false);
		}
		
		
	}
}
