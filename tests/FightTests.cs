/*
 * Tests shooting in level_1: FightLevel builds a Fight holding a closed gate, a fire bottle with
 * its take_it hint, and a health bar under the level's enemy, which has 2 health and stands still.
 * Each test picks up the bottle by tapping it, then taps or touches to fire, and checks the
 * enemy's health, the scales of the health bar and the reload gauge, the gate and the flags on
 * gInf.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 11: fighting, in level_1 with a fire bottle, a gate and the enemy's health bar.</summary>
public class FightTests {
	/// <summary>
	/// Holds the objects FightLevel made; tests compare bottle, takeIt and gate with null to see
	/// that they were destroyed.
	/// </summary>
	public class Fight {
		public Level level;
		public fire_bottle_script bottle;
		public GameObject takeIt, gate;
		public Transform bar;
	}

	/// <summary>level_1 with a closed gate, a fire bottle above the hero, its hint arrow and a health
	/// bar on an enemy that stands (speed 0) and never stops to shoot.</summary>
	public static Fight FightLevel(Action<Level> setup = null) {
		Fight f = new Fight();
		f.level = LevelTests.Play(l => {
			l.gInf.isGateOpen = false;
			l.enemy.speed = 0;
			l.enemy.timeToMove = 1000;
			l.enemy.health = 2;
			GameObject bottle = Level.Obj("fire_bottle", 0, -0.5f, -1);
			Level.Box(bottle, 0.4f, 0.4f, true);
			f.bottle = Level.Add<fire_bottle_script>(bottle);
			f.bottle.boom = Level.Boom();
			f.bottle.heroDialog = l.heroDialog;
			f.takeIt = Level.Obj("take_it", 0, 0, -1);
			Level.Add<take_it_script>(f.takeIt);
			f.gate = Level.Obj("gate", 0, 2.2f, -1);
			Level.Add<gate_script>(f.gate).boom = Level.Boom();
			// The health object is a child of the enemy and the bar a child of it, both at (3.5,
			// -4); the bar's x scale shows the health left, 0.5 at 1 of 2.
			health_indicator_script health = Level.Add<health_indicator_script>(Level.Obj("health", 3.5f, -4, -1, l.enemy.transform));
			health.enemy = l.enemy;
			f.bar = Level.Obj("health_bar", 3.5f, -4, -1, health.transform).transform;
			health.indicator = f.bar;
			if (setup != null) setup(l);
		});
		return f;
	}

	/// <summary>
	/// Taps the bottle, waits as TapAndWait does, then 1.5 s more, so firing is on before a test
	/// shoots.
	/// </summary>
	private static void PickUpTheBottle(Fight f) {
		Vector3 bottle = f.bottle.transform.position;
		f.level.TapAndWait(bottle.x, bottle.y);
		Host.Run(1.5f);
	}

	[Fact]
	public void TheBottleTurnsFiringOnAndShotsKillTheEnemyWhichOpensTheGate() {
		Fight f = FightLevel();
		Level level = f.level;
		Vector3 enemy = level.enemy.transform.position;
		PickUpTheBottle(f);
		Assert.True(level.gInf.canFire);
		Assert.True(level.fireControl.active);
		Assert.True(f.bottle == null);
		Assert.True(f.takeIt == null);
		Assert.Same(level.hero.fireFace, level.hero.face.GetComponent<SpriteRenderer>().sprite);
		Assert.True(level.heroDialog.IsOpened());

		Vector3 hero = level.hero.transform.position;
		Host.Tap(enemy);
		Host.Run(1.5f);
		// One shot takes health from 2 to 1, so the bar's x scale halves to 0.5; the hero fired
		// rather than walked, and the gate still stands.
		Assert.Equal(1, level.enemy.health);
		Assert.Equal(0.5f, f.bar.localScale.x, 3);
		Assert.Equal(hero, level.hero.transform.position);
		Assert.True(f.gate != null);

		Host.Tap(enemy);
		Host.Run(1.5f);
		Assert.False(level.enemy.isAlive);
		Assert.True(level.enemy.headItems[0].position.y < enemy.y + 0.2f - 0.3f);
		Assert.True(level.gInf.isGateOpen);
		Assert.True(f.gate == null);
		Assert.False(level.gInf.isGameOver);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AShotWaitsForTheReloadAndTheGaugeRefills() {
		// With fireSpeed 2 the reload is slow enough to watch: just after a shot the gauge is near
		// empty, and it is full again about 2.3 s later.
		Fight f = FightLevel(l => l.gInf.fireSpeed = 2);
		Level level = f.level;
		PickUpTheBottle(f);
		Vector3 enemy = level.enemy.transform.position;
		Host.Tap(enemy);
		Host.Run(0.1f);
		float empty = level.fireState.indicator.localScale.y;
		Assert.InRange(empty, 0, 0.2f);
		// This tap comes before the reload ends, so no shot is fired and health stays at 1.
		Host.Tap(enemy);
		Host.Run(1.2f);
		Assert.Equal(1, level.enemy.health);
		Assert.InRange(level.fireState.indicator.localScale.y, 0.5f, 0.9f);
		Host.Run(1);
		Assert.Equal(1, level.fireState.indicator.localScale.y, 3);
		Host.Tap(enemy);
		Host.Run(1.2f);
		Assert.Equal(0, level.enemy.health);
	}

	[Fact]
	public void AFrozenEnemyIsNotAimedAtAndATapThereMovesTheHero() {
		Fight f = FightLevel();
		Level level = f.level;
		PickUpTheBottle(f);
		// A frozen enemy is no target, so the tap is taken as a walk order and health stays at 2.
		level.enemy.isFreeze = true;
		Vector3 enemy = level.enemy.transform.position;
		Host.Tap(enemy);
		Host.Run(0.3f);
		Assert.Equal(2, level.enemy.health);
		Assert.True(level.hero.isMoving);
	}

	[Fact]
	public void WithTheJoystickTheFireButtonsShootInTheirFourDirections() {
		Fight f = FightLevel(l => PlayerPrefs.SetInt("joystick_enable", 1));
		Level level = f.level;
		PickUpTheBottle(f);
		// The hero is put at the enemy's x, so only the downward button's shot lines up with the
		// enemy.
		level.hero.transform.position = new Vector3(level.enemy.transform.position.x, 0, -1);
		GameObject pad = Level.Obj("fire_buttons", 2, 3, -6);
		joy_fire_script fire = Level.Add<joy_fire_script>(pad);
		fire.hero = level.hero.transform;
		fire.prefabWizbang = level.camera.prefabWizbang;
		// up, left, down, right: the third shoots toward the enemy below the hero
		fire.buttons = new[] { new Vector2(2, 3.5f), new Vector2(1.5f, 3), new Vector2(2, 2.5f), new Vector2(2.5f, 3) }
			.Select(p => Level.Obj("fire_button", p.x, p.y, -6, pad.transform).transform).ToArray();
		Host.Run(1.1f);
		// A one-frame touch on the up button fires away from the enemy, so health stays at 2; the
		// same touch on the down button then hits it.
		Host.Touches(Host.ToScreen(fire.buttons[0].position));
		Host.Step();
		Host.Touches();
		Host.Run(1.2f);
		Assert.Equal(2, level.enemy.health);
		Host.Touches(Host.ToScreen(fire.buttons[2].position));
		Host.Step();
		Host.Touches();
		Host.Run(1.2f);
		Assert.Equal(1, level.enemy.health);
	}
}
