/*
 * Exercises the puzzle scripts in a level whose gate starts closed, so each test can check that
 * the gate opens only once the puzzle is solved. Buttons are built with three distinct sprites,
 * and StepOn walks the hero onto a spot to press whatever button lies there; Shown and GetState
 * then read the button's look and state. Host.Step runs one frame after the wiring and before the
 * first walk. Tests chain presses and releases and check gates, walls, lasers and border points
 * after each.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 14: puzzles, in level_1 with a closed gate (its enemy frozen far away).</summary>
public class PuzzleTests {
	/// <summary>
	/// A quiet level with gInf.isGateOpen set false through the callback.
	/// </summary>
	private static Level Closed() {
		return EnemyTests.Quiet(l => l.gInf.isGateOpen = false);
	}

	/// <summary>
	/// A trigger button at z -0.5 with a SpriteRenderer and three separate sprites, so each look
	/// can be compared by reference.
	/// </summary>
	private static push_button_script Button(int id, float x, float y = 0) {
		GameObject go = Level.Obj("push_button", x, y, -0.5f);
		Level.Sprite(go);
		Level.Box(go, 0.4f, 0.4f, true);
		push_button_script button = Level.Add<push_button_script>(go);
		button.id = id;
		button.notPush = new Sprite();
		button.rightPush = new Sprite();
		button.wrongPush = new Sprite();
		return button;
	}

	/// <summary>Walks the hero onto a point (a tap lands the hero 0.3 above where it taps).</summary>
	private static void StepOn(Level level, Vector3 p) {
		level.TapAndWait(p.x, p.y - level.camera.deltaHeroY);
	}

	private static Sprite Shown(push_button_script b) { return b.GetComponent<SpriteRenderer>().sprite; }

	[Fact]
	public void ButtonsPressedInTheSetOrderOpenTheGateAndAWrongOneResetsTheOthers() {
		Level level = Closed();
		push_button_control_object control = Level.Add<push_button_control_object>(Level.Obj("buttons", 0, 0));
		control.isRandom = false;
		// The order expects id 1, then 0, then 2, at x 0, -1.5 and 1.5.
		control.notRandomIds = new[] { 1, 0, 2 };
		control.buttons = new[] { Button(0, -1.5f), Button(1, 0), Button(2, 1.5f) };
		foreach (push_button_script b in control.buttons) b.control = control;
		push_button_script[] buttons = control.buttons;
		GameObject laserObject = Level.Obj("laser", -6, 4, -1);
		laserObject.AddComponent<PolygonCollider2D>().isTrigger = true;
		laserObject.AddComponent<LineRenderer>();
		// Button 2 switches this laser off when pressed in turn.
		buttons[2].laser = Level.Add<laser_script>(laserObject);
		buttons[2].isTurnOffLaser = true;
		Host.Step();

		StepOn(level, buttons[1].transform.position);
		Assert.Same(buttons[1].rightPush, Shown(buttons[1]));
		// Button 2 out of turn shows wrongPush and resets button 1 to notPush and state 0.
		StepOn(level, buttons[2].transform.position);
		Assert.Same(buttons[2].wrongPush, Shown(buttons[2]));
		Assert.Same(buttons[1].notPush, Shown(buttons[1]));
		Assert.Equal(0, buttons[1].GetState());
		// Stepping off button 2 returns it to notPush, and button 1 is pressed correctly again.
		StepOn(level, buttons[1].transform.position);
		Assert.Same(buttons[2].notPush, Shown(buttons[2]));
		Assert.Equal(1, buttons[1].GetState());
		// the wrong press and its release left the laser as it was
		Assert.True(buttons[2].laser.isActive);

		// Two of three in order keep the gate shut; the third completes the order, opens the gate,
		// holds every button at state 1 and turns the laser off.
		StepOn(level, buttons[0].transform.position);
		Assert.False(level.gInf.isGateOpen);
		StepOn(level, buttons[2].transform.position);
		Assert.True(control.isComplate);
		Assert.True(level.gInf.isGateOpen);
		Assert.All(buttons, b => Assert.Equal(1, b.GetState()));
		Assert.False(buttons[2].laser.isActive);

		// a random order of two buttons starts with either one
		level = Closed();
		// Four pairs with random order and no gate; button 0 of a pair reads state 1 when pressed
		// first only if its pair's order starts with it, and across the four pairs both outcomes
		// are expected.
		push_button_control_object[] pairs = Enumerable.Range(1, 4).Select(k => {
			push_button_control_object pair = Level.Add<push_button_control_object>(Level.Obj("buttons", 0, 0));
			pair.controlingGate = false;
			pair.buttons = new[] { Button(0, -1.5f * k, -2), Button(1, -1.5f * k, 2) };
			foreach (push_button_script b in pair.buttons) b.control = pair;
			return pair;
		}).ToArray();
		Host.Step();
		bool[] firstRight = pairs.Select(pair => {
			StepOn(level, pair.buttons[0].transform.position);
			return pair.buttons[0].GetState() == 1;
		}).ToArray();
		Assert.Contains(true, firstRight);
		Assert.Contains(false, firstRight);
	}

	[Fact]
	public void WhenAllButtonsArePushedTheGateOpens() {
		Level level = Closed();
		// Two buttons report to all_buttons_pushed_script instead of a control object, and with
		// isDobleUp each fresh press flips them.
		all_buttons_pushed_script all = Level.Add<all_buttons_pushed_script>(Level.Obj("all_buttons", 0, 0));
		all.buttons = new[] { Button(0, -1.5f), Button(1, 1.5f) };
		foreach (push_button_script b in all.buttons) {
			b.isUseControl = false;
			b.isDobleUp = true;
			b.useSimpleStateObj = true;
			b.simpleStateObj = all;
		}
		Host.Step();
		// Press, step away and press again: the second press turns button 0 back off.
		StepOn(level, all.buttons[0].transform.position);
		StepOn(level, all.buttons[0].transform.position + new Vector3(0, 1, 0));
		StepOn(level, all.buttons[0].transform.position);
		Assert.Equal(0, all.buttons[0].GetState());
		// With only button 1 on the gate stays shut; pressing 0 again makes both on and opens it.
		StepOn(level, all.buttons[1].transform.position);
		Assert.False(level.gInf.isGateOpen);
		StepOn(level, all.buttons[0].transform.position);
		Assert.True(level.gInf.isGateOpen);
	}

	[Fact]
	public void ButtonsMoveAWallAndMoveOrSwitchALaser() {
		Level level = Closed();
		border_script wall = Level.Add<border_script>(Level.Obj("wall", 3, 2, -1));
		// The wall waits for a command and runs between y 2 and 4 at speed 2, 1 s per trip.
		wall.isCommandMoving = true;
		wall.movingSpeed = 2;
		wall.movingPoint1 = new Vector2(3, 2);
		wall.movingPoint2 = new Vector2(3, 4);
		GameObject laserObject = Level.Obj("laser", -2.1f, 4, -1);
		laserObject.AddComponent<PolygonCollider2D>().isTrigger = true;
		laserObject.AddComponent<LineRenderer>();
		laser_script laser = Level.Add<laser_script>(laserObject);
		laser.movingSpeed = 0.1f;
		laser.isCommandMoving = true;
		laser.movingPoint1 = new Vector2(-3, 4);
		laser.movingPoint2 = new Vector2(-2, 4);
		// With fixedState false the wall button acts while held: stepping on sends the wall up to
		// y 4 and stepping off brings it back to 2.
		push_button_script wallButton = Button(0, 1.5f);
		wallButton.isUseControl = false;
		wallButton.isDobleUp = true;
		wallButton.fixedState = false;
		wallButton.isMovingBorder = true;
		wallButton.border = wall;
		push_button_script laserButton = Button(1, -1.5f);
		laserButton.isUseControl = false;
		laserButton.isDobleUp = true;
		laserButton.isTurnOffLaser = true;
		// Each fresh press of this button toggles the laser's power and reverses its direction.
		laserButton.isMovingLaser = true;
		laserButton.laser = laser;
		Host.Step();

		StepOn(level, wallButton.transform.position);
		Host.Run(1.2f);
		Assert.Equal(4, wall.transform.position.y);
		StepOn(level, new Vector3(0, 0));
		Host.Run(1.2f);
		Assert.Equal(2, wall.transform.position.y);

		// Sign of the laser's x movement over 0.3 s: -1 left, 1 right, 0 still.
		Func<float> heading = () => {
			float x = laser.transform.position.x;
			Host.Run(0.3f);
			return Math.Sign(laser.transform.position.x - x);
		};
		// Before any press the laser at x -2.1 moves left; a press switches it off and sends it
		// right, and after a release the next press restores both.
		Assert.Equal(-1, heading());
		StepOn(level, laserButton.transform.position);
		Assert.False(laser.isActive);
		Assert.Equal(1, heading());
		StepOn(level, new Vector3(0, 0));
		StepOn(level, laserButton.transform.position);
		Assert.True(laser.isActive);
		Assert.Equal(-1, heading());
	}

	[Fact]
	public void WallPuzzleButtonsSetWhereTheirBordersGo() {
		// Each row gives the puzzle script to add, the button id, the index of the border to
		// check, which of its points, and the point expected after one press.
		var puzzles = new (Func<GameObject, base_sp_push_button_script> add, int id, int border, Func<border_script, Vector2> point, Vector2 expected)[] {
			(g => Level.Add<sp_push_button_script>(g), 0, 1, b => b.movingPoint2, new Vector2(0.6f, 3.5f)),
			(g => Level.Add<sp2_push_button_script>(g), 0, 2, b => b.movingPoint1, new Vector2(4.4f, 2)),
			(g => Level.Add<sp3_push_button_script>(g), 0, 0, b => b.movingPoint2, new Vector2(-0.7f, 3.4f)),
			(g => Level.Add<sp4_push_button_script>(g), 1, 0, b => b.movingPoint2, new Vector2(0, 6)),
		};
		foreach (var puzzle in puzzles) {
			Level level = Closed();
			base_sp_push_button_script sp = puzzle.add(Level.Obj("puzzle", 0, 0));
			// Five borders at one spot, so any difference between their points comes from the
			// puzzle script.
			sp.borders = Enumerable.Range(0, 5).Select(i => Level.Add<border_script>(Level.Obj("border", 0, 1.5f, -1))).ToArray();
			push_button_script button = Button(puzzle.id, 1.5f);
			button.isUseControl = false;
			button.isDobleUp = true;
			button.useStatesObj = true;
			button.statesObj = sp;
			button.border = sp.borders[0];
			sp.pButtons = new[] { button };
			Host.Step();
			// The point differs before the press, so the press is what sets it.
			Assert.NotEqual(puzzle.expected, puzzle.point(sp.borders[puzzle.border]));
			StepOn(level, button.transform.position);
			Assert.Equal(puzzle.expected, puzzle.point(sp.borders[puzzle.border]));
		}
	}

	[Fact]
	public void TheFuseLightsAndItsFireOpensTheGateAtItsEnd() {
		Level level = Closed();
		GameObject fire = Level.Obj("fire", 0, 0);
		ParticleSystem sparks = fire.AddComponent<ParticleSystem>();
		fire_moving_script burn = Level.Add<fire_moving_script>(fire);
		// Worked length: the path runs 2 units right then 1 up, 3 units, so at speed 2 the fire
		// needs 1.5 s.
		burn.points = new[] { new Vector3(-3, 4, -1), new Vector3(-1, 4, -1), new Vector3(-1, 5, -1) };
		burn.speed = 2;
		GameObject fuse = Level.Obj("fuse", 1.5f, 0, -1);
		Level.Sprite(fuse);
		Level.Box(fuse, 0.4f, 0.4f);
		ditanate_script lighter = Level.Add<ditanate_script>(fuse);
		lighter.fire = burn;
		lighter.on = new Sprite();
		// Unlit, the fire waits at its first point.
		Host.Run(1);
		Assert.Equal(new Vector3(-3, 4, -1), fire.transform.position);
		// Tapping 0.3 below the fuse puts the hero on it: the fuse shows its on sprite, sparks
		// play and the fire is partway along the first segment, the gate still shut.
		level.TapAndWait(1.5f, -0.3f);
		Assert.Same(lighter.on, fuse.GetComponent<SpriteRenderer>().sprite);
		Assert.True(sparks.isPlaying);
		Assert.InRange(fire.transform.position.x, -2.9f, -1.1f);
		Assert.False(level.gInf.isGateOpen);
		// 1.6 s more is past the 1.5 s burn: the fire is done, the gate opens and the sparks stop.
		Host.Run(1.6f);
		Assert.True(burn.isDone);
		Assert.True(level.gInf.isGateOpen);
		Assert.False(sparks.isPlaying);
	}
}
