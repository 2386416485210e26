using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Compare panel: shows the equipped item of a category beside the one being looked at.
/// </summary>
public class CompareItem : MonoBehaviour {

	public Text itemName;
	public Text itemDescription;
	public GameObject compareSpellSwitch;

	/// <summary>
	/// Shows the first equipped item of the category of items[index]; with none equipped, what is
	/// shown stays.
	/// </summary>
	public void compareWindow (List<item> items, int index) {
		for (int i = 0; i < items.Count; i++) {
			if (items [i].category == items [index].category && items [i].equipped == 1) {
				itemName.text = items [i].name;
				itemDescription.text = ItemGenerator.generateDescription (items [i]);
				GameObject icon = transform.FindChild ("itemIcon").gameObject;
				icon.SetActive (true);
				InventoryListing inventoryComponent = (InventoryListing) FindObjectOfType (typeof(InventoryListing));
				icon.GetComponent<Image> ().sprite = inventoryComponent.spriteCategory [items [i].category];
				break;
			}
		}
	}
}
