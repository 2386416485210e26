/*
 * Routes clicks from inventory and vendor UI buttons to the scene's InventoryListing and
 * ItemVendor, which Start finds once and caches. Each item button carries the inventoryID that
 * InventoryListing.listInventory writes into it, and selecting a button passes that index on. The
 * other handlers show, hide or toggle panels, or forward to the listing and vendor.
 */
using UnityEngine;
using UnityEngine.UI;
public class InventoryButton : MonoBehaviour {

	public int inventoryID;
	public GameObject panel;
	public GameObject VendorWindow;

	InventoryListing inventoryComponent;
	ItemVendor vendorComponent;

	// Use this for initialization
	void Start () {
		if (VendorWindow!=null){
			VendorWindow.SetActive(false);
		}
		inventoryComponent = (InventoryListing) FindObjectOfType (typeof(InventoryListing));
		vendorComponent = (ItemVendor) FindObjectOfType (typeof(ItemVendor));
	}

	public void selectItem() {
		// popupWindow first resets the item-button highlights to white, so this red tint, set
		// after it, marks only the pressed button.
		inventoryComponent.popupWindow(inventoryID);
		this.transform.GetChild(0).GetComponent<Image>().color = Color.red;
	}

	public void sellItem() {
		inventoryComponent.sellItem();
	}

	public void sellButton() {
		inventoryComponent.sellPopup.SetActive (true);
	}

	public void equipItem() {
		inventoryComponent.equip();
	}

	public void unEquipItem() {
		inventoryComponent.unEquip();
	}

	public void closePanel() {
		// Clears the highlight on all 100 pooled item buttons, the same fixed count that
		// InventoryListing fills and hides.
		for (int i = 0; i < 100; i++) {
			inventoryComponent.itemButtons [i].transform.GetChild (0).GetComponent<Image> ().color = Color.white;
		}
		panel.SetActive(false);
	}

	/* Vendor */

	public void selectVendorItem() {
		vendorComponent.vendorStatWindow(inventoryID);
		this.transform.GetChild(0).GetComponent<Image>().color = Color.red;
	}

	public void openVendor() {
		closePanel ();
		VendorWindow.SetActive (true);
	}

	public void closeVendor(){
		VendorWindow.SetActive (false);
	}

	public void buyItem () {
		vendorComponent.Buy ();
	}

	public void compareButton () {
		if (!inventoryComponent.comparePanel.activeInHierarchy) {
			inventoryComponent.comparePanel.SetActive (true);
			inventoryComponent.comparePanel.GetComponent<CompareItem> ().compareWindow (inventoryComponent.items, inventoryComponent.currentlySelectedItem);
		}
		else if (inventoryComponent.comparePanel.activeInHierarchy) {
			inventoryComponent.comparePanel.SetActive (false);
		}
	}
}
