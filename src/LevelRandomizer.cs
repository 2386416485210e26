using UnityEngine;

/// <summary>
/// Builds enemyTypeCount random enemies into the BattleProbe on the same object; base map enemies
/// scale with the saved GameLevel.
/// </summary>
public class LevelRandomizer : MonoBehaviour
{
    BattleProbe BP;
    public bool isBaseMap;

    [Header ("Ignores level if town hall")]
    public float Level;

    public GameObject[] MeleePrefab ;
    public GameObject[] ArcherPrefab ;
    public GameObject[] MagePrefab;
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
            StatsAndAttributes newObject = new StatsAndAttributes();

            // Random.Range with ints excludes the upper bound, so at Level 2 health is 92 to 106.
            newObject.MaxHealth = UnityEngine.Random.Range(80, 95) + Level * 6;
            if (isBaseMap) {
                // Base map enemies get 1.5 times the health.
                newObject.MaxHealth *= 1.5f;
            }

            // At Level 2 each resistance is 14 to 19.
            float Res = UnityEngine.Random.Range(10, 16) + Level * 2;
            newObject.ElementalArmor.Add(0);
            newObject.ElementalArmor.Add(Res);
            newObject.ElementalArmor.Add(Res);
            newObject.ElementalArmor.Add(Res);


            // Chooses 1, 2 or 3 and zeros that armour; the same index sets the spell element.
            int indexWeakness = UnityEngine.Random.Range(1, 4);
            newObject.ElementalArmor[indexWeakness] = 0;


            spellLoadouts spellCombo = new spellLoadouts();

            spellCombo.elementalIndex = indexWeakness;
            spellCombo.impactIndex = indexWeakness;

            spellCombo.split = 1;

            // Mana burn, stun and slow each happen with a 1 in 5 chance.
            int mana = UnityEngine.Random.Range(0, 5);
            if (mana == 0)
            {
                spellCombo.ManaBurn = 100 + Level * 3;
            }


            int stun = UnityEngine.Random.Range(0, 5);
            if (stun == 0)
            {
                spellCombo.stunChance = UnityEngine.Random.Range(20, 35);
            }

            int slow = UnityEngine.Random.Range(0, 5);
            if (slow == 0)
            {
                spellCombo.slowChance = UnityEngine.Random.Range(20, 35);

            }

            newObject.LoadOuts.Add(spellCombo);






            // One type in three is melee; the rest are split evenly between archer and mage.
            int type = UnityEngine.Random.Range(0, 3);
            newObject.isMelee = (type == 0 ? true : false);
            if (newObject.isMelee)
            {

                // Float Random.Range includes both bounds.
                newObject.MoveSpeed = UnityEngine.Random.Range(2f, 2.3f) +  Level*0.05f;
                newObject.AttackSpeed = UnityEngine.Random.Range(1.1f, 1.4f);
                newObject.VolleyCount = 1;
                newObject.ReloadDelay =UnityEngine.Random.Range(1.5f, 2.0f);
                newObject.CharacterPrefab = MeleePrefab [UnityEngine.Random.Range(0, MeleePrefab.Length)];
                newObject.stopChasingDistance = 1;
                newObject.attackRange =  2;


                // A 1 in 4 chance of charging.
                int chargeChance = UnityEngine.Random.Range(0, 4);
                newObject.charging = (chargeChance == 0 ? true : false);
                newObject.chargeDamage = 5 + Level * 3;
                newObject.chargeInterval = UnityEngine.Random.Range(5, 8);

                newObject.LoadOuts[0].projectileIndex = 0;
                newObject.LoadOuts[0].projectileSpeed = 10;
                newObject.LoadOuts[0].projectileAccuracy = 0;
                newObject.LoadOuts[0].ProjectileDamage = UnityEngine.Random.Range(40, 50) + Level;


            }
            else
            {
                int inInElement = UnityEngine.Random.Range(0,2);

                if (inInElement == 0)
                {
                    newObject.MoveSpeed = UnityEngine.Random.Range(1.5f, 2f) + Level * 0.05f;
                    newObject.AttackSpeed = UnityEngine.Random.Range(1f, 1.2f);
                    newObject.VolleyCount = UnityEngine.Random.Range(2, 4);
                    newObject.ReloadDelay = UnityEngine.Random.Range(2, 5);
                    newObject.CharacterPrefab = ArcherPrefab [UnityEngine.Random.Range(0, ArcherPrefab.Length)];
                    newObject.stopChasingDistance = 25;
                    newObject.attackRange = UnityEngine.Random.Range(30, 40);

                    // Archer projectiles match the weakness element, 1 to 3.
                    newObject.LoadOuts[0].projectileIndex = indexWeakness;
                    newObject.LoadOuts[0].projectileSpeed = 3 + Level * 0.05f;
                    newObject.LoadOuts[0].projectileAccuracy = 0;
                    newObject.LoadOuts[0].ProjectileDamage = UnityEngine.Random.Range(40, 45)  + Level;

                }

                else
                {
                    newObject.MoveSpeed = UnityEngine.Random.Range(1.2f, 2f) + Level * 0.05f;
                    newObject.AttackSpeed = UnityEngine.Random.Range(0.9f, 1.1f);
                    newObject.VolleyCount = UnityEngine.Random.Range(1, 4);
                    newObject.ReloadDelay = UnityEngine.Random.Range(1.5f, 4.5f);
                    newObject.CharacterPrefab = MagePrefab [UnityEngine.Random.Range(0, MagePrefab.Length)];
                    newObject.stopChasingDistance = 20;
                    newObject.attackRange = UnityEngine.Random.Range(30, 35);



                    // Each mage element uses its own three projectiles: water 4 to 6, fire 7 to 9,
                    // earth 10 to 12.
                    if (indexWeakness == 1)
                    {
                        newObject.LoadOuts[0].projectileIndex = UnityEngine.Random.Range(4, 7);


                    }


                    if (indexWeakness == 2)
                    {
                        newObject.LoadOuts[0].projectileIndex = UnityEngine.Random.Range(7, 10);

                        // Only fire mages can burn, with a 1 in 3 chance.
                        int burnChance = UnityEngine.Random.Range(0, 3);
                        if (burnChance == 0)
                        {
                            newObject.LoadOuts[0].burnChance = UnityEngine.Random.Range(25, 40);
                            newObject.LoadOuts[0].burnDamage = UnityEngine.Random.Range(10, 15) + Level * 2;
                        }
                    }
                    if (indexWeakness == 3)
                    {
                        newObject.LoadOuts[0].projectileIndex = UnityEngine.Random.Range(10, 13);

                    }

                    newObject.LoadOuts[0].projectileSpeed = 2.5f + Level * 0.05f;
                    newObject.LoadOuts[0].projectileAccuracy = 0.5f + Level * 0.02f;
                    newObject.LoadOuts[0].ProjectileDamage =UnityEngine.Random.Range(40, 50) + Level;

                    // A 1 in 5 chance of nova, at half damage and speed divided by 1.2.
                    int nova = UnityEngine.Random.Range(0, 5);

                    if (nova == 0)
                    {
                        newObject.LoadOuts[0].NovaChance = UnityEngine.Random.Range(15, 20);
                        newObject.LoadOuts[0].NovaIndex = newObject.LoadOuts[0].projectileIndex ;
                        newObject.LoadOuts[0].NovaSpeed = newObject.LoadOuts[0].projectileSpeed/ 1.2f;
                        newObject.LoadOuts[0].NovaAccuracy = newObject.LoadOuts[0].projectileAccuracy;
                        newObject.LoadOuts[0].NovaDamage = newObject.LoadOuts[0].ProjectileDamage / 2;

                    }


                }

            }
            // This block runs once per enemy but writes the same values each time.
            if (isBaseMap)
            {
                BP.setting.sceneIndex = 7;
                BP.setting.maxOnScene = 7;
                // At GameLevel 3, maxTotal is 25.
                BP.setting.maxTotal = 10+ PlayerPrefs.GetInt ("GameLevel") * 5;
                BP.setting.spawnInterval = 1.5f;
                int level = PlayerPrefs.GetInt ("GameLevel");
                // Gem reward for each GameLevel from 0 to 15; higher levels keep the raw level
                // number.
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
            BP.setting.enemyList.Add(newObject);

        }
    }
}
