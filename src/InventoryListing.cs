/*
 * Drives the inventory screen: it reads the stored item list through Inventory, fills a fixed pool
 * of 100 item buttons filtered by category, and shows a detail popup, a compare panel and an
 * equipped-item summary. Selling, equipping, unequipping, repairing and opening loot each change
 * the item list, save it back and call listInventory to rebuild the view. Currency, loot and token
 * counts live in PlayerPrefs. Actions tied to ads first download a small version file as a
 * connectivity check in checkConnection, which then dispatches by a type number. Update keeps the
 * ad buttons in step with ad availability.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class InventoryListing : MonoBehaviour
{	
	public GameObject ConnectionErrorPopup;
	public GameObject connectionPanel;
	private string http_Version;
	/// <summary>
	/// True while checkConnection runs; the loot, repair and refresh entry points refuse to start a
	/// second check until it clears.
	/// </summary>
	bool FetchingAds;


	public Text gold;
	public Text gem;
	public Text loots;
	public Text sellText;

	public Sprite[] elementSpriteBG;

	public Image lootButton;

	public GameObject lootWindow;

	public Text lootName;

	public Text lootDescription;

	public Image lootImage;

	public Image lootElementBG;

	public RectTransform inventoryPanel;

	public Text[] itemNames;

	public GameObject[] itemButtons;

	public Image[] itemIcons;
	public GameObject[] equippedIcon;

	public GameObject[] sortButtons;

	public Sprite[] spriteCategory;

	public Text popupItemName;

	public Text popupItemDescription;

	public GameObject equipButton;
	public GameObject unequipButton;

	public Text playerProfile;

	public GameObject comparePanel;
	public GameObject compareVendor;
	public GameObject popupPanel;

	public Image popupElementBG;

	/// <summary>
	/// 99 means no filter, so listInventory includes every item. Any other value is both a category
	/// number and an index into sortButtons.
	/// </summary>
	public int currentlySelectedCategory = 99;

	public GameObject repairPopup;
	public Text repairTokenButtonText;
	public Text refreshTokenButtonText;

	public GameObject repairButtonAds;
	public GameObject refreshButtonAds;

	public ItemVendor IVendor;

	public GameObject equipmentPanel;

	public GameObject spellPanel;

	public GameObject sellPopup;

	/// <summary>
	/// Cached copy of the stored inventory, reloaded by listInventory; button inventoryID values
	/// and currentlySelectedItem are positions in this list.
	/// </summary>
	public List<item> items;

	public int currentlySelectedItem;

	public Text inventorySpace;

	public GameObject ItemBreakNotif;
	public Text ItemBreakText;



	// Use this for initialization
	void Start ()
	{	
		ConnectionErrorPopup.SetActive (false);
		connectionPanel.SetActive (false);
		http_Version = "https://downloads.example/version/Version.txt";

		/* ANDROID TEST */
		http_Version = "https://downloads.example/version/Version%20-%20Android.txt";
		/* /ANDROID TEST */

		if (PlayerPrefs.GetInt ("ItemBroke") == 0) {
			ItemBreakNotif.SetActive(false);
		}
		else {
			ItemBreakText.text = PlayerPrefs.GetInt ("ItemBroke") + " of your equipment have broken. Equipment wears off over time, check its durability.";
		}

		spellPanel.SetActive (false);

		gold.text = PlayerPrefs.GetInt ("playerGold").ToString ();
		gem.text = PlayerPrefs.GetInt ("playerGem").ToString ();
		int tempLoot = PlayerPrefs.GetInt ("playerLoot");
		loots.text = tempLoot.ToString ();
		if (tempLoot == 0) {
			lootButton.color = Color.grey;
		}
			
		lootWindow.SetActive (false);
		popupPanel.SetActive (false);

		repairPopup.SetActive (false);

		comparePanel.SetActive (false);

		sellPopup.SetActive (false);

		for (int i = 0; i<100; i++) {
			equippedIcon [i].SetActive(false);
		}


		// currentlySelectedCategory already holds 99 here, so this call takes the toggle-off
		// branch and lists everything unfiltered.
		listInventory (99);



		//Token stuffs
		repairTokenButtonText.text = "Use Token (" + PlayerPrefs.GetInt ("playerToken") + " left)";
		refreshTokenButtonText.text = "Use Token (" + PlayerPrefs.GetInt ("playerToken") + " left)";

	}

	public void itemBreakDismiss() {
		PlayerPrefs.DeleteKey ("ItemBroke");
	}

	public void listInventory (int itemCategory) {


		for (int i  = 0; i < sortButtons.Length; i++){
			sortButtons[i].transform.GetChild(0).GetComponent<Image>().color = Color.white;
		}
		// Choosing the active category again turns the filter off. Example: with category 3
		// showing, listInventory(3) resets to 99 and shows all items, while listInventory(5)
		// highlights sort button 5 instead.
		if (currentlySelectedCategory != itemCategory) {
			currentlySelectedCategory = itemCategory;
			sortButtons[itemCategory].transform.GetChild(0).GetComponent<Image>().color = Color.red;
		}
		else {
			currentlySelectedCategory = 99;
			itemCategory = 99;
		}



		items = Inventory.loadFromInventory();
		inventorySpace.text = "Space: " + items.Count + "/100";
		List<item> filteredItems = new List<item>();

		for (int i = 0; i < items.Count; ++i) {
			if (items [i].category == itemCategory || itemCategory==99) {
				// inventoryID records the position in the full list, not in the filtered one, so
				// each button still points at the right item after filtering.
				items[i].inventoryID = i;
				filteredItems.Add (items [i]);
			} 
		} 

		// Buttons are filled from the end of the filtered list, so the newest item comes first.
		// Example: if items 1 and 4 match, button 0 shows item 4 and button 1 shows item 1.
		int itemLoop = filteredItems.Count-1;

		for (int i = 0; i < filteredItems.Count; i++) {
			itemButtons [i].transform.GetChild (0).GetComponent<Image> ().color = Color.white;
			itemButtons[i].SetActive(true);
			itemIcons[i].sprite = spriteCategory[filteredItems[itemLoop].category];
			itemNames[i].text = filteredItems [itemLoop].name;
			itemButtons[i].GetComponent<InventoryButton>().inventoryID = filteredItems[itemLoop].inventoryID;

			if (filteredItems[itemLoop].equipped == 1) {
				equippedIcon[i].SetActive(true);
			}
			else {
				equippedIcon[i].SetActive(false);
			}
			itemLoop--;
		}

		// Hides the unused rest of the 100-button pool.
		for (int i = filteredItems.Count; i < 100; i++) {
			itemButtons[i].SetActive(false);
		}

		// The height grows by 119.5 units per shown row plus 50, so 4 rows give 528.
		inventoryPanel.sizeDelta = new Vector2 (604, filteredItems.Count * 119.5f + 50);

		updateEquippedPanel ();

		generatePlayerProfile ();

		// Resets the compare panel to its empty-slot placeholder, then shows the first equipped
		// item of the filtered category if one exists.
		comparePanel.GetComponent<CompareItem> ().itemName.text = "None";
		comparePanel.GetComponent<Transform> ().FindChild ("itemIcon").gameObject.SetActive (false);
		comparePanel.GetComponent<CompareItem> ().itemDescription.text = "This slot is empty. Equip something!";
		comparePanel.GetComponent<CompareItem> ().compareSpellSwitch.SetActive (false);

		for (int i = 0; i < items.Count; i++) {
			if (items[i].category == itemCategory && items[i].equipped == 1) {
				comparePanel.GetComponent<CompareItem> ().compareWindow (items, i);
				break;
			}
		}
	}

	/// <summary>
	/// index is a position in items, as carried by InventoryButton.inventoryID.
	/// </summary>
	public void popupWindow (int index) {
		for (int i = 0; i < items.Count; i++) {
			itemButtons [i].transform.GetChild (0).GetComponent<Image> ().color = Color.white;
		}
		currentlySelectedItem = index;
		popupPanel.SetActive (true);

		// The equip and unequip buttons swap according to the equipped flag, 1 or 0.
		if (items [index].equipped == 1) {
			equipButton.SetActive (false);
			unequipButton.SetActive (true);
		}
		else if (items [index].equipped == 0) {
			equipButton.SetActive (true);
			unequipButton.SetActive (false);
		}

		popupItemName.text = items [currentlySelectedItem].name;
		popupPanel.transform.FindChild ("itemIcon").GetComponent<Image> ().sprite = spriteCategory [items [currentlySelectedItem].category];
		popupItemDescription.text = ItemGenerator.generateDescription (items [currentlySelectedItem]);

		popupElementBG.sprite = getBGImage (items [currentlySelectedItem]);

		comparePanel.GetComponent<CompareItem> ().itemName.text = "None";
		comparePanel.GetComponent<Transform> ().FindChild ("itemIcon").gameObject.SetActive (false);
		comparePanel.GetComponent<CompareItem> ().itemDescription.text = "This slot is empty. Equip something!";
		comparePanel.GetComponent<CompareItem> ().compareSpellSwitch.SetActive (false);

		comparePanel.GetComponent<CompareItem> ().compareWindow (items, currentlySelectedItem);

		// The sale price equals the item's durability, the same amount sellItem adds to playerGem.
		sellText.text = "Sell this item for " + items [currentlySelectedItem].durability + " gems?";
	}

	public void generatePlayerProfile () {
		playerStats playerProfileStat = CalculateStats.calculateStats ();
		playerProfile.text = CalculateStats.generatePlayerProfile (playerProfileStat);
	}

	public void sellItem () {
		// Gems are credited before the item is removed, while currentlySelectedItem still points
		// at it.
		PlayerPrefs.SetInt ("playerGem", PlayerPrefs.GetInt ("playerGem") + items[currentlySelectedItem].durability);
		gem.text = PlayerPrefs.GetInt ("playerGem").ToString ();

		int itemCategory = items [currentlySelectedItem].category;
		items.RemoveAt (currentlySelectedItem);
		Inventory.saveToInventory (items);
		popupPanel.SetActive (false);
		comparePanel.SetActive (false);

		// Flips the stored category so that listInventory's toggle cancels out: from the
		// unfiltered view it ends back on all items, and from a filtered view it selects the sold
		// item's category.
		if (currentlySelectedCategory == 99) {
			currentlySelectedCategory = itemCategory;
		}
		else {
			currentlySelectedCategory = 99;
		}

		listInventory (itemCategory);
	}

	public void equip () {
		equipButton.SetActive (false);
		unequipButton.SetActive (true);
		int itemCategory = items [currentlySelectedItem].category;
		// Category 7 skips the unequip pass, so several of its items can be equipped together;
		// every other category keeps one equipped item.
		if (itemCategory != 7) {
			//un-equip other items with same category
			for (int i = 0; i < items.Count; i++) {
				if (items [i].category == itemCategory) {
					items [i].equipped = 0;
				}
			}
		}

		items [currentlySelectedItem].equipped = 1;
		Inventory.saveToInventory (items);

		comparePanel.GetComponent<CompareItem> ().compareWindow (items, currentlySelectedItem);

		if (currentlySelectedCategory == 99) {
			currentlySelectedCategory = itemCategory;
		}
		else {
			currentlySelectedCategory = 99;
		}

		listInventory (itemCategory);
	}

	public void unEquip () {
		equipButton.SetActive (true);
		unequipButton.SetActive (false);
		int itemCategory = items [currentlySelectedItem].category;

		items [currentlySelectedItem].equipped = 0;
		Inventory.saveToInventory (items);

		comparePanel.GetComponent<CompareItem> ().compareWindow (items, currentlySelectedItem);

		// The same category flip as in sellItem, so the rebuild keeps the current view.
		if (currentlySelectedCategory == 99) {
			currentlySelectedCategory = itemCategory;
		}
		else {
			currentlySelectedCategory = 99;
		}

		listInventory (itemCategory);
	}

	private void updateEquippedPanel () {
		// Covers categories 0 to 6 only. Each sort button shows the durability of the first
		// equipped item in its category, or 0 with the icon hidden.
		for (int c = 0; c < 7; c++){
			sortButtons [c].transform.FindChild("Durability").GetComponent<Text>().text = "0";
			sortButtons [c].transform.FindChild("Icon").gameObject.SetActive(false);

			for (int i = 0; i < items.Count; i++) {
				if (items[i].category == c && items[i].equipped == 1){
					sortButtons [c].transform.FindChild("Icon").gameObject.SetActive(true);
					sortButtons [c].transform.FindChild("Durability").GetComponent<Text>().text = items[i].durability.ToString();
					break;
				}
			}

		}

	}

	public void SwitchPanel () {

		comparePanel.SetActive (false);
		// Swaps the equipment and spell panels; if neither is active, nothing changes.
		if (equipmentPanel.activeInHierarchy) {
			equipmentPanel.SetActive (false);
			spellPanel.SetActive (true);
		}
		else if (spellPanel.activeInHierarchy) {
			equipmentPanel.SetActive (true);
			spellPanel.SetActive (false);
		}
	}

	public void generateItem () {
		// Needs at least one loot and no check already running. The loot count itself is only
		// taken in GeneratingItems, after the connection succeeds.
		if (FetchingAds == false && PlayerPrefs.GetInt ("playerLoot") > 0) {
			connectionPanel.SetActive (true);
			StartCoroutine(checkConnection(1));
		}
	}
	public void repairDurability () {
		if (FetchingAds == false) {
			connectionPanel.SetActive (true);
			StartCoroutine(checkConnection(2));
		}
	}

	public void RefreshVendor () {
		if (FetchingAds == false) {
			connectionPanel.SetActive (true);
			StartCoroutine(checkConnection(3));
		}
	}

	public void repairToken () {
		// Spends one token for the same +3 durability as an ad repair. Both token labels are
		// refreshed because they show the same count. With no tokens, scene 6 is loaded instead.
		if (PlayerPrefs.GetInt ("playerToken") > 0) {
			PlayerPrefs.SetInt ("playerToken", PlayerPrefs.GetInt ("playerToken") -1);
			PlayerPrefs.Save ();
			repairTokenButtonText.text = "Use Token (" + PlayerPrefs.GetInt ("playerToken") + " left)";
			refreshTokenButtonText.text = "Use Token (" + PlayerPrefs.GetInt ("playerToken") + " left)";
			items [currentlySelectedItem].durability += 3;
			Inventory.saveToInventory (items);
			popupWindow (currentlySelectedItem);
		}
		else {
			SceneManager.LoadScene (6);
		}

	}

	public void refreshToken () {
		if (PlayerPrefs.GetInt ("playerToken") > 0) {
			PlayerPrefs.SetInt ("playerToken", PlayerPrefs.GetInt ("playerToken") -1);
			PlayerPrefs.Save ();
			repairTokenButtonText.text = "Use Token (" + PlayerPrefs.GetInt ("playerToken") + " left)";
			refreshTokenButtonText.text = "Use Token (" + PlayerPrefs.GetInt ("playerToken") + " left)";
			IVendor.RefreshNewItem ();
		}
		else {
			SceneManager.LoadScene (6);
		}
		
	}

	/// <summary>
	/// The type argument picks the follow-up: 1 opens loot, 2 repairs the selected item and 3
	/// refreshes the vendor. A download error shows the connection error popup and skips the
	/// action.
	/// </summary>
	private IEnumerator checkConnection(int type)
	{
		FetchingAds = true;
		WWW Version = new WWW(http_Version);
		yield return Version;
		
		int pass = 1;
		
		if(!string.IsNullOrEmpty(Version.error))
		{
			print("Error downloading Version Number"); 
			pass = 0;
		}
		Version.Dispose ();
		
		if (pass == 1) {
			if (type == 1) {
				GeneratingItems ();
			}
			else if (type == 2) {
				// Counting the watched ad makes Update hide both ad buttons while adWatched is
				// nonzero.
				AdWatchLimit.adWatched += 1;
				Repairing();
			}
			else if (type == 3) {
				AdWatchLimit.adWatched += 1;
				RefreshingItem ();
			}

		} else {
			ConnectionErrorPopup.SetActive (true);	
		}

		// Cleared on both outcomes so the next request can start.
		FetchingAds = false;
		
	}

	void GeneratingItems() {
		// Ads are skipped when a RemoveAds key exists; otherwise the first ready ad source is
		// shown.
		if (!PlayerPrefs.HasKey("RemoveAds")){
			//Bring up ads
			if (Advertisement.IsReady())
			{
				// Show the ad:
				Advertisement.Show();
			}
			else if(Chartboost.hasInterstitial(CBLocation.Default))
			{
				Chartboost.showInterstitial(CBLocation.Default);
			}
		}

		int tempLoot = PlayerPrefs.GetInt ("playerLoot");
		connectionPanel.SetActive (false);
		// The loot count is checked again here, so it never drops below 0; reaching 0 greys out
		// the loot button.
		if (tempLoot > 0) {
			tempLoot = tempLoot - 1;
			loots.text = tempLoot.ToString ();
			PlayerPrefs.SetInt ("playerLoot", tempLoot);

			if (tempLoot == 0) {
				lootButton.color = Color.grey;	
			}

			item dropItem = ItemGenerator.generate ();
			lootWindow.SetActive (true);
			popupPanel.SetActive(false);
			lootName.text = dropItem.name;
			lootImage.sprite = spriteCategory [dropItem.category];
			lootDescription.text = ItemGenerator.generateDescription (dropItem);
			lootElementBG.sprite = getBGImage(dropItem);
			
			// The drop is appended to freshly loaded storage rather than to items; listInventory
			// then reloads items, so both agree again.
			List<item> inventory = Inventory.loadFromInventory ();
			inventory.Add (dropItem);
			Inventory.saveToInventory (inventory);

			int itemCategory = dropItem.category; 

			if (currentlySelectedCategory == 99) {
				currentlySelectedCategory = itemCategory;
			}
			else {
				currentlySelectedCategory = 99;
			}
			
			listInventory (itemCategory);
		}
	}

	void Repairing() {
		if (Advertisement.IsReady())
		{
			// Show the ad:
			Advertisement.Show();
		}
		else if(Chartboost.hasInterstitial(CBLocation.Default)){
			Chartboost.showInterstitial(CBLocation.Default);
		}

		connectionPanel.SetActive (false);
		// Adds 3 durability to the selected item, saves, and refreshes the popup, which also
		// updates the sell price.
		items [currentlySelectedItem].durability += 3;
		Inventory.saveToInventory (items);
		popupWindow (currentlySelectedItem);
	}

	void RefreshingItem() {
		if (Advertisement.IsReady())
		{
			// Show the ad:
			Advertisement.Show();
		}
		else if(Chartboost.hasInterstitial(CBLocation.Default)){
			Chartboost.showInterstitial(CBLocation.Default);
		}

		connectionPanel.SetActive (false);

		IVendor.RefreshNewItem ();
	}

	// Update is called once per frame
	void Update ()
	{	
		// Requests a new interstitial on every frame that has none cached.
		if (!Chartboost.hasInterstitial (CBLocation.Default)) {
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
		// The ad buttons show only when an ad source is ready and no watched ad has been counted
		// yet.
		if (Advertisement.IsReady () || Chartboost.hasInterstitial (CBLocation.Default)) {
			if (AdWatchLimit.adWatched == 0) {
				repairButtonAds.SetActive (true);
				refreshButtonAds.SetActive (true);
			}
			else {
				repairButtonAds.SetActive (false);
				refreshButtonAds.SetActive (false);
			}
		}

		else {
			repairButtonAds.SetActive (false);
			refreshButtonAds.SetActive (false);
		}
	}

	/// <summary>
	/// Picks an element background: index 1, 2 or 3 when projectileElementalIndex matches it or
	/// when only that one of def1, def2 and def3 is positive, otherwise 0. Example: def1 0, def2 5,
	/// def3 0 gives 2; def1 2 with def2 3 gives 0 unless projectileElementalIndex is set.
	/// </summary>
	Sprite getBGImage(item Item) {
		int imageIndex = 0;
		if (Item.projectileElementalIndex == 1 || (Item.def1 > 0 && Item.def2 == 0 && Item.def3 == 0)){
			imageIndex = 1;
		}
		else if (Item.projectileElementalIndex == 2 || (Item.def1 == 0 && Item.def2 > 0 && Item.def3 == 0)){
			imageIndex = 2;
		}
		else if (Item.projectileElementalIndex == 3 || (Item.def1 == 0 && Item.def2 == 0 && Item.def3 > 0)){
			imageIndex = 3;
		}
		return elementSpriteBG [imageIndex];
	}
}
