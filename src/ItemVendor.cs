/*
 * Runs the vendor screen, showing the saved vendor stock in up to 20 buttons and selling items for
 * gold kept in PlayerPrefs. Selecting an item opens a stat card and compares it with the player's
 * equipped item of the same category. VendorItems holds the stock. listInventory sets each item's
 * inventoryID to its list position and gives that ID to its button. vendorStatWindow treats its
 * index as a list position and stores it for Buy, so a selection must come before Buy. Update
 * restocks once 60 minutes have passed since the saved refresh time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using UnityEngine.SceneManagement;




public class ItemVendor : MonoBehaviour {
	public RectTransform inventoryPanel;
	public Text[] itemNames;
	/// <summary>
	/// itemButtons, itemNames and itemIcons run in parallel by list position. They need at least 20
	/// entries, because listInventory touches slots up to 20.
	/// </summary>
	public GameObject[] itemButtons;
	public Image[] itemIcons;
	/// <summary>
	/// Indexed by item category, 0 to 7.
	/// </summary>
	public Sprite[] spriteCategory;
	public GameObject vendorCard;
	public GameObject vendorCompare;
	public GameObject insufficientPopup;
	public Text Gold; ///player gold stats
	public Text Pricetext;

	public Text statName;
	public Text statDescription;
	public GameObject statPanel;
	public CompareItem compareWindow;
	
	private int selectedItemIndex;
	
	private InventoryListing inventoryComponent;
	
	public Image lootElementBG;
	/// <summary>
	/// Indexed 0 to 3 by getBGImage: 0 means no single element, and 1 to 3 mean water, fire and
	/// earth.
	/// </summary>
	public Sprite[] elementSpriteBG;
	
	public Text itemRefreshText;
	public GameObject refreshPopup;
	
	private DateTime oldRefreshDate;
	
	private List<item> VendorItems = new List<item>();
	
	void Start () {
		insufficientPopup.SetActive(false);
		vendorCard.SetActive(false);
		vendorCompare.SetActive(false);
		
		refreshPopup.SetActive(false);

		inventoryComponent = (InventoryListing)FindObjectOfType(typeof(InventoryListing));   //find inventory list
		
		VendorItems = Inventory.loadVendorItems();
		listInventory();
		
		// "RefreshTime" holds DateTime.ToBinary as text; a missing key reads as "0", which makes the
		// next Update see a long absence and restock.
		oldRefreshDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("RefreshTime", "0")));
	}
	
	void Update(){
		int minutesabsent = (int)DateTime.Now.Subtract(oldRefreshDate).TotalMinutes;
		
		// Shows the minutes left until restock; a save made 45 minutes ago reads 15.
		itemRefreshText.text = "New items will be available in " + (60-minutesabsent) + " minutes.";
		
		if(minutesabsent >= 60){
			RefreshNewItem();
			
			PlayerPrefs.SetString("RefreshTime", DateTime.Now.ToBinary().ToString());
			// The time is read back from the stored string, so the value in memory matches exactly
			// what the next Start will load.
			oldRefreshDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("RefreshTime")));
		}
	}
	
	public void RefreshNewItem(){
		Inventory.NewVendorList();
		
		VendorItems = Inventory.loadVendorItems();
		
		vendorCard.SetActive(false);
		vendorCompare.SetActive(false);
		
		listInventory();
	}
	
	/// <summary>
	/// Sets each inventoryID to its list position, so the IDs still match after Buy removes an
	/// item. It also resets the highlight color. The panel grows by 119.5 per row plus 50, so 4
	/// items give a height of 528.
	/// </summary>
	void listInventory(){
		for(int i=0; i<VendorItems.Count; i++){
			VendorItems[i].inventoryID = i;
			
			itemButtons[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
			
			itemButtons[i].SetActive(true);
			
			itemIcons[i].sprite = spriteCategory[VendorItems[i].category];
			itemNames[i].text = VendorItems[i].name;
			
			itemButtons[i].GetComponent<InventoryButton>().inventoryID = VendorItems[i].inventoryID;
		}
		
		for(int i=VendorItems.Count; i<20; i++){
			itemButtons[i].SetActive(false);
		}
		
		inventoryPanel.sizeDelta = new Vector2(604, VendorItems.Count*119.5f+50);
	}
	
	public void vendorStatWindow(int index){
		selectedItemIndex = index;
		
		vendorCard.SetActive(true);
		vendorCompare.SetActive(true);
		
		for(int i=0; i<VendorItems.Count; i++){
			itemButtons[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
		}
		
		statName.text = VendorItems[index].name;
		statPanel.transform.FindChild("itemIcon").GetComponent<Image>().sprite = spriteCategory[VendorItems[index].category];
		statDescription.text = ItemGenerator.generateDescription(VendorItems[index]);
		
		lootElementBG.sprite = getBGImage(VendorItems[index]);
		
		Pricetext.text = VendorItems[index].price.ToString(); //SHOWS PRICE!
		
		// compare with inventory equipped item
		
		compareWindow.itemName.text = "None";
		// The compare panel starts as an empty slot. The loop below replaces it with the first
		// equipped inventory item of the same category, if there is one.
		compareWindow.transform.GetComponent<RectTransform>().FindChild("itemIcon").gameObject.SetActive(false);
		compareWindow.itemDescription.text = "This slot is empty. Equip something!";
		
		compareWindow.compareSpellSwitch.SetActive(false);
		
		for(int i=0; i<inventoryComponent.items.Count; i++){
			if(inventoryComponent.items[i].category == VendorItems[index].category && inventoryComponent.items[i].equipped == 1){    //find if same tab with inventory and equipped
				compareWindow.compareWindow(inventoryComponent.items, i);
				break;
			}
		}
	}
	
	private Sprite getBGImage(item Item){
		int spriteIndex = 0;
		
		// Spells take their background from their element, and gear from its single defense type.
		// An item with two or more defenses, or none, falls back to index 0.
		if(Item.projectileElementalIndex == 1 || (Item.def1 > 0 && Item.def2 == 0 && Item.def3 == 0))
			spriteIndex = 1;
		
		else if(Item.projectileElementalIndex == 2 || (Item.def1 == 0 && Item.def2 > 0 && Item.def3 == 0))
			spriteIndex = 2;
		
		else if(Item.projectileElementalIndex == 3 || (Item.def1 == 0 && Item.def2 == 0 && Item.def3 > 0))
			spriteIndex = 3;
		
		return elementSpriteBG[spriteIndex];
	}
	

	public void Buy(){
		// The item is taken before RemoveAt so it can still be added to the inventory.
		item Item = VendorItems[selectedItemIndex];
		
		if(PlayerPrefs.GetInt("playerGold") >= Item.price){
			PlayerPrefs.SetInt("playerGold", PlayerPrefs.GetInt("playerGold") - Item.price);
			Gold.text = PlayerPrefs.GetInt("playerGold").ToString();
			
			VendorItems.RemoveAt(selectedItemIndex);
			// The vendor stock is saved without the bought item before the inventory is loaded,
			// extended and saved.
			Inventory.SaveVendorItems(VendorItems);
			
			listInventory();
			
			vendorCard.SetActive(false);
			vendorCompare.SetActive(false);
			
			List<item> inventory = Inventory.loadFromInventory();
			inventory.Add(Item);
			
			Inventory.saveToInventory(inventory);
			
			inventoryComponent.currentlySelectedCategory = 99;
			inventoryComponent.listInventory(99);
			
		}else{
			insufficientPopup.SetActive(true); //going below minus;
		}
		
	
	}
}
