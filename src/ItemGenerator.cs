/*
 * Builds random equipment and spell items whose stats scale with the saved game level, and turns
 * an item's stats into display text. generate reads the level from PlayerPrefs and rolls one of
 * eight categories. It gives that category's main stat outright, and each extra stat only when the
 * level is high enough and a one-in-four roll succeeds. It then prices the item from the stats it
 * rolled and scales that price by level. generateDescription reads the same fields back and writes
 * one line per stat above zero, so a bonus that was never rolled stays invisible.
 */
using UnityEngine;

public class ItemGenerator
{
		
		
	/// <summary>
	/// Returns value one time in four and 0 otherwise. Unity's integer Random.Range excludes its
	/// upper bound, so chance is 0, 1, 2 or 3, and only 0 keeps the value. Callers pass an amount
	/// that is already rolled, so a bonus stat is random both in whether it appears and in its
	/// size.
	/// </summary>
	public static float chanceFloat(float value){
		float returnValue = 0;
		
		int chance = Random.Range(0,4);
		
		if(chance == 0)
			returnValue = value;
		
		return returnValue;
	}
	
	/// <summary>
	/// Integer twin of chanceFloat with the same one-in-four odds. It is used for whole-number
	/// fields such as volley count, gold per kill, health, split count and the piercing flag.
	/// </summary>
	public static int chanceInt(int value){
		int returnValue = 0;
		
		int chance = Random.Range(0,4);
		
		if(chance == 0)
			returnValue = value;
		
		return returnValue;
	}
	
	
	

        
    /// <summary>
    /// Each case sets name, category and a guaranteed stat, then the level-gated bonus stats, then
    /// a raw price; the shared tail rescales that price. The gates use strict greater-than, so
    /// levelCheck &gt; 1 first opens at level 2.
    /// </summary>
    public static item generate() {
		// GameLevel decides which bonus stats may appear and also sets the price exponent.
		// PlayerPrefs.GetInt returns 0 for a missing key, which closes every level gate.
		int levelCheck = PlayerPrefs.GetInt("GameLevel");
    	
    	item Item = new item();
		
		// Integer Random.Range excludes the maximum, so durability is 5 to 9.
		Item.durability = Random.Range(5,10);
		
		int spellType = 0;
		
		// 0 to 7 gives seven gear categories plus case 7, the spell. The value is stored in
		// Item.category, and the vendor later uses it to index its category sprites.
		int category = Random.Range(0,8);
    	
		string[] itemNames;
		
    	switch(category){
    		case 0:
				itemNames = new string[]{"Royal Ascot","Old School Akubra","Ayam","Hunting Balaclava","Balmoral Bonnet","long Barretina","A Beanie","Black Bearskin","Medieval Beret","Bicorne",
					"Grey Biretta","Boater","Boonie","Boudoir Hat","A Breton","Red Busby","Smokey Bear Hat","Campaign Hat","Capirote","Capotain","Cappello Romano",
					"Tanjak","Tengkolok Raja","Serban","Cartwheel Hat","casquette","Caubeen","Chengziguan","Chilote Cap","A Chullo","Straw Chupalla","Songkok Melayu",
					"Kopiah Putih","Sou'wester","Umbrella Hat","Worn Ushanka","Tyrolean Hat","Tudor Bonnet","Tubeteika","Tricorne","Trilby","Beaver Hat",
					"Sun Hat","Stetson"};
									
				
				// The index runs up to Length exclusive, so every name can be picked and the index
				// never runs past the array.
				Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 0;
    			// Mana 50 to 154 is always present on this category, and its tenth feeds the
    			// price.
    			Item.mana = Random.Range(50,155);
				
				if(levelCheck > 1)
					Item.def1 = chanceFloat(Random.Range(5,15));
				if(levelCheck > 1)
					Item.manaPerSec = chanceFloat(Random.Range(2,15));
				if(levelCheck > 2)
					Item.reloadSpeed = chanceFloat(Random.Range(0.1f,0.5f));
				if(levelCheck > 4)
					Item.attackVolley = chanceInt(Random.Range(2,11));
				if(levelCheck > 6)
					Item.dropChance = chanceFloat(Random.Range(2,20));
										
				// Raw price is base 150 plus weighted stats. Example: mana 120 and def1 10, with
				// the other fields at zero, gives 150 + 12 + 10 = 172. Fractional stats are scaled
				// before the cast, so reloadSpeed 0.3 adds 15 rather than 0.
				Item.price = 150;
				Item.price += (int)Item.mana/10;
				Item.price += (int)Item.def1;
				Item.price += (int)Item.manaPerSec;
				Item.price += (int)(Item.reloadSpeed*50);
				Item.price += Item.attackVolley*2;
				Item.price += (int)Item.dropChance;
				
				
				
				
    			break;
    		case 1:
    			itemNames = new string[]{"Royal Charm","Old School Charm","Bear Skin Charm","Hunting Charm","Natural Charm","Sea Charm","Wolf Skin Charm","Black Bear Charm","Snake Eyes","Dry Corn Charm",
							"Grey Metal Charm","Charm","Order Charm","Charm Set","Wall Charm","Great Charm","Smoked Wood","Shrinked Finger","Giant Toe","Tiger Nails",
							"Compressed Wood","Oily Slime","King Charm","Nope Charm","Nails","Facial Hair","Stitched Eyes","Fish Eyes","Back Bone","Bear's Bone",
							"Used Straw","Piece of Wood","A Rock","Pebble Charm","Phantom Knife","Toad","Poisonous Flower","Rotten Apple","Apple Seeds","Charming Face",
							"Lucky Lint","Beaver Skin","Sun Charm","Rock Charm"};
    			Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 1;
    			// Health 50 to 154 is this category's guaranteed stat.
    			Item.health = Random.Range(50,155);
				
				if(levelCheck > 6)
    				Item.dropChance = chanceFloat(Random.Range(5,25));
				if(levelCheck > 5)
					Item.goldPerKill = chanceInt(Random.Range(1,4));
				if(levelCheck > 1)
					Item.healPerKill = chanceFloat(Random.Range(2,11));
				if(levelCheck > 2)
					Item.moveSpeed = chanceFloat(Random.Range(0.10f,0.20f));
				if(levelCheck > 4)
					Item.attackVolley = chanceInt(Random.Range(2,11));
				if(levelCheck > 3)
					Item.healPerHit = chanceFloat(Random.Range(1,5));

				// In (int)x*2 the cast happens before the multiply. The values cast that way here
				// come from integer ranges, so nothing is lost. moveSpeed is a fraction and is
				// multiplied first, so 0.15 adds 15.
				Item.price = 150;
				Item.price += (int)Item.health/10;
				Item.price += (int)Item.dropChance;
				Item.price += Item.goldPerKill*5;
				Item.price += (int)Item.healPerKill*2;
				Item.price += (int)(Item.moveSpeed*100);
				Item.price += Item.attackVolley*2;
				Item.price += (int)Item.healPerHit*4;
				
    			break;
    		case 2:
    			itemNames = new string[]{"Royal Amulet","Old Amulet","Bear Tooth Amulet","Claw Amulet","Wood Bark Amulet","Muddy Amulet","Wolf Fang Amulet","Grizzly Amulet","Snake Eyes Amulet","Teeth Amulet",
							"Grey Metal Amulet","Amulet","Order Amulet","Magic Amulet"," Mirror Amulet","Great Amulet","Smoked Wood Amulet","Shrinked Toe Amulet","Toe Nail Amulet","Tiger Fang Amulet",
							"Wooden Amulet","Brass Amulet","King Amulet","Copper Amulet","Pearls","Small Amulet","Wraith Eyes Amulet","Fish Head Amulet","Disk Bone Amulet","Bear's Amulet",
							"Thin Amulet","Rocky Amulet","Rock","Pebble Amulet","Phantom Amulet","Pet Amulet","Poisonous Flower Amulet","Rotten Meat Amulet","Pineapple Amulet","Chain",
							"Lucky Amulet","Beaver Eyes Amulet","Tail Amulet","Wild Grass Amulet"};
    			Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 2;
    			// Gold per kill of 1 to 3 is guaranteed here. It weighs 5 per point in the price,
    			// so it adds 5 to 15.
    			Item.goldPerKill = Random.Range(1,4);
				
				if(levelCheck > 1)
					Item.def2 = chanceFloat(Random.Range(5,15));
				if(levelCheck > 6)
    				Item.dropChance = chanceFloat(Random.Range(2,25));
				if(levelCheck > 3)
    				Item.attackSpeed = chanceFloat(Random.Range(0.1f,0.15f));
				if(levelCheck > 3)
    				Item.manaPerHit = chanceFloat(Random.Range(1,6));
				if(levelCheck > 3)
    				Item.manaPerKill = chanceFloat(Random.Range(2,12));
				if(levelCheck > 4)
					Item.attackVolley = chanceInt(Random.Range(1,11));
				
				Item.price = 150;
				Item.price += Item.goldPerKill*5;
				Item.price += (int)Item.def2;
				Item.price += (int)Item.dropChance;
				Item.price += (int)(Item.attackSpeed*100);
				Item.price += (int)Item.manaPerHit*5;
				Item.price += (int)Item.manaPerKill*2;
				Item.price += Item.attackVolley*2;
				
    			break;
    		case 3:
    			itemNames = new string[]{"Royal Ring","Old Ring","Agate Ring","Alexandrite Ring","Amethyst Ring","Black Onyx Ring","Citrine Ring","Emerald Ring","Garnet Eyed Ring","Jade Ring",
							"Lapis Lazuli Ring","Moonstone","Opal Ring","Pearl Ring"," Peridot Ring","Great Ring","Ruby Ring","Sapphire Ring","Tanzanite Ring","Topaz Ring",
							"Tourmaline Ring","Brass Ring","King Ring","Copper Ring","Turquoise Ring","Small Ring","Wraith Eyes Ring","Coral Ring","Aquamarine Ring","Quartz Ring",
							"Thin Ring","Rocky Ring","Blue Topaz Ring","Pebble Ring","Phantom Ring","Ruby Ring","Crystal Ring","Diamond Ring","Zircon Ring","Loop",
							"Lucky Ring","Olivine Ring","Lolite Ring","Golden Jubilee"};
    			Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 3;
    			// Rings always carry a cooldown reduction of 0.1 to 0.5 seconds, worth 5 to 25 in
    			// the raw price.
    			Item.reloadSpeed = Random.Range(0.1f,0.5f);
				
				if(levelCheck > 1)
					Item.def3 = chanceFloat(Random.Range(5,15));
				if(levelCheck > 3)
    				Item.healPerSec = chanceFloat(Random.Range(2,15));
				if(levelCheck > 4)
    				Item.attackSpeed = chanceFloat(Random.Range(0.1f,0.15f));
				if(levelCheck > 4)
    				Item.manaPerHit = chanceFloat(Random.Range(1,6));
				if(levelCheck > 3)
    				Item.manaPerKill = chanceFloat(Random.Range(2,12));
				// Health here goes through chanceInt, so even past level 2 it appears only one
				// time in four. Cases 1 and 4 give health outright.
				if(levelCheck > 2)
    				Item.health = chanceInt(Random.Range(50,155));
				
				Item.price = 150;
				Item.price += (int)(Item.reloadSpeed*50);
				Item.price += (int)Item.def3;
				Item.price += (int)Item.healPerSec;
				Item.price += (int)(Item.attackSpeed*100);
				Item.price += (int)Item.manaPerHit*5;
				Item.price += (int)Item.manaPerKill*2;
				Item.price += (int)Item.health/10;
				
    			break;
    		case 4:
    			itemNames = new string[]{"Royal Robe","Old Garment","Abaya","Tricivara","Black Robe","Kaftan","Senagalese Kaftan","Judge's Gown","Transparent Cape","Black Cloak",
							"Shiny Cloak","French Robe","Dragon Robe","Jubah","Cassock","Academy Robe","Ruby Robe","Light Vestment","Royal Drapes","Night Mantle",
							"Tour Robe","White Cloak","King's Mantle","Royal Vestment","Nomadic Kaftan","Jubah Hitam","Ceremony Drapes","Royal Garment","White Abaya","Jubah Sado",
							"Red Cloak","Rocky Robes","Blue Cape","Silk Cape","Ceremony Tunic","Ruby Tunic","Noble Drapes","Noble Mantle","Drapes","Tiger Robe",
							"Classy Tunic","Classy Mantle","Classy Cape","Golden Cloak"};
    			Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 4;
    			Item.health = Random.Range(50,155);
				
				
				if(levelCheck > 2)
					Item.def1 = chanceFloat(Random.Range(5,15));
				if(levelCheck > 3)
    				Item.manaPerSec = chanceFloat(Random.Range(2,15));
				if(levelCheck > 3)
    				Item.reloadSpeed = chanceFloat(Random.Range(0.1f,0.5f));
				// healPerHit is rolled as 1 to 5 and weighs 5 per point, so it adds 5 to 25 to the
				// raw price.
				if(levelCheck > 2)
					Item.healPerHit = chanceInt(Random.Range(1,6));
				if(levelCheck > 4)
					Item.goldPerKill = chanceInt(Random.Range(1,4));
				
				Item.price = 150;
				Item.price += (int)Item.health/10;
				Item.price += (int)Item.def1;
				Item.price += (int)Item.manaPerSec;
				Item.price += (int)(Item.reloadSpeed*50);
				Item.price += (int)Item.healPerHit*5;
				Item.price += Item.goldPerKill*5;
				
    			break;
    		case 5:
    			itemNames = new string[]{"Royal Pants","Old Pants","Comfy Pants","Leather Pants","Black Pants","Breeches","Mongolese Kicks","Judge's Kicksies","Transparent Bell Bottom","Black Moles",
							"Shiny Rice Bags","French Peg Tops","Skilts","Hams","Trolley Wags","Academy Pants","Canvasseens","Light Calf Clingers","Royal Bum Bags","Night Pants",
							"Smart Pants","White Kicksies","King's Kicksters","Royal Kicksies","Nomadic Pants","Over Pants","Ceremonial Pants","Bottom Kicks","White Pants","Sleep Pants",
							"Red Bermudas","Dungarees","Blue Pantaloons","Silk Pantaloons","Ceremony Pantaloons","Red Knickers","Noble Briefs","Noble Corduroys","Pedal Pushers","Tiger Chinos",
    						"Classy Pants","Classy Skilts","Silky Hams","Golden Moles"};
    			Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 5;
    			// Pants carry the largest guaranteed mana, 75 to 299, which adds 7 to 29 to the
    			// raw price.
    			Item.mana = Random.Range(75,300);
				
				if(levelCheck > 2)
					Item.def2 = chanceFloat(Random.Range(5,15));
				if(levelCheck > 3)
    				Item.moveSpeed = chanceFloat(Random.Range(0.10f,0.20f));
				if(levelCheck > 4)
    				Item.attackSpeed = chanceFloat(Random.Range(0.1f,0.15f));
				if(levelCheck > 4)
    				Item.manaPerHit = chanceFloat(Random.Range(1,6));
				if(levelCheck > 3)
    				Item.manaPerKill = chanceFloat(Random.Range(2,12));
    			if(levelCheck > 3)
    				Item.healPerKill = chanceFloat(Random.Range(2,12));
				
				Item.price = 150;
				Item.price += (int)Item.mana/10;
				Item.price += (int)Item.def2;
				Item.price += (int)(Item.moveSpeed*100);
				Item.price += (int)(Item.attackSpeed*100);
				Item.price += (int)Item.manaPerHit*5;
				Item.price += (int)Item.manaPerKill*2;
				Item.price += (int)Item.healPerKill*2;
				
    			break;
    		case 6:
    			itemNames = new string[]{"Pointe Shoe","Old Bast Shoe","Comfy Shoe","Blucher Shoe","Black Shoe","Brogue","Brogan","Cantabrian Albarcas","Chopine","Black Clog",
							"Shiny Court Shoe","French Shoe","Derby Shoe","Dori","Moccasine","Academy Shoe","Espadrille","Light Boot","Royal Galesh","Giveh",
							"Huarache","White Jumpsoles","King's Jutti","Royal Kleets","Nomadic Chappal","Sandal","Ceremonial Loafer","Bottom Mule","White Opanak","Opinga",
							"Red Oxford","Pampootie","Blue Pointinini","Silk Slippers","Ceremony Silver Shoe","Red Sneaker","Noble Slipper","Noble Sandal","Tsarouhi","Tiger Shoe",
							"Classy Winklepicker","Red Sandal","Silky Venetian","Golden Clog"};
    			Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 6;
    			// Shoes always get 0.10 to 0.30 move speed. The price counts it as 10 to 30, and
    			// the description shows it times 100.
    			Item.moveSpeed = Random.Range(0.10f,0.30f);
				
				
				if(levelCheck > 2)
					Item.def3 = chanceFloat(Random.Range(5,15));
				if(levelCheck > 3)
    				Item.healPerSec = chanceFloat(Random.Range(2,15));
				if(levelCheck > 4)
    				Item.manaPerSec = chanceFloat(Random.Range(2,15));
				if(levelCheck > 5)
    				Item.healPerHit = chanceFloat(Random.Range(1,5));
				if(levelCheck > 5)
    				Item.healPerKill = chanceFloat(Random.Range(2,12));
				
				Item.price = 150;
				Item.price += (int)(Item.moveSpeed*100);
				Item.price += (int)Item.def3;
				Item.price += (int)Item.healPerSec;
				Item.price += (int)Item.manaPerSec;
				Item.price += (int)Item.healPerHit*5;
				Item.price += (int)Item.healPerKill*2;

    			break; 
				
			
			
			//IMPACT ON ENEMY STATS
			
			
			
			
    		case 7:
    			// Unlike the gear cases, a spell's stats come from a random element and a random
    			// form, either shot or beam.
    			itemNames = new string[]{"Aluxos Braca","Maximus Sladar","Clusion Redar","Black Worchian","Extempor Blatu","Masterium Phantom","Brofist","Canta Lupur","Cho","Aluxious Gram","Abra Za","Zam Zam","Logica Maxtermus","Maxterium Logica","Externus Bladu","Acamium Gall","Esperanza Smiff","Lightiuos grain","Romanium Grande","Rasperanza Redar","Alchemium Go","Westeros fil","Bracas Alexi","Tempo Forma","No Especi","San Dan to","Galium Salium","Santau","Manti Braza","Undescra Kuasa","Spill Blaka","Illusio Grande","Hypno Grande","Frantic Trace","Logica Externus","Redar Externus","Multi Externus","Grande Magi","Bandang","Gran extranus","Ramus Tranus","Extempor Gran","Aluxio Venetian","Esperanci Go"};
    			Item.name = itemNames[Random.Range(0,itemNames.Length)];
    			Item.category = 7;
				
				// Element is 1, 2 or 3 and is stored both as the projectile's element and as its
				// impact index. generateDescription maps 1, 2 and 3 to water, fire and earth, and
				// the sprite choices below depend on it.
				int rndElement = Random.Range(1,4);
				Item.projectileElementalIndex = rndElement;
				Item.impactIndex = rndElement;
    			
				// 0 picks the shot branch and 1 picks the beam branch.
				spellType = Random.Range(0,2);
    			
				if(spellType == 0){   // SHOT
					// Shots cost 30 to 39 mana per cast.
					Item.projectileConsumeMana = Random.Range(30,40);
					
					//choose sprites
					if(rndElement == 1)
						Item.projectileIndex = Random.Range(3,6);
						
					// Each element has its own shot sprite range (3-5, 8-10, 13-15), apart from
					// the beam indexes 1-2, 6-7 and 11-12 below. Only element 2 can gain burn,
					// from level 4. The burn chance needs a one-in-four roll, but the burn damage
					// is set either way; the description shows that damage only when the chance is
					// above zero.
					if(rndElement == 2){
						Item.projectileIndex = Random.Range(8,11);
						
						if(levelCheck > 3)
							Item.impactBurnChance = chanceFloat(Random.Range(35,55));
						if(levelCheck > 3)
							Item.impactBurnDamage = Random.Range(30,45);
						
					}
						
					if(rndElement == 3)
						Item.projectileIndex = Random.Range(13,16);
						
					// Base shot values; a split below overrides the accuracy and the damage.
					Item.projectileSpeed = 5.8f;
					Item.projectileAccuracy = 0.4f;
					Item.projectileDamage = Random.Range(70,95);
					
					
					// The split count: 1 or 2 with one-in-four odds, else 0.
					int split = chanceInt(Random.Range(1,3));
					
					// A split needs both the one-in-four roll and level 5 or more. It rerolls
					// damage from 70-94 down to 30-54 in exchange for more projectiles. The
					// description shows split + 1, so split 2 reads as three projectiles.
					if(split > 0 && levelCheck > 4){
						Item.projectileSplit = split;
						Item.projectileAccuracy = 1.1f;
						Item.projectileDamage = Random.Range(30,55);
					}
					
					if(levelCheck > 6)
			    		Item.impactNovaChance = chanceFloat(Random.Range(30,45));
					
					// Nova settings are filled only when the chance roll succeeded, which can
					// first happen at level 7. The nova reuses the shot's sprite index.
					if(Item.impactNovaChance > 0){
						Item.impactNovaIndex = Item.projectileIndex; //note when user switches element, these indexes will change
						Item.impactNovaSpeed = 3.5f;
						Item.impactNovaAccuracy = 0.55f;
						Item.impactNovaDamage = Random.Range(30,45);
					}
					
					
					
					// Shot price ignores damage and mana cost: it is base 200, plus 50 per split,
					// plus the nova and burn percentages. Example: split 1, nova 40 and no burn
					// gives 290 before scaling.
					Item.price = 200;
					Item.price += Item.projectileSplit*50;
					Item.price += (int)Item.impactNovaChance;
					Item.price += (int)Item.impactBurnChance;
					
					
					
					
				}else{  // BEAM
				
					// Beams give back 15 to 24 mana per cast instead of costing mana.
					Item.projectileGenerateMana = Random.Range(15,25);
					
					Item.projectileSpeed = 6.2f;
					Item.projectileAccuracy = 0.4f;
					Item.projectileDamage = Random.Range(35,50);
					
					
					
					// chanceInt(1) turns piercing into a flag: from level 3 it is 1 one time in
					// four, else 0. A piercing beam has its damage rerolled to 30-39.
					if(levelCheck > 2)
						Item.projectilePiercing = chanceInt(1);
						
					if(Item.projectilePiercing > 0)
						Item.projectileDamage = Random.Range(30,40);
					
					
					//SPRITES
					
					if(rndElement == 1){
						if(Item.projectilePiercing == 0)
							Item.projectileIndex = 1;
						else
							Item.projectileIndex = 2;
					}
					if(rndElement == 2){
						if(Item.projectilePiercing == 0)
							Item.projectileIndex = 6;
						else
							Item.projectileIndex = 7;
					}
					if(rndElement == 3){
						if(Item.projectilePiercing == 0)
							Item.projectileIndex = 11;
						else
							Item.projectileIndex = 12;
					}
					
					
					// Stun opens from level 5 and slow from level 4. Each one, when rolled, is a
					// 35-54% chance.
					if(levelCheck > 4)
			    		Item.impactStunChance = chanceFloat(Random.Range(35,55));
			    	if(levelCheck > 3)
			    		Item.impactSlowChance = chanceFloat(Random.Range(35,55));
					
					// Beam price is base 150, plus 100 for piercing, plus the stun and slow
					// percentages. Damage and mana gain are not counted.
					Item.price = 150;
					Item.price += Item.projectilePiercing*100;
					Item.price += (int)Item.impactStunChance;
					Item.price += (int)Item.impactSlowChance;
					
				}

    			break; 
    	}
    	
		// Scaling step: price is divided by 10 (integer) and raised to 1 + 0.14*level. Example:
		// price 180, level 5 -> 18^1.7 ≈ 136. At level 0 the exponent is 1, so the price is just
		// the tenth.
		Item.price /= 10;
		// Mathf.Pow works on floats, and rounding before the cast gives the nearest integer rather
		// than a truncated one.
		Item.price = (int)Mathf.Round(Mathf.Pow(Item.price,1+(levelCheck*0.14f)));
		
    	return Item;
    }
    
    
    
    
    
    
    /// <summary>
    /// Each stat line starts with a newline and appears only when its value is above zero, in a
    /// fixed order. Even with no stats the durability line adds a line break, so the result always
    /// starts with one. F0 shows whole numbers, while the cooldown keeps one decimal.
    /// </summary>
    public static string generateDescription(item item){
        string Description = string.Empty;
		
		if (item.health > 0 )
            Description += "\nIncrease Health by: " + item.health.ToString("F0");
            
        if (item.mana > 0 )
            Description += "\nIncrease Mana By: " + item.mana.ToString("F0");
        
        if (item.def1 > 0 )
            Description += "\nWater Defense +" + item.def1.ToString("F0");
            
        if (item.def2 > 0 )
            Description += "\nFire Defense +" + item.def2.ToString("F0");
            
        if (item.def3 > 0 )
            Description += "\nEarth Defense +" + item.def3.ToString("F0");
            
        if (item.healPerSec > 0 )
            Description += "\nHeal Per Seconds: " + item.healPerSec.ToString("F0");
            
        if (item.healPerHit > 0 )
            Description += "\nHeal Per Hit: " + item.healPerHit.ToString("F0");
            
        if (item.healPerKill > 0 )
            Description += "\nHeal Per Kill: " + item.healPerKill.ToString("F0");
            
        if (item.manaPerSec > 0 )
            Description += "\nMana Per Seconds: " + item.manaPerSec.ToString("F0");
            
        if (item.manaPerHit > 0 )
            Description += "\nMana Per Hit: " + item.manaPerHit.ToString("F0");
            
        if (item.manaPerKill > 0 )
            Description += "\nMana Per Kill: " + item.manaPerKill.ToString("F0");
            
        if (item.goldPerKill > 0 )
            Description += "\nGold Per Kill: " + item.goldPerKill;
			
        if (item.dropChance > 0 )
            Description += "\nDrop Rate +" + item.dropChance.ToString("F0") + "%";
			
        // Fractional speeds are shown times 100, so 0.15 reads as +15.
        if (item.moveSpeed > 0 )
            Description += "\nMove Speed by +" + (item.moveSpeed * 100).ToString("F0");
			
        if (item.attackSpeed > 0 )
            Description += "\nAttack Speed +" + (item.attackSpeed * 100).ToString("F0");
			
        if (item.attackVolley > 0 )
            Description += "\nAttacks Per Volley +" + item.attackVolley;
			
        if (item.reloadSpeed > 0 )
            Description += "\nReduce Cooldown by: " + item.reloadSpeed.ToString("F1") + " Secs";

        // Element values 1, 2 and 3 name water, fire and earth; any other value adds no line.
        if(item.projectileElementalIndex == 1)
			Description += "\nWater Element";
		
		if(item.projectileElementalIndex == 2)
			Description += "\nFire Element";
		
		if(item.projectileElementalIndex == 3)
			Description += "\nEarth Element";
		
		if(item.projectileDamage > 0)
			Description += "\nDamage: " + item.projectileDamage.ToString("F0");
		
		if(item.projectileConsumeMana > 0)
			Description += "\nCasting Consumes " + item.projectileConsumeMana.ToString("F0") + " Mana";
		
		if(item.projectileGenerateMana > 0)
			Description += "\nCasting Generates " + item.projectileGenerateMana.ToString("F0") + " Mana";

		if(item.projectilePiercing > 0)
			Description += "\nPierces Through Enemies";
			
		// The split count is the number of extra projectiles, so a split of 1 reads as Splits Into
		// 2.
		if(item.projectileSplit > 0)
			Description += "\nSplits Into " + (item.projectileSplit+1) + " Projectiles";
		
		// The nova and burn damage lines are gated on their chance, not on their damage, so a
		// damage rolled without a chance stays hidden.
		if(item.impactNovaChance > 0)
			Description += "\n" + item.impactNovaChance.ToString("F0") + "% Chance To Cast Nova";
			
		if(item.impactNovaChance > 0)
			Description += "\nNova Damage: " + item.impactNovaDamage.ToString("F0");
		
		if(item.impactStunChance > 0)
			Description += "\n" + item.impactStunChance.ToString("F0") + "% Chance To Inflict Stun";
		
		if(item.impactSlowChance > 0)
			Description += "\n" + item.impactSlowChance.ToString("F0") + "% Chance To Slow Enemy";

		if(item.impactBurnChance > 0)
			Description += "\n" + item.impactBurnChance.ToString("F0") + "% Chance To Cause Burn";
		
		if(item.impactBurnChance > 0)
			Description += "\nBurn Damage: " + item.impactBurnDamage.ToString("F0");
						
		// Durability is always appended after a blank line, so the string is never empty.
		Description += "\n\nDurability: " + item.durability;
		
        return Description;
    }
}
