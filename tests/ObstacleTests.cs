/*
 * Drives each obstacle script inside a quiet level from EnemyTests.Quiet, building its objects by
 * hand through the Level helpers and advancing time with Host.Run, Host.Step and taps. Small
 * builders set up canons and lasers with the fields the tests rely on, and Shots and Reach read
 * back what a canon or laser has produced. Each test checks positions, angles and counts after
 * fixed spans of time, then whether the level's gInf reports game over once the obstacle meets the
 * hero. The spans are chosen so each check falls clearly before or after an event.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 13: obstacles, each added to level_1 (whose enemy is frozen far away).</summary>
public class ObstacleTests {
	/// <summary>
	/// Builds a canon at (x, y) turned to angle degrees, with a 0.5 by 0.5 box, a one-second timer
	/// (shootSpeed 1), shots at speed 5 and the level's hero as its target; tests override these
	/// fields afterwards.
	/// </summary>
	private static canon_script Canon(float x, float y, float angle, Level level) {
		GameObject go = Level.Obj("canon", x, y, -1, null, "canon_object");
		go.transform.rotation = Quaternion.Euler(0, 0, angle);
		Level.Box(go, 0.5f, 0.5f);
		canon_script canon = Level.Add<canon_script>(go);
		canon.wizbang = Level.EnemyShot();
		canon.shootSpeed = 1;
		canon.wizbangSpeed = 5;
		canon.hero = level.hero;
		return canon;
	}

	/// <summary>
	/// Counts every canon_wizbang_script alive in the scene at this moment.
	/// </summary>
	private static int Shots() { return Host.Objects<canon_wizbang_script>().Length; }

	[Fact]
	public void ACanonFiresOnItsTimerAndItsShotEndsTheLevelOnTheHero() {
		Level level = EnemyTests.Quiet();
		// aimed at the hero across (-1, -1), where the result window's replay button waits shrunk to nothing
		Canon(-2, 0, 225, level);
		// With a one-second timer no shot exists at 0.9 s and one exists at 1.1 s, so the 0.2 s
		// step brackets the first firing.
		Host.Run(0.9f);
		Assert.Equal(0, Shots());
		Host.Run(0.2f);
		Assert.Equal(1, Shots());
		Assert.False(level.gInf.isGameOver);
		// One more second at speed 5 lets the shot reach the hero, and the death is expected to be
		// saved under level_1_death.
		Host.Run(1);
		Assert.True(level.gInf.isGameOver);
		Assert.Equal(1, PlayerPrefs.GetInt("level_1_death"));
	}

	[Fact]
	public void ACanonShootsOnlyWithinItsRadiusOrBox() {
		Level level = EnemyTests.Quiet();
		// Three canons fire sideways from rows y 3, 5 and 7, and the assertion reads each shot's
		// rounded y to tell which canon fired it; the near one's radius of 10 covers the hero, the
		// far one's 3 does not.
		canon_script near = Canon(-3, 3, 90, level);
		near.useRadius = true;
		near.radius = 10;
		canon_script far = Canon(-3, 5, 90, level);
		far.useRadius = true;
		far.radius = 3;
		// This canon ignores radius and fires only while the hero's position lies in x 1 to 3 and
		// y -3 to 3.
		canon_script boxed = Canon(-3, 7, 90, level);
		boxed.useHeroPos = true;
		boxed.minX = 1;
		boxed.maxX = 3;
		boxed.minY = -3;
		boxed.maxY = 3;
		Host.Run(1.1f);
		Assert.Equal(new[] { 3f }, Host.Objects<canon_wizbang_script>().Select(s => (float)Math.Round(s.transform.position.y)));
		// (2, -2) lies inside that box, so the boxed canon fires on its next timer.
		level.hero.transform.position = new Vector3(2, -2, -1);
		Host.Run(1.1f);
		Assert.Contains(7f, Host.Objects<canon_wizbang_script>().Select(s => (float)Math.Round(s.transform.position.y)));
	}

	[Fact]
	public void ACanonSweepsItsArcOrAimsAtAMovingHero() {
		Level level = EnemyTests.Quiet();
		canon_script sweep = Canon(-3, 3, 90, level);
		sweep.shootSpeed = 0;
		sweep.isArcRotated = true;
		sweep.rotationSpeed = 30;
		sweep.angl1 = 30;
		sweep.angl2 = 30;
		canon_script aim = Canon(3, -2, 0, level);
		aim.isNavigation = true;
		// Worked arc: at 30 degrees a second the canon turns from 90 down to 60 in the first
		// second, reverses, and climbs 60 degrees in the next two to 120, so it spans 30 either
		// side of its start.
		Host.Run(1);
		Assert.Equal(60, sweep.transform.eulerAngles.z, 0);
		Host.Run(2);
		Assert.Equal(120, sweep.transform.eulerAngles.z, 0);
		// the hero stands to the left: aimed at, but no shot while it stands
		Assert.Equal(90, aim.transform.eulerAngles.z, 0);
		Assert.Equal(0, Shots());
		// Once the hero walks the aiming canon fires; either a shot is still alive or one has
		// already hit and ended the level.
		level.TapAndWait(0, 1);
		Assert.True(Shots() > 0 || level.gInf.isGameOver);
	}

	[Fact]
	public void CannonsFasterShortenTheTimerAndSpeedUpTheShots() {
		Level level = EnemyTests.Quiet();
		canon_script canon = Canon(-3, 3, 90, level);
		canon.shootSpeed = 2;
		canon.wizbangSpeed = 4;
		// Worked timing: every second the timer shrinks by 0.5 and shot speed grows by 1, so at
		// 1.05 s they are 1.5 and 5; three seconds later they are held at the limits 1 and 6,
		// maxFireSpeed acting as a floor on the timer.
		cannons_faster faster = Level.Add<cannons_faster>(Level.Obj("faster", 0, 0));
		faster.canons = new[] { canon };
		faster.isIncFire = true;
		faster.incFireSpeed = 0.5f;
		faster.incFireSpeedTime = 1;
		faster.maxFireSpeed = 1;
		faster.isIncWizbangSpeed = true;
		faster.incWizbangSpeed = 1;
		faster.incWizbangSpeedTime = 1;
		faster.maxWizbangSpeed = 6;
		Host.Run(1.05f);
		Assert.Equal(1.5f, canon.shootSpeed);
		Assert.Equal(5, canon.wizbangSpeed);
		Host.Run(3);
		Assert.Equal(1, canon.shootSpeed);
		Assert.Equal(6, canon.wizbangSpeed);
	}

	/// <summary>
	/// Builds a laser at (x, y) turned to angle; at 270 its beam points along +x. It needs a
	/// trigger polygon collider and a LineRenderer, whose first two points Reach measures.
	/// </summary>
	private static laser_script Laser(float x, float y, float angle) {
		GameObject go = Level.Obj("laser", x, y, -1);
		go.transform.rotation = Quaternion.Euler(0, 0, angle);
		go.AddComponent<PolygonCollider2D>().isTrigger = true;
		go.AddComponent<LineRenderer>();
		return Level.Add<laser_script>(go);
	}

	/// <summary>
	/// Beam length as drawn: the distance between the LineRenderer's first two points.
	/// </summary>
	private static float Reach(laser_script laser) {
		LineRenderer line = laser.GetComponent<LineRenderer>();
		return Vector2.Distance(line.points[0], line.points[1]);
	}

	[Fact]
	public void ALaserGrowsIsCutByAWallAndEndsTheLevelOnTheHero() {
		Level level = EnemyTests.Quiet();
		laser_script laser = Laser(-3, 3, 270);
		// A 0.4 wide wall at x 0 across the beam's row, so the beam from x -3 should stop 2.6 to
		// 2.85 long at the wall's near side.
		GameObject wall = Level.Obj("wall", 0, 3, -1);
		Level.Box(wall, 0.4f, 2);
		Host.Run(1);
		Assert.InRange(Reach(laser), 2.6f, 2.85f);
		// The same reach a second later shows the wall keeps cutting the beam rather than the beam
		// merely growing slowly.
		Host.Run(1);
		Assert.InRange(Reach(laser), 2.6f, 2.85f);
		Assert.False(level.gInf.isGameOver);

		// A second laser on the hero's row, y -2, reaches it within a second.
		laser = Laser(-3, -2, 270);
		Host.Run(1);
		Assert.True(level.gInf.isGameOver);
	}

	[Fact]
	public void ALaserMovesRotatesAndWhenOffHarmsNobody() {
		Level level = EnemyTests.Quiet();
		// Worked path: at speed 1 the laser leaves (-3, 3), reaches (-3, 4) at 1 s and turns back,
		// so at 1.5 s y is about 3.5; turning 20 degrees a second takes the angle from 90 down to
		// 60.
		laser_script laser = Laser(-3, 3, 90);
		laser.movingSpeed = 1;
		laser.movingPoint1 = new Vector2(-3, 4);
		laser.movingPoint2 = new Vector2(-3, 3);
		laser.rotationSpeed = 20;
		Host.Run(1.5f);
		Assert.Equal(-3, laser.transform.position.x);
		Assert.InRange(laser.transform.position.y, 3.45f, 3.56f);
		Assert.Equal(60, laser.transform.eulerAngles.z, 0);

		laser = Laser(-3, -2, 270);
		// Switched off, it draws no beam and does not end the level even on the hero's row.
		laser.isActive = false;
		Host.Run(1);
		Assert.Equal(0, Reach(laser));
		Assert.False(level.gInf.isGameOver);
	}

	[Fact]
	public void ATurningLaserEndsTheLevelOnlyOnceItsBeamReachesTheHero() {
		Level level = EnemyTests.Quiet();
		// 0.9 above the hero, pointing down and away to the right, turning toward it
		laser_script laser = Laser(0, -1.1f, 240);
		// The angle falls 20 degrees a second: 210 at 1.5 s, still clear of the hero, and 180,
		// straight down onto it, by 3 s.
		laser.rotationSpeed = 20;
		Host.Run(1.5f);
		Assert.False(level.gInf.isGameOver);
		Host.Run(1.5f);
		Assert.True(level.gInf.isGameOver);
	}

	[Fact]
	public void MovingWallsAndShipsGoBetweenTheirPointsAndShipsEndTheLevelOnTheHero() {
		Level level = EnemyTests.Quiet();
		border_script border = Level.Add<border_script>(Level.Obj("border", 3, 0, -1));
		moving_script mover = Level.Add<moving_script>(Level.Obj("mover", 3, 1, -1));
		wall_circle_moving_script circle = Level.Add<wall_circle_moving_script>(Level.Obj("circle", 3, 2, -1));
		GameObject shipObject = Level.Obj("ship", 3, -2, -1);
		Level.Box(shipObject, 0.5f, 0.5f);
		moving_ship_script ship = Level.Add<moving_ship_script>(shipObject);
		// The four scripts share movingSpeed, movingPoint1 and movingPoint2 by name only, so
		// dynamic sets them; each gets speed 2 and a path ending 2 units to its left.
		foreach (MonoBehaviour m in new MonoBehaviour[] { border, mover, circle, ship }) {
			Vector3 p = m.transform.position;
			dynamic d = m;
			d.movingSpeed = 2f;
			d.movingPoint1 = new Vector2(p.x - 2, p.y);
			d.movingPoint2 = new Vector2(p.x, p.y);
		}
		// The ship instead runs at speed 1 toward x 0.5 on the hero's row.
		ship.movingPoint1 = new Vector2(0.5f, -2);
		ship.movingSpeed = 1;
		Host.Run(0.5f);
		// Worked timing: at speed 2 the walls cover 1 unit in 0.5 s, to x 2; they reach x 1 at 1 s
		// and come back to about x 2 by 1.5 s, while the ship at speed 1 is at 3 - 1.5 = 1.5.
		Assert.All(new MonoBehaviour[] { border, mover, circle }, m => Assert.Equal(2, m.transform.position.x, 3));
		Assert.False(level.gInf.isGameOver);
		Host.Run(1);
		Assert.All(new MonoBehaviour[] { border, mover, circle }, m => Assert.InRange(m.transform.position.x, 1.85f, 2.05f));
		Assert.Equal(1.5f, ship.transform.position.x, 1);
		Assert.False(level.gInf.isGameOver);
		Host.Run(1.5f);
		// By 3 s the ship's 2.5 unit trip toward x 0.5 is done and contact with the hero is
		// expected.
		Assert.True(level.gInf.isGameOver);
	}

	[Fact]
	public void ACommandedWallMovesOnlyWhenToldAndABlockedOneNever() {
		Level level = EnemyTests.Quiet();
		border_script commanded = Level.Add<border_script>(Level.Obj("border", 3, 0, -1));
		border_script blocked = Level.Add<border_script>(Level.Obj("border", 3, 2, -1));
		foreach (border_script b in new[] { commanded, blocked }) {
			b.movingSpeed = 2;
			b.movingPoint1 = new Vector2(1, b.transform.position.y);
			b.movingPoint2 = new Vector2(3, b.transform.position.y);
		}
		// A commanded wall waits for MoveCommand; a blocked one ignores it.
		commanded.isCommandMoving = true;
		blocked.isBlocked = true;
		Host.Run(1);
		Assert.Equal(3, commanded.transform.position.x);
		// false sends a wall toward movingPoint1 (x 1) and true toward movingPoint2 (x 3); the 2
		// units take 1 s at speed 2 and the wall then stays put.
		commanded.MoveCommand(false);
		blocked.MoveCommand(false);
		Host.Run(2);
		Assert.Equal(1, commanded.transform.position.x);
		Assert.Equal(3, blocked.transform.position.x);
		commanded.MoveCommand(true);
		Host.Run(2);
		Assert.Equal(3, commanded.transform.position.x);
	}

	[Fact]
	public void TheUpDownShipWaitsDescendsWithAGrowingColliderAndEndsTheLevel() {
		Level level = EnemyTests.Quiet();
		GameObject go = Level.Obj("up_down_ship", 0, 3, -1);
		// The collider starts off and with zero height; with the y scale of 40, its later size of
		// 0.06 to 0.09 spans 2.4 to 3.6 world units.
		BoxCollider2D box = Level.Box(go, 0.15f, 0);
		box.enabled = false;
		up_down_ship_script ship = Level.Add<up_down_ship_script>(go);
		ship.movingPoint1 = new Vector2(0, 3);
		ship.movingPoint2 = new Vector2(0, -3);
		ship.movingSpeed = 3;
		ship.startDelay = 1;
		go.transform.localScale = new Vector3(1, 40, 1);
		// startDelay 1 keeps the ship still and its collider off through 0.9 s.
		Host.Run(0.9f);
		Assert.Equal(3, go.transform.position.y);
		Assert.False(box.enabled);
		// At 1.5 s it has moved 0.5 s at speed 3, about 1.5 down, and its collider is on but not
		// yet grown.
		Host.Run(0.6f);
		Assert.True(box.enabled);
		Assert.True(go.transform.position.y < 2);
		Assert.Equal(0, box.size.y);
		Host.Run(0.5f);
		Assert.InRange(box.size.y, 0.06f, 0.09f);
		Host.Run(1);
		Assert.True(level.gInf.isGameOver);
	}

	[Fact]
	public void CirclesTurnAndEndTheLevelOnTheHero() {
		// Runs the same checks for both circle scripts, each in a fresh level.
		foreach (bool round in new[] { true, false }) {
			Level level = EnemyTests.Quiet();
			GameObject go = Level.Obj("circle", 0, 1, -1);
			go.transform.rotation = Quaternion.Euler(0, 0, 10);
			PolygonCollider2D arm = go.AddComponent<PolygonCollider2D>();
			// A 0.2 wide arm reaching 5 units along the local y axis from the centre at (0, 1).
			arm.SetPath(0, new[] { new Vector2(-0.1f, 0), new Vector2(0.1f, 0), new Vector2(0.1f, 5), new Vector2(-0.1f, 5) });
			MonoBehaviour circle = round ? Level.Add<round_circle_script>(go) : (MonoBehaviour)Level.Add<wall_circle_script>(go);
			dynamic d = circle;
			d.rotationSpeed = 70f;
			d.isOnClockRotated = false;
			Host.Run(1);
			// Turning anticlockwise at 70 degrees a second from 10 gives 80 after 1 s; by 2.5 s it
			// is at 185, having swept past straight down over the hero.
			Assert.Equal(80, go.transform.eulerAngles.z, 0);
			Assert.False(level.gInf.isGameOver);
			Host.Run(1.5f);
			Assert.True(level.gInf.isGameOver);
		}
	}

	[Fact]
	public void APortalMovesTheHeroToItsPairAndStopsIt() {
		Level level = EnemyTests.Quiet();
		portal_script[] portals = new[] { new Vector2(0, 0), new Vector2(2, 3) }.Select(p => {
			GameObject go = Level.Obj("portal", p.x, p.y, -1);
			Level.Box(go, 0.5f, 1, true);
			portal_script portal = Level.Add<portal_script>(go);
			portal.hero = level.hero;
			return portal;
		}).ToArray();
		portals[0].portal = portals[1];
		portals[1].portal = portals[0];
		// Walking up to (0, 1) takes the hero through the first portal; it should arrive 0.4 above
		// the second, stopped, with both portals still active.
		level.TapAndWait(0, 1);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(2, 3.4f, -1), level.hero.transform.position);
		Assert.True(portals[0].isActive && portals[1].isActive);
	}

	[Fact]
	public void TheLightAndTheSignalFollowTheHero() {
		Level level = EnemyTests.Quiet();
		// The light sits at z -3 and should keep that depth while copying the hero's x and y.
		GameObject lightObject = Level.Obj("light", 0, 0, -3);
		Level.Add<light_script>(lightObject).hero = level.hero.transform;
		GameObject signalObject = Level.Obj("signal", 2, 2);
		SpriteRenderer sprite = Level.Sprite(signalObject);
		signal_script signal = Level.Add<signal_script>(signalObject);
		signal.hero = level.hero;
		// Two separate sprites, so Assert.Same can tell which state the signal shows.
		signal.states = new[] { new Sprite(), new Sprite() };
		Host.Tap(new Vector2(1, -1));
		// states[1] is expected 0.2 s after the tap, while the hero walks, and states[0] 1.5 s
		// later.
		Host.Run(0.2f);
		Assert.Same(signal.states[1], sprite.sprite);
		Host.Run(1.5f);
		Assert.Same(signal.states[0], sprite.sprite);
		Vector3 hero = level.hero.transform.position;
		Assert.Equal(new Vector3(hero.x, hero.y, -3), lightObject.transform.position);
	}
}
