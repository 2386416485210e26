using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One character of a battle. ElementalArmor holds a percent per element: 0 neutral, 1 water, 2 fire,
/// 3 earth.
/// </summary>
[System.Serializable]
public class StatsAndAttributes {
	public GameObject CharacterPrefab;
	public float MaxHealth;
	public List<float> ElementalArmor = new List<float> ();
	public List<spellLoadouts> LoadOuts = new List<spellLoadouts> ();

	public bool isMelee;
	public float MoveSpeed;
	public float AttackSpeed;
	public int VolleyCount;
	public float ReloadDelay;
	public float stopChasingDistance;
	public float attackRange;
	public bool charging;
	public float chargeDamage;
	public float chargeInterval;
}

/// <summary>
/// One spell of a character: Projectile_DB builds its projectile and its impact from it.
/// </summary>
[System.Serializable]
public class spellLoadouts {
	public int projectileIndex;
	public int impactIndex;
	public int elementalIndex;
	public float projectileSpeed;
	public float projectileAccuracy;
	public float ProjectileDamage;
	public float generateMana;
	public float consumeMana;
	public bool Piercing;
	public int split;

	public float ManaBurn;
	public float NovaChance;
	public int NovaIndex;
	public float NovaSpeed;
	public float NovaAccuracy;
	public float NovaDamage;
	public float stunChance;
	public float slowChance;
	public float burnChance;
	public float burnDamage;
}
