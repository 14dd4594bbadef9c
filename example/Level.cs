// The host's part for one level: builds, through the engine stand-in, the objects that a level's
// scripts look up by tag or are wired to, as the Unity editor would have set them. Sprites are
// blank placeholders. The example and the level tests build their level here.
using System.Linq;
using UnityEngine;

/// <summary>
/// Most fields are set only by Build and BuildCommon, so they are null until the level is loaded
/// and point at the new scene's objects after each reload.
/// </summary>
public class Level {
	public const string Name = "level_1";

	public game_first_start firstStart;
	public game_pause_script pause;
	public screensaver_script screensaver;
	public sound_script music;
	public banners_script banners;
	public camera_controller_script camera;
	public game_information_script gInf;
	public hero_script hero;
	public hero_dialog_script heroDialog;
	public exit_script exit;
	public one_eye_enemy_script enemy;
	public joy_script joystick;
	public Transform fireControl;
	public fire_state_script fireState;
	/// <summary>
	/// Ten distinct blank sprites, one per digit. Read takes a sprite's index in this array as the
	/// digit it shows, so digits[7] reads as 7. Every digit prefab that Number builds shares this
	/// same array.
	/// </summary>
	public Sprite[] digits = Enumerable.Range(0, 10).Select(i => new Sprite()).ToArray();

	/// <summary>A fresh scene of the level; reloading "level_1" builds it again.</summary>
	public static Level Start() {
		Host.Reset();
		Level level = new Level();
		// The builder closes over this one instance, so every load of Name, now or later, runs
		// Build on the same Level and refills its fields.
		Host.scenes[Name] = () => level.Build();
		Host.Load(Name);
		return level;
	}

	/// <summary>
	/// The position is set before the parent, and setting the parent keeps the world position. So
	/// x, y and z are world coordinates even for a child, which is why Part adds the hero's y of
	/// -2.
	/// </summary>
	public static GameObject Obj(string name, float x, float y, float z = 0, Transform parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		go.transform.parent = parent;
		// With no tag, the object keeps GameObject's default tag, "Untagged".
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component, new() {
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Each call makes a new blank Sprite, never one of digits, so Read would take such a sprite as
	/// -1.
	/// </summary>
	public static SpriteRenderer Sprite(GameObject go) {
		SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
		sr.sprite = new Sprite();
		return sr;
	}

	public static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false) {
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>The scene objects every level scene has: pause, screensaver, music, banners.</summary>
	public void BuildCommon() {
		pause = Add<game_pause_script>(Obj("pause", 0, 0, 0, null, "pause"));

		GameObject dark = Host.Prefab("dark");
		Sprite(dark);
		GameObject ss = Obj("screensaver", 0, 0, -5, null, "screensaver");
		screensaver = Add<screensaver_script>(ss);
		screensaver.prefabDark = Add<dark_script>(dark);
		screensaver.positions = new[] { new Vector3(0, 0, 0) };
		screensaver.timeOuts = new[] { 0f };
		screensaver.ignoreInstruction = true;

		GameObject m = Obj("music", 0, 0, 0, null, "music");
		// The AudioSource goes on the same object as sound_script, where a component's audio
		// property looks it up.
		Add<AudioSource>(m);
		music = Add<sound_script>(m);

		banners = Add<banners_script>(Obj("banners", 0, 0, 0, null, "banners"));
	}

	/// <summary>
	/// Each call builds its own boom prefab, so the enemy shot and the hero shot never share one.
	/// </summary>
	public static part_script Boom() {
		GameObject boom = Host.Prefab("boom");
		Sprite(boom);
		return Add<part_script>(boom);
	}

	/// <summary>The shot of enemies and canons, tagged so that shots pass each other.</summary>
	public static canon_wizbang_script EnemyShot() {
		GameObject shot = Host.Prefab("enemy_wizbang");
		shot.tag = "canon_wizbang_object";
		Sprite(shot);
		// A 0.2 by 0.2 trigger box, the same size as the hero's shot.
		Box(shot, 0.2f, 0.2f, true);
		canon_wizbang_script wizbang = Add<canon_wizbang_script>(shot);
		wizbang.boom = Boom();
		return wizbang;
	}

	public number_script Number(string name, float x, float y, Transform parent) {
		GameObject digit = Host.Prefab("digit");
		Sprite(digit);
		part_number_script part = Add<part_number_script>(digit);
		part.sprites = digits;
		// The number object sits at z -6 under the parent, and its testNumber is the digit prefab.
		// Read looks for the shown digits among this object's children.
		number_script n = Add<number_script>(Obj(name, x, y, -6, parent));
		n.testNumber = part;
		return n;
	}

	public clock_script Clock(string name, float x, float y, Transform parent) {
		GameObject go = Obj(name, x, y, -6, parent);
		clock_script clock = Add<clock_script>(go);
		// Minutes sit at x - 0.5 and seconds at x + 0.1, with the delimiter at x itself. Program
		// reads the time as minutes * 60 + seconds.
		clock.minNum = Number("min", x - 0.5f, y, go.transform);
		clock.secNum = Number("sec", x + 0.1f, y, go.transform);
		GameObject delim = Obj("delim", x, y, -6, go.transform);
		Sprite(delim);
		clock.delim = delim.transform;
		return clock;
	}

	/// <summary>The number shown by a number_script's digits.</summary>
	public int Read(number_script number) {
		// Folds the digit children in the order Host.Children gives them, most significant first,
		// and skips children without a part_number_script. Children showing digits[1], digits[2]
		// and digits[5] give ((0 * 10 + 1) * 10 + 2) * 10 + 5 = 125, and no digit children give 0.
		return Host.Children(number.transform).Select(d => d.GetComponent<part_number_script>())
			.Where(p => p != null).Aggregate(0, (v, p) => v * 10 + System.Array.IndexOf(digits, p.GetComponent<SpriteRenderer>().sprite));
	}

	public static dialog_script Dialog(string name, Transform parent, bool commandMode = false) {
		GameObject go = Obj(name, 0, 0, -7, parent);
		Sprite(go);
		dialog_script d = Add<dialog_script>(go);
		d.commandMode = commandMode;
		d.repeat = false;
		// Every dialog gets an empty sprites array, two blank default sprites and two blank
		// special sprites; only commandMode differs between callers.
		d.sprites = new Sprite[0];
		d.defaultSprites = new[] { new Sprite(), new Sprite() };
		d.specialSprites = new[] { new Sprite(), new Sprite() };
		return d;
	}

	public static T Button<T>(string name, float x, float y, Transform parent) where T : button_script, new() {
		GameObject go = Obj(name, x, y, -6, parent);
		Sprite(go);
		// A solid 1 by 1 box, so that a tap, which Physics2D.Raycast resolves to the front-most
		// collider under the point, can land on the button.
		Box(go, 1, 1);
		return Add<T>(go);
	}

	/// <summary>The level: first-launch setup, the common objects, the camera, the game info with
	/// everything it is wired to, the hero, an exit and one chasing enemy.</summary>
	public void Build() {
		GameObject fs = Obj("first_start", 0, 0);
		firstStart = Add<game_first_start>(fs);
		// The first-start script's music is an AudioSource on its own object, not the one
		// BuildCommon adds to the music object.
		firstStart.music = Add<AudioSource>(fs);
		BuildCommon();

		// the hero, its body parts and seven items
		GameObject h = Obj("hero", 0, -2, -1, null, "hero");
		Box(h, 0.5f, 0.5f);
		hero = Add<hero_script>(h);
		Transform Part(string part, float dx, float dy) {
			// Offsets are measured from the hero's position (0, -2). The -2 is added because Obj
			// takes world coordinates.
			GameObject go = Obj(part, dx, -2 + dy, -1, h.transform);
			Sprite(go);
			return go.transform;
		}
		hero.body = Part("body", 0, 0);
		hero.head = Part("head", 0, 0.2f);
		hero.face = Part("face", 0, 0.2f);
		hero.leftArm = Part("left_arm", -0.25f, 0);
		hero.rightArm = Part("right_arm", 0.25f, 0);
		hero.leftNeg = Part("left_leg", -0.1f, -0.25f);
		hero.rightNeg = Part("right_leg", 0.1f, -0.25f);
		hero.fireFace = new Sprite();
		hero.fireLArm = new Sprite();
		hero.fireRArm = new Sprite();
		hero.items = Enumerable.Range(1, 7).Select(i => Part("item_" + i, 0, 0.3f)).ToArray();
		// Setting active on an item's transform sets its own object's flag, so all seven items
		// start hidden.
		foreach (Transform item in hero.items) item.active = false;

		GameObject ex = Obj("exit", 0, 2.5f, -1);
		Box(ex, 1, 0.5f);
		exit = Add<exit_script>(ex);

		// the game info and its result window
		GameObject gi = Obj("game_info", 0, 0, -6, null, "game_info_object");
		gInf = Add<game_information_script>(gi);
		gInf.levelName = Name;
		gInf.hero = hero;
		GameObject darkFrame = Obj("dark_frame", 0, 0, -5, gi.transform);
		Sprite(darkFrame);
		gInf.darkFrame = darkFrame.transform;
		replay_button_script replay = Button<replay_button_script>("replay_button", -1, -1, gi.transform);
		// The replay button names this level, the same name Start registered the builder under.
		replay.level = Name;
		gInf.replayButton = replay;
		gInf.replayDialog = Dialog("replay_dialog", gi.transform);
		gInf.nextButton = Button<next_button_script>("next_button", 1, -1, gi.transform);
		gInf.nextDialog = Dialog("next_dialog", gi.transform);
		// The in-game clock has no parent, unlike the result clock under game_info, and the camera
		// is handed its transform separately as clockObj.
		gInf.clock = Clock("clock", 0, -4.2f, null);
		gInf.bigFrame = Dialog("big_frame", gi.transform);
		gInf.timeLabel = Dialog("time_label", gi.transform);
		gInf.scoreLabel = Dialog("score_label", gi.transform);
		gInf.bestLabel = Dialog("best_label", gi.transform);
		gInf.emStar1 = Dialog("empty_star_1", gi.transform);
		gInf.emStar2 = Dialog("empty_star_2", gi.transform);
		gInf.emStar3 = Dialog("empty_star_3", gi.transform);
		gInf.emStar4 = Dialog("empty_star_4", gi.transform);
		gInf.emStar5 = Dialog("empty_star_5", gi.transform);
		gInf.clockSc = Clock("result_clock", 0, 1, gi.transform);
		gInf.scoreValue = Number("score", 0, 0.5f, gi.transform);
		// The score and the best score each get five digits.
		gInf.scoreValue.number_count = 5;
		gInf.bestValue = Number("best", 0, 0, gi.transform);
		gInf.bestValue.number_count = 5;
		GameObject star = Host.Prefab("star");
		Sprite(star);
		gInf.prefabStar = Add<star_script>(star);
		// x = -1 + i * 0.5 places the five stars at x -1, -0.5, 0, 0.5 and 1, all at y 1.5 and z
		// -7.
		gInf.starsPositions = Enumerable.Range(0, 5).Select(i => new Vector3(-1 + i * 0.5f, 1.5f, -7)).ToArray();
		GameObject antal = Obj("bonus_coin", 1, 1, -7, gi.transform);
		Sprite(antal);
		// This turns off only the coin's own flag. As a child of game_info, it also reads as
		// inactive whenever game_info is off.
		antal.active = false;
		gInf.antalObj = antal.transform;

		GameObject hd = Obj("hero_dialog", 0, 3, -7, gi.transform);
		heroDialog = Add<hero_dialog_script>(hd);
		heroDialog.times = new float[0];
		heroDialog.dil1 = Dialog("dialog_1", hd.transform, true);
		heroDialog.dil2 = Dialog("dialog_2", hd.transform, true);
		heroDialog.dil3 = Dialog("dialog_3", hd.transform, true);
		heroDialog.dil4 = Dialog("dialog_4", hd.transform, true);
		heroDialog.txtDil = Dialog("hint", hd.transform, true);
		gInf.heroDialog = heroDialog;

		GameObject fc = Obj("fire_control", 2.3f, -4, -6);
		fireState = Add<fire_state_script>(fc);
		GameObject gauge = Obj("gauge", 2.3f, -4, -6, fc.transform);
		Sprite(gauge);
		fireState.indicator = gauge.transform;
		// The fire control starts off, and its gauge, being a child, reads as inactive with it.
		fc.active = false;
		fireControl = fc.transform;
		gInf.fireControl = fireControl;

		// the camera, with the HUD transforms, the joystick and the hero's shot
		GameObject cam = Obj("camera", 0, 0, -10, null, "MainCamera");
		Add<Camera>(cam);
		camera = Add<camera_controller_script>(cam);
		camera.hero = hero;
		camera.gameInfo = gi.transform;
		camera.levelInfo = Obj("level_info", 0.4f, -4, -6).transform;
		camera.clockObj = gInf.clock.transform;
		camera.screenSaver = screensaver.transform;
		camera.fireControl = fireControl;
		GameObject joy = Obj("joystick", -1.7f, -3.4f, -6);
		Sprite(joy);
		Box(joy, 2.2f, 2.2f);
		joystick = Add<joy_script>(joy);
		// The joystick moves the hero's transform directly.
		joystick.movingObject = h.transform;
		joystick.joyArrow = Obj("joy_arrow", -1.7f, -3.4f, -9, joy.transform).transform;
		camera.joyControl = joy.transform;
		GameObject shot = Host.Prefab("hero_wizbang");
		Sprite(shot);
		Box(shot, 0.2f, 0.2f, true);
		camera.prefabWizbang = Add<hero_wizbang_script>(shot);
		// The hero's shot gets its own boom prefab from Boom.
		camera.prefabWizbang.boom = Boom();

		// one enemy that chases the hero
		GameObject en = Obj("one_eye", 3.5f, -4.5f, -1, null, "enemy");
		Box(en, 0.6f, 0.6f);
		enemy = Add<one_eye_enemy_script>(en);
		enemy.hero = h.transform;
		enemy.leftNeg = Obj("enemy_left_leg", 3.4f, -4.8f, -1, en.transform).transform;
		enemy.rightNeg = Obj("enemy_right_leg", 3.6f, -4.8f, -1, en.transform).transform;
		enemy.headItems = new[] { Obj("enemy_head", 3.5f, -4.3f, -1, en.transform).transform };
		// The move area is added to the enemy's own object and has no borders.
		enemy.area = Add<move_area_script>(en);
		enemy.area.borders = new Collider2D[0];
		enemy.prefabWizbang = EnemyShot();
		// This one enemy is the only one the camera is given.
		camera.enemys = new[] { en.transform };
	}

	/// <summary>Taps a world point, then runs frames at 1/30 s until the hero stops or the level
	/// ends (30 s at most).</summary>
	public void TapAndWait(float x, float y) {
		Host.Tap(new Vector2(x, y));
		// The loop runs at most 900 frames, which is 30 s at 1/30 s a frame, and it also stops
		// once the game is over.
		for (int i = 0; i < 900 && !gInf.isGameOver; i++) {
			Host.Step();
			// The first three frames (i = 0, 1, 2) always run, so a hero that has not yet started
			// moving after the tap does not end the wait at once.
			if (i > 2 && !hero.isMoving) break;
		}
	}

	/// <summary>Runs frames until the screensaver has unpaused the level (5 s at most), and past
	/// the camera's 0.1 s start delay.</summary>
	public void WaitForPlay() {
		// One frame runs before pause.enable is first read.
		Host.Step();
		// 150 frames at 1/30 s make up the 5 s limit, and the loop ends as soon as the pause is
		// off.
		for (int i = 0; i < 150 && pause.enable; i++) Host.Step();
		// The extra 0.2 s runs past the camera's 0.1 s start delay with room to spare.
		Host.Run(0.2f);
	}
}
