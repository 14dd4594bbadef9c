/*
 * Tests the main menu and its neighbours. Menu builds a fresh scene with the common level parts
 * and a main camera, and button tests go through the screensaver pause that comes between a tap
 * and the scene load. Other tests cover the title's depth flicker, option checkboxes writing
 * PlayerPrefs keys, music following sound_enable, banner removal bought with coins, banner
 * visibility around a level, and a music object kept across loads.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 2, 3, 4, 5 and 19: main menu, options, ad removal, banners and music.</summary>
public class MenuTests {
	/// <summary>A menu scene: pause, screensaver, music, banners and the camera.</summary>
	public static Level Menu() {
		// Starts from Host.Reset so each menu scene is built fresh.
		Host.Reset();
		Level level = new Level();
		level.BuildCommon();
		Level.Add<Camera>(Level.Obj("camera", 0, 0, -10, null, "MainCamera"));
		return level;
	}

	/// <summary>
	/// Returns true only if a tap after the 2.5 s start pauses input, nothing has loaded or quit by
	/// 1.3 s, and by 1.6 s the given scene is loaded, or the app has quit when scene is null.
	/// </summary>
	private static bool OpensThroughTheScreensaver<T>(Level menu, Action<T> setup, string scene) where T : button_script, new() {
		T button = Level.Button<T>("button", 1, 1, null);
		if (setup != null) setup(button);
		Host.Run(2.5f);
		Host.Tap(button.transform.position);
		if (!menu.pause.enable) return false;
		Host.Run(1.3f);
		if (Application.loadedLevelName != "" || Host.quit) return false;
		Host.Run(0.3f);
		return scene == null ? Host.quit : Application.loadedLevelName == scene;
	}

	[Fact]
	public void PlayOpensTheFirstIntroThenTheMapOnceLevelTwoIsOpen() {
		PlayerPrefs.DeleteAll();
		Level menu = Menu();
		play_button_script play = Level.Button<play_button_script>("play", 0, 0, null);
		Host.Step();
		// The play button has zero scale while the menu is paused and full scale once the pause
		// lifts after 2.5 s.
		Assert.Equal(0, play.transform.localScale.x);
		Host.Run(2.5f);
		Assert.False(menu.pause.enable);
		Assert.Equal(1, play.transform.localScale.x);
		Host.Tap(play.transform.position);
		Assert.True(menu.pause.enable);
		Host.Run(0.5f);
		// Half a second after the tap, the screensaver's first child has grown past 0.4 scale, and
		// the intro loads by 1.6 s.
		Assert.True(Host.Children(menu.screensaver.transform)[0].localScale.x > 0.4f);
		Host.Run(1.1f);
		Assert.Equal("pre_level1", Application.loadedLevelName);

		// Once level_2 is unlocked, play opens the map instead of the intro.
		PlayerPrefs.SetInt("level_2_unlocked", 1);
		Assert.True(OpensThroughTheScreensaver<play_button_script>(Menu(), null, "map"));
	}

	[Fact]
	public void EachMenuButtonOpensItsSceneOrQuits() {
		Assert.True(OpensThroughTheScreensaver<options_button_script>(Menu(), null, "options"));
		Assert.True(OpensThroughTheScreensaver<statistic_button_script>(Menu(), null, "skin"));
		Assert.True(OpensThroughTheScreensaver<extreme_button_script>(Menu(), null, "challenge_map"));
		Assert.True(OpensThroughTheScreensaver<open_casino>(Menu(), null, "casino"));
		Assert.True(OpensThroughTheScreensaver<scene_button_script>(Menu(), b => b.sceneName = "credits", "credits"));
		// close_button_script quits instead of loading, hence the null scene.
		Assert.True(OpensThroughTheScreensaver<close_button_script>(Menu(), null, null));
	}

	[Fact]
	public void ATapWhilePausedDoesNothing() {
		Level menu = Menu();
		play_button_script play = Level.Button<play_button_script>("play", 0, 0, null);
		play.isAnimate = false;
		// With ignoreInstruction off, the menu is still paused after 2.5 s, so the play tap must
		// not load anything.
		menu.screensaver.ignoreInstruction = false;
		Host.Run(2.5f);
		Assert.True(menu.pause.enable);
		Host.Tap(play.transform.position);
		Host.Run(2);
		Assert.Equal("", Application.loadedLevelName);
	}

	[Fact]
	public void TheTitleFlickersAfterItsTimeOut() {
		Level menu = Menu();
		GameObject title = Level.Obj("title", 0, 3, -5);
		Level.Add<title_script>(title).TIME_OUT = 3;
		// Steps until the pause lifts, then samples the title's z for 300 frames, taken as 30 per
		// second, keeping each new depth.
		do Host.Step(); while (menu.pause.enable);
		System.Collections.Generic.List<float> depths = new System.Collections.Generic.List<float> { -5 };
		float firstChange = 0;
		for (int i = 0; i < 300; i++) {
			Host.Step();
			float z = title.transform.position.z;
			if (z == depths[depths.Count - 1]) continue;
			if (firstChange == 0) firstChange = i / 30f;
			depths.Add(z);
		}
		// The first change must come between 3 and 3.2 s, after TIME_OUT 3. The depth then swaps
		// between -5 and -7 and ends at -9.
		Assert.InRange(firstChange, 3, 3.2f);
		Assert.Equal(new float[] { -5, -7, -5, -7, -5, -7, -5, -9 }, depths);
	}

	[Fact]
	public void OptionsCheckboxesToggleTheirKeyAndTheMusicFollowsTheSetting() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("sound_enable", 1);
		Level menu = Menu();
		GameObject box = Level.Obj("sound_checkbox", 0, 0, -6);
		Level.Box(box, 1, 1);
		checkbox_script checkbox = Level.Add<checkbox_script>(box);
		// The check mark follows sound_enable on the first frame, and each tap flips the key
		// between 1 and 0 along with it.
		checkbox.paramName = "sound_enable";
		checkbox.checkedControl = Level.Obj("check", 0, 0, -7, box.transform).transform;
		GameObject music = Level.Obj("options_music", 0, 0);
		AudioSource source = Level.Add<AudioSource>(music);
		Level.Add<oprions_music_script>(music);
		Host.Step();
		Assert.True(checkbox.checkedControl.active);
		Assert.True(source.isPlaying);

		Host.Tap(box.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("sound_enable"));
		Assert.False(checkbox.checkedControl.active);
		Host.Tap(box.transform.position);
		Assert.Equal(1, PlayerPrefs.GetInt("sound_enable"));
		Assert.True(checkbox.checkedControl.active);

		// With sound off, a music source that is already playing is stopped on its first frame.
		PlayerPrefs.SetInt("sound_enable", 0);
		Menu();
		music = Level.Obj("options_music", 0, 0);
		source = Level.Add<AudioSource>(music);
		source.Play();
		Level.Add<oprions_music_script>(music);
		Host.Step();
		Assert.False(source.isPlaying);
	}

	/// <summary>
	/// Holds a banner-removal scene: the coin counter, both offers, and each offer's label, button
	/// label and button.
	/// </summary>
	private class AdRemoval {
		public banesr_controller controller;
		public turn_off_banners_script all, middle;
		public Transform[] allOffer, middleOffer;
		public Level level;
	}

	private static AdRemoval AdRemovalScene(int coins) {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("antal_count", coins);
		AdRemoval scene = new AdRemoval();
		scene.level = Menu();
		GameObject gi = Level.Obj("banners_controller", 0, 0, 0, null, "game_info_object");
		scene.controller = Level.Add<banesr_controller>(gi);
		scene.controller.antalNumber = scene.level.Number("coins", 0, 4, gi.transform);
		scene.controller.antalNumber.number_count = 5;
		// Builds one offer: a tappable button with a price and one or two keys, plus the three
		// objects the controller hides once the offer is bought.
		turn_off_banners_script Offer(float y, int price, string key1, string key2, out Transform[] parts) {
			GameObject button = Level.Obj("offer_button", 0, y, -6);
			Level.Box(button, 1, 1);
			turn_off_banners_script offer = Level.Add<turn_off_banners_script>(button);
			offer.price = price;
			offer.turnOffParam1 = key1;
			offer.turnOffParam2 = key2;
			parts = new[] { Level.Obj("offer_label", 1, y).transform, Level.Obj("offer_button_label", 0, y, -7).transform, button.transform };
			return offer;
		}
		scene.all = Offer(2, 300, "top_banner_disabled", "middle_banner_disabled", out scene.allOffer);
		scene.middle = Offer(0, 100, "middle_banner_disabled", "-", out scene.middleOffer);
		scene.controller.allBannersLable = scene.allOffer[0];
		scene.controller.allBannersButtonLable = scene.allOffer[1];
		scene.controller.allBannersButton = scene.allOffer[2];
		scene.controller.middleBannersLable = scene.middleOffer[0];
		scene.controller.middleBannersButtonLable = scene.middleOffer[1];
		scene.controller.middleBannersButton = scene.middleOffer[2];
		// Runs 2.5 s first, so the menu's pause is over before the taps.
		Host.Run(2.5f);
		return scene;
	}

	[Fact]
	public void AnAdRemovalOfferIsBoughtOnlyWhenTheCoinsCoverIt() {
		AdRemoval scene = AdRemovalScene(150);
		Assert.Equal(150, scene.level.Read(scene.controller.antalNumber));
		// 150 coins do not cover 300, so nothing is spent, no key is set and the offer stays.
		Host.Tap(scene.all.transform.position);
		Assert.Equal(150, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(0, PlayerPrefs.GetInt("top_banner_disabled"));
		Assert.True(scene.all.active);

		// The 100 offer goes through: 50 coins are left, only the middle key is set, only that
		// offer's parts are hidden, and the counter shows 50.
		Host.Tap(scene.middle.transform.position);
		Assert.Equal(50, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("middle_banner_disabled"));
		Assert.Equal(0, PlayerPrefs.GetInt("top_banner_disabled"));
		Assert.All(scene.middleOffer, t => Assert.False(t.active));
		Assert.All(scene.allOffer, t => Assert.True(t.active));
		Assert.Equal(50, scene.level.Read(scene.controller.antalNumber));
	}

	[Fact]
	public void RemovingAllBannersSetsBothKeysAndHidesBothOffers() {
		AdRemoval scene = AdRemovalScene(300);
		// Buying everything spends exactly 300, sets both keys and hides both offers.
		Host.Tap(scene.all.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("top_banner_disabled"));
		Assert.Equal(1, PlayerPrefs.GetInt("middle_banner_disabled"));
		Assert.All(scene.allOffer, t => Assert.False(t.active));
		Assert.All(scene.middleOffer, t => Assert.False(t.active));

		scene = AdRemovalScene(300);
		// CheckBanners on its own hides the middle offer once top_banner_disabled is set.
		PlayerPrefs.SetInt("top_banner_disabled", 1);
		scene.controller.CheckBanners();
		Assert.All(scene.middleOffer, t => Assert.False(t.active));
	}

	[Fact]
	public void BannersHideWhenALevelStartsAndEndsAndShowOnGameOver() {
		// Banners shown in setup are hidden once the level starts, come back on game over, and
		// hide again when the map loads.
		Level level = LevelTests.Play(l => l.banners.ShowBanners());
		Assert.False(level.banners.topBanner.isShown);
		Assert.False(level.banners.middleBanner.isShown);
		level.gInf.StartGameOver();
		Assert.True(level.banners.topBanner.isShown);
		Assert.True(level.banners.middleBanner.isShown);
		Host.Load("map");
		Assert.False(level.banners.topBanner.isShown);
		Assert.False(level.banners.middleBanner.isShown);
	}

	[Fact]
	public void BoughtKeysKeepTheBannersHidden() {
		// top_banner_disabled keeps both banners hidden on game over, while middle_banner_disabled
		// hides only the middle one.
		foreach (string key in new[] { "top_banner_disabled", "middle_banner_disabled" }) {
			Level level = LevelTests.Play(l => PlayerPrefs.SetInt(key, 1));
			level.gInf.StartGameOver();
			Assert.Equal(key == "middle_banner_disabled", level.banners.topBanner.isShown);
			Assert.False(level.banners.middleBanner.isShown);
		}
	}

	[Fact]
	public void OneMusicObjectSurvivesSceneLoadsAndFollowsTheSetting() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("was_first_set", 1);
		PlayerPrefs.SetInt("sound_enable", 1);
		// After two frames the level's music plays. Turning sound off and reloading must keep that
		// object, destroy the new scene's copy, stop the kept one, and leave it as the object
		// found by the music tag.
		Level first = Level.Start();
		Host.Step();
		Host.Step();
		sound_script kept = first.music;
		Assert.True(kept.audio.isPlaying);
		PlayerPrefs.SetInt("sound_enable", 0);
		Host.Load(Level.Name);
		Host.Step();
		Host.Step();
		Assert.True(kept != null);
		Assert.True(first.music == null);
		Assert.False(kept.audio.isPlaying);
		Assert.Equal(kept, GameObject.FindGameObjectWithTag("music").GetComponent<sound_script>());
	}
}
