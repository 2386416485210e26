/*
 * Battle tests: each one enters scene 7 from scene 1's battle portal, fires shots with
 * Program.Fire by two indices, and checks what the shots leave behind. The checks cover health
 * after hits, impact copies, mana burn, stun, slow and burn, removal of a dead character, game
 * over, and a failed town-hall defence. A destroyed object is checked through the engine's
 * false-when-destroyed test, so Assert.False on a GameObject means it is gone. Frames are driven
 * by hand with Engine.Frame, so every timing checked here counts in steps of the loop.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest {

	/// <summary>Scene 7, reached through the battle portal of scene 1.</summary>
	static GameSetting Battle () {
		Load (1);
		Run ("enter BattlePortal");
		Run ("click LevelProperties PlayLevel");
		// A requested scene loads only at the start of the next frame, so this frame is what
		// brings the battle scene in before GameSetting is looked up.
		Engine.Frame ();
		return Get<GameSetting> ("GameSetting");
	}

	[Fact]
	public void TheBattleHoldsTheScenesCharactersThenTheChosenEnemies () {
		GameSetting gs = Battle ();
		Assert.Equal (5, gs.Characters.Count);
		Assert.Equal (300, Get<CharHealth> ("Player").health);
		Assert.Equal (120, Get<CharHealth> ("Enemy").health);
		var db = Get<Projectile_DB> ("Projectile_DB");
		Projectile_DB.projectileProperties shot = db.projectile (0) [1];
		Assert.Same (db.ProjectileObjs [4], shot.ProjectileObj);
		// The tuple compares every field of loadout 1 in one assertion, so a change to any single
		// value fails it.
		Assert.Equal ((5.8f, 0.4f, 40f, 30f, 1, false, false), (shot.speed, shot.accuracy, shot.damage, shot.consumeMana, shot.elementalIndex, shot.piercing, shot.isNova));
		Assert.Equal ((20f, true), (db.projectile (0) [2].generateMana, db.projectile (0) [2].piercing));
		Projectile_DB.impactProperties nova = db.impact (0) [3];
		Assert.Same (db.ImpactObjs [3], nova.ImpactObj);
		Assert.Equal (100, nova.NovaChance);
		Assert.Same (db.ProjectileObjs [10], nova.NovaProjectile.ProjectileObj);
		Assert.Equal ((3.5f, 0.55f, 30f, 3, true), (nova.NovaProjectile.speed, nova.NovaProjectile.accuracy, nova.NovaProjectile.damage, nova.NovaProjectile.elementalIndex, nova.NovaProjectile.isNova));
		Projectile_DB.impactProperties enemyImpact = db.impact (1) [0];
		Assert.Equal ((30f, 100f, 100f), (enemyImpact.manaBurn, enemyImpact.stunChance, enemyImpact.slowChance));
		Assert.Equal ((100f, 20f), (db.impact (0) [2].burnChance, db.impact (0) [2].burnDamage));
		// Character 4's first loadout feeds projectile entry 4/0, both its damage and, by index,
		// its projectile object.
		Assert.Equal (gs.Characters [4].LoadOuts [0].ProjectileDamage, db.projectile (4) [0].damage);
		Assert.Same (db.ProjectileObjs [gs.Characters [4].LoadOuts [0].projectileIndex], db.projectile (4) [0].ProjectileObj);
		var waypoints = Get<WaypointSystem> ("WaypointSystem");
		// Markers for waypoints and spawners start hidden in battle.
		Assert.All (waypoints.waypoints, w => Assert.False (w.GetComponent<MeshRenderer> ().enabled));
		Assert.All (waypoints.Spawners, s => Assert.False (s.GetComponent<MeshRenderer> ().enabled));
	}

	[Fact]
	public void AProjectileHitsTheOtherSideLessItsArmourAndIgnoresItsOwn () {
		Battle ();
		var enemy = Get<CharHealth> ("Enemy");
		var player = Get<CharHealth> ("Player");
		// From 120, this shot takes the enemy down by 30, and the next one (loadout 1) by 32, to
		// 58.
		GameObject shot = Program.Fire (0, 0, Obj ("Enemy"));
		Assert.Equal (90, enemy.health);
		// A non-piercing shot is destroyed on the hit it makes.
		Assert.False (shot);
		Assert.Equal (1, Count ("Impact0(Clone)"));
		Program.Fire (0, 1, Obj ("Enemy"));
		Assert.Equal (58, enemy.health);
		Program.Fire (1, 0, Obj ("Player"));
		// Side 1's shot takes the player from 300 to 259.5, a drop of 40.5.
		Assert.Equal (259.5f, player.health);

		// A shot fired at its own side does nothing: health and the Impact0 count stay the same,
		// the shot lives on, and its collision with the player is ignored.
		shot = Program.Fire (0, 0, Obj ("Player"));
		Assert.True (shot);
		Assert.Equal (259.5f, player.health);
		Assert.Equal (1, Count ("Impact0(Clone)"));
		Assert.True (Physics.GetIgnoreCollision (shot.GetComponent<Collider> (), player.GetComponent<Collider> ()));
	}

	[Fact]
	public void AProjectileFliesAlongItsFacingTurningByItsAccuracyForFiveSeconds () {
		Battle ();
		GameObject shot = Program.Fire (0, 1, Obj ("Player"));
		// Yaw 180 points forward along -z: sin(180°) = 0 and cos(180°) = -1, so the velocity
		// should be about (0, y, -5.8).
		shot.transform.rotation = Quaternion.Euler (0, 180, 0);
		Engine.Frame ();
		float before = shot.transform.eulerAngles.y;
		Vector3 facing = shot.transform.forward;
		Engine.Frame ();
		Vector3 velocity = shot.GetComponent<Rigidbody> ().velocity;
		Assert.Equal (facing.x * 5.8f, velocity.x, 4);
		Assert.Equal (facing.z * 5.8f, velocity.z, 4);
		float turn = shot.transform.eulerAngles.y - before;
		// One frame turns the shot by at most the 0.4 accuracy of loadout 1.
		Assert.InRange (turn, -0.4f, 0.4f);
		Engine.Frame ();
		// The turn is the same each frame, so two frames give twice the first turn.
		Assert.Equal (before + 2 * turn, shot.transform.eulerAngles.y, 3);
		// Five seconds is the shot's lifetime; after it the shot is gone.
		Run ("wait 5");
		Assert.False (shot);
	}

	[Fact]
	public void APiercingProjectileGoesThroughCharactersAndEndsAtTheLevel () {
		Battle ();
		GameObject beam = Program.Fire (0, 2, Obj ("Enemy"));
		Assert.True (beam);
		// The beam passes through: the enemy loses 35 (120 to 85) and the beam survives.
		Assert.Equal (85, Get<CharHealth> ("Enemy").health);
		beam.SendMessage ("OnTriggerEnter", Obj ("Wall").GetComponent<Collider> ());
		Assert.False (beam);
		// A non-piercing shot aimed at the level is destroyed as well.
		Assert.False (Program.Fire (0, 0, Obj ("Wall")));
		Assert.False (Program.Fire (0, 1, Obj ("Wall")));
	}

	[Fact]
	public void NovaCastsEightProjectilesThatCastNoNovaOfTheirOwn () {
		Battle ();
		Program.Fire (0, 3, Obj ("Enemy"));
		GameObject[] novas = Engine.objects.Where (g => g.name == "Projectile10(Clone)").ToArray ();
		// The nova casts eight copies of projectile 10, spread in 45-degree steps of yaw.
		Assert.Equal (new float[] { 0, 45, 90, 135, 180, 225, 270, 315 }, novas.Select (g => g.transform.eulerAngles.y));
		Collider enemy = Get<Collider> ("Enemy");
		Assert.True (Physics.GetIgnoreCollision (enemy, novas [1].GetComponent<Collider> ()));
		novas [0].SendMessage ("OnTriggerEnter", enemy);
		// One copy is used up on the hit, leaving 7, and no new copies appear, so a nova
		// projectile casts no nova. The Impact3 count rises to 2.
		Assert.Equal (7, Count ("Projectile10(Clone)"));
		Assert.Equal (2, Count ("Impact3(Clone)"));
	}

	[Fact]
	public void ImpactsBurnManaStunAndSlowThePlayer () {
		GameSetting gs = Battle ();
		GameObject player = Obj ("Player");
		var controls = player.GetComponent<PlayerControls> ();
		var particles = player.GetComponent<StatusParticle> ();
		Text status = Get<Text> ("StatusText");
		spellLoadouts loadout = gs.Characters [1].LoadOuts [0];
		// Only mana burn is left on character 1's first loadout; the later edits switch it to stun
		// alone and then to slow alone, so each shot shows one effect.
		loadout.stunChance = loadout.slowChance = 0;
		Program.Fire (1, 0, player);
		// 70 reflects the 30 manaBurn of impact 1/0; with ManaBurn set to 0, the next shot leaves
		// it at 70.
		Assert.Equal (70, player.GetComponent<CharCombat> ().CurrentMana);
		Assert.Equal ("Mana Burned", status.text);
		Assert.True (particles.manaburn.isPlaying && !particles.stun.isPlaying && !controls.stunned && !controls.slowed);
		loadout.ManaBurn = 0;
		loadout.stunChance = 100;
		Program.Fire (1, 0, player);
		Assert.Equal (70, player.GetComponent<CharCombat> ().CurrentMana);
		Assert.Equal ("Stunned", status.text);
		Assert.True (controls.stunned && !controls.slowed && particles.stun.isPlaying && !particles.slow.isPlaying);
		Assert.Equal (new [] { "stunned" }, player.GetComponent<Animator> ().triggers);
		loadout.stunChance = 0;
		loadout.slowChance = 100;
		Program.Fire (1, 0, player);
		Assert.Equal ("Slowed", status.text);
		Assert.True (controls.slowed && particles.slow.isPlaying);
		// Each of the three shots left an Impact2 copy, and every copy is gone within a second.
		Assert.Equal (3, Count ("Impact2(Clone)"));
		Run ("wait 1");
		Assert.Equal (0, Count ("Impact2(Clone)"));
	}

	[Fact]
	public void ImpactsStunSlowAndBurnAnEnemy () {
		Battle ();
		GameObject enemy = Obj ("Enemy");
		Program.Fire (0, 1, enemy);
		Assert.True (enemy.GetComponent<AI> ().stunned && enemy.GetComponent<AI> ().slowed);
		Assert.Equal (new [] { "stunned" }, enemy.GetComponent<Animator> ().triggers);
		var health = enemy.GetComponent<CharHealth> ();
		Assert.False (health.burned);
		Program.Fire (0, 2, enemy);
		Assert.True (health.burned && enemy.GetComponent<StatusParticle> ().burning.isPlaying);
		Assert.Equal (20, health.burnDamage);
		// 120 less 32 from loadout 1, then less 35 from the burning loadout 2, gives 53.
		Assert.Equal (53, health.health);
		Engine.Frame ();
		// One frame of burning takes 20 (53 to 33) and ends the burn, so the following frame
		// leaves health unchanged.
		Assert.Equal (33, health.health);
		Assert.False (health.burned);
		Engine.Frame ();
		Assert.Equal (33, health.health);
	}

	[Fact]
	public void ACharacterAtNoHealthIsRemovedAndThePlayerLoses () {
		Battle ();
		Get<CharHealth> ("Enemy").health = 30;
		// 30 damage on 30 health brings the enemy to 0, and it is removed.
		Program.Fire (0, 0, Obj ("Enemy"));
		Assert.Equal (0, Count ("Enemy"));
		Assert.False (Shown ("GameOver"));
		Get<CharHealth> ("Player").health = 1;
		Program.Fire (1, 0, Obj ("Player"));
		Assert.True (Shown ("GameOver"));
		Assert.True (Shown ("Player"));
		// Losing a battle leaves no pending town-hall attack.
		Assert.False (PlayerPrefs.HasKey ("UnderAttack"));
	}

	[Fact]
	public void AnEnemyAtTheTownHallFailsThePendingDefence () {
		// The UnderAttack key marks a pending defence; an enemy reaching the town hall sets it to
		// 1, and the next load of scene 1 shows the failed-defence panel.
		PlayerPrefs.SetInt ("UnderAttack", 0);
		Load (1);
		Run ("enter TownHallPortal");
		Run ("click LevelProperties PlayLevel");
		Run ("enter TownHall Enemy");
		Assert.True (Shown ("GameOver"));
		Assert.Equal (1, PlayerPrefs.GetInt ("UnderAttack"));
		Load (1);
		Assert.True (Shown ("FailedDefensePanel"));
	}
}
