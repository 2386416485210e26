/*
 * Window for a land slot that already has a building: shows its name, description and spinning
 * preview, and lets the player tear it down. A BuildingProbe calls structureTriggered with the
 * saved building index. Text and prefabs come from the linked BuildingWindow, so indices match.
 * DestroyStructure clears the saved slot, restores the slot's placeholder and reopens the building
 * window for the now empty slot.
 */
using UnityEngine;
using UnityEngine.UI;


public class structureWindow : MonoBehaviour {
    public GameObject secondaryCanvas;
    public GameObject secondaryCamera;
    public Transform podium;
    public BuildingWindow BuildingWindow;
    public GameObject  destroyedWindow;
    public GameObject  confirmDestroyWindow;
	public Text buildingName;
	public Text BuildingDescription;



    private GameObject structureOnPodium;
    private int LandSlotNum;
    private GameObject landslot;

    // Use this for initialization
    void Start()
    {
        destroyedWindow.SetActive(false);
        confirmDestroyWindow.SetActive(false);
        gameObject.SetActive(false);
      
    }

    public void structureTriggered(int index, GameObject LandSlot)
    {
        // The slot number comes from the probe itself; the index argument only selects what to
        // show.
        LandSlotNum = LandSlot.GetComponent<BuildingProbe>().LandSlotNum;
        landslot = LandSlot;
        buildingName.text =BuildingWindow.buildingStats [index].Name;
        BuildingDescription.text = BuildingWindow.buildingStats [index].description+"\n"+ BuildingWindow.buildingStats [index].description2 + "\n\n" + BuildingWindow.buildingStats[index].description3 + "\n\n" + BuildingWindow.buildingStats[index].description4;
        structureOnPodium = Instantiate(BuildingWindow.BuildingList.GetComponent<BuildingList>().Buildings[index], podium.transform.position, podium.transform.rotation);
        secondaryCanvas.SetActive(true);
        secondaryCamera.SetActive(true);


    }

    public void exit()
    {
        Destroy(structureOnPodium);

        secondaryCanvas.SetActive(false);
        secondaryCamera.SetActive(false);
    }
    public void DestroyStructure()
    {
        // Deleted and saved first, so later loads and probe triggers treat the slot as empty.
        PlayerPrefs.DeleteKey("LandSlot" + LandSlotNum);
        PlayerPrefs.Save();
        landslot.GetComponent<BuildingProbe>().destroyBuilding();

        destroyedWindow.SetActive(true);
        // exit removes the preview and turns off the secondary canvas and camera; NoStructure then
        // turns them on again for the building window.
        exit();
        landslot.GetComponent<BuildingProbe>().NoStructure();


        gameObject.SetActive(false);
    }

    void Update()
    {
        // Turns the preview 0.25 degrees about Y each frame.
        structureOnPodium.transform.eulerAngles += new Vector3(0, 0.25f, 0);



    }
}
