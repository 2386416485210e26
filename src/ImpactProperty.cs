/*
 * Applies on-hit effects when a projectile's impact prefab is spawned. ProjectileProperty calls
 * initImpact right after instantiating the prefab, passing the collider that was hit. The object
 * destroys itself after timeToLive, may burst a ring of nova projectiles, drains mana from
 * players, and rolls stun, slow and burn. Each chance gets its own fresh 0–100 roll, so several
 * effects can land on one hit.
 */
using UnityEngine;

public class ImpactProperty : MonoBehaviour {

    public float timeToLive;
    
	public void initImpact(Projectile_DB.impactProperties impact ,Collider target ,bool isNova)
    {
        Destroy(gameObject, timeToLive);        

        //nova
        float percent = Random.Range(0f, 100f);
        // A NovaChance of 30 fires when the roll is below 30, about 30% of hits. The !isNova check
        // stops nova projectiles from spawning further novas.
        if (impact.NovaChance > percent && !isNova)
        {
            // i takes the values 0, 45, …, 315, so the ring has 8 projectiles, one every 45
            // degrees of yaw.
            for (int i = 0; i < 360; i += 45)
            {
                GameObject proj = Instantiate(impact.NovaProjectile.ProjectileObj, new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z), Quaternion.Euler(0, i, 0));
                // Keeps the ring from hitting the target it burst from. Colliders tagged "Level"
                // are skipped here.
                if(target.tag != "Level")
                    Physics.IgnoreCollision(target, proj.GetComponent<Collider>());
                // Every ring projectile shares this same impact object. Its NovaProjectile
                // settings carry isNova = true, so those projectiles cannot chain.
                proj.GetComponent<ProjectileProperty>().initProjectile(impact.NovaProjectile, impact);
            }
        }



        //mana burn
        if (target.tag == "Player" && impact.manaBurn > 0)
        {
            target.GetComponent<CharCombat>().displayManaBurned();
            target.GetComponent<CharCombat>().CurrentMana -= impact.manaBurn;
            target.GetComponent<StatusParticle>().manaBurned();
        }

        //stun
        percent = Random.Range(0f, 100f);
        // "Level" colliders are excluded because they lack the character components used below.
        if (impact.stunChance > percent && target.tag != "Level")
        {
            target.GetComponent<Animator>().SetTrigger("stunned");
            if (target.tag == "Enemy")
            {
                target.GetComponent<AI>().stunned = true;
            }
            if (target.tag == "Player")
            {
                target.GetComponent<PlayerControls>().stunned = true;
                target.GetComponent<PlayerControls>().displayStun();
            }
            target.GetComponent<StatusParticle>().initStun();
        }
        percent = Random.Range(0f, 100f);
        //slow
        if (impact.slowChance > percent && target.tag != "Level")
        {
            if (target.tag == "Enemy")
            {
                target.GetComponent<AI>().slowed = true;
            }
            if (target.tag == "Player")
            {
                target.GetComponent<PlayerControls>().slowed = true;
                target.GetComponent<PlayerControls>().displaySlow();
            }
            target.GetComponent<StatusParticle>().initSlow();
        }

        //burn
        percent = Random.Range(0f, 100f);
        if (impact.burnChance > percent && target.tag != "Level")
        {
            // burnDamage is set before the burned flag so the flag never sees a stale amount.
            target.GetComponent<CharHealth>().burnDamage = impact.burnDamage;
            target.GetComponent<CharHealth>().burned = true;
            target.GetComponent<StatusParticle>().initBurn();
        }
    }
}
