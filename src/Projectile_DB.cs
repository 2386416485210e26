/*
 * Builds per-loadout projectile and impact settings for one character from the scene's
 * GameSetting. projectile() and impact() walk the same LoadOuts list in the same order, so entry i
 * of each list belongs to loadout i. Prefabs are picked by index from ProjectileObjs and
 * ImpactObjs. Each impact also carries its own nova projectile settings, which ImpactProperty uses
 * to spawn its ring.
 */
using UnityEngine;
using System.Collections.Generic;

public class Projectile_DB : MonoBehaviour {

	[Header("Projectile 0 is always Melee or neutral(Player)")]

	public GameObject[] ProjectileObjs;
	/// <summary>
	/// Indexed by each loadout's impactIndex, in the same way ProjectileObjs is indexed by
	/// projectileIndex and NovaIndex.
	/// </summary>
	public GameObject[] ImpactObjs;

    GameSetting GS;
    public List<projectileProperties> projectile(int characterSetting)
    {
        // Looked up again on every call, so a GameSetting must exist in the loaded scene.
        GS = (GameSetting)FindObjectOfType(typeof(GameSetting));

        List<projectileProperties> projectileProp = new List<projectileProperties>();
        // characterSetting must be a valid index into Characters. An empty LoadOuts list returns
        // an empty list.
        int loadOutCount = GS.Characters[characterSetting].LoadOuts.Count;
        for (int i = 0; i < loadOutCount; i++)
        {
            projectileProperties projectile = new projectileProperties();
            // projectileIndex must be below ProjectileObjs.Length or this throws.
            projectile.ProjectileObj = ProjectileObjs[GS.Characters[characterSetting].LoadOuts[i].projectileIndex];
            projectile.speed = GS.Characters[characterSetting].LoadOuts[i].projectileSpeed;
            projectile.accuracy = GS.Characters[characterSetting].LoadOuts[i].projectileAccuracy;
            projectile.generateMana = GS.Characters[characterSetting].LoadOuts[i].generateMana;
            projectile.consumeMana = GS.Characters[characterSetting].LoadOuts[i].consumeMana;
            projectile.elementalIndex = GS.Characters[characterSetting].LoadOuts[i].elementalIndex;
            projectile.piercing = GS.Characters[characterSetting].LoadOuts[i].Piercing;
            projectile.split = GS.Characters[characterSetting].LoadOuts[i].split;
            // Normal shots are not novas, so their impacts may roll NovaChance.
            projectile.isNova = false;
            projectile.damage = GS.Characters[characterSetting].LoadOuts[i].ProjectileDamage;
            projectileProp.Add(projectile);
        }

        return projectileProp;
    }

    public List<impactProperties> impact(int characterSetting)
    {
        GS = (GameSetting)FindObjectOfType(typeof(GameSetting));

        List<impactProperties> impactProp = new List<impactProperties>();
        int loadOutCount = GS.Characters[characterSetting].LoadOuts.Count;
        for (int i = 0; i < loadOutCount; i++)
        {
            impactProperties impact = new impactProperties();
            impact.ImpactObj = ImpactObjs[GS.Characters[characterSetting].LoadOuts[i].impactIndex];
            impact.manaBurn = GS.Characters[characterSetting].LoadOuts[i].ManaBurn;
            impact.NovaChance = GS.Characters[characterSetting].LoadOuts[i].NovaChance;
            impact.stunChance = GS.Characters[characterSetting].LoadOuts[i].stunChance;
            impact.slowChance = GS.Characters[characterSetting].LoadOuts[i].slowChance;
            impact.burnChance = GS.Characters[characterSetting].LoadOuts[i].burnChance;
            impact.burnDamage = GS.Characters[characterSetting].LoadOuts[i].burnDamage;
            // The nova entry sets only object, speed, accuracy, damage and element. piercing stays
            // false, so ring projectiles are destroyed on their first non-friendly hit.
            projectileProperties projectile = new projectileProperties();
            projectile.isNova = true;
            // NovaIndex picks from the same ProjectileObjs array as normal shots.
            projectile.ProjectileObj = ProjectileObjs[GS.Characters[characterSetting].LoadOuts[i].NovaIndex];
            projectile.speed = GS.Characters[characterSetting].LoadOuts[i].NovaSpeed;
            projectile.accuracy = GS.Characters[characterSetting].LoadOuts[i].NovaAccuracy;
            projectile.damage = GS.Characters[characterSetting].LoadOuts[i].NovaDamage;
            projectile.elementalIndex = GS.Characters[characterSetting].LoadOuts[i].elementalIndex;
            impact.NovaProjectile = projectile;
            impactProp.Add(impact);
        }

        return impactProp;
    }

    /// <summary>
    /// This is a reference type, so the single NovaProjectile instance is shared by every ring
    /// projectile spawned from one impact.
    /// </summary>
    public class projectileProperties
    {
        public bool isNova;
        public GameObject ProjectileObj;
        public int elementalIndex;
        public float damage;
        public float speed;
        public float accuracy;
        public float generateMana;
        public float consumeMana;
        public bool piercing;
        public int split;
    }

    /// <summary>
    /// The chance fields use a 0–100 scale, compared against Random.Range(0f, 100f) in
    /// ImpactProperty.
    /// </summary>
    public class impactProperties
    {
        public GameObject ImpactObj;
        public float manaBurn;
        public float NovaChance;
        public Projectile_DB.projectileProperties NovaProjectile;
        public float stunChance;
        public float slowChance;
        public float burnChance;
        public float burnDamage;
    }
}
