/*
 * Rolls items with ItemGenerator.generate at a GameLevel saved in PlayerPrefs. It checks their
 * ranges, prices, spell kinds and descriptions, then saves and reloads them through Inventory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : GameTest {

	/// <summary>
	/// The level is saved before rolling, because the rolls here follow the saved GameLevel.
	/// </summary>
	static List<item> Roll (int level, int count) {
		PlayerPrefs.SetInt ("GameLevel", level);
		return Enumerable.Range (0, count).Select (i => ItemGenerator.generate ()).ToList ();
	}

	static float[] Stats (item i) {
		return new [] { i.health, i.mana, i.def1, i.def2, i.def3, i.healPerSec, i.healPerHit, i.healPerKill, i.manaPerSec, i.manaPerHit, i.manaPerKill, i.goldPerKill, i.dropChance, i.moveSpeed, i.attackSpeed, i.attackVolley, i.reloadSpeed };
	}

	[Fact]
	public void AnItemRollsAtTheSetLevelAndDescribesItself () {
		foreach (item i in Roll (0, 300)) {
			Assert.InRange (i.category, 0, 7);
			Assert.InRange (i.durability, 5, 9);
			Assert.False (string.IsNullOrEmpty (i.name));
			Assert.EndsWith ("\n\nDurability: " + i.durability, ItemGenerator.generateDescription (i));
			// At GameLevel 0 only the category's base stat rolls.
			Assert.Equal (i.category == 7 ? 0 : 1, Stats (i).Count (s => s != 0));
			Assert.Equal (0, i.impactBurnChance + i.projectileSplit + i.impactNovaChance + i.projectilePiercing + i.impactStunChance + i.impactSlowChance);
		}
		Assert.Equal (8, Roll (0, 300).Select (i => i.category).Distinct ().Count ());
		// Level 0 allows only the base stat; at level 7, some of 300 rolls carry more.
		Assert.Contains (Roll (7, 300), i => i.category != 7 && Stats (i).Count (s => s != 0) > 1);
	}

	[Fact]
	public void ThePriceIsTheIntegerTenthRaisedByLevel () {
		foreach (int level in new [] { 0, 5 })
			foreach (item i in Roll (level, 300).Where (i => i.category == 0 && i.def1 + i.manaPerSec + i.reloadSpeed + i.attackVolley + i.dropChance == 0)) {
				int tenth = (150 + (int)i.mana / 10) / 10;
				Assert.Equal ((int)Math.Round (Math.Pow (tenth, 1 + level * 0.14f)), i.price);
			}
	}

	[Fact]
	public void SpellsAreShotsThatSpendManaOrBeamsThatGiveIt () {
		foreach (item i in Roll (3, 600).Where (i => i.category == 7)) {
			Assert.InRange (i.projectileElementalIndex, 1, 3);
			Assert.Equal (i.projectileElementalIndex, i.impactIndex);
			if (i.projectileConsumeMana > 0) {
				Assert.Equal (0, i.projectileGenerateMana);
				Assert.Equal (5.8f, i.projectileSpeed);
				Assert.InRange (i.projectileIndex, 5 * i.projectileElementalIndex - 2, 5 * i.projectileElementalIndex);
			} else {
				Assert.InRange (i.projectileGenerateMana, 15, 24);
				Assert.Equal (6.2f, i.projectileSpeed);
				Assert.Equal (5 * i.projectileElementalIndex - 4 + i.projectilePiercing, i.projectileIndex);
				Assert.InRange (i.projectileDamage, i.projectilePiercing > 0 ? 30 : 35, i.projectilePiercing > 0 ? 39 : 49);
			}
		}
	}

	[Fact]
	public void TheDescriptionLeavesOutZeroStatsAndEndsWithDurability () {
		// Zero stats print nothing and each other stat adds a line; projectileElementalIndex 3
		// names Earth, and projectileSplit 1 means 2 projectiles.
		var i = new item { health = 120, def2 = 5, projectileElementalIndex = 3, projectileSplit = 1, durability = 7 };
		Assert.Equal ("\nIncrease Health by: 120\nFire Defense +5\nEarth Element\nSplits Into 2 Projectiles\n\nDurability: 7", ItemGenerator.generateDescription (i));
	}

	[Fact]
	public void ItemsComeBackFromTheInventoryUnchanged () {
		Assert.Empty (Inventory.loadFromInventory ());
		Assert.Empty (Inventory.loadVendorItems ());
		List<item> rolled = Roll (7, 40);
		Inventory.saveToInventory (rolled);
		List<item> loaded = Inventory.loadFromInventory ();
		Assert.Equal (rolled.Count, loaded.Count);
		for (int n = 0; n < rolled.Count; n++)
			foreach (var f in typeof(item).GetFields ())
				Assert.Equal (f.GetValue (rolled [n]), f.GetValue (loaded [n]));
		Inventory.NewVendorList ();
		Assert.Equal (20, Inventory.loadVendorItems ().Count);
		Assert.Equal (40, Inventory.loadFromInventory ().Count);
	}
}
