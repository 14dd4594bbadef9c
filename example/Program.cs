// Plays level_1 as the engine would run it: builds the scene, taps each world point given
// ("x,y"; with none, the exit), and prints the game's own state.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		Level level = Level.Start();
		level.WaitForPlay();
		Vector3 exit = level.exit.transform.position;
		string[] points = args.Length > 0 ? args : new[] { string.Format(CultureInfo.InvariantCulture, "{0},{1}", exit.x, exit.y) };
		foreach (string point in points) {
			string[] xy = point.Split(',');
			if (xy.Length != 2) {
				Console.Error.WriteLine("usage: dotnet run --project example -- [x,y ...]");
				return 2;
			}
			if (level.gInf.isGameOver) break;
			level.TapAndWait(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			Console.WriteLine("tap {0}: hero at {1}", point, (Vector2)level.hero.transform.position);
		}
		// frames enough for the result window to show its numbers
		Host.Run(4);
		game_information_script gInf = level.gInf;
		Console.WriteLine(gInf.isGameOver ? (gInf.isWin ? "won" : "lost") : "still playing");
		Console.WriteLine("clock: {0} s left", level.Read(gInf.clock.minNum) * 60 + level.Read(gInf.clock.secNum));
		if (gInf.isWin) Console.WriteLine("time in the result window: {0} s", level.Read(gInf.clockSc.minNum) * 60 + level.Read(gInf.clockSc.secNum));
		Console.WriteLine("score: {0}", level.Read(gInf.scoreValue));
		Console.WriteLine("stars: {0}", PlayerPrefs.GetInt(Level.Name + "_stars"));
		Console.WriteLine("best score: {0}", PlayerPrefs.GetInt(Level.Name + "_best_score"));
		Console.WriteLine("deaths: {0}", PlayerPrefs.GetInt(Level.Name + "_death"));
		Console.WriteLine("banners shown: top {0}, middle {1}", level.banners.topBanner.isShown, level.banners.middleBanner.isShown);
		return 0;
	}
}
