/// <summary>
/// One piece of equipment or a spell, as ItemGenerator rolls it; Inventory keeps lists of them as
/// XML.
/// </summary>
[System.Serializable]
public class item {
	public string name;
	/// <summary>
	/// CompareItem uses this to index InventoryListing.spriteCategory, which holds eight sprites in
	/// the inventory scene, so categories run from 0 to 7.
	/// </summary>
	public int category;
	public int durability;
	public int price;
	public int inventoryID;
	/// <summary>
	/// A value of 1 marks the item as worn. CalculateStats sums only such items, and CompareItem
	/// shows the first of them in a category.
	/// </summary>
	public int equipped;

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
	public int goldPerKill;
	public float dropChance;
	public float moveSpeed;
	public float attackSpeed;
	public int attackVolley;
	public float reloadSpeed;

	public int projectileElementalIndex;
	public int impactIndex;
	public int projectileIndex;
	public float projectileConsumeMana;
	public float projectileGenerateMana;
	public float projectileSpeed;
	public float projectileAccuracy;
	public float projectileDamage;
	public int projectileSplit;
	/// <summary>
	/// An int here, while spellLoadouts.Piercing is a bool.
	/// </summary>
	public int projectilePiercing;

	public float impactNovaChance;
	public int impactNovaIndex;
	public float impactNovaSpeed;
	public float impactNovaAccuracy;
	public float impactNovaDamage;
	public float impactStunChance;
	public float impactSlowChance;
	public float impactBurnChance;
	public float impactBurnDamage;
}
