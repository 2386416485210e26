// The game's scenes, built in code as the scene files would hold them: objects named after the
// scripts' fields, components added and public fields set as an editor sets them. Prefabs are plain
// objects kept under an inactive "Prefabs" object. Art is blank: a sprite is a name.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// These are the indexes Program's scene command accepts, and any other number is refused with
	/// this list printed. Build adds objects only for 0, 1, 2 and 7.
	/// </summary>
	public static readonly int[] Built = { 0, 1, 2, 6, 7 };

	public static void Register () {
		// Program.Main calls this before it loads scene 0.
		SceneManager.sceneBuilder = Build;
	}

	public static void Build (int index) {
		if (index == 0)
			Menu ();
		else if (index == 1)
			HomeBase ();
		else if (index == 2)
			InventoryScene ();
		else if (index == 7)
			Battle ();
		// Scene 6, the store, holds only the Purchaser's page, which is kept from scene 0.
	}

	/// <summary>
	/// Every helper below creates its objects through here. With a null parent the object is a
	/// scene root. Passing false makes the object, and everything later parented under it, inactive
	/// in the hierarchy. Program's show skips an inactive object together with all of its children.
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		if (parent != null)
			g.transform.SetParent (parent.transform);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// The text defaults to empty, so show prints the object's name followed by an empty quoted
	/// pair.
	/// </summary>
	static Text Txt (string name, GameObject parent, string text = "") {
		Text t = Obj (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static Image Img (string name, GameObject parent) {
		return Obj (name, parent).AddComponent<Image> ();
	}

	// Three buttons of a list, each an Image with a "Name" Text.
	static GameObject[] ListButtons (string name, GameObject list, out Text[] names) {
		// names[i] is always the Name Text under buttons[i], so callers label each button by the
		// same index. Called with BuildButton, it makes BuildButton0, BuildButton1 and
		// BuildButton2.
		var buttons = new GameObject[3];
		names = new Text[3];
		for (int i = 0; i < 3; i++) {
			buttons [i] = Img (name + i, list).gameObject;
			names [i] = Txt ("Name", buttons [i]);
		}
		return buttons;
	}

	static Sprite[] Sprites (string name, int count) {
		// Sprites("Element", 4) gives sprites named Element0 to Element3, and a count of 0 gives
		// an empty array.
		return Enumerable.Range (0, count).Select (i => new Sprite (name + i)).ToArray ();
	}

	static void Particles (StatusParticle s) {
		s.burning = Obj ("Burning", s.gameObject).AddComponent<ParticleSystem> ();
		s.stun = Obj ("Stun", s.gameObject).AddComponent<ParticleSystem> ();
		s.slow = Obj ("Slow", s.gameObject).AddComponent<ParticleSystem> ();
		s.manaburn = Obj ("ManaBurn", s.gameObject).AddComponent<ParticleSystem> ();
	}

	static GameObject Enemy (string name, GameObject parent) {
		GameObject e = Obj (name, parent);
		e.tag = "Enemy";
		e.AddComponent<AI> ();
		e.AddComponent<CharMove> ();
		e.AddComponent<CharCombat> ();
		// This makes CharHealth read health and armour from GameSetting.Characters[1], which in
		// Battle is the 120-health enemy with armour {0, 20, 0, 20}. A 40-damage water hit
		// (element 1) then costs 40 - 40 * 20 / 100 = 32 health, while a fire hit costs its full
		// amount.
		e.AddComponent<CharHealth> ().characterSetting = 1;
		Particles (e.AddComponent<StatusParticle> ());
		e.AddComponent<Animator> ();
		e.AddComponent<Collider> ();
		Obj ("HealthBar", e).AddComponent<healthbar> ();
		return e;
	}

	static void Menu () {
		Obj ("Menu").AddComponent<MenusBehaviour> ();
		Obj ("MenuSound").AddComponent<MenuSound> ();
		var p = Obj ("Purchaser").AddComponent<Purchaser> ();
		// StorePage holds both upgrade buttons and GreyPanel, and GreyPanel holds the wait notice
		// and Window. The WindowText under Window is assigned to no field.
		p.child = Obj ("StorePage", p.gameObject);
		p.upgrade1Button = Obj ("Upgrade1Button", p.child);
		p.upgrade2Button = Obj ("Upgrade2Button", p.child);
		p.GreyPanel = Obj ("GreyPanel", p.child);
		p.pleaseWait = Obj ("PleaseWait", p.GreyPanel);
		p.window = Obj ("Window", p.GreyPanel);
		Txt ("WindowText", p.window);
	}

	static void HomeBase () {
		// This is the inactive holder for templates. The three enemies and the three buildings are
		// made under it, so show lists none of them.
		GameObject prefabs = Obj ("Prefabs", null, false);
		// The order matters for the portals below: enemies[0] becomes the melee prefab, [1] the
		// archer and [2] the mage.
		GameObject[] enemies = { Enemy ("Brute", prefabs), Enemy ("Archer", prefabs), Enemy ("Mage", prefabs) };
		// These are single objects shared by several windows. The gold Text goes to BuildingWindow
		// and the gems Text to GateWindow. The canvas and camera go to BuildingWindow,
		// structureWindow and LevelProperties, and the podium to the first two.
		Text gold = Txt ("Gold", null), gems = Txt ("Gems", null);
		GameObject canvas = Obj ("SecondaryCanvas"), cam = Obj ("SecondaryCamera");
		Transform podium = Obj ("Podium").transform;

		var alert = Obj ("AttackAlert").AddComponent<AttackAlert> ();
		alert.underAttackPanel = Obj ("UnderAttackPanel", alert.gameObject);
		alert.failedDefensePanel = Obj ("FailedDefensePanel", alert.gameObject);
		alert.MoneyLost = Txt ("MoneyLost", alert.failedDefensePanel);
		alert.SucceedDefensePanel = Obj ("SucceedDefensePanel", alert.gameObject);
		alert.GemGained = Txt ("GemGained", alert.SucceedDefensePanel);

		var list = Obj ("BuildingList").AddComponent<BuildingList> ();
		// The templates are listed Forge, Tower, Shrine, with the same names in the same order as
		// buildingStats below.
		list.Buildings = new [] { Obj ("Forge", prefabs), Obj ("Tower", prefabs), Obj ("Shrine", prefabs) };

		var bw = Obj ("BuildingWindow").AddComponent<BuildingWindow> ();
		bw.goldCollected = gold;
		bw.secondaryCanvas = canvas;
		bw.secondaryCamera = cam;
		bw.podium = podium;
		bw.buildingListPanel = Obj ("BuildingListPanel", bw.gameObject).GetComponent<RectTransform> ();
		// The out argument fills buttonNames, so buttonNames[i] is the label of buttons[i].
		bw.buttons = ListButtons ("BuildButton", bw.buildingListPanel.gameObject, out bw.buttonNames);
		bw.buildingName = Txt ("BuildingName", bw.gameObject);
		bw.BuildingDescription = Txt ("BuildingDescription", bw.gameObject);
		bw.cost = Txt ("Cost", bw.gameObject);
		bw.buildButton = Obj ("BuildButton", bw.gameObject);
		bw.notEnoughGoldPopup = Obj ("NotEnoughGoldPopup", bw.gameObject);
		bw.BuiltWindow = Obj ("BuiltWindow");
		bw.BuildingList = list.gameObject;
		bw.buildingStats = new [] {
			new buildingProperties { Name = "Forge", description = "Smelts ore into bars.", description2 = "Needs a smith.", description3 = "Output: 5 bars a day", description4 = "Upkeep: 1 gold", Cost = 100 },
			new buildingProperties { Name = "Tower", description = "Guards the gate road.", description2 = "Needs an archer.", description3 = "Range: 30", description4 = "Upkeep: 2 gold", Cost = 250 },
			new buildingProperties { Name = "Shrine", description = "Heals the wounded.", description2 = "Needs a priest.", description3 = "Healing: 10 a minute", description4 = "Upkeep: 3 gold", Cost = 400 },
		};

		var sw = Obj ("StructureWindow").AddComponent<structureWindow> ();
		sw.secondaryCanvas = canvas;
		sw.secondaryCamera = cam;
		sw.podium = podium;
		// The two windows point at each other: sw.BuildingWindow is set here, and
		// bw.structureWindow is set just after sw is filled in.
		sw.BuildingWindow = bw;
		sw.destroyedWindow = Obj ("DestroyedWindow");
		sw.confirmDestroyWindow = Obj ("ConfirmDestroyWindow", sw.gameObject);
		sw.buildingName = Txt ("StructureName", sw.gameObject);
		sw.BuildingDescription = Txt ("StructureDescription", sw.gameObject);
		bw.structureWindow = sw.gameObject;

		for (int n = 1; n <= 2; n++) {
			// LandSlot1 stands at x 10 and LandSlot2 at x 20 (n * 10). Both share the same two
			// windows and differ only in LandSlotNum and position.
			var lot = Obj ("LandSlot" + n).AddComponent<BuildingProbe> ();
			lot.BuildingWindow = bw.gameObject;
			lot.structureWindow = sw.gameObject;
			lot.LandSlotNum = n;
			lot.transform.position = new Vector3 (n * 10, 0, 0);
			Obj ("Marker", lot.gameObject);
		}
		// TowerLot shares LandSlotNum 1 with LandSlot1, but as a TowerProbe it points at the
		// BuildingList rather than at the windows.
		var tower = Obj ("TowerLot").AddComponent<TowerProbe> ();
		tower.buildingList = list.gameObject;
		tower.LandSlotNum = 1;
		Obj ("Marker", tower.gameObject);

		var gw = Obj ("GateWindow").AddComponent<GateWindow> ();
		gw.costText = Txt ("Cost", gw.gameObject);
		gw.gemsCollected = gems;
		gw.notEnoughGemPopup = Obj ("NotEnoughGemPopup", gw.gameObject);
		gw.areaUnlocked = Obj ("AreaUnlocked");
		for (int n = 1; n <= 2; n++) {
			// Gate1 costs 5 and has LevelUnlocked 2, while Gate2 costs 20 and has 3. Both share
			// the one GateWindow and its gem Text.
			var gate = Obj ("Gate" + n).AddComponent<GateProbe> ();
			gate.gateWindow = gw.gameObject;
			gate.gateNum = n;
			gate.unlockCost = n == 1 ? 5 : 20;
			gate.LevelUnlocked = n == 1 ? 2 : 3;
		}

		var cw = Obj ("ConversationWindow").AddComponent<ConversationWindow> ();
		cw.conversationName = Txt ("Speaker", cw.gameObject);
		cw.conversationText = Txt ("Line", cw.gameObject);
		var npc = Obj ("NPC").AddComponent<ConversationProbe> ();
		npc.conversationWindow = cw.gameObject;
		// Each converse array alternates speaker and line, matching the window's Speaker and Line
		// Texts. Four conversations are given, at indexes 0 to 3.
		npc.levelConversation = new [] {
			new Conversations { converse = new [] { "Elder", "Welcome home.", "Elder", "Build on the empty lots with your gold." } },
			new Conversations { converse = new [] { "Elder", "The portal leads to battle.", "Elder", "Bring back gems." } },
			new Conversations { converse = new [] { "Elder", "The east gate is open.", "Elder", "Stronger foes wait there." } },
			new Conversations { converse = new [] { "Elder", "Both gates are open.", "Elder", "Guard the town hall." } },
		};
		// This uses the same speaker-then-line layout as the level conversations.
		npc.underAttackConverse = new [] { "Guard", "The town hall is under attack!", "Guard", "Take the town hall portal." };

		var lp = Obj ("LevelProperties").AddComponent<LevelProperties> ();
		lp.Battlebutton = Obj ("BattleButton", lp.gameObject);
		lp.secondaryCanvas = canvas;
		lp.SecondaryCam = cam;
		lp.rectPanelListing = Obj ("EnemyList", lp.gameObject).GetComponent<RectTransform> ();
		// The out argument fills lp.text, so lp.text[i] labels enemyButton[i].
		lp.enemyButton = ListButtons ("EnemyButton", lp.rectPanelListing.gameObject, out lp.text);
		lp.ElementBG = Img ("ElementBG", lp.gameObject);
		lp.elements = Sprites ("Element", 4);
		lp.gemReward = Txt ("GemReward", lp.gameObject);
		lp.EnemyStats = Txt ("EnemyStats", lp.gameObject);
		lp.enemiesPos = Obj ("EnemyPodium").transform;

		// Both portals get the same settings except that only TownHallPortal has isTownHall and
		// isBaseMap true. Program's enter command without a third name passes the collider of the
		// object tagged Player, so "enter BattlePortal" sends OnTriggerEnter to this portal's
		// components.
		foreach (string portal in new [] { "BattlePortal", "TownHallPortal" }) {
			GameObject g = Obj (portal);
			var bp = g.AddComponent<BattleProbe> ();
			bp.BattleWindow = lp.gameObject;
			bp.isTownHall = portal == "TownHallPortal";
			var lr = g.AddComponent<LevelRandomizer> ();
			lr.isBaseMap = bp.isTownHall;
			lr.Level = 2;
			lr.enemyTypeCount = 3;
			// Each prefab array holds one inactive template, so every enemy type has a single
			// choice.
			lr.MeleePrefab = new [] { enemies [0] };
			lr.ArcherPrefab = new [] { enemies [1] };
			lr.MagePrefab = new [] { enemies [2] };
		}

		// The tag and Collider give Program's enter and exit commands, which fall back to
		// FindWithTag("Player"), a collider to pass.
		GameObject player = Obj ("Player");
		player.tag = "Player";
		player.AddComponent<Collider> ();
	}

	static CompareItem Compare (string name, GameObject parent) {
		var c = Obj (name, parent).AddComponent<CompareItem> ();
		c.itemName = Txt ("ItemName", c.gameObject);
		c.itemDescription = Txt ("ItemDescription", c.gameObject);
		c.compareSpellSwitch = Obj ("SpellSwitch", c.gameObject);
		// No field holds this Image. CompareItem.compareWindow looks it up with
		// FindChild("itemIcon"), so the name must match exactly.
		Img ("itemIcon", c.gameObject);
		return c;
	}

	static InventoryButton Button (string name, GameObject parent, GameObject panel) {
		var b = Obj (name, parent).AddComponent<InventoryButton> ();
		// In InventoryScene every inventory button, the vendor's included, is given the popup as
		// its panel.
		b.panel = panel;
		return b;
	}

	// A slot: child 0 is the highlight that the buttons colour, then the icon, the name and the
	// equipped mark.
	static GameObject Slot (string name, GameObject parent, GameObject panel, out Image icon, out Text itemName) {
		GameObject s = Obj (name, parent);
		Img ("Highlight", s);
		s.AddComponent<InventoryButton> ().panel = panel;
		icon = Img ("Icon", s);
		itemName = Txt ("Name", s);
		return s;
	}

	static void InventoryScene () {
		var il = Obj ("InventoryListing").AddComponent<InventoryListing> ();
		GameObject g = il.gameObject;
		il.ConnectionErrorPopup = Obj ("ConnectionErrorPopup", g);
		il.connectionPanel = Obj ("ConnectionPanel", g);
		il.gold = Txt ("Gold", g);
		il.gem = Txt ("Gems", g);
		il.loots = Txt ("Loots", g);
		il.lootButton = Img ("LootButton", g);
		// Both sprite arrays are also handed to the vendor below, so the two components index the
		// same sprites. spriteCategory holds eight, matching item categories 0 to 7.
		il.elementSpriteBG = Sprites ("ElementBG", 4);
		il.spriteCategory = Sprites ("Category", 8);
		il.lootWindow = Obj ("LootWindow", g);
		il.lootName = Txt ("LootName", il.lootWindow);
		il.lootDescription = Txt ("LootDescription", il.lootWindow);
		il.lootImage = Img ("LootIcon", il.lootWindow);
		il.lootElementBG = Img ("LootElementBG", il.lootWindow);
		il.playerProfile = Txt ("PlayerProfile", g);
		il.inventorySpace = Txt ("InventorySpace", g);
		il.ItemBreakNotif = Obj ("ItemBreakNotice", g);
		il.ItemBreakText = Txt ("ItemBreakText", il.ItemBreakNotif);

		// The chained assignment sets popupPanel and keeps the same object in popup, which each
		// Button and Slot below takes as its panel.
		GameObject popup = il.popupPanel = Obj ("PopupPanel", g);
		il.popupItemName = Txt ("ItemName", popup);
		Img ("itemIcon", popup);
		il.popupItemDescription = Txt ("ItemDescription", popup);
		il.popupElementBG = Img ("ElementBG", popup);
		il.equipButton = Button ("EquipButton", popup, popup).gameObject;
		il.unequipButton = Button ("UnequipButton", popup, popup).gameObject;
		Button ("SellButton", popup, popup);
		Button ("CompareButton", popup, popup);
		Button ("CloseButton", popup, popup);
		il.sellPopup = Obj ("SellPopup", popup);
		il.sellText = Txt ("SellText", il.sellPopup);
		Button ("ConfirmSell", il.sellPopup, popup);
		il.repairPopup = Obj ("RepairPopup", popup);
		il.repairTokenButtonText = Txt ("RepairTokenText", il.repairPopup);
		il.repairButtonAds = Obj ("RepairAdButton", il.repairPopup);
		il.comparePanel = Compare ("ComparePanel", g).gameObject;

		il.equipmentPanel = Obj ("EquipmentPanel", g);
		il.spellPanel = Obj ("SpellPanel", g);
		// Sort0 to Sort6 go under EquipmentPanel, and Sort7, the last of eight, under SpellPanel.
		// Each gets an Icon and a Durability Text.
		il.sortButtons = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			il.sortButtons [i] = Obj ("Sort" + i, i < 7 ? il.equipmentPanel : il.spellPanel);
			Img ("Icon", il.sortButtons [i]);
			Txt ("Durability", il.sortButtons [i]);
		}

		il.inventoryPanel = Obj ("ItemList", g).GetComponent<RectTransform> ();
		// The four arrays run in parallel over 100 slots, Item0 to Item99, and itemIcons[i],
		// itemNames[i] and equippedIcon[i] all lie under itemButtons[i].
		il.itemButtons = new GameObject[100];
		il.itemIcons = new Image[100];
		il.itemNames = new Text[100];
		il.equippedIcon = new GameObject[100];
		for (int i = 0; i < 100; i++) {
			il.itemButtons [i] = Slot ("Item" + i, il.inventoryPanel.gameObject, popup, out il.itemIcons [i], out il.itemNames [i]);
			il.equippedIcon [i] = Obj ("Equipped", il.itemButtons [i]);
		}

		// The vendor's own buttons come first, so that their Start hides the window before the
		// slots in it start.
		var vendor = Obj ("ItemVendor").AddComponent<ItemVendor> ();
		il.IVendor = vendor;
		GameObject vw = Obj ("VendorWindow");
		Button ("CloseVendor", vw, popup).VendorWindow = vw;
		// VendorButton sits in the listing rather than in the vendor window, yet it and
		// CloseVendor are both given that window.
		Button ("VendorButton", g, popup).VendorWindow = vw;
		Button ("BuyButton", vw, popup);
		// The vendor shares the listing's gold Text and sprite arrays instead of having its own.
		vendor.Gold = il.gold;
		vendor.spriteCategory = il.spriteCategory;
		vendor.elementSpriteBG = il.elementSpriteBG;
		vendor.itemRefreshText = Txt ("RefreshText", vw);
		vendor.refreshPopup = Obj ("RefreshPopup", vw);
		// This Text and the ad button are InventoryListing fields even though they lie under the
		// vendor's RefreshPopup.
		il.refreshTokenButtonText = Txt ("RefreshTokenText", vendor.refreshPopup);
		il.refreshButtonAds = Obj ("RefreshAdButton", vendor.refreshPopup);
		vendor.insufficientPopup = Obj ("InsufficientPopup", vw);
		// vendorCard and statPanel are the same object.
		vendor.vendorCard = vendor.statPanel = Obj ("VendorCard", vw);
		vendor.statName = Txt ("StatName", vendor.vendorCard);
		Img ("itemIcon", vendor.vendorCard);
		vendor.statDescription = Txt ("StatDescription", vendor.vendorCard);
		vendor.lootElementBG = Img ("ElementBG", vendor.vendorCard);
		vendor.Pricetext = Txt ("Price", vendor.vendorCard);
		vendor.compareWindow = Compare ("VendorCompare", vw);
		vendor.vendorCompare = vendor.compareWindow.gameObject;
		vendor.inventoryPanel = Obj ("VendorList", vw).GetComponent<RectTransform> ();
		// There are twenty slots, Vendor0 to Vendor19, the same count as the stock
		// Inventory.NewVendorList saves.
		vendor.itemButtons = new GameObject[20];
		vendor.itemIcons = new Image[20];
		vendor.itemNames = new Text[20];
		for (int i = 0; i < 20; i++)
			vendor.itemButtons [i] = Slot ("Vendor" + i, vendor.inventoryPanel.gameObject, popup, out vendor.itemIcons [i], out vendor.itemNames [i]);
	}

	static StatsAndAttributes Character (float health, float[] armour, params spellLoadouts[] loadouts) {
		// StatsAndAttributes starts both lists empty. After AddRange, ElementalArmor holds exactly
		// the given percents by element index, and LoadOuts holds the given spells in order.
		var c = new StatsAndAttributes { MaxHealth = health };
		c.ElementalArmor.AddRange (armour);
		c.LoadOuts.AddRange (loadouts);
		return c;
	}

	static void Battle () {
		GameObject prefabs = Obj ("Prefabs", null, false);
		var db = Obj ("Projectile_DB").AddComponent<Projectile_DB> ();
		// There are sixteen projectile templates, and only Projectile0 is melee. The loadouts
		// below use projectile indexes 0, 4, 7, 8 and 13 and nova index 10, all below 16.
		db.ProjectileObjs = new GameObject[16];
		for (int i = 0; i < 16; i++) {
			db.ProjectileObjs [i] = Obj ("Projectile" + i, prefabs);
			db.ProjectileObjs [i].AddComponent<ProjectileProperty> ().MeleeProjectile = i == 0;
			db.ProjectileObjs [i].AddComponent<Rigidbody> ();
			db.ProjectileObjs [i].AddComponent<Collider> ();
		}
		// There are four impact templates, each with timeToLive 1, and the loadouts use impact
		// indexes 0 to 3.
		db.ImpactObjs = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			db.ImpactObjs [i] = Obj ("Impact" + i, prefabs);
			db.ImpactObjs [i].AddComponent<ImpactProperty> ().timeToLive = 1;
		}

		// Characters[0] is the player and Characters[1] the enemy. The player's CharHealth keeps
		// characterSetting 0 while Enemy sets 1, and Program's fire tags a cast from character 0
		// as PlayerProjectile.
		var gs = Obj ("GameSetting").AddComponent<GameSetting> ();
		// This starts inactive, and GameSetting.PlayerDie turns it on.
		gs.gameOverPanel = Obj ("GameOver", null, false);
		// The player: 0 melee, 1 a water shot that stuns and slows, 2 a piercing fire beam that
		// burns, 3 an earth shot that casts a nova.
		gs.Characters.Add (Character (300, new float[] { 0, 10, 10, 10 },
			new spellLoadouts { projectileIndex = 0, impactIndex = 0, projectileSpeed = 10, ProjectileDamage = 30 },
			new spellLoadouts { projectileIndex = 4, impactIndex = 1, elementalIndex = 1, projectileSpeed = 5.8f, projectileAccuracy = 0.4f, ProjectileDamage = 40, consumeMana = 30, stunChance = 100, slowChance = 100 },
			new spellLoadouts { projectileIndex = 7, impactIndex = 2, elementalIndex = 2, projectileSpeed = 6.2f, ProjectileDamage = 35, generateMana = 20, Piercing = true, burnChance = 100, burnDamage = 20 },
			new spellLoadouts { projectileIndex = 13, impactIndex = 3, elementalIndex = 3, projectileSpeed = 5.8f, ProjectileDamage = 50, NovaChance = 100, NovaIndex = 10, NovaSpeed = 3.5f, NovaAccuracy = 0.55f, NovaDamage = 30 }));
		// An enemy weak against fire, whose fire shot burns mana, stuns and slows.
		gs.Characters.Add (Character (120, new float[] { 0, 20, 0, 20 },
			new spellLoadouts { projectileIndex = 8, impactIndex = 2, elementalIndex = 2, projectileSpeed = 3, ProjectileDamage = 45, ManaBurn = 30, stunChance = 100, slowChance = 100 }));

		var ws = Obj ("WaypointSystem").AddComponent<WaypointSystem> ();
		ws.Spawners = new [] { Obj ("Spawner1", ws.gameObject), Obj ("Spawner2", ws.gameObject) };
		ws.waypoints = new [] { Obj ("Waypoint1", ws.gameObject).transform, Obj ("Waypoint2", ws.gameObject).transform, Obj ("Waypoint3", ws.gameObject).transform };
		// The loop walks every child of WaypointSystem, so all five markers, both spawners and the
		// three waypoints, get a MeshRenderer.
		foreach (Transform marker in ws.transform)
			marker.gameObject.AddComponent<MeshRenderer> ();

		GameObject hall = Obj ("TownHall");
		hall.AddComponent<TownHall> ().gameSetting = gs;
		hall.AddComponent<Collider> ();
		GameObject wall = Obj ("Wall");
		wall.tag = "Level";
		wall.AddComponent<Collider> ();

		// CharCombat and PlayerControls share this one Text. Each display method overwrites it, so
		// it shows only the latest of Mana Burned, Stunned or Slowed.
		Text status = Txt ("StatusText", null);
		GameObject player = Obj ("Player");
		player.tag = "Player";
		// characterSetting stays 0, so this takes 300 health and armour {0, 10, 10, 10} from
		// Characters[0]. The enemy's 45-damage fire shot costs it 45 - 4.5 = 40.5 health.
		player.AddComponent<CharHealth> ();
		var combat = player.AddComponent<CharCombat> ();
		combat.CurrentMana = 100;
		combat.statusText = status;
		player.AddComponent<PlayerControls> ().statusText = status;
		Particles (player.AddComponent<StatusParticle> ());
		player.AddComponent<Animator> ();
		player.AddComponent<Collider> ();

		// The inactive Brute template stays under Prefabs, and its placed copy at z 10 is renamed
		// Enemy for Program's commands. For example, "fire 0 2 Enemy" casts the player's 35-damage
		// fire beam, leaving the 120-health enemy at 85.
		Object.Instantiate (Enemy ("Brute", prefabs), new Vector3 (0, 0, 10), Quaternion.identity).name = "Enemy";
	}
}
