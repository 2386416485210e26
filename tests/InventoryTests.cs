/*
 * Plays inventory scene 2 with items saved before it loads. It checks the listing, popups,
 * equipping, selling, loot, repairs and the vendor through the UI and through Inventory's saved
 * lists. The listing shows items in reverse of saved order, so Item0 is the last item passed to
 * Load. Server-backed actions run inside Serve; opening loot without a server shows the connection
 * error, and a token action with no tokens left moves to scene 6.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest {

	/// <summary>
	/// Saves the items before loading scene 2 so the listing reads them on start; Load (2) reaches
	/// the GameTest loader, since this overload takes items.
	/// </summary>
	static InventoryListing Load (params item[] items) {
		Inventory.saveToInventory (items.ToList ());
		Load (2);
		return Get<InventoryListing> ("InventoryListing");
	}

	/// <summary>
	/// Names of the active item buttons, in listing order.
	/// </summary>
	static IEnumerable<string> Listed (InventoryListing il) {
		return il.itemButtons.Where (b => b.activeSelf).Select (b => b.transform.FindChild ("Name").GetComponent<Text> ().text);
	}

	static item Hat (string name, int equipped) {
		return new item { name = name, category = 0, mana = 60, durability = 4, equipped = equipped };
	}

	[Fact]
	public void TheInventoryShowsTheSavedState () {
		PlayerPrefs.SetInt ("playerGold", 120);
		PlayerPrefs.SetInt ("playerGem", 7);
		PlayerPrefs.SetInt ("playerToken", 2);
		PlayerPrefs.SetInt ("ItemBroke", 2);
		InventoryListing il = Load (Hat ("Old Hat", 1), new item { name = "Charm", category = 1, health = 80, durability = 6 }, new item { name = "Ring", category = 3, def3 = 5, durability = 8 });
		Assert.Equal (new [] { "120", "7", "0" }, new [] { il.gold.text, il.gem.text, il.loots.text });
		Assert.Equal (Color.grey, il.lootButton.color);
		Assert.True (Shown ("ItemBreakNotice"));
		Assert.StartsWith ("2 of your equipment have broken.", il.ItemBreakText.text);
		Assert.Equal (new [] { "Ring", "Charm", "Old Hat" }, Listed (il));
		Assert.Equal ("Category3", il.itemIcons [0].sprite.name);
		Assert.True (il.equippedIcon [2].activeSelf && !il.equippedIcon [0].activeSelf);
		Assert.Equal ("Space: 3/100", il.inventorySpace.text);
		Assert.Equal ("4", il.sortButtons [0].transform.FindChild ("Durability").GetComponent<Text> ().text);
		Assert.True (il.sortButtons [0].transform.FindChild ("Icon").gameObject.activeSelf);
		Assert.Equal ("0", il.sortButtons [1].transform.FindChild ("Durability").GetComponent<Text> ().text);
		Assert.StartsWith ("Health: 0\nMana: 60\n", il.playerProfile.text);
		Assert.Equal ("Use Token (2 left)", il.repairTokenButtonText.text);
		Assert.Equal ("Use Token (2 left)", il.refreshTokenButtonText.text);
		Run ("click InventoryListing itemBreakDismiss");
		Assert.False (PlayerPrefs.HasKey ("ItemBroke"));
	}

	[Fact]
	public void SortingListsOneCategoryAndSwitchingSwapsThePanels () {
		InventoryListing il = Load (Hat ("Old Hat", 0), new item { name = "Charm", category = 1 }, new item { name = "Spell", category = 7 });
		Assert.False (Shown ("ItemBreakNotice"));
		// listInventory toggles: a second click on the same category clears the filter and turns
		// its button white again.
		Run ("click InventoryListing listInventory 1");
		Assert.Equal (new [] { "Charm" }, Listed (il));
		Assert.Equal (Color.red, il.sortButtons [1].transform.GetChild (0).GetComponent<Image> ().color);
		Run ("click InventoryListing listInventory 1");
		Assert.Equal (3, Listed (il).Count ());
		Assert.Equal (Color.white, il.sortButtons [1].transform.GetChild (0).GetComponent<Image> ().color);

		Assert.True (Shown ("EquipmentPanel") && !Shown ("SpellPanel"));
		Run ("click InventoryListing SwitchPanel");
		Assert.True (!Shown ("EquipmentPanel") && Shown ("SpellPanel"));
		Run ("click InventoryListing SwitchPanel");
		Assert.True (Shown ("EquipmentPanel") && !Shown ("SpellPanel"));
	}

	[Fact]
	public void AnItemsPopupShowsItAndComparesItWithTheEquippedOne () {
		var charm = new item { name = "Charm", category = 1, health = 80, durability = 6 };
		InventoryListing il = Load (Hat ("Old Hat", 1), charm, Hat ("New Hat", 0));
		var compare = il.comparePanel.GetComponent<CompareItem> ();
		Run ("click Item1 selectItem");
		Assert.True (Shown ("PopupPanel"));
		Assert.Equal ("Charm", il.popupItemName.text);
		Assert.Equal ("Category1", il.popupPanel.transform.FindChild ("itemIcon").GetComponent<Image> ().sprite.name);
		Assert.Equal (ItemGenerator.generateDescription (charm), il.popupItemDescription.text);
		Assert.Equal ("Sell this item for 6 gems?", il.sellText.text);
		Assert.True (Shown ("EquipButton") && !Shown ("UnequipButton"));
		Assert.Equal (Color.red, il.itemButtons [1].transform.GetChild (0).GetComponent<Image> ().color);
		// The compare button toggles the panel open and shut.
		Run ("click CompareButton compareButton");
		Assert.True (Shown ("ComparePanel"));
		Assert.Equal ("None", compare.itemName.text);
		Run ("click CompareButton compareButton");
		Assert.False (Shown ("ComparePanel"));

		Run ("click Item0 selectItem");
		Run ("click CompareButton compareButton");
		Assert.Equal ("Old Hat", compare.itemName.text);
		Assert.Equal ("Category0", il.comparePanel.transform.FindChild ("itemIcon").GetComponent<Image> ().sprite.name);
		Run ("click Item2 selectItem");
		Assert.True (!Shown ("EquipButton") && Shown ("UnequipButton"));
	}

	[Fact]
	public void EquippingKeepsOneItemACategoryButSeveralSpells () {
		// The listing order is Spell Y, Spell X, New Hat, Old Hat, while the equipped flags come
		// in saved order. Equipping New Hat (Item2) unequips Old Hat: [0,1,1,0]. Equipping Spell Y
		// keeps Spell X: [0,1,1,1]. Unequipping New Hat leaves no hat worn, so durability and mana
		// fall to 0.
		InventoryListing il = Load (Hat ("Old Hat", 1), new item { name = "New Hat", category = 0, mana = 90, durability = 3 }, new item { name = "Spell X", category = 7, equipped = 1 }, new item { name = "Spell Y", category = 7 });
		Run ("click Item2 selectItem");
		Run ("click EquipButton equipItem");
		Assert.Equal (new [] { 0, 1, 1, 0 }, Inventory.loadFromInventory ().Select (i => i.equipped));
		Assert.True (il.equippedIcon [2].activeSelf && !il.equippedIcon [3].activeSelf);
		Assert.Equal ("3", il.sortButtons [0].transform.FindChild ("Durability").GetComponent<Text> ().text);
		Assert.StartsWith ("Health: 0\nMana: 90\n", il.playerProfile.text);
		Run ("click Item0 selectItem");
		Run ("click EquipButton equipItem");
		Assert.Equal (new [] { 0, 1, 1, 1 }, Inventory.loadFromInventory ().Select (i => i.equipped));
		Run ("click Item2 selectItem");
		Run ("click UnequipButton unEquipItem");
		Assert.Equal (new [] { 0, 0, 1, 1 }, Inventory.loadFromInventory ().Select (i => i.equipped));
		Assert.Equal ("0", il.sortButtons [0].transform.FindChild ("Durability").GetComponent<Text> ().text);
		Assert.StartsWith ("Health: 0\nMana: 0\n", il.playerProfile.text);
	}

	[Fact]
	public void SellingGivesTheDurabilityInGems () {
		PlayerPrefs.SetInt ("playerGem", 7);
		InventoryListing il = Load (Hat ("Old Hat", 0), new item { name = "Ring", category = 3, durability = 8 });
		Run ("click Item0 selectItem");
		Run ("click SellButton sellButton");
		Run ("click ConfirmSell sellItem");
		Assert.Equal (15, PlayerPrefs.GetInt ("playerGem"));
		Assert.Equal ("15", il.gem.text);
		Assert.Equal (new [] { "Old Hat" }, Inventory.loadFromInventory ().Select (i => i.name));
		Assert.Equal (new [] { "Old Hat" }, Listed (il));
		Assert.False (Shown ("PopupPanel"));
	}

	[Fact]
	public void OpeningLootNeedsTheServerAndGivesANewItem () {
		PlayerPrefs.SetInt ("playerLoot", 2);
		InventoryListing il = Load ();
		Run ("click InventoryListing generateItem");
		Assert.True (Shown ("ConnectionErrorPopup"));
		Assert.Equal (2, PlayerPrefs.GetInt ("playerLoot"));
		Assert.Empty (Inventory.loadFromInventory ());
		using (Serve ()) {
			Assert.Contains ("Chartboost: interstitial Default shown", Printed (() => Run ("click InventoryListing generateItem")));
			Assert.Equal (1, PlayerPrefs.GetInt ("playerLoot"));
			Assert.Equal ("1", il.loots.text);
			item loot = Assert.Single (Inventory.loadFromInventory ());
			Assert.True (Shown ("LootWindow"));
			Assert.Equal (loot.name, il.lootName.text);
			Assert.Equal (ItemGenerator.generateDescription (loot), il.lootDescription.text);
			Assert.Equal (new [] { loot.name }, Listed (il));
			Run ("click Item0 selectItem");
			Assert.True (Shown ("PopupPanel"));

			PlayerPrefs.SetInt ("RemoveAds", 1);
			Assert.DoesNotContain ("shown", Printed (() => Run ("click InventoryListing generateItem")));
			Assert.Equal (0, PlayerPrefs.GetInt ("playerLoot"));
			Assert.Equal (Color.grey, il.lootButton.color);
			Assert.Equal (loot.name, Listed (il).Last ());
			il.connectionPanel.SetActive (false);
			Run ("click InventoryListing generateItem");
			Assert.False (Shown ("ConnectionPanel"));
			Assert.Equal (2, Inventory.loadFromInventory ().Count);
		}
	}

	[Fact]
	public void RepairByAdOrTokenAddsThreeDurability () {
		PlayerPrefs.SetInt ("playerToken", 1);
		InventoryListing il = Load (Hat ("Old Hat", 0));
		Assert.True (il.repairButtonAds.activeSelf && il.refreshButtonAds.activeSelf);
		Run ("click Item0 selectItem");
		using (Serve ())
			Run ("click InventoryListing repairDurability");
		Engine.Frame ();
		Assert.Equal (7, Inventory.loadFromInventory () [0].durability);
		Assert.Equal (1, AdWatchLimit.adWatched);
		Assert.False (il.repairButtonAds.activeSelf || il.refreshButtonAds.activeSelf);
		Run ("click InventoryListing repairToken");
		Assert.Equal (10, Inventory.loadFromInventory () [0].durability);
		Assert.Equal (0, PlayerPrefs.GetInt ("playerToken"));
		Assert.Equal ("Use Token (0 left)", il.repairTokenButtonText.text);
		Run ("click InventoryListing repairToken");
		Assert.Equal (6, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void TheVendorRestocksOnTheFirstStartHourlyAndOnRequest () {
		Assert.DoesNotContain ("Exception", Printed (() => Load ()));
		var vendor = Get<ItemVendor> ("ItemVendor");
		List<string> stock = Inventory.loadVendorItems ().Select (i => i.name).ToList ();
		Assert.Equal (20, stock.Count);
		Assert.Equal (stock, vendor.itemNames.Select (t => t.text));
		Assert.Equal ("New items will be available in 60 minutes.", vendor.itemRefreshText.text);
		PlayerPrefs.SetString ("RefreshTime", DateTime.Now.AddMinutes (-10).ToBinary ().ToString ());
		Load (2);
		Assert.Equal ("New items will be available in 50 minutes.", Get<ItemVendor> ("ItemVendor").itemRefreshText.text);
		Assert.Equal (stock, Inventory.loadVendorItems ().Select (i => i.name));
		PlayerPrefs.SetString ("RefreshTime", DateTime.Now.AddMinutes (-61).ToBinary ().ToString ());
		Load (2);
		Assert.NotEqual (stock, Inventory.loadVendorItems ().Select (i => i.name));

		stock = Inventory.loadVendorItems ().Select (i => i.name).ToList ();
		using (Serve ())
			Run ("click InventoryListing RefreshVendor");
		Assert.NotEqual (stock, Inventory.loadVendorItems ().Select (i => i.name));
		stock = Inventory.loadVendorItems ().Select (i => i.name).ToList ();
		PlayerPrefs.SetInt ("playerToken", 1);
		Run ("click InventoryListing refreshToken");
		Assert.NotEqual (stock, Inventory.loadVendorItems ().Select (i => i.name));
		Assert.Equal (0, PlayerPrefs.GetInt ("playerToken"));
		Run ("click InventoryListing refreshToken");
		Assert.Equal (6, SceneManager.GetActiveScene ().buildIndex);
	}

	[Fact]
	public void BuyingFromTheVendorMovesTheItemIntoTheInventory () {
		PlayerPrefs.SetInt ("playerGold", 500);
		PlayerPrefs.SetString ("RefreshTime", DateTime.Now.ToBinary ().ToString ());
		var hat = new item { name = "Sun Hat", category = 0, def2 = 8, price = 300, durability = 7 };
		Inventory.SaveVendorItems (new List<item> { new item { name = "Royal Charm", category = 1, price = 600 }, hat });
		InventoryListing il = Load (Hat ("Old Hat", 1));
		var vendor = Get<ItemVendor> ("ItemVendor");
		Run ("click Item0 selectItem");
		Run ("click VendorButton openVendor");
		Assert.True (Shown ("VendorWindow") && !Shown ("PopupPanel"));
		Run ("click Vendor1 selectVendorItem");
		Assert.True (Shown ("VendorCard") && Shown ("VendorCompare"));
		Assert.Equal ("Sun Hat", vendor.statName.text);
		Assert.Equal (ItemGenerator.generateDescription (hat), vendor.statDescription.text);
		Assert.Equal ("300", vendor.Pricetext.text);
		Assert.Equal ("ElementBG2", vendor.lootElementBG.sprite.name);
		Assert.Equal ("Old Hat", vendor.compareWindow.itemName.text);
		Run ("click Vendor0 selectVendorItem");
		Assert.Equal ("None", vendor.compareWindow.itemName.text);
		Run ("click BuyButton buyItem");
		Assert.True (Shown ("InsufficientPopup"));
		Assert.Equal (500, PlayerPrefs.GetInt ("playerGold"));
		Assert.Equal (2, Inventory.loadVendorItems ().Count);

		Run ("click Vendor1 selectVendorItem");
		Run ("click BuyButton buyItem");
		Assert.Equal (200, PlayerPrefs.GetInt ("playerGold"));
		Assert.Equal ("200", vendor.Gold.text);
		Assert.Equal (new [] { "Royal Charm" }, Inventory.loadVendorItems ().Select (i => i.name));
		Assert.Equal (new [] { "Old Hat", "Sun Hat" }, Inventory.loadFromInventory ().Select (i => i.name));
		Assert.Equal ("Sun Hat", il.itemNames [0].text);
		Assert.False (Shown ("Vendor1"));
		Run ("click CloseVendor closeVendor");
		Assert.False (Shown ("VendorWindow"));
	}

	[Fact]
	public void TheBackgroundFollowsTheElement () {
		InventoryListing il = Load (new item { def1 = 5 }, new item { def2 = 5 }, new item { def3 = 5 }, new item { def1 = 5, def2 = 5 }, new item { category = 7, projectileElementalIndex = 3 });
		int[] expected = { 1, 2, 3, 0, 3 };
		for (int i = 0; i < expected.Length; i++) {
			il.popupWindow (i);
			Assert.Equal ("ElementBG" + expected [i], il.popupElementBG.sprite.name);
		}
	}
}
