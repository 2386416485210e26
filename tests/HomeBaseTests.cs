/*
 * Plays home-base scene 1 through host commands and checks the results in saved keys, shown
 * objects and UI text. Tests seed PlayerPrefs and then Load, so the scene starts from that state.
 * They then drive it with enter, exit, click and wait, and read back what was saved. A new
 * base-class instance clears objects and keys before each test, so no test sees another's saves.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeBaseTests : GameTest {

	/// <summary>
	/// A lot is free while its first child, the marker, is active; building hides the marker and
	/// destroying shows it again.
	/// </summary>
	static bool MarkerShown (string lot) {
		return Obj (lot).transform.GetChild (0).gameObject.activeSelf;
	}

	[Fact]
	public void TheAttackAlertReportsTheSavedAttack () {
		Load (1);
		Assert.False (Shown ("UnderAttackPanel") || Shown ("FailedDefensePanel") || Shown ("SucceedDefensePanel"));
		PlayerPrefs.SetInt ("UnderAttack", 0);
		Load (1);
		Assert.True (Shown ("UnderAttackPanel"));
		Assert.True (PlayerPrefs.HasKey ("UnderAttack"));
		foreach (int failed in new [] { 1, 2 }) {
			PlayerPrefs.SetInt ("UnderAttack", failed);
			PlayerPrefs.SetInt ("playerGoldPending", 70);
			Load (1);
			Assert.True (Shown ("FailedDefensePanel") && !Shown ("UnderAttackPanel"));
			Assert.Equal ("70", Get<Text> ("MoneyLost").text);
			Assert.False (PlayerPrefs.HasKey ("UnderAttack") || PlayerPrefs.HasKey ("playerGoldPending"));
		}
		PlayerPrefs.SetInt ("UnderAttack", 3);
		PlayerPrefs.SetInt ("playerGemPending", 9);
		Load (1);
		Assert.True (Shown ("SucceedDefensePanel"));
		Assert.Equal ("9", Get<Text> ("GemGained").text);
		Assert.False (PlayerPrefs.HasKey ("UnderAttack") || PlayerPrefs.HasKey ("playerGemPending"));
	}

	[Fact]
	public void BuildingOnAnEmptyLotSpendsGoldAndSpawnsTheBuilding () {
		PlayerPrefs.SetInt ("GameLevel", 2);
		PlayerPrefs.SetInt ("playerGold", 300);
		Load (1);
		var window = Get<BuildingWindow> ("BuildingWindow");
		Run ("enter LandSlot1");
		Assert.True (Shown ("BuildButton0") && Shown ("BuildButton1") && !Shown ("BuildButton2"));
		Assert.Equal ("Tower", window.buttonNames [1].text);
		Assert.Equal (190, window.buildingListPanel.sizeDelta.y);
		// Selecting 0 then 1 moves the choice: button 1 turns red, button 0 goes back to white,
		// and the Forge preview gives way to a Tower preview.
		Run ("click BuildingWindow selectBuilding 0");
		Run ("click BuildingWindow selectBuilding 1");
		Assert.Equal ("Tower", window.buildingName.text);
		Assert.Equal ("Guards the gate road.\nNeeds an archer.\n\nRange: 30\n\nUpkeep: 2 gold", window.BuildingDescription.text);
		Assert.Equal ("250", window.cost.text);
		Assert.Equal (Color.red, window.buttons [1].GetComponent<Image> ().color);
		Assert.Equal (Color.white, window.buttons [0].GetComponent<Image> ().color);
		Assert.Equal (0, Count ("Forge(Clone)"));
		Transform preview = Obj ("Tower(Clone)").transform;
		float angle = preview.eulerAngles.y;
		Engine.Frame ();
		// The preview turns 0.25 degrees a frame; comparing to 3 decimal places lets float error
		// pass.
		Assert.Equal (angle + 0.25f, preview.eulerAngles.y, 3);

		// Building saves the Tower's index 1 under the lot's key, places the Tower at the lot's x
		// and swaps the build window for the structure window. After leaving, one Tower remains,
		// with no preview beside it.
		Run ("click BuildingWindow build");
		Assert.Equal (50, PlayerPrefs.GetInt ("playerGold"));
		Assert.Equal ("50", Get<Text> ("Gold").text);
		Assert.Equal (1, PlayerPrefs.GetInt ("LandSlot1"));
		Assert.Contains (Engine.objects, g => g.name == "Tower(Clone)" && g.transform.position.x == Obj ("LandSlot1").transform.position.x);
		Assert.False (MarkerShown ("LandSlot1"));
		Assert.True (Shown ("BuiltWindow") && Shown ("StructureWindow") && !Shown ("BuildingWindow"));
		Assert.Equal ("Tower", Get<Text> ("StructureName").text);
		Run ("exit LandSlot1");
		Assert.False (Shown ("StructureWindow") || Shown ("SecondaryCanvas"));
		Assert.Equal (1, Count ("Tower(Clone)"));
	}

	[Fact]
	public void WithoutEnoughGoldNothingIsSpentOrSaved () {
		PlayerPrefs.SetInt ("GameLevel", 3);
		PlayerPrefs.SetInt ("playerGold", 399);
		Load (1);
		Run ("enter LandSlot2");
		Run ("click BuildingWindow selectBuilding 2");
		Run ("click BuildingWindow build");
		Assert.True (Shown ("NotEnoughGoldPopup") && Shown ("BuildingWindow"));
		Assert.Equal (399, PlayerPrefs.GetInt ("playerGold"));
		Assert.False (PlayerPrefs.HasKey ("LandSlot2"));
		Assert.True (MarkerShown ("LandSlot2"));
		Run ("exit LandSlot2");
		Assert.False (Shown ("BuildingWindow"));
		Assert.Equal (0, Count ("Shrine(Clone)"));
	}

	[Fact]
	public void SavedBuildingsComeBackOnLoad () {
		PlayerPrefs.SetInt ("LandSlot1", 2);
		Load (1);
		Assert.Equal (2, Count ("Shrine(Clone)"));
		Assert.False (MarkerShown ("LandSlot1") || MarkerShown ("TowerLot"));
		Assert.True (MarkerShown ("LandSlot2"));
	}

	[Fact]
	public void DestroyingAStructureFreesTheLot () {
		PlayerPrefs.SetInt ("LandSlot2", 0);
		Load (1);
		Run ("enter LandSlot2");
		Assert.Equal ("Forge", Get<Text> ("StructureName").text);
		Assert.StartsWith ("Smelts ore into bars.\n", Get<Text> ("StructureDescription").text);
		Assert.Equal (2, Count ("Forge(Clone)"));
		Run ("click StructureWindow DestroyStructure");
		Assert.False (PlayerPrefs.HasKey ("LandSlot2"));
		Assert.Equal (0, Count ("Forge(Clone)"));
		Assert.True (MarkerShown ("LandSlot2"));
		Assert.True (Shown ("DestroyedWindow") && Shown ("BuildingWindow") && !Shown ("StructureWindow"));
		Assert.Equal ("This lot is empty", Get<Text> ("BuildingName").text);
		Assert.False (Shown ("BuildButton0"));
	}

	[Fact]
	public void UnlockingGatesSpendsGemsAndOnlyRaisesTheLevel () {
		PlayerPrefs.SetInt ("playerGem", 4);
		Load (1);
		var window = Get<GateWindow> ("GateWindow");
		Run ("enter Gate1");
		Assert.Equal ("5", window.costText.text);
		Run ("click GateWindow unlock");
		Assert.True (Shown ("NotEnoughGemPopup"));
		Assert.Equal (4, PlayerPrefs.GetInt ("playerGem"));
		Assert.False (PlayerPrefs.HasKey ("Gate1") || PlayerPrefs.HasKey ("GameLevel"));

		PlayerPrefs.SetInt ("playerGem", 30);
		Run ("exit Gate1");
		Run ("enter Gate2");
		Run ("click GateWindow unlock");
		Assert.Equal (10, PlayerPrefs.GetInt ("playerGem"));
		Assert.Equal ("10", Get<Text> ("Gems").text);
		Assert.Equal (1, PlayerPrefs.GetInt ("Gate2"));
		Assert.Equal (3, PlayerPrefs.GetInt ("GameLevel"));
		Assert.Equal (0, Count ("Gate2"));
		Assert.True (Shown ("AreaUnlocked") && !Shown ("GateWindow"));
		Run ("enter Gate1");
		Run ("click GateWindow unlock");
		Assert.Equal (5, PlayerPrefs.GetInt ("playerGem"));
		Assert.Equal (3, PlayerPrefs.GetInt ("GameLevel"));

		Load (1);
		Assert.Equal (0, Count ("Gate1") + Count ("Gate2"));
	}

	[Fact]
	public void TheNPCSpeaksTheLinesOfTheLevelOrOfTheAttack () {
		PlayerPrefs.SetInt ("GameLevel", 1);
		Load (1);
		var window = Get<ConversationWindow> ("ConversationWindow");
		Run ("enter NPC");
		Assert.Equal ("Elder", window.conversationName.text);
		Assert.Equal ("The portal leads to battle.", window.conversationText.text);
		Run ("wait 3");
		Assert.Equal ("Bring back gems.", window.conversationText.text);
		Run ("wait 3");
		Assert.False (Shown ("ConversationWindow"));

		PlayerPrefs.SetInt ("UnderAttack", 0);
		Run ("enter NPC");
		Assert.Equal ("Guard", window.conversationName.text);
		Assert.Equal ("The town hall is under attack!", window.conversationText.text);
		Run ("exit NPC");
		Assert.False (Shown ("ConversationWindow"));
		Run ("wait 3");
		Assert.Equal ("The town hall is under attack!", window.conversationText.text);
	}

	[Fact]
	public void APortalShowsItsEnemiesAndStartsTheBattle () {
		Load (1);
		var window = Get<LevelProperties> ("LevelProperties");
		LevelSetting setting = Get<BattleProbe> ("BattlePortal").setting;
		Assert.Equal (3, setting.enemyList.Count);
		Run ("enter TownHallPortal");
		Assert.False (Shown ("LevelProperties"));
		Run ("enter BattlePortal");
		Assert.True (Shown ("LevelProperties") && Shown ("BattleButton"));
		Assert.Equal ("1", window.gemReward.text);
		for (int i = 0; i < 3; i++)
			Assert.Equal (setting.enemyList [i].CharacterPrefab.name, window.text [i].text);
		GameObject preview = Engine.objects.Single (g => g.name.EndsWith ("(Clone)"));
		Assert.Equal (setting.enemyList [0].CharacterPrefab.name + "(Clone)", preview.name);
		Assert.False (preview.GetComponent<AI> ().enabled || preview.GetComponent<CharMove> ().enabled || preview.GetComponent<CharCombat> ().enabled || preview.GetComponent<CharHealth> ().enabled);
		Assert.False (preview.transform.FindChild ("HealthBar").gameObject.activeSelf);
		StatsAndAttributes first = setting.enemyList [0];
		int element = first.LoadOuts [0].elementalIndex;
		// Armour indices 1 to 3 print as Water, Fire and Earth defence, and the first loadout's
		// elementalIndex picks the element line and the sprite; e.g. index 2 gives "Fire Element"
		// and sprite Element2.
		Assert.StartsWith ("Health: " + first.MaxHealth + "\nWater Defense: " + first.ElementalArmor [1] + "\nFire Defense: " + first.ElementalArmor [2] + "\nEarth Defense: " + first.ElementalArmor [3] + "\nAttack Damage: " + first.LoadOuts [0].ProjectileDamage, window.EnemyStats.text);
		Assert.Contains ("\n" + new [] { "", "Water", "Fire", "Earth" } [element] + " Element", window.EnemyStats.text);
		Assert.Equal ("Element" + element, window.ElementBG.sprite.name);

		// Choosing enemy 1 swaps the preview. Leaving clears levelSetting and every clone.
		// PlayLevel loads scene 7, where the enemies follow the first two Characters of
		// GameSetting.
		Run ("click LevelProperties setupEnemiesOnStage 1");
		Assert.Equal (setting.enemyList [1].CharacterPrefab.name + "(Clone)", Engine.objects.Single (g => g.name.EndsWith ("(Clone)")).name);
		Run ("exit BattlePortal");
		Assert.Null (LevelProperties.levelSetting);
		Assert.False (Shown ("LevelProperties") || Engine.objects.Any (g => g.name.EndsWith ("(Clone)")));

		Run ("enter BattlePortal");
		Run ("click LevelProperties PlayLevel");
		Assert.Equal (7, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (setting.enemyList, Get<GameSetting> ("GameSetting").Characters.Skip (2));
	}

	[Fact]
	public void TheTownHallPortalOpensOnlyWhileAnAttackIsPending () {
		PlayerPrefs.SetInt ("UnderAttack", 0);
		Load (1);
		Run ("enter BattlePortal");
		Assert.False (Shown ("LevelProperties"));
		Run ("enter TownHallPortal");
		Assert.True (Shown ("LevelProperties"));
		Assert.Same (Get<BattleProbe> ("TownHallPortal").setting, LevelProperties.levelSetting);
	}

	[Fact]
	public void TownHallEnemiesGrowWithGameLevelAndFightWithTheirWeakness () {
		foreach (var (level, gems) in new [] { (0, 10), (5, 29) }) {
			PlayerPrefs.SetInt ("GameLevel", level);
			Load (1);
			LevelSetting setting = Get<BattleProbe> ("TownHallPortal").setting;
			Assert.Equal (gems, setting.gemReward);
			Assert.Equal (10 + 5 * level, setting.maxTotal);
			foreach (StatsAndAttributes enemy in setting.enemyList) {
				Assert.InRange (enemy.MaxHealth, (80 + level * 6) * 1.5f, (94 + level * 6) * 1.5f);
				Assert.Equal (0, enemy.ElementalArmor [0]);
				Assert.Equal (0, enemy.ElementalArmor [enemy.LoadOuts [0].elementalIndex]);
				Assert.Equal (2, enemy.ElementalArmor.Count (a => a >= 10 + 2 * level && a <= 15 + 2 * level));
				Assert.InRange (enemy.LoadOuts [0].ProjectileDamage, 40 + level, 49 + level);
			}
		}
		// The other portal's Level is set in the scene, whatever GameLevel is saved.
		Assert.All (Get<BattleProbe> ("BattlePortal").setting.enemyList, e => Assert.InRange (e.MaxHealth, 92, 106));
	}
}
