/*
 * Generates random enemy types at Start and appends them to the enemy list of the BattleProbe on
 * the same object. Each enemy gets health, elemental armor with one weak element, one spell
 * loadout and a melee, archer or mage role, all scaled by Level. On the base map, Level is the
 * saved GameLevel, health rises by half, and the probe's scene, spawn limits and gem reward follow
 * GameLevel. Integer Random.Range excludes its upper bound; float Random.Range includes it.
 */
using UnityEngine;

public class LevelRandomizer : MonoBehaviour
{
    /// <summary>
    /// Found with GetComponent, so a BattleProbe must sit on the same object.
    /// </summary>
    BattleProbe BP;
    public bool isBaseMap;

    [Header ("Ignores level if town hall")]
    public float Level;

    public GameObject[] MeleePrefab ;
    public GameObject[] ArcherPrefab ;
    public GameObject[] MagePrefab;
    /// <summary>
    /// Number of enemies generated, each rolled independently.
    /// </summary>
    public int enemyTypeCount = 1;
    void Start()
    {

        BP = GetComponent<BattleProbe>();
        if (isBaseMap)
        {

            Level = PlayerPrefs.GetInt ("GameLevel")  ;
        }

        for (int i = 0; i < enemyTypeCount; i++)
        {
            StatsAndAttributes enemy = new StatsAndAttributes();

            // Integer roll 80 to 94 plus 6 per level; e.g. Level 2 gives 92 to 106, or 138 to 159
            // on the base map.
            enemy.MaxHealth = UnityEngine.Random.Range(80, 95) + Level * 6;
            if (isBaseMap) {
                enemy.MaxHealth *= 1.5f;
            }

            // One roll of 10 to 15 plus 2 per level goes into entries 1 to 3; entry 0 is always 0.
            float Res = UnityEngine.Random.Range(10, 16) + Level * 2;
            enemy.ElementalArmor.Add(0);
            enemy.ElementalArmor.Add(Res);
            enemy.ElementalArmor.Add(Res);
            enemy.ElementalArmor.Add(Res);


            // Picks 1, 2 or 3 and zeroes that armor entry. The same index sets the spell's element
            // and impact, so an enemy attacks with the element it is weak to.
            int indexWeakness = UnityEngine.Random.Range(1, 4);
            enemy.ElementalArmor[indexWeakness] = 0;


            spellLoadouts spellCombo = new spellLoadouts();

            spellCombo.elementalIndex = indexWeakness;
            spellCombo.impactIndex = indexWeakness;

            spellCombo.split = 1;

            // Mana burn, stun and slow each get a separate one-in-five chance.
            int mana = UnityEngine.Random.Range(0, 5);
            if (mana == 0)
            {
                spellCombo.ManaBurn = 100 + Level * 3;
            }


            int stun = UnityEngine.Random.Range(0, 5);
            if (stun == 0)
            {
                // Integer chance of 20 to 34.
                spellCombo.stunChance = UnityEngine.Random.Range(20, 35);
            }

            int slow = UnityEngine.Random.Range(0, 5);
            if (slow == 0)
            {
                spellCombo.slowChance = UnityEngine.Random.Range(20, 35);

            }

            enemy.LoadOuts.Add(spellCombo);






            // Only 0 gives melee, so one enemy in three is melee and the rest are ranged.
            int type = UnityEngine.Random.Range(0, 3);
            enemy.isMelee = (type == 0 ? true : false);
            if (enemy.isMelee)
            {

                enemy.MoveSpeed = UnityEngine.Random.Range(2f, 2.3f) +  Level*0.05f;
                enemy.AttackSpeed = UnityEngine.Random.Range(1.1f, 1.4f);
                enemy.VolleyCount = 1;
                enemy.ReloadDelay =UnityEngine.Random.Range(1.5f, 2.0f);
                enemy.CharacterPrefab = MeleePrefab [UnityEngine.Random.Range(0, MeleePrefab.Length)];
                enemy.stopChasingDistance = 1;
                enemy.attackRange =  2;


                // One melee enemy in four charges; charge damage and interval are set either way.
                int chargeChance = UnityEngine.Random.Range(0, 4);
                enemy.charging = (chargeChance == 0 ? true : false);
                enemy.chargeDamage = 5 + Level * 3;
                enemy.chargeInterval = UnityEngine.Random.Range(5, 8);

                // Melee attacks use projectile index 0 at a fixed speed of 10.
                enemy.LoadOuts[0].projectileIndex = 0;
                enemy.LoadOuts[0].projectileSpeed = 10;
                enemy.LoadOuts[0].projectileAccuracy = 0;
                // Integer 40 to 49 plus Level.
                enemy.LoadOuts[0].ProjectileDamage = UnityEngine.Random.Range(40, 50) + Level;


            }
            else
            {
                // Ranged enemies split evenly: 0 makes an archer, 1 a mage.
                int rangedType = UnityEngine.Random.Range(0,2);

                if (rangedType == 0)
                {
                    enemy.MoveSpeed = UnityEngine.Random.Range(1.5f, 2f) + Level * 0.05f;
                    enemy.AttackSpeed = UnityEngine.Random.Range(1f, 1.2f);
                    // Both bounds are ints here, so volleys are 2 or 3 and the reload delay is 2,
                    // 3 or 4.
                    enemy.VolleyCount = UnityEngine.Random.Range(2, 4);
                    enemy.ReloadDelay = UnityEngine.Random.Range(2, 5);
                    enemy.CharacterPrefab = ArcherPrefab [UnityEngine.Random.Range(0, ArcherPrefab.Length)];
                    enemy.stopChasingDistance = 25;
                    enemy.attackRange = UnityEngine.Random.Range(30, 40);

                    // Archers fire the projectile whose index matches their element.
                    enemy.LoadOuts[0].projectileIndex = indexWeakness;
                    enemy.LoadOuts[0].projectileSpeed = 3 + Level * 0.05f;
                    enemy.LoadOuts[0].projectileAccuracy = 0;
                    enemy.LoadOuts[0].ProjectileDamage = UnityEngine.Random.Range(40, 45)  + Level;

                }

                else
                {
                    enemy.MoveSpeed = UnityEngine.Random.Range(1.2f, 2f) + Level * 0.05f;
                    enemy.AttackSpeed = UnityEngine.Random.Range(0.9f, 1.1f);
                    enemy.VolleyCount = UnityEngine.Random.Range(1, 4);
                    enemy.ReloadDelay = UnityEngine.Random.Range(1.5f, 4.5f);
                    enemy.CharacterPrefab = MagePrefab [UnityEngine.Random.Range(0, MagePrefab.Length)];
                    enemy.stopChasingDistance = 20;
                    enemy.attackRange = UnityEngine.Random.Range(30, 35);



                    // Mage projectile index follows the weak element: 4 to 6 for 1, 7 to 9 for 2,
                    // 10 to 12 for 3.
                    if (indexWeakness == 1)
                    {
                        enemy.LoadOuts[0].projectileIndex = UnityEngine.Random.Range(4, 7);


                    }


                    if (indexWeakness == 2)
                    {
                        enemy.LoadOuts[0].projectileIndex = UnityEngine.Random.Range(7, 10);

                        // Mages of element 2 get a one-in-three chance of a burn effect.
                        int burnChance = UnityEngine.Random.Range(0, 3);
                        if (burnChance == 0)
                        {
                            enemy.LoadOuts[0].burnChance = UnityEngine.Random.Range(25, 40);
                            enemy.LoadOuts[0].burnDamage = UnityEngine.Random.Range(10, 15) + Level * 2;
                        }
                    }
                    if (indexWeakness == 3)
                    {
                        enemy.LoadOuts[0].projectileIndex = UnityEngine.Random.Range(10, 13);

                    }

                    enemy.LoadOuts[0].projectileSpeed = 2.5f + Level * 0.05f;
                    // Accuracy rises 0.02 per level, e.g. 0.6 at Level 5.
                    enemy.LoadOuts[0].projectileAccuracy = 0.5f + Level * 0.02f;
                    enemy.LoadOuts[0].ProjectileDamage =UnityEngine.Random.Range(40, 50) + Level;

                    // One mage in five also gets a nova that copies the projectile, at the speed
                    // divided by 1.2 and half the damage.
                    int nova = UnityEngine.Random.Range(0, 5);

                    if (nova == 0)
                    {
                        enemy.LoadOuts[0].NovaChance = UnityEngine.Random.Range(15, 20);
                        enemy.LoadOuts[0].NovaIndex = enemy.LoadOuts[0].projectileIndex ;
                        enemy.LoadOuts[0].NovaSpeed = enemy.LoadOuts[0].projectileSpeed/ 1.2f;
                        enemy.LoadOuts[0].NovaAccuracy = enemy.LoadOuts[0].projectileAccuracy;
                        enemy.LoadOuts[0].NovaDamage = enemy.LoadOuts[0].ProjectileDamage / 2;

                    }


                }

            }
            // Set inside the loop, so these probe values are rewritten with the same values for
            // each enemy.
            if (isBaseMap)
            {
                BP.setting.sceneIndex = 7;
                BP.setting.maxOnScene = 7;
                // 5 more enemies per level, e.g. GameLevel 3 gives 25.
                BP.setting.maxTotal = 10+ PlayerPrefs.GetInt ("GameLevel") * 5;
                BP.setting.spawnInterval = 1.5f;
                // Maps GameLevel 0 to 15 to a gem reward, e.g. 4 gives 22; any other level keeps
                // its own value as the reward.
                int level = PlayerPrefs.GetInt ("GameLevel");
                if (level == 0) {
                    level = 10;
                } else if (level == 1) {
                    level = 12;
                } else if (level == 2) {
                    level = 14;
                } else if (level == 3) {
                    level = 18;
                } else if (level == 4) {
                    level = 22;
                } else if (level == 5) {
                    level = 29;
                } else if (level == 6) {
                    level = 38;
                } else if (level == 7) {
                    level = 51;
                } else if (level == 8) {
                    level = 70;
                } else if (level == 9) {
                    level = 99;
                } else if (level == 10) {
                    level = 144;
                } else if (level == 11) {
                    level = 214;
                } else if (level == 12) {
                    level = 329;
                } else if (level == 13) {
                    level = 524;
                } else if (level == 14) {
                    level = 865;
                } else if (level == 15) {
                    level = 1486;
                }
                BP.setting.gemReward =level;

            }
            // Appends rather than replaces, so enemies already in the list stay ahead of the
            // generated ones.
            BP.setting.enemyList.Add(enemy);

        }
    }
}
