/*
 * Sums the stat fields of every equipped item in the saved inventory into one playerStats, then
 * turns that into a text profile with one stat a line. calculateStats reads through
 * Inventory.loadFromInventory, so it sees only what was last saved, and an empty inventory gives
 * all zeros. generatePlayerProfile takes that result and formats each value.
 */
using System.Collections.Generic;

/// <summary>
/// The player's stats: the sums of the stats of the equipped items.
/// </summary>
public class playerStats {
	public float health;
	public float mana;
	public float def1;
	public float def2;
	public float def3;
	public float healPerSec;
	public float healPerHit;
	public float healPerKill;
	public float manaPerSec;
	public float manaPerHit;
	public float manaPerKill;
	/// <summary>
	/// An int, like attackVolley, so the profile prints both without a format string.
	/// </summary>
	public int goldPerKill;
	public float dropChance;
	public float moveSpeed;
	public float attackSpeed;
	public int attackVolley;
	public float reloadSpeed;
}

public class CalculateStats {

	/// <summary>
	/// Adds up the stats of the equipped items of the saved inventory.
	/// </summary>
	public static playerStats calculateStats () {
		playerStats stats = new playerStats ();
		List<item> items = Inventory.loadFromInventory ();
		for (int i = 0; i < items.Count; i++) {
			// Only equipped == 1 counts, and any other value leaves the item out. For example, two
			// equipped items with health 50 and 30 give a health of 80.
			if (items [i].equipped == 1) {
				stats.health += items [i].health;
				stats.mana += items [i].mana;
				stats.def1 += items [i].def1;
				stats.def2 += items [i].def2;
				stats.def3 += items [i].def3;
				stats.healPerSec += items [i].healPerSec;
				stats.healPerHit += items [i].healPerHit;
				stats.healPerKill += items [i].healPerKill;
				stats.manaPerSec += items [i].manaPerSec;
				stats.manaPerHit += items [i].manaPerHit;
				stats.manaPerKill += items [i].manaPerKill;
				stats.goldPerKill += items [i].goldPerKill;
				stats.dropChance += items [i].dropChance;
				stats.moveSpeed += items [i].moveSpeed;
				stats.attackSpeed += items [i].attackSpeed;
				stats.attackVolley += items [i].attackVolley;
				stats.reloadSpeed += items [i].reloadSpeed;
			}
		}
		return stats;
	}

	/// <summary>
	/// One line a stat, worded as ItemGenerator.generateDescription words them.
	/// </summary>
	public static string generatePlayerProfile (playerStats stats) {
		// F0 rounds to a whole number, so a health sum of 80.6 prints as 81.
		string profile = "Health: " + stats.health.ToString ("F0");
		profile += "\nMana: " + stats.mana.ToString ("F0");
		profile += "\nWater Defense +" + stats.def1.ToString ("F0");
		profile += "\nFire Defense +" + stats.def2.ToString ("F0");
		profile += "\nEarth Defense +" + stats.def3.ToString ("F0");
		profile += "\nHeal Per Seconds: " + stats.healPerSec.ToString ("F0");
		profile += "\nHeal Per Hit: " + stats.healPerHit.ToString ("F0");
		profile += "\nHeal Per Kill: " + stats.healPerKill.ToString ("F0");
		profile += "\nMana Per Seconds: " + stats.manaPerSec.ToString ("F0");
		profile += "\nMana Per Hit: " + stats.manaPerHit.ToString ("F0");
		profile += "\nMana Per Kill: " + stats.manaPerKill.ToString ("F0");
		profile += "\nGold Per Kill: " + stats.goldPerKill;
		profile += "\nDrop Rate +" + stats.dropChance.ToString ("F0") + "%";
		// moveSpeed and attackSpeed print as hundredths, so 0.15 shows as +15.
		profile += "\nMove Speed by +" + (stats.moveSpeed * 100).ToString ("F0");
		profile += "\nAttack Speed +" + (stats.attackSpeed * 100).ToString ("F0");
		profile += "\nAttacks Per Volley +" + stats.attackVolley;
		// Only reloadSpeed keeps one decimal, so 1.24 prints as 1.2 Secs.
		profile += "\nReduce Cooldown by: " + stats.reloadSpeed.ToString ("F1") + " Secs";
		return profile;
	}
}
