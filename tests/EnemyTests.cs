/*
 * Tests each enemy script by adding it to a level built through Quiet, which freezes the level's
 * own enemy and moves it to (-30, -30). Enemy<T> builds an enemy object with a box collider, a
 * move area and child parts, and wires the script's fields by reflection, skipping any field the
 * type lacks. Each test then drives frames through Host.Step or Host.Run and checks positions,
 * flags on the script and on level.gInf, Host.errors, and the shots, which are counted as live
 * canon_wizbang_script components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Job 12: the enemies, each added to level_1 (whose own enemy is frozen far away).</summary>
public class EnemyTests {
	/// <summary>
	/// Makes a child of body at the given offset from body's current position, with the same z and
	/// a sprite, and returns its transform; Enemy&lt;T&gt; uses it for the legs, head and body.
	/// </summary>
	private static Transform Part(GameObject body, string name, float dx, float dy) {
		Vector3 p = body.transform.position;
		GameObject go = Level.Obj(name, p.x + dx, p.y + dy, p.z, body.transform);
		Level.Sprite(go);
		return go.transform;
	}

	/// <summary>Sets a field the script has, as the editor would.</summary>
	private static void Set(object script, string field, object value) {
		FieldInfo f = script.GetType().GetField(field);
		// GetField finds public fields only, and a field that is missing is skipped, so one
		// Enemy<T> serves every script, including those without, say, leftNeg or headItems.
		if (f != null) f.SetValue(script, value);
	}

	/// <summary>An enemy of type T at (x, y), wired to the hero, its legs, head, body, move area and shot.</summary>
	public static T Enemy<T>(Level level, float x, float y) where T : base_enemy_script, new() {
		GameObject go = Level.Obj(typeof(T).Name, x, y, -1, null, "enemy");
		Level.Box(go, 0.6f, 0.6f);
		T enemy = Level.Add<T>(go);
		Set(enemy, "hero", level.hero.transform);
		Set(enemy, "leftNeg", Part(go, "left_leg", -0.1f, -0.3f));
		Set(enemy, "rightNeg", Part(go, "right_leg", 0.1f, -0.3f));
		Set(enemy, "headItems", new[] { Part(go, "head", 0, 0.2f) });
		Set(enemy, "elements", new[] { Part(go, "body", 0, 0) });
		// The move area sits on the enemy's own object with no borders, so it holds nothing back
		// until a test gives it some, as TheMoveAreaKeepsAChaserOffTheWalls does.
		move_area_script area = Level.Add<move_area_script>(go);
		area.borders = new Collider2D[0];
		Set(enemy, "area", area);
		Set(enemy, "prefabWizbang", Level.EnemyShot());
		// An empty array rather than null, so scripts that go over their ships find none.
		Set(enemy, "ships", new death_arr_script[0]);
		return enemy;
	}

	/// <summary>Two portals for adui, at (-2, 3) and (3, 3).</summary>
	private static portal_enemy_script[] Portals(adui_enemy_script adui) {
		// Select's index gives the portals ids 0 and 1; each one points back at adui and at the
		// shared array, which is assigned only after ToArray so that each portal sees both.
		portal_enemy_script[] portals = new[] { -2f, 3f }.Select((x, i) => {
			GameObject go = Level.Obj("portal", x, 3, -1);
			Level.Box(go, 0.4f, 0.4f, true);
			portal_enemy_script portal = Level.Add<portal_enemy_script>(go);
			portal.portalId = i;
			portal.enemy = adui;
			return portal;
		}).ToArray();
		foreach (portal_enemy_script p in portals) p.portals = portals;
		adui.portals = portals;
		return portals;
	}

	/// <summary>
	/// Builds level_1 through LevelTests.Play; setup runs in the same callback after the level's
	/// enemy is frozen and moved away, so a test can still move the hero or change gInf there.
	/// </summary>
	public static Level Quiet(Action<Level> setup = null) {
		return LevelTests.Play(l => {
			l.enemy.isFreeze = true;
			l.enemy.transform.position = new Vector3(-30, -30, -1);
			if (setup != null) setup(l);
		});
	}

	/// <summary>
	/// One maker per enemy type; adui stands at x 0.5 and gets its two portals, and the rest stand
	/// at (2, 3).
	/// </summary>
	private static readonly Func<Level, base_enemy_script>[] all = {
		l => Enemy<one_eye_enemy_script>(l, 2, 3),
		l => Enemy<teeth_enemy_script>(l, 2, 3),
		l => Enemy<bonomic_enemy_script>(l, 2, 3),
		l => Enemy<brod_enemy_script>(l, 2, 3),
		l => { adui_enemy_script a = Enemy<adui_enemy_script>(l, 0.5f, 3); Portals(a); return a; },
		l => Enemy<lori_enemy_script>(l, 2, 3),
		l => Enemy<minicl_enemy_script>(l, 2, 3),
		l => Enemy<spider_script>(l, 2, 3),
	};

	[Fact]
	public void EveryEnemyEndsTheLevelOnTouchingTheHeroOnlyWhileAlive() {
		// Each enemy is made twice, alive and dead; the first Step starts it, then it is frozen
		// and placed on the hero, so only the touch can end the level, and two more Steps give the
		// overlap time to be reported and acted on.
		foreach (Func<Level, base_enemy_script> make in all) {
			foreach (bool alive in new[] { true, false }) {
				Level level = Quiet();
				base_enemy_script enemy = make(level);
				Host.Step();
				enemy.isFreeze = true;
				enemy.isAlive = alive;
				enemy.transform.position = level.hero.transform.position;
				Host.Step();
				Host.Step();
				Assert.True(alive == level.gInf.isGameOver, enemy.GetType().Name + (alive ? " alive" : " dead"));
				Assert.Empty(Host.errors);
			}
		}
	}

	/// <summary>
	/// Destroyed shots drop out of Host.Objects, so only shots still in flight are counted.
	/// </summary>
	private static int Shots() { return Host.Objects<canon_wizbang_script>().Length; }

	[Fact]
	public void ChasersApproachThenStandAndShoot() {
		// Each chaser with the number of shots it fires when it stops; teeth fires four at once,
		// the others one.
		var chasers = new (Func<Level, base_enemy_script> make, int shots)[] {
			(l => Enemy<one_eye_enemy_script>(l, 2, 3), 1),
			(l => Enemy<bonomic_enemy_script>(l, 2, 3), 1),
			(l => Enemy<teeth_enemy_script>(l, 2, 3), 4),
		};
		foreach (var chaser in chasers) {
			Level level = Quiet();
			base_enemy_script enemy = chaser.make(level);
			// At speed 1 the gap to the hero must shrink by 1 in one second, checked to one
			// decimal place.
			Set(enemy, "speed", 1f);
			Vector3 hero = level.hero.transform.position;
			float start = Vector3.Distance(enemy.transform.position, hero);
			Host.Run(1);
			Assert.Equal(start - 1, Vector3.Distance(enemy.transform.position, hero), 1);
			// By 2.1 s nothing has been fired yet; by 2.35 s the shots are out and the enemy still
			// stands where it stopped.
			Host.Run(1.1f);
			Vector3 standing = enemy.transform.position;
			Assert.Equal(0, Shots());
			Host.Run(0.25f);
			Assert.Equal(chaser.shots, Shots());
			Assert.Equal(standing, enemy.transform.position);
		}
	}

	[Fact]
	public void AnAimedShotEndsTheLevelOnTheHero() {
		// A standing one_eye at (2, 3) fires at the hero; within 4 s a shot must end the level and
		// no shot may be left in the scene.
		Level level = Quiet();
		Set(Enemy<one_eye_enemy_script>(level, 2, 3), "speed", 0f);
		Host.Run(4);
		Assert.True(level.gInf.isGameOver);
		Assert.Equal(0, Shots());
	}

	/// <summary>The directions (degrees clockwise from up, to the nearest 30) of the shots fired
	/// within the time, in the order fired.</summary>
	private static List<int> ShotDirections(float seconds) {
		// spawned holds the position where each shot was first seen; measured keeps a shot from
		// being counted twice, so each gives one direction, taken in its first frame of movement.
		Dictionary<canon_wizbang_script, Vector3> spawned = new Dictionary<canon_wizbang_script, Vector3>();
		HashSet<canon_wizbang_script> measured = new HashSet<canon_wizbang_script>();
		List<int> directions = new List<int>();
		for (float t = 0; t < seconds; t += 1 / 30f) {
			Host.Step();
			foreach (canon_wizbang_script s in Host.Objects<canon_wizbang_script>()) {
				Vector3 from;
				if (!spawned.TryGetValue(s, out from)) {
					spawned[s] = s.transform.position;
				} else if (from != s.transform.position && measured.Add(s)) {
					Vector3 d = s.transform.position - from;
					// Atan2 with x first gives the angle clockwise from up: d = (1, 0) gives 90
					// and d = (0, -1) gives 180; for d = (-1, 0) it gives -90, which adding 360
					// and taking the remainder turns into 270.
					int a = (int)Math.Round(Math.Atan2(d.x, d.y) * 180 / Math.PI / 30) * 30;
					directions.Add((a + 360) % 360);
				}
			}
		}
		return directions;
	}

	[Fact]
	public void WalkersWalkThenStopAndFireARingOfShots() {
		// The hero is moved to (-30, 30), far from brod at (1, 1).
		Level level = Quiet(l => l.hero.transform.position = new Vector3(-30, 30, -1));
		brod_enemy_script brod = Enemy<brod_enemy_script>(level, 1, 1);
		Host.Run(0.3f);
		Assert.True(brod.isMoving);
		List<int> ring = ShotDirections(8);
		// The first twelve shots must go round once, clockwise in 30-degree steps from 30 through
		// 330 to 0.
		Assert.Equal(new[] { 30, 60, 90, 120, 150, 180, 210, 240, 270, 300, 330, 0 }, ring.Take(12));
		Assert.Empty(Host.errors);
	}

	/// <summary>Steps, at most the given frames, until adui is sent through a portal: where it was and where it landed.</summary>
	private static (Vector3 from, Vector3 to)? Send(adui_enemy_script adui, int frames) {
		for (int i = 0; i < frames; i++) {
			Vector3 last = adui.transform.position;
			Host.Step();
			// A jump of more than 0.3 in one frame is taken as being sent through a portal rather
			// than walking.
			if (Vector3.Distance(last, adui.transform.position) > 0.3f) return (last, adui.transform.position);
		}
		return null;
	}

	[Fact]
	public void AduiWalksToAPortalIsSentOnFiresThereAndWalksOn() {
		Level level = Quiet(l => l.hero.transform.position = new Vector3(-30, 30, -1));
		adui_enemy_script adui = Enemy<adui_enemy_script>(level, 0.5f, 3);
		portal_enemy_script[] portals = Portals(adui);
		// Maps a point to the closest of the two portals, which stand at x -2 and x 3.
		Func<Vector3, portal_enemy_script> nearest = at => portals.OrderBy(p => Vector3.Distance(p.transform.position, at)).First();
		(Vector3 from, Vector3 to) send = Send(adui, 150).Value;
		// the seeded draw sends it back to the portal it entered
		Assert.Same(nearest(send.from), nearest(send.to));
		// adui must land 0.4 above the centre of a portal.
		Assert.Contains(portals, p => Vector3.Distance(p.transform.position + new Vector3(0, 0.4f, 0), send.to) < 0.01f);
		List<int> ring = ShotDirections(1.5f);
		// The first three shots from the landing point go at 30, 60 and 90 degrees, and adui does
		// not move while firing.
		Assert.Equal(new[] { 30, 60, 90 }, ring.Take(3));
		Assert.Equal(send.to, adui.transform.position);
		// a walk to the other portal and a ring of shots take about 3.5 s, send after send
		for (int n = 0; n < 3; n++) Assert.NotNull(Send(adui, 120));
	}

	/// <summary>A standing lori at (2, 3) with one death arrow on a pivot, as the editor nests them.</summary>
	private static death_arr_script LoriWithArrow(Level level, float radius) {
		// Speed 0 keeps lori at (2, 3); the arrow starts 1 above it, under a pivot child of lori,
		// so arr.transform.parent.parent is lori.
		lori_enemy_script lori = Enemy<lori_enemy_script>(level, 2, 3);
		lori.speed = 0;
		GameObject pivot = Level.Obj("pivot", 2, 3, -1, lori.transform);
		GameObject arrow = Level.Obj("death_arrow", 2, 4, -1, pivot.transform);
		Level.Box(arrow, 0.3f, 0.3f, true);
		death_arr_script arr = Level.Add<death_arr_script>(arrow);
		arr.radius = radius;
		lori.ships = new[] { arr };
		return arr;
	}

	[Fact]
	public void LorisArrowsOrbitItEndTheLevelOnTheHeroAndGoWhenItDies() {
		Level level = Quiet();
		death_arr_script arr = LoriWithArrow(level, 1.5f);
		lori_enemy_script lori = arr.transform.parent.parent.GetComponent<lori_enemy_script>();
		// After 0.5 s the arrow must be 1.5 from lori, its radius, and its angle must be 45.
		Host.Run(0.5f);
		Assert.Equal(1.5f, Vector3.Distance(arr.transform.position, lori.transform.position), 2);
		Assert.Equal(45, arr.angle, 0);
		// Damage equal to the full health kills lori; within 0.5 s the arrow is destroyed, the
		// gate opens and the level goes on.
		lori.Damage(lori.health);
		Host.Run(0.5f);
		Assert.True(arr == null);
		Assert.True(level.gInf.isGateOpen);
		Assert.False(level.gInf.isGameOver);

		level = Quiet();
		arr = LoriWithArrow(level, 2);
		// This lori is moved 2 below the hero, so an arrow at radius 2 passes over the hero within
		// half a second.
		arr.transform.parent.parent.position = level.hero.transform.position + new Vector3(0, -2, 0);
		Host.Run(0.5f);
		Assert.True(level.gInf.isGameOver);
	}

	[Fact]
	public void MiniclWakesWhenHurtOrWhenTheHeroComesNear() {
		// far at (2, 3) must stay put, near at (1.9, -2) must head for the hero, and hurt, with 3
		// health, must wake after one point of damage.
		Level level = Quiet();
		minicl_enemy_script far = Enemy<minicl_enemy_script>(level, 2, 3);
		minicl_enemy_script near = Enemy<minicl_enemy_script>(level, 1.9f, -2);
		minicl_enemy_script hurt = Enemy<minicl_enemy_script>(level, -2, 3);
		hurt.health = 3;
		Vector3 farStart = far.transform.position, hurtStart = hurt.transform.position;
		Host.Run(0.3f);
		Assert.Equal(farStart, far.transform.position);
		Assert.True(near.moveToHero);
		hurt.Damage(1);
		Host.Run(0.3f);
		Assert.Equal(farStart, far.transform.position);
		Assert.True(Vector3.Distance(hurtStart, hurt.transform.position) > 0.5f);
	}

	[Fact]
	public void DyingEnemiesFadeAndTheGateCounterOpensTheGateAtItsCount() {
		// The gate starts closed; counter opens it after 2 deaths and, with endGame, ends the
		// level, and both enemies report to it through isUseCounter and opCounter.
		Level level = Quiet(l => l.gInf.isGateOpen = false);
		open_gate_counter_script counter = Level.Add<open_gate_counter_script>(Level.Obj("gate_counter", 0, 0));
		counter.gInf = level.gInf;
		counter.count = 2;
		counter.endGame = true;
		minicl_enemy_script minicl = Enemy<minicl_enemy_script>(level, 2, 3);
		spider_script spider = Enemy<spider_script>(level, -2, 3);
		spider.isFreeze = true;
		foreach (base_enemy_script e in new base_enemy_script[] { minicl, spider }) {
			Set(e, "isUseCounter", true);
			Set(e, "opCounter", counter);
		}
		minicl.Damage(minicl.health);
		Host.Run(1);
		// One second into dying, minicl's body sprite has faded to an alpha between 0.3 and 0.5; a
		// second later it is gone and has been counted once.
		Assert.InRange(minicl.elements[0].GetComponent<SpriteRenderer>().color.a, 0.3f, 0.5f);
		Host.Run(1);
		Assert.True(minicl == null);
		Assert.Equal(1, counter.currCount);
		Assert.False(level.gInf.isGateOpen);
		// The spider is unfrozen before it dies; its death is the second count, which opens the
		// gate and ends the level.
		spider.isFreeze = false;
		spider.Damage(spider.health);
		Host.Run(2);
		Assert.True(spider == null);
		Assert.True(level.gInf.isGateOpen);
		Assert.True(level.gInf.isGameOver);
	}

	[Fact]
	public void ADyingBonomicReleasesItsMinionsWhereItFell() {
		Level level = Quiet();
		// bonomic stands still; its minions wait far off at (-20, 20) and (20, 20), and must not
		// move toward the hero while it lives.
		bonomic_enemy_script bonomic = Enemy<bonomic_enemy_script>(level, 2, 3);
		bonomic.speed = 0;
		bonomic.cobi1 = Enemy<minicl_enemy_script>(level, -20, 20);
		bonomic.cobi2 = Enemy<minicl_enemy_script>(level, 20, 20);
		Host.Run(0.5f);
		Assert.False(bonomic.cobi1.moveToHero);
		bonomic.Damage(bonomic.health);
		// Two frames after the killing damage, both minions head for the hero and cobi2 stands
		// within 0.2 of where bonomic fell.
		Host.Step();
		Host.Step();
		Assert.True(bonomic.cobi1.moveToHero && bonomic.cobi2.moveToHero);
		Assert.True(Vector3.Distance(bonomic.transform.position, bonomic.cobi2.transform.position) < 0.2f);
		Host.Run(2);
		Assert.True(bonomic == null);
	}

	[Fact]
	public void FrozenEnemiesAreReleasedOneByOne() {
		// spiders_controller releases one spider every addTime (1 s) at addPosition, and
		// enemy_creator one enemy every 1.5 s at its one position; all four start frozen far away.
		Level level = Quiet();
		spiders_controller spiders = Level.Add<spiders_controller>(Level.Obj("spiders", 0, 0));
		spiders.addTime = 1;
		spiders.addPosition = new Vector3(1, 3, -1);
		spiders.spiders = new[] { Enemy<spider_script>(level, 20, 20), Enemy<spider_script>(level, 21, 20) };
		enemy_creator creator = Level.Add<enemy_creator>(Level.Obj("creator", 0, 0));
		creator.creationTime = 1.5f;
		creator.positions = new[] { new Vector3(-1, 3, -1) };
		creator.enemys = new base_enemy_script[] { Enemy<teeth_enemy_script>(level, 20, -20), Enemy<one_eye_enemy_script>(level, -20, -20) };
		foreach (base_enemy_script e in spiders.spiders.Concat(creator.enemys)) e.isFreeze = true;
		// At 1.05 s only the first spider is out, at 1.55 s the first created enemy too, and by
		// 3.15 s both second ones, while the first spider has walked off addPosition.
		Host.Run(1.05f);
		Assert.False(spiders.spiders[0].isFreeze);
		Assert.True(spiders.spiders[1].isFreeze);
		Assert.True(Vector3.Distance(spiders.addPosition, spiders.spiders[0].transform.position) < 0.2f);
		Assert.True(creator.enemys[0].isFreeze);
		Host.Run(0.5f);
		Assert.False(creator.enemys[0].isFreeze);
		Assert.True(Vector3.Distance(creator.positions[0], creator.enemys[0].transform.position) < 0.2f);
		Assert.True(creator.enemys[1].isFreeze);
		Host.Run(1.6f);
		Assert.False(spiders.spiders[1].isFreeze);
		Assert.False(creator.enemys[1].isFreeze);
		Assert.True(Vector3.Distance(spiders.addPosition, spiders.spiders[0].transform.position) > 0.2f);
	}

	[Fact]
	public void TheMoveAreaKeepsAChaserOffTheWalls() {
		Level level = Quiet();
		// The 3 by 0.4 wall lies 2.5 below the enemy at (0, 3); for up to 120 frames, or until the
		// level ends, the enemy's box must never overlap it, yet the enemy must have moved.
		GameObject wall = Level.Obj("wall", 0, 0.5f, -1);
		BoxCollider2D box = Level.Box(wall, 3, 0.4f);
		one_eye_enemy_script enemy = Enemy<one_eye_enemy_script>(level, 0, 3);
		enemy.area.borders = new Collider2D[] { box };
		// A long timeToMove keeps the enemy walking instead of stopping to shoot.
		enemy.timeToMove = 100;
		Vector3 start = enemy.transform.position;
		for (int i = 0; i < 120 && !level.gInf.isGameOver; i++) {
			Host.Step();
			Assert.False(enemy.collider2D.bounds.Intersects(box.bounds));
		}
		Assert.NotEqual(start, enemy.transform.position);

		// walls below and to the left block the step and the first four turns; the way right is free
		level = Quiet();
		// The left wall ends at x -0.33 and the low wall at y 2.67, each 0.03 from the enemy's 0.6
		// box around (0, 3).
		Collider2D left = Level.Box(Level.Obj("left_wall", -1.33f, 3, -1), 2, 6);
		Collider2D below = Level.Box(Level.Obj("low_wall", 0, 1.67f, -1), 4, 2);
		enemy = Enemy<one_eye_enemy_script>(level, 0, 3);
		enemy.area.borders = new[] { left, below };
		enemy.speed = 3;
		// At speed 3 one frame's step is 3 / 30 = 0.1, so the free way right puts x at 0.1.
		Host.Step();
		Assert.Equal(0.1f, enemy.transform.position.x, 3);
		Assert.False(enemy.collider2D.bounds.Intersects(left.bounds) || enemy.collider2D.bounds.Intersects(below.bounds));
	}

	[Fact]
	public void TheOneEyesEyeTurns() {
		Quiet();
		GameObject eye = Level.Obj("eye", 0, 0);
		eye.transform.rotation = Quaternion.Euler(0, 0, 300);
		one_eye_rotate_eye_script turn = Level.Add<one_eye_rotate_eye_script>(eye);
		// one degree a frame lands exactly on 360 on the way
		turn.rotationSpeed = 30;
		turn.isOnClockRotated = false;
		// At 30 degrees a second, 90 frames of one degree take z from 300 through 360 to 30;
		// turning clockwise for 60 frames then takes it back to 330.
		Host.Run(3);
		Assert.Equal(30, eye.transform.eulerAngles.z, 0);
		turn.isOnClockRotated = true;
		Host.Run(2);
		Assert.Equal(330, eye.transform.eulerAngles.z, 0);
	}
}
