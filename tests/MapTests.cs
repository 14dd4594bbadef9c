/*
 * Builds map-side scenes in code on top of MenuTests.Menu and plays them through Host taps, drags
 * and timed runs. MapScene wires up an info object, one shared instruction popup with its dialog
 * parts and ok, cancel and buy buttons, five level markers with different unlock rules, and a
 * draggable background. Tests on it check unlocking, what the popup shows, buying with coins and
 * camera panning. LevelSelect builds a level grid from a prefab item with two scroll arrows. The
 * intro, end and intro-hero tests check fades, movement, timing and the scene each screen opens.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6, 7 and 8: the map, level select, intro and end screens.</summary>
public class MapTests {
	/// <summary>
	/// Holds the parts of one built map scene so tests can tap and inspect them.
	/// </summary>
	public class Map {
		public Level level;
		public Transform camera;
		public map_game_info_script gInf;
		public map_instruction_script instruction;
		public map_script drag;
		public map_level_open_button level1, level2, level3, shop, premium;
	}

	/// <summary>
	/// Makes a dialog part under the popup with the given number of blank sprites, for parts that
	/// switch images, such as level names and stars.
	/// </summary>
	private static dialog_script Popup(string name, Transform parent, int sprites = 0) {
		dialog_script d = Level.Dialog(name, parent, true);
		d.sprites = Enumerable.Range(0, sprites).Select(i => new Sprite()).ToArray();
		return d;
	}

	/// <summary>
	/// A tappable 1 by 1 sprite object at depth -8 carrying the given behaviour. It is used for the
	/// popup buttons and the level-select arrows.
	/// </summary>
	public static T PopupButtonFor<T>(string name, float x, float y) where T : MonoBehaviour, new() {
		GameObject go = Level.Obj(name, x, y, -8);
		Level.Sprite(go);
		Level.Box(go, 1, 1);
		return Level.Add<T>(go);
	}

	/// <summary>
	/// The marker opens the level of its own name. prev names the level whose best counts toward
	/// unlocking, and scoreToUnlock the total needed, as the unlock test checks. All markers share
	/// the one popup.
	/// </summary>
	private static map_level_open_button Marker(Map map, string name, float x, string prev, int scoreToUnlock) {
		GameObject go = Level.Obj(name + "_marker", x, 0, -1);
		Level.Sprite(go);
		Level.Box(go, 0.8f, 0.8f);
		map_level_open_button marker = Level.Add<map_level_open_button>(go);
		marker.name = name;
		marker.openLevelName = name;
		marker.prevLevelName = prev;
		marker.scoreToUnlock = scoreToUnlock;
		marker.images = new[] { new Sprite(), new Sprite(), new Sprite() };
		marker.instruction = map.instruction;
		return marker;
	}

	/// <summary>The map scene: five markers, the popup and its buttons, the draggable map.</summary>
	public static Map MapScene(bool firstVisit = false) {
		// Unless firstVisit is set, this key is written so the main instruction does not open when
		// the map arrives.
		if (!firstVisit) PlayerPrefs.SetInt("show_instraction)", 1);
		Map map = new Map();
		// Menu resets the host and builds the common scene and main camera, so each call gives a
		// fresh map.
		map.level = MenuTests.Menu();
		map.camera = Camera.main.transform;
		Level level = map.level;

		GameObject gi = Level.Obj("map_info", 0, 4, -6, null, "game_info_object");
		map.gInf = Level.Add<map_game_info_script>(gi);
		map.gInf.music = Level.Add<AudioSource>(gi);
		// The total-score and coin counters are five digits each and sit inside the info object,
		// so they pan with it when the map is dragged.
		map.gInf.fullScoreOb = level.Number("full_score", -1, 4, gi.transform);
		map.gInf.fullScoreOb.number_count = 5;
		map.gInf.antalCountOb = level.Number("coins", 1, 4, gi.transform);
		map.gInf.antalCountOb.number_count = 5;

		// Every marker shares this popup and its parts. Tests tell which case it shows by which
		// parts have a positive scale.
		GameObject popup = Level.Obj("instruction", 0, 2, -7);
		map_instruction_script ins = Level.Add<map_instruction_script>(popup);
		map.instruction = ins;
		map.gInf.instruction = ins;
		Transform p = popup.transform;
		ins.frame = Popup("frame", p);
		ins.mainInstruction = Popup("main_instruction", p);
		ins.displayName = Popup("display_name", p, 10);
		ins.bestScore = Popup("best_score", p);
		ins.bestValue = level.Number("best_value", 0, 2, p);
		ins.bestValue.number_count = 4;
		ins.stars = Popup("stars", p, 6);
		ins.scoreToOpen = Popup("score_to_open", p);
		ins.levelToOpen = Popup("level_to_open", p);
		ins.scoreToOpenValue = level.Number("score_to_open_value", 0, 2, p);
		ins.scoreToOpenValue.number_count = 4;
		ins.levelToOpenName = Popup("level_to_open_name", p, 10);
		ins.buyForAntalValue = level.Number("price", 0, 1.5f, p);
		ins.buyForAntalValue.number_count = 4;
		ins.buyForAntalText = Popup("buy_for_coins", p);
		ins.buyForAntalOnlyText = Popup("buy_only_for_coins", p);
		ins.orText = Popup("or", p);
		ins.elseLevelText = Popup("else_level", p, 10);
		// Ok and cancel both need the instruction. Ok also gets the camera, whose x it saves
		// before a level opens.
		ins.okButton = PopupButtonFor<map_ok_button_script>("ok", 1, -3);
		ins.okButton.instruction = ins;
		ins.okButton.camera = map.camera;
		ins.cancelButton = PopupButtonFor<map_cancel_button_script>("cancel", -1, -3);
		ins.cancelButton.instruction = ins;
		ins.buyButton = PopupButtonFor<map_buy_button_script>("buy", 0, -3);
		ins.buyButton.instruction = ins;

		// Unlock rules: level_1 has no previous level. level_2 needs 500 total after level_1.
		// level_3 needs level_2 or, through prevElseLevelName, level_2_1. level_4 can be bought
		// for 200 or unlocked at 5000. level_5 is premium at 900.
		map.level1 = Marker(map, "level_1", -2, "-", 0);
		map.level2 = Marker(map, "level_2", -1, "level_1", 500);
		map.level3 = Marker(map, "level_3", 0, "level_2", 0);
		map.level3.prevElseLevelName = "level_2_1";
		map.shop = Marker(map, "level_4", 1, "level_1", 5000);
		map.shop.canBuy = true;
		map.shop.price = 200;
		map.premium = Marker(map, "level_5", 2, "level_1", 0);
		map.premium.canBuy = true;
		map.premium.isPremium = true;
		map.premium.price = 900;
		map.gInf.levels = new[] { map.level1, map.level2, map.level3, map.shop, map.premium };

		// The 20 by 20 background takes the drags. The camera is kept within x -3..3 and y -2..2,
		// and the info object is moved along with it.
		GameObject background = Level.Obj("map", 0, 0, 0, null, "map");
		Level.Box(background, 20, 20);
		map.drag = Level.Add<map_script>(background);
		map.drag.camera = map.camera;
		map.drag.movingItems = new[] { gi.transform };
		map.drag.movingItemsPos = new Vector3[1];
		map.drag.minX = -3;
		map.drag.maxX = 3;
		map.drag.minY = -2;
		map.drag.maxY = 2;
		// Runs two seconds of start-up before the scene is handed back for taps.
		Host.Run(2);
		return map;
	}

	/// <summary>
	/// Hidden popup parts have zero x scale, so any positive scale counts as shown.
	/// </summary>
	public static bool Shown(dialog_script d) { return d.transform.localScale.x > 0; }

	/// <summary>
	/// Presses, moves by the raw difference of the two points, then releases where the pointer is,
	/// one frame per step. The map moves the camera opposite to the drag.
	/// </summary>
	private static void Drag(Vector2 from, Vector2 to) {
		Host.Mouse(Host.ToScreen(from), true);
		Host.Step();
		Host.Mouse(Host.ToScreen(from) + (Vector3)(to - from), true);
		Host.Step();
		Host.Mouse(Input.mousePosition, false);
		Host.Step();
	}

	[Fact]
	public void TheFirstVisitShowsTheInstructionThenAnOpenLevelsOkOpensIt() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("level_1_best_score", 700);
		PlayerPrefs.SetInt("antal_count", 30);
		Map map = MapScene(true);
		// On a first visit the main instruction is up and the map is inactive, so a marker tap
		// does not bring up the level's name.
		Host.Run(1.5f);
		Assert.Equal(700, map.level.Read(map.gInf.fullScoreOb));
		Assert.Equal(30, map.level.Read(map.gInf.antalCountOb));
		Assert.False(map.gInf.isActive);
		Assert.True(Shown(map.instruction.mainInstruction));
		Host.Tap(map.level1.transform.position);
		Host.Run(2);
		Assert.False(Shown(map.instruction.displayName));

		// Cancel closes the main instruction and makes the map active again, so the next marker
		// tap opens level_1's popup.
		Host.Tap(map.instruction.cancelButton.transform.position);
		Host.Run(1);
		Assert.True(map.gInf.isActive);
		Assert.False(Shown(map.instruction.mainInstruction));

		Host.Tap(map.level1.transform.position);
		Host.Run(2);
		Assert.True(Shown(map.instruction.bestScore));
		Assert.Equal(700, map.level.Read(map.instruction.bestValue));
		// For a best of 700, the stars part shows sprite 3 of its six.
		Assert.Same(map.instruction.stars.sprites[3], map.instruction.stars.GetComponent<SpriteRenderer>().sprite);
		Host.Tap(map.instruction.okButton.transform.position);
		// Ok saves the camera's x at once, and the default of 99 shows the key was written. The
		// level loads 1.6 s later.
		Assert.Equal(map.camera.position.x, PlayerPrefs.GetFloat("camera_x", 99));
		Host.Run(1.6f);
		Assert.Equal("level_1", Application.loadedLevelName);
	}

	[Fact]
	public void ALevelUnlocksFromTheTotalAndThePreviousLevelsBest() {
		PlayerPrefs.DeleteAll();
		// A total of 400 is below level_2's 500. At 600, level_2 opens and is saved as
		// level_2_unlocked, while level_3 still waits for a best on level_2 or level_2_1.
		PlayerPrefs.SetInt("level_1_best_score", 400);
		Map map = MapScene();
		Assert.False(map.level1.isLocked);
		Assert.True(map.level2.isLocked);
		Assert.Equal(0, PlayerPrefs.GetInt("level_2_unlocked"));

		PlayerPrefs.SetInt("level_1_best_score", 600);
		map = MapScene();
		Assert.False(map.level2.isLocked);
		Assert.Equal(1, PlayerPrefs.GetInt("level_2_unlocked"));
		Assert.True(map.level3.isLocked);

		// A best on level_2_1 alone unlocks level_3 through prevElseLevelName.
		PlayerPrefs.SetInt("level_2_1_best_score", 100);
		map = MapScene();
		Assert.False(map.level3.isLocked);
	}

	[Fact]
	public void ALockedLevelShowsTheScoreNeededAndThePreviousLevels() {
		PlayerPrefs.DeleteAll();
		Map map = MapScene();
		// Locked level_2 shows its 500 and the previous level's name, but no "or" line, since it
		// has no second level.
		Host.Tap(map.level2.transform.position);
		Host.Run(2);
		Assert.True(Shown(map.instruction.scoreToOpen));
		Assert.Equal(500, map.level.Read(map.instruction.scoreToOpenValue));
		Assert.True(Shown(map.instruction.levelToOpenName));
		Assert.False(Shown(map.instruction.orText));
		Host.Tap(map.instruction.cancelButton.transform.position);
		Host.Run(2);

		// level_3 needs no score, so the score line stays hidden and the "or" line with the second
		// level shows. Cancel hides them again.
		Host.Tap(map.level3.transform.position);
		Host.Run(2);
		Assert.False(Shown(map.instruction.scoreToOpen));
		Assert.True(Shown(map.instruction.orText));
		Assert.True(Shown(map.instruction.elseLevelText));
		Host.Tap(map.instruction.cancelButton.transform.position);
		Host.Run(2);
		Assert.False(Shown(map.instruction.orText));

		// a later close leaves the hidden "or" line hidden
		Host.Tap(map.level2.transform.position);
		Host.Run(2);
		Host.Tap(map.instruction.cancelButton.transform.position);
		Host.Run(0.1f);
		Assert.False(Shown(map.instruction.orText));
		Assert.False(Shown(map.instruction.elseLevelText));
	}

	[Fact]
	public void ABuyableLevelOffersTheBuyButtonOnlyWhenAffordableAndBuyingOpensIt() {
		PlayerPrefs.DeleteAll();
		// A total of 100 is far below 5000, so level_4 stays locked. 150 coins cannot pay 200, so
		// the price shows but the buy button keeps zero scale.
		PlayerPrefs.SetInt("level_1_best_score", 100);
		PlayerPrefs.SetInt("antal_count", 150);
		Map map = MapScene();
		Host.Tap(map.shop.transform.position);
		Host.Run(2);
		Assert.Equal(200, map.level.Read(map.instruction.buyForAntalValue));
		Assert.True(Shown(map.instruction.buyForAntalText));
		Assert.Equal(0, map.instruction.buyButton.transform.localScale.x);

		PlayerPrefs.SetInt("antal_count", 250);
		map = MapScene();
		Host.Tap(map.shop.transform.position);
		Host.Run(2);
		// With 250 coins, buying takes 200 and leaves 50. It saves level_4 as sold and unlocked
		// and makes the map active again.
		Host.Tap(map.instruction.buyButton.transform.position);
		Assert.Equal(50, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("level_4_sell"));
		Assert.Equal(1, PlayerPrefs.GetInt("level_4_unlocked"));
		Assert.False(map.shop.isLocked);
		Assert.True(map.gInf.isActive);
	}

	[Fact]
	public void APremiumLevelIsSoldOnlyForCoins() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("level_1_best_score", 100);
		PlayerPrefs.SetInt("antal_count", 1000);
		Map map = MapScene();
		// The premium level stays locked even with 1000 coins. Its popup shows only the coins-only
		// text, and buying for 900 leaves 100.
		Assert.True(map.premium.isLocked);
		Host.Tap(map.premium.transform.position);
		Host.Run(2);
		Assert.True(Shown(map.instruction.buyForAntalOnlyText));
		Assert.False(Shown(map.instruction.buyForAntalText));
		Assert.Equal(900, map.level.Read(map.instruction.buyForAntalValue));
		Host.Tap(map.instruction.buyButton.transform.position);
		Assert.Equal(100, PlayerPrefs.GetInt("antal_count"));
		Assert.False(map.premium.isLocked);
	}

	[Fact]
	public void DraggingPansTheMapWithinItsBoundsAndTheSavedPlaceComesBack() {
		PlayerPrefs.DeleteAll();
		Map map = MapScene();
		Vector3 info = map.gInf.transform.position;
		// Dragging by (-1, -1) moves the camera by (1, 1), and the info object with it. Dragging
		// by (-10, -13) would reach (11, 14), which is clamped to maxX 3 and maxY 2.
		Drag(new Vector2(0, 3), new Vector2(-1, 2));
		Assert.Equal(1, map.camera.position.x, 3);
		Assert.Equal(1, map.camera.position.y, 3);
		Assert.Equal(info.x + 1, map.gInf.transform.position.x, 3);
		Drag(new Vector2(0, 3), new Vector2(-10, -10));
		Assert.Equal(3, map.camera.position.x, 3);
		Assert.Equal(2, map.camera.position.y, 3);

		// A saved camera_x and camera_y are applied when a new map scene starts.
		PlayerPrefs.SetFloat("camera_x", -2.5f);
		PlayerPrefs.SetFloat("camera_y", 1.5f);
		map = MapScene();
		Assert.Equal(-2.5f, map.camera.position.x, 3);
		Assert.Equal(1.5f, map.camera.position.y, 3);
	}

	/// <summary>
	/// Builds a list of eight levels from a prefab item holding a hidden selection frame, a
	/// background with eight sprites and a star prefab. Columns are 2 apart and rows 1. Each arrow
	/// moves the list one column, left by -1 and right by +1.
	/// </summary>
	private static level_select_script LevelSelect(out move_object_script left, out move_object_script right) {
		MenuTests.Menu();
		GameObject item = Host.Prefab("level_item");
		Level.Sprite(item);
		Level.Box(item, 0.8f, 0.8f);
		level_select_item_script prefab = Level.Add<level_select_item_script>(item);
		GameObject frame = Host.Prefab("selected_frame");
		frame.transform.parent = item.transform;
		frame.active = false;
		prefab.selectedFrame = frame.transform;
		GameObject fon = Host.Prefab("fon");
		fon.transform.parent = item.transform;
		Level.Sprite(fon);
		prefab.fon = Level.Add<level_fon_selector_script>(fon);
		prefab.fon.sprites = Enumerable.Range(0, 8).Select(i => new Sprite()).ToArray();
		prefab.prefabStar = Host.Prefab("star").transform;

		level_select_script select = Level.Add<level_select_script>(Level.Obj("levels", 0, 0, -1));
		select.levelsCount = 8;
		select.HDistance = 2;
		select.VDistance = 1;
		select.speed = 4;
		select.prefabLevelItem = prefab;
		// Item n opens scene pre_level n, for n from 1 to 8.
		select.scenesName = Enumerable.Range(1, 8).Select(i => "pre_level" + i).ToArray();
		left = PopupButtonFor<move_object_script>("left", -3, 3);
		left.movingObject = select;
		left.moveDist = -1;
		right = PopupButtonFor<move_object_script>("right", 3, 3);
		right.movingObject = select;
		right.moveDist = 1;
		return select;
	}

	[Fact]
	public void LevelSelectLaysOutTheUnlockedLevelsAndPickingOneOpensIt() {
		PlayerPrefs.DeleteAll();
		move_object_script left, right;
		level_select_script select = LevelSelect(out left, out right);
		Host.Run(1);
		// with no level unlocked the list stays empty
		Assert.Empty(Host.errors);
		Assert.Empty(Host.Children(select.transform));

		// Five unlocked levels give three columns of two. Level 2 has 3 stars and level 3 has
		// seven saved deaths.
		for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt(string.Format("level_{0}_unlocked", i), 1);
		PlayerPrefs.SetInt("level_2_stars", 3);
		PlayerPrefs.SetInt("level_3_death", 7);
		select = LevelSelect(out left, out right);
		Host.Run(2);
		level_select_item_script[] items = Host.Children(select.transform).Select(t => t.GetComponent<level_select_item_script>()).ToArray();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, items.Select(i => i.level));
		// two to a column, scrolled so the newest column shows
		Assert.Equal(-2, select.transform.position.x);
		Assert.Equal(items[0].transform.position.x, items[1].transform.position.x);
		Assert.Equal(items[0].transform.position.y - 1, items[1].transform.position.y);
		Assert.Equal(items[0].transform.position.x + 2, items[2].transform.position.x);
		// Only the last unlocked level, 5, shows its selection frame.
		Assert.True(items[4].selectedFrame.active);
		Assert.False(items[3].selectedFrame.active);
		// Each saved star adds a child whose name starts with star. Level 1, with none saved, has
		// none.
		Assert.Equal(3, Host.Children(items[1].transform).Count(t => t.name.StartsWith("star")));
		Assert.Equal(0, Host.Children(items[0].transform).Count(t => t.name.StartsWith("star")));

		Host.Tap(items[2].transform.position);
		// Picking a level clears its saved deaths at once, and its scene opens 1.6 s later.
		Assert.Equal(0, PlayerPrefs.GetInt("level_3_death"));
		Host.Run(1.6f);
		Assert.Equal("pre_level3", Application.loadedLevelName);
	}

	[Fact]
	public void TheArrowsScrollAColumnAtATimeWithinTheList() {
		PlayerPrefs.DeleteAll();
		for (int i = 1; i <= 8; i++) PlayerPrefs.SetInt(string.Format("level_{0}_unlocked", i), 1);
		move_object_script left, right;
		level_select_script select = LevelSelect(out left, out right);
		Host.Run(2);
		// Eight levels make four columns. The list starts at -4 with the last column in view, and
		// left cannot move past it. One right tap moves one column of 2, and two taps in the same
		// frame end at 0.
		Assert.Equal(-4, select.transform.position.x);
		Host.Tap(left.transform.position);
		Host.Run(1);
		Assert.Equal(-4, select.transform.position.x);
		Host.Tap(right.transform.position);
		Host.Run(1);
		Assert.Equal(-2, select.transform.position.x);
		Host.Tap(right.transform.position);
		Host.Tap(right.transform.position);
		Host.Run(1);
		Assert.Equal(0, select.transform.position.x);
	}

	/// <summary>
	/// An intro enemy with a single sprite part, whose alpha the fade tests read.
	/// </summary>
	private static pre_level_5_one_eye_script FadingEnemy() {
		GameObject en = Level.Obj("intro_enemy", 0, 0);
		pre_level_5_one_eye_script enemy = Level.Add<pre_level_5_one_eye_script>(en);
		GameObject part = Level.Obj("intro_enemy_body", 0, 0, 0, en.transform);
		Level.Sprite(part);
		enemy.elements = new[] { part.transform };
		return enemy;
	}

	private static float Alpha(pre_level_5_one_eye_script enemy) {
		return enemy.elements[0].GetComponent<SpriteRenderer>().color.a;
	}

	[Fact]
	public void IntroScreensFadeTheEnemyInThenClearTheDeathsAndOpenTheLevel() {
		// Pairs each intro screen, added with the shared enemy, with the level it should open.
		var intros = new (Action<pre_level_5_one_eye_script> add, string level)[] {
			(e => { pl1_game_info_script s = Level.Add<pl1_game_info_script>(Level.Obj("info", 0, 0)); s.enemy = e; s.timeOut = 4; }, "level_1"),
			(e => Level.Add<pre_level5_game_info_script>(Level.Obj("info", 0, 0)).enemy = e, "level_5"),
			(e => Level.Add<pre_level10_game_info>(Level.Obj("info", 0, 0)).enemy = e, "level_10"),
			(e => Level.Add<pre_level15_game_info_script>(Level.Obj("info", 0, 0)).enemy = e, "level_15"),
			(e => Level.Add<pre_level20_game_info_script>(Level.Obj("info", 0, 0)).enemy = e, "level_20"),
			(e => Level.Add<pre_level25_game_info>(Level.Obj("info", 0, 0)).enemy = e, "level_25"),
		};
		foreach (var intro in intros) {
			// The five saved deaths for the target level must be zero by the time the fade ends.
			PlayerPrefs.SetInt(intro.level + "_death", 5);
			Level menu = MenuTests.Menu();
			pre_level_5_one_eye_script enemy = FadingEnemy();
			intro.add(enemy);
			// Steps until the menu's pause lifts, so the timings below count from the start of
			// play.
			do Host.Step(); while (menu.pause.enable);
			// Expected timing: hidden at 1.9 s, half faded in at 2.5 s, fully shown with deaths
			// cleared by 4.1 s, and the level open by 5.7 s.
			Host.Run(1.9f);
			Assert.Equal(0, Alpha(enemy));
			Host.Run(0.6f);
			Assert.InRange(Alpha(enemy), 0.3f, 0.7f);
			Host.Run(1.6f);
			Assert.Equal(0, PlayerPrefs.GetInt(intro.level + "_death"));
			Assert.Equal(1, Alpha(enemy));
			Host.Run(1.6f);
			Assert.Equal(intro.level, Application.loadedLevelName);
		}
	}

	[Fact]
	public void TheEndScreenOpensTheMap() {
		Level menu = MenuTests.Menu();
		Level.Add<end_script>(Level.Obj("end", 0, 0)).enemy = FadingEnemy();
		do Host.Step(); while (menu.pause.enable);
		// At 5.8 s the end screen is still unpaused, and the map is loaded 1.8 s later.
		Host.Run(5.8f);
		Assert.True(!menu.pause.enable);
		Host.Run(1.8f);
		Assert.Equal("map", Application.loadedLevelName);
	}

	[Fact]
	public void TheIntroHeroMovesThroughItsPointsGrowingAndFadingIn() {
		Level menu = MenuTests.Menu();
		GameObject go = Level.Obj("intro_hero", 0, 0);
		SpriteRenderer sprite = Level.Sprite(go);
		pl1_hero_script hero = Level.Add<pl1_hero_script>(go);
		// The points run left, centre, then up, at speed 4 with moving_dec_speed 0.
		hero.pt1 = new Vector3(-2, 0, 0);
		hero.pt2 = new Vector3(0, 0, 0);
		hero.pt3 = new Vector3(0, 2, 0);
		hero.moving_speed = 4;
		hero.moving_dec_speed = 0;
		Host.Step();
		// After one frame the hero sits on pt1 with its sprite at alpha 0.05.
		Assert.Equal(-2, go.transform.position.x);
		Assert.Equal(0.05f, sprite.color.a, 3);
		do Host.Step(); while (menu.pause.enable);
		Host.Run(0.65f);
		// After 0.65 s of play the hero has reached pt2's x and started up toward pt3. A second
		// later it is on pt3, larger and more opaque.
		Assert.Equal(0, go.transform.position.x);
		Assert.InRange(go.transform.position.y, 0.01f, 0.6f);
		Host.Run(1);
		Assert.Equal(new Vector3(0, 2, 0), go.transform.position);
		Assert.True(go.transform.localScale.x > 0.5f);
		Assert.True(sprite.color.a > 0.05f);
	}
}
