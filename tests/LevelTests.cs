/*
 * Drives level_1 through Level and Host. Play clears PlayerPrefs to an already-launched state with
 * sound on, lets a caller change the level before it starts, and waits until play begins. Each
 * test then taps, runs simulated seconds with Host.Run, and checks saved keys, numbers read back
 * from the screen through Level.Read, and which scene is loaded. The tests cover winning with its
 * score and stars, the countdown and its time-based score, moving the hero by tap or joystick, the
 * two ways to lose, endless and final-level modes, and pause.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9, 10 and 15: playing level_1 as the example builds it.</summary>
public class LevelTests {
	/// <summary>A started level_1 on a game that has had its first launch, past the screensaver.</summary>
	public static Level Play(Action<Level> setup = null) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("was_first_set", 1);
		PlayerPrefs.SetInt("sound_enable", 1);
		Level level = Level.Start();
		// setup runs after Level.Start but before WaitForPlay, so changes such as maxTime or
		// isFreeze are in place before the clock starts counting.
		if (setup != null) setup(level);
		level.WaitForPlay();
		return level;
	}

	/// <summary>
	/// The clock shows minutes and seconds as separate numbers; for example, 1 and 5 read back as 1
	/// * 60 + 5 = 65 seconds.
	/// </summary>
	private static int Clock(Level level, clock_script clock) {
		return level.Read(clock.minNum) * 60 + level.Read(clock.secNum);
	}

	private static void TapExit(Level level) {
		Vector3 exit = level.exit.transform.position;
		level.TapAndWait(exit.x, exit.y);
	}

	[Fact]
	public void WinningShowsTheResultSavesItAndNextOpensTheMap() {
		Level level = Play();
		TapExit(level);
		Assert.True(level.gInf.isWin);
		// Score, best and stars are read only after four more simulated seconds; a quick win
		// scores 1000 and saves five stars.
		Host.Run(4);
		Assert.Equal(1000, level.Read(level.gInf.scoreValue));
		Assert.Equal(1000, level.Read(level.gInf.bestValue));
		Assert.Equal(5, PlayerPrefs.GetInt("level_1_stars"));
		Assert.Equal(1000, PlayerPrefs.GetInt("level_1_best_score"));
		Assert.True(level.banners.topBanner.isShown);

		Host.Tap(level.gInf.nextButton.transform.position);
		// Next destroys the level's music object at once, before the map loads two seconds later.
		Assert.True(level.music == null);
		Host.Run(2);
		Assert.Equal("map", Application.loadedLevelName);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TheClockCountsDownAndALateWinScoresLessWithoutLoweringTheSavedBest() {
		// A frozen enemy cannot end the run. With maxTime 20 and minTime 1, the score starts
		// falling after the first second.
		Level level = Play(l => { l.enemy.isFreeze = true; l.gInf.maxTime = 20; l.gInf.minTime = 1; });
		// These are set after Play, so the stored best of 5000 has to survive the lower score of
		// this run.
		PlayerPrefs.SetInt("level_1_best_score", 5000);
		PlayerPrefs.SetInt("level_1_stars", 5);
		Assert.Equal(20, Clock(level, level.gInf.clock));
		Host.Run(1);
		Assert.Equal(19, Clock(level, level.gInf.clock));
		Host.Run(3);
		TapExit(level);
		Host.Run(4);
		// clockSc on the result screen holds the seconds played, and the countdown shows the rest,
		// so the two add up to 20. If played is 5, the score is 1000 - 36 * 4 = 856.
		int played = Clock(level, level.gInf.clockSc);
		Assert.Equal(20 - played, Clock(level, level.gInf.clock));
		// 1000 until minTime, then (1000 - 300) / 19 = 36 less each second
		Assert.Equal(1000 - 36 * (played - 1), level.Read(level.gInf.scoreValue));
		Assert.Equal(5000, PlayerPrefs.GetInt("level_1_best_score"));
		Assert.Equal(5000, level.Read(level.gInf.bestValue));
		Assert.Equal(5, PlayerPrefs.GetInt("level_1_stars"));
	}

	[Fact]
	public void TapsMoveTheHeroExceptNearTheJoystickAndAWallStopsAMove() {
		Level level = Play();
		Vector3 start = level.hero.transform.position;
		// 5.1 below the joystick object is the stick's place on screen: not a move
		Vector3 joy = level.camera.joyControl.position;
		level.TapAndWait(joy.x + 0.5f, joy.y - 5.1f);
		Assert.Equal(start, level.hero.transform.position);

		// A tap at x 1 takes the hero to that x. Its y ends at the start y plus the camera's
		// deltaHeroY.
		level.TapAndWait(1, start.y);
		Assert.Equal(1, level.hero.transform.position.x, 1);
		Assert.Equal(start.y + level.camera.deltaHeroY, level.hero.transform.position.y, 1);

		// A wall collider at (1, 0.5), 0.2 tall, lies across the path to (1, 2), so the hero must
		// stop below it, no higher than 0.4.
		GameObject wall = Level.Obj("wall", 1, 0.5f, -1, null, "fon_object");
		Level.Box(wall, 2, 0.2f);
		level.TapAndWait(1, 2);
		Assert.InRange(level.hero.transform.position.y, -0.2f, 0.4f);
	}

	[Fact]
	public void WithTheJoystickOnTapsDoNotMoveTheHeroButTheStickDoes() {
		// joystick_enable is set before the level starts, so the joystick is active from the start
		// and taps are ignored.
		Level level = Play(l => { l.enemy.isFreeze = true; PlayerPrefs.SetInt("joystick_enable", 1); });
		Assert.True(level.joystick.active);
		Vector3 start = level.hero.transform.position;
		level.TapAndWait(1, 1);
		Assert.Equal(start, level.hero.transform.position);

		Vector3 stick = level.joystick.transform.position;
		// Holding a touch 0.5 right of the stick for one second moves the hero 2.2 to the right
		// with no vertical drift. The empty Touches call lets go.
		Host.Touches(Host.ToScreen(new Vector2(stick.x + 0.5f, stick.y)));
		Host.Run(1);
		Host.Touches();
		Assert.Equal(start.x + 2.2f, level.hero.transform.position.x, 1);
		Assert.Equal(start.y, level.hero.transform.position.y, 2);
	}

	[Fact]
	public void RunningOutOfTimeLosesCountsTheDeathAndReplayReloads() {
		// With maxTime 2 the game is not over at 2.5 s but is by 3.5 s, so the loss falls in that
		// window.
		Level level = Play(l => { l.enemy.isFreeze = true; l.gInf.maxTime = 2; });
		Vector3 arm = level.hero.rightArm.position;
		Host.Run(2.5f);
		Assert.False(level.gInf.isGameOver);
		Host.Run(1);
		Assert.True(level.gInf.isGameOver);
		Assert.False(level.gInf.isWin);
		Assert.Equal(1, PlayerPrefs.GetInt("level_1_death"));
		Host.Run(0.5f);
		// Half a second after the loss, the hero's arm has moved from where it was at the start.
		Assert.NotEqual(arm, level.hero.rightArm.position);
		Assert.True(level.banners.topBanner.isShown);

		// Keeps the old info object so the test can show that replay destroys it. level.gInf is
		// then read from the reloaded scene.
		game_information_script old = level.gInf;
		Host.Run(2);
		Host.Tap(old.replayButton.transform.position);
		Host.Run(2);
		Assert.Equal(Level.Name, Application.loadedLevelName);
		Assert.True(old == null);
		Assert.False(level.gInf.isGameOver);
		Assert.False(level.banners.topBanner.isShown);
		// The death saved by the lost run carries into the reloaded level's deathCount.
		Assert.Equal(1, level.gInf.deathCount);
	}

	[Fact]
	public void TouchingTheEnemyLosesAndEveryFourthDeathOpensTheHint() {
		// Starting from 2 and then 3 saved deaths, only the run that reaches 4 opens the hero
		// dialog.
		foreach (int before in new[] { 2, 3 }) {
			Level level = Play(l => PlayerPrefs.SetInt("level_1_death", before));
			Vector3 enemy = level.enemy.transform.position;
			// The enemy is not frozen here, so tapping its position sends the hero into it.
			level.TapAndWait(enemy.x, enemy.y);
			Assert.True(level.gInf.isGameOver);
			Assert.False(level.gInf.isWin);
			Assert.Equal(before + 1, PlayerPrefs.GetInt("level_1_death"));
			Host.Run(2);
			Assert.Equal(before + 1 == 4, level.heroDialog.IsOpened());
		}
	}

	[Fact]
	public void InEndlessModeTheEndIsAWinScoredByTimeUpToTheCap() {
		foreach (int cap in new[] { 99999, 120 }) {
			// isAllwaysWin turns the time-out into a win. A cap of 120 clips the 200 the run would
			// otherwise score.
			Level level = Play(l => { l.enemy.isFreeze = true; l.gInf.isAllwaysWin = true; l.gInf.maxTime = 3; l.gInf.maxWinScore = cap; });
			Host.Run(5);
			Assert.True(level.gInf.isWin);
			Host.Run(4);
			// the end comes in the fourth second: 4 s at 50 a second
			Assert.Equal(Math.Min(200, cap), level.Read(level.gInf.scoreValue));
		}
	}

	[Fact]
	public void OnTheFinalLevelTheEndScreenOpensOnce() {
		// On a final level a win opens the end scene and saves is_end_shown as 1.
		Level level = Play(l => l.gInf.isFinal = true);
		TapExit(level);
		Host.Run(3);
		Assert.Equal("end", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("is_end_shown"));

		// With is_end_shown still 1, the second final win stays on level_1 and saves its 1000 as
		// the best.
		Level again = Level.Start();
		again.gInf.isFinal = true;
		again.WaitForPlay();
		TapExit(again);
		Host.Run(4);
		Assert.Equal(Level.Name, Application.loadedLevelName);
		Assert.Equal(1000, PlayerPrefs.GetInt("level_1_best_score"));
	}

	[Fact]
	public void WhilePausedNothingMovesOrCountsAndTheInstructionOkResumes() {
		Level level = Play();
		// Builds an instruction panel with an ok button that controls it, then pauses the level
		// and steps one frame before anything is tapped.
		GameObject panel = Level.Obj("instruction", 0, 0, -8);
		GameObject ok = Level.Obj("ok", -1.5f, 3.5f, -9, panel.transform);
		Level.Box(ok, 1, 1);
		instraction_ok_button_script okButton = Level.Add<instraction_ok_button_script>(ok);
		okButton.isAnimate = false;
		okButton.control = panel.transform;
		level.pause.enable = true;
		Host.Step();

		Vector3 hero = level.hero.transform.position, enemy = level.enemy.transform.position;
		int clock = Clock(level, level.gInf.clock);
		// While paused, tapping the exit and running two seconds must not win, move the hero or
		// enemy, or tick the clock.
		Host.Tap(level.exit.transform.position);
		Host.Run(2);
		Assert.Equal(hero, level.hero.transform.position);
		Assert.Equal(enemy, level.enemy.transform.position);
		Assert.Equal(clock, Clock(level, level.gInf.clock));

		// Ok clears the pause and hides the panel, and the exit then wins straight away.
		Host.Tap(ok.transform.position);
		Assert.False(level.pause.enable);
		Assert.False(panel.active);
		TapExit(level);
		Assert.True(level.gInf.isWin);
	}
}
