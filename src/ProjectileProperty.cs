/*
 * Moves a spawned projectile and resolves its hits. initProjectile copies a Projectile_DB entry
 * and its paired impact. FixedUpdate pushes the projectile forward at a constant speed while
 * yawing by a fixed amount each step. OnTriggerEnter spawns the impact, damages characters, and
 * removes the projectile unless it pierces. Start also destroys it after 5 seconds.
 */
using UnityEngine;

public class ProjectileProperty : MonoBehaviour {

    Rigidbody RB;
    
    public bool MeleeProjectile;
    //instantiated variables;
    bool isNova;
    float projectileSpeed;
    float projectileAccuracy;
    float projectileDamage;
    bool isPiercing;
    Projectile_DB.impactProperties impactProperties;
    int elementalIndex;
    // Use this for initialization
    void Start () {
        RB = GetComponent<Rigidbody>();
        Destroy(gameObject, 5f);
	}

    public void initProjectile(Projectile_DB.projectileProperties projectile , Projectile_DB.impactProperties impact)
    {
        isNova = projectile.isNova;
        projectileSpeed = projectile.speed;
        // One random yaw per shot, in degrees per physics step. Accuracy 0 gives a straight line;
        // accuracy 2 can curve by up to 2 degrees each step.
        projectileAccuracy = Random.Range(-projectile.accuracy,projectile.accuracy);
        projectileDamage = projectile.damage;
        elementalIndex = projectile.elementalIndex;
        isPiercing = projectile.piercing;
        impactProperties = impact;        
    }
	
	void FixedUpdate()
    {
		// Velocity is reset along the current forward every step, which lets the rotation below
		// bend the path.
		RB.velocity = transform.forward * projectileSpeed;
		transform.Rotate(new Vector3(0, projectileAccuracy, 0));
	}

	void OnTriggerEnter(Collider other){

		// Destroy takes effect at the end of the frame, so the impact below still spawns.
		if(MeleeProjectile && other.tag == "Level")
        {
            Destroy(gameObject);
        }

        // && binds tighter than ||. This reads as a player projectile touching a player, or an
        // enemy projectile touching an enemy; such friendly contact only disables collision.
        if (tag == "PlayerProjectile" && other.tag == "Player" || tag == "EnemyProjectile" && other.tag == "Enemy")
        {
            Physics.IgnoreCollision(GetComponent<Collider>(), other);
        }
        else
        {
            GameObject impact = Instantiate(impactProperties.ImpactObj, transform.position, transform.rotation);
            impact.GetComponent<ImpactProperty>().initImpact(impactProperties, other,isNova);
            if(other.tag == "Player" || other.tag == "Enemy")
            {
                other.GetComponent<CharHealth>().applyDamage(projectileDamage, elementalIndex);
            }
            if (!isPiercing)
            {
                Destroy(gameObject);
            }
            else if(isPiercing && other.tag == "Level")
            {
                Destroy(gameObject);
            }
        }
    }
}
