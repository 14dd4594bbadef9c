/*
 * Builds the coin shop, the skin screen and the casino by hand in menu or map scenes and drives
 * them with taps, reading results from PlayerPrefs, from the active flags of shown objects and
 * from the number displays. The shop goes through the OpenIAB store: a purchase fails unless
 * OpenIAB.PayNextPurchase was called first, and a paid pack is recorded in OpenIAB.consumed. Coins
 * live in antal_count and skins in hero_item_N_buy and hero_item_N_enable, N being the item index
 * plus one. Each test clears PlayerPrefs first so keys from earlier tests don't leak in.
 */
using System;
using System.Linq;
using System.Reflection;
using OnePF;
using UnityEngine;
using Xunit;

/// <summary>Jobs 16, 17 and 18: the coin shop, skins and the casino.</summary>
public class ShopTests {
	private class Shop {
		public shop_script shop;
		public shop_button_script open;
		public shop_close_button_script close;
		public shop_buy_antal_button_script[] packs;
		public Level level;
	}

	/// <summary>
	/// The open button at (4, 4) shows the five packs and the close button; packs and close start
	/// hidden. Pack id 50 is one the later test expects to add nothing.
	/// </summary>
	private static Shop ShopScene(Level level) {
		Shop s = new Shop();
		s.level = level;
		s.shop = Level.Add<shop_script>(Level.Obj("shop", 0, 0));
		s.shop.pause = level.pause;
		s.open = MapTests.PopupButtonFor<shop_button_script>("shop_button", 4, 4);
		s.open.shop = s.shop;
		s.packs = new[] { 150, 300, 600, 1200, 50 }.Select((id, i) => {
			shop_buy_antal_button_script pack = MapTests.PopupButtonFor<shop_buy_antal_button_script>("pack_" + id, -2 + i, -1);
			pack.shop = s.shop;
			pack.id = id;
			pack.active = false;
			return pack;
		}).ToArray();
		s.close = MapTests.PopupButtonFor<shop_close_button_script>("shop_close", 3, 3);
		s.close.shop = s.shop;
		s.close.active = false;
		s.close.items = s.packs.Select(p => p.transform).ToArray();
		s.open.items = s.close.items.Concat(new[] { s.close.transform }).ToArray();
		return s;
	}

	[Fact]
	public void TheShopPausesSendsAPackToTheStoreWhichAnswersUnpaidAndClosing() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("antal_count", 70);
		Shop s = ShopScene(MenuTests.Menu());
		Host.Run(2);
		int failed = 0;
		// The store event is static, so the handler is removed in finally and cannot count
		// failures from other tests.
		Action<int, string> onFail = (code, message) => failed++;
		OpenIABEventManager.purchaseFailedEvent += onFail;
		try {
			Host.Tap(s.open.transform.position);
			Assert.True(s.level.pause.enable);
			Assert.All(s.open.items, t => Assert.True(t.active));
			// No payment was ordered, so buying the 300 pack fails once and the 70 coins stay as
			// they were, both saved and in the shop.
			Host.Tap(s.packs[1].transform.position);
			Assert.Equal(1, failed);
			Assert.Equal(70, PlayerPrefs.GetInt("antal_count"));
			Assert.Equal(70, s.shop.GetAntal());
			Host.Tap(s.close.transform.position);
			Assert.False(s.level.pause.enable);
			Assert.All(s.open.items, t => Assert.False(t.active));
		} finally {
			OpenIABEventManager.purchaseFailedEvent -= onFail;
		}
	}

	[Fact]
	public void APaidPackIsAddedAndConsumedAndOtherIdsDoNothing() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("antal_count", 70);
		Shop s = ShopScene(MenuTests.Menu());
		Host.Run(2);
		Host.Tap(s.open.transform.position);
		int total = 70;
		// Worked totals: 70 + 150 = 220, + 300 = 520, + 600 = 1120, + 1200 = 2320, each pack
		// consumed under its id followed by _t_antal.
		foreach (int pack in new[] { 150, 300, 600, 1200 }) {
			OpenIAB.PayNextPurchase();
			Host.Tap(s.packs.First(p => p.id == pack).transform.position);
			total += pack;
			Assert.Equal(total, PlayerPrefs.GetInt("antal_count"));
			Assert.Equal(pack + "_t_antal", OpenIAB.consumed.Last());
		}
		int consumed = OpenIAB.consumed.Count;
		OpenIAB.PayNextPurchase();
		// Pack id 50 adds nothing and consumes nothing even with a payment ordered.
		Host.Tap(s.packs.First(p => p.id == 50).transform.position);
		Assert.Equal(total, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(consumed, OpenIAB.consumed.Count);
		// the unused order to pay is still pending: a real pack takes it, and nothing else did
		Host.Tap(s.packs[0].transform.position);
		Assert.Equal(total + 150, PlayerPrefs.GetInt("antal_count"));
	}

	[Fact]
	public void OpeningTheShopOnTheMapClosesAnOpenPopup() {
		PlayerPrefs.DeleteAll();
		MapTests.Map map = MapTests.MapScene();
		Shop s = ShopScene(map.level);
		// With useInstruction the shop button also closes the map's open popup.
		s.open.useInstruction = true;
		s.open.instraction = map.instruction;
		Host.Step();
		Host.Tap(map.level1.transform.position);
		Host.Run(2);
		Assert.True(map.instruction.isSomeOpened);
		Host.Tap(s.open.transform.position);
		Assert.False(map.instruction.isSomeOpened);
		Assert.True(s.level.pause.enable);
	}

	[Fact]
	public void APaidPackAddsToTheCoinsLeftAfterALevelIsBoughtOnTheMap() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("level_1_best_score", 100);
		PlayerPrefs.SetInt("antal_count", 250);
		MapTests.Map map = MapTests.MapScene();
		Shop s = ShopScene(map.level);
		Host.Step();
		// Taps the map's shop object and then the popup's buy button, which takes 200 of the 250
		// coins, leaving 50.
		Host.Tap(map.shop.transform.position);
		Host.Run(2);
		Host.Tap(map.instruction.buyButton.transform.position);
		Assert.Equal(50, PlayerPrefs.GetInt("antal_count"));
		Host.Run(1);
		Host.Tap(s.open.transform.position);
		OpenIAB.PayNextPurchase();
		// The paid 150 pack then brings 50 up to 200.
		Host.Tap(s.packs[0].transform.position);
		Assert.Equal(200, PlayerPrefs.GetInt("antal_count"));
	}

	private class Skins {
		public skin_game_info_script gInf;
		public skin_item_script[] items;
		public skin_buy_script[] buy;
		public skin_hero_script hero;
		public Level level;
		public AudioSource music;
	}

	/// <summary>
	/// Sets the coins, then builds a skin screen: a game info object with music and coin and price
	/// displays (number_count 5 and 4), a hero with seven hidden items, and three shop items with
	/// buy button, label and checkbox at x -2, 0 and 2.
	/// </summary>
	private static Skins SkinScene(int coins, int price) {
		PlayerPrefs.SetInt("antal_count", coins);
		Skins s = new Skins();
		s.level = MenuTests.Menu();
		GameObject gi = Level.Obj("skin_info", 0, 4, 0, null, "game_info_object");
		s.gInf = Level.Add<skin_game_info_script>(gi);
		s.gInf.itemPrice = price;
		s.music = Level.Add<AudioSource>(gi);
		s.gInf.music = s.music;
		s.gInf.antalCountOb = s.level.Number("coins", -1, 4, gi.transform);
		s.gInf.antalCountOb.number_count = 5;
		s.gInf.itemPriceOb = s.level.Number("price", 1, 4, gi.transform);
		s.gInf.itemPriceOb.number_count = 4;

		s.hero = Level.Add<skin_hero_script>(Level.Obj("skin_hero", 0, 2));
		s.hero.items = Enumerable.Range(0, 7).Select(i => Level.Obj("hero_item", 0, 2, 0, s.hero.transform).transform).ToArray();
		foreach (Transform t in s.hero.items) t.active = false;
		skin_items_controller controller = Level.Add<skin_items_controller>(Level.Obj("skin_items", 0, 0));
		controller.hero = s.hero;
		s.items = new skin_item_script[3];
		s.buy = new skin_buy_script[3];
		for (int i = 0; i < 3; i++) {
			float x = -2 + 2 * i;
			skin_item_script item = MapTests.PopupButtonFor<skin_item_script>("skin_item", x, 0);
			// Item ids start at 0 while their saved keys use id + 1, as hero_item_2 for item 1.
			item.id = i;
			item.controller = controller;
			item.buyButton = MapTests.PopupButtonFor<skin_buy_script>("skin_buy", x, -1.5f).transform;
			item.buyButtonText = Level.Obj("skin_buy_text", x, -2).transform;
			item.checkbox = MapTests.PopupButtonFor<skin_checkbox>("skin_checkbox", x, -3);
			item.checkbox.item = item;
			item.checkbox.checkedControl = Level.Obj("skin_check", x, -3, -9, item.checkbox.transform).transform;
			s.buy[i] = item.buyButton.GetComponent<skin_buy_script>();
			s.buy[i].item = item;
			s.items[i] = item;
		}
		controller.items = s.items;
		Host.Run(2);
		return s;
	}

	[Fact]
	public void BuyingASkinSpendsTheCoinsAndWearsIt() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("sound_enable", 1);
		Skins s = SkinScene(250, 100);
		// sound_enable 1 starts the music.
		Assert.True(s.music.isPlaying);
		Assert.Equal(250, s.level.Read(s.gInf.antalCountOb));
		Assert.Equal(100, s.level.Read(s.gInf.itemPriceOb));
		Assert.False(s.items[1].checkbox.active);

		// Worked purchase: 250 - 100 leaves 150; the item is saved as bought and enabled, its buy
		// button hides, its checked checkbox shows and the hero wears it.
		Host.Tap(s.buy[1].transform.position);
		Assert.Equal(150, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("hero_item_2_buy"));
		Assert.Equal(1, PlayerPrefs.GetInt("hero_item_2_enable"));
		Assert.False(s.items[1].buyButton.active);
		Assert.True(s.items[1].checkbox.active);
		Assert.True(s.items[1].checkbox.checkedControl.active);
		Assert.True(s.hero.items[1].active);
		// The coin display is expected to read the new 150 after 1.2 s.
		Host.Run(1.2f);
		Assert.Equal(150, s.level.Read(s.gInf.antalCountOb));
	}

	[Fact]
	public void ASkinIsNotSoldBelowItsPriceAndTheMusicFollowsTheSetting() {
		PlayerPrefs.DeleteAll();
		Skins s = SkinScene(90, 100);
		// Without sound_enable the music stays silent; 90 coins are short of the 100 price, so
		// nothing is spent or saved and the buy button stays.
		Assert.False(s.music.isPlaying);
		Host.Tap(s.buy[0].transform.position);
		Assert.Equal(90, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(0, PlayerPrefs.GetInt("hero_item_1_buy"));
		Assert.True(s.items[0].buyButton.active);
	}

	[Fact]
	public void AnOwnedSkinsCheckboxSwitchesItAndSavesIt() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("hero_item_3_buy", 1);
		PlayerPrefs.SetInt("hero_item_3_enable", 1);
		Skins s = SkinScene(0, 100);
		// Item index 2 is the owned hero_item_3; each tap flips its enable key, the check mark and
		// the hero's item.
		skin_checkbox box = s.items[2].checkbox;
		Assert.True(box.checkedControl.active);
		Assert.True(s.hero.items[2].active);
		Host.Tap(box.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("hero_item_3_enable"));
		Assert.False(box.checkedControl.active);
		Assert.False(s.hero.items[2].active);
		Host.Tap(box.transform.position);
		Assert.Equal(1, PlayerPrefs.GetInt("hero_item_3_enable"));
		Assert.True(s.hero.items[2].active);
	}

	[Fact]
	public void UnownedSkinsAreTriedOnOneAtATimeUnsaved() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("hero_item_3_buy", 1);
		PlayerPrefs.SetInt("hero_item_3_enable", 1);
		Skins s = SkinScene(0, 100);
		// Tapping an unowned item shows it on the hero unsaved; trying a second hides the first
		// but leaves the owned item 2 on, and tapping it again takes it off.
		Host.Tap(s.items[0].transform.position);
		Assert.True(s.hero.items[0].active);
		Assert.Equal(0, PlayerPrefs.GetInt("hero_item_1_enable"));
		Host.Tap(s.items[1].transform.position);
		Assert.True(s.hero.items[1].active);
		Assert.False(s.hero.items[0].active);
		Assert.True(s.hero.items[2].active);
		Host.Tap(s.items[1].transform.position);
		Assert.False(s.hero.items[1].active);
	}

	/// <summary>Wires a script's unset Transform fields to new child objects, as the editor would.</summary>
	private static T Wired<T>(string name) where T : MonoBehaviour, new() {
		// Every public Transform field of T gets a new child named after the field, with a sprite;
		// then the public field items takes seven hidden children, and if T has no such field
		// GetField returns null and the call throws.
		GameObject go = Level.Obj(name, 0, 0);
		T script = Level.Add<T>(go);
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(Transform))) {
			GameObject part = Level.Obj(f.Name, 0, 0, 0, go.transform);
			Level.Sprite(part);
			f.SetValue(script, part.transform);
		}
		typeof(T).GetField("items").SetValue(script, Enumerable.Range(1, 7).Select(i => {
			GameObject item = Level.Obj("item_" + i, 0, 0, 0, go.transform);
			item.active = false;
			return item.transform;
		}).ToArray());
		return script;
	}

	[Fact]
	public void TheHeroInMenusIntrosAndLevelsWearsWhatIsBoughtAndOn() {
		Func<Transform[]>[] heroes = {
			() => { MenuTests.Menu(); return Wired<pre_level_hero>("pre_level_hero").items; },
			() => { MenuTests.Menu(); return Wired<hero_animation_script>("menu_hero").items; },
			() => { MenuTests.Menu(); return Wired<select_level_hero_animation_script>("select_hero").items; },
			() => Level.Start().hero.items,
		};
		foreach (Func<Transform[]> hero in heroes) {
			PlayerPrefs.DeleteAll();
			// Only item 2 is both bought and enabled, so index 1 alone should be on; item 5 is
			// bought but off and item 6 is on but not bought.
			PlayerPrefs.SetInt("was_first_set", 1);
			PlayerPrefs.SetInt("hero_item_2_buy", 1);
			PlayerPrefs.SetInt("hero_item_2_enable", 1);
			PlayerPrefs.SetInt("hero_item_5_buy", 1);
			PlayerPrefs.SetInt("hero_item_6_enable", 1);
			Transform[] items = hero();
			Host.Run(0.5f);
			Assert.Equal(new[] { false, true, false, false, false, false, false }, items.Select(t => t.active));
			// No script logged an error while dressing the hero.
			Assert.Empty(Host.errors);
		}
	}

	private class Casino {
		public casino_play_btn_script play;
		public cas_item_script[] reels;
	}

	/// <summary>
	/// Adds a casino info object, three reels at x -1, 0 and 1 each with five symbols and Reset
	/// once wired, and a spin button over the reels, then runs two seconds.
	/// </summary>
	private static Casino CasinoScene() {
		MenuTests.Menu();
		Casino c = new Casino();
		Level.Add<casino_game_info_script>(Level.Obj("casino_info", 0, 4, 0, null, "game_info_object"));
		c.reels = Enumerable.Range(0, 3).Select(r => {
			cas_item_script reel = Level.Add<cas_item_script>(Level.Obj("reel", -1 + r, 1));
			reel.items = Enumerable.Range(0, 5).Select(i => Level.Obj("symbol_" + i, -1 + r, 1, 0, reel.transform).transform).ToArray();
			reel.Reset();
			return reel;
		}).ToArray();
		c.play = MapTests.PopupButtonFor<casino_play_btn_script>("spin", 0, -2);
		c.play.casItems = c.reels;
		Host.Run(2);
		return c;
	}

	private static int Shown(cas_item_script reel) {
		// Index of the first active symbol on the reel, -1 when none shows.
		return Array.FindIndex(reel.items, t => t.active);
	}

	[Fact]
	public void ASpinSpendsATickShowsTheReelsInTurnAndAWinPays() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("tick_count", 1);
		PlayerPrefs.SetInt("antal_count", 10);
		// Seven recorded losses: this spin is expected to win.
		PlayerPrefs.SetInt("lose_count", 7);
		Casino c = CasinoScene();
		Host.Tap(c.play.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("tick_count"));
		Host.Step();
		// Reels stop in turn: the first after one step, the second between 0.3 and 0.45 s, the
		// third by 0.9 s, and coins are paid only once the third stops.
		Assert.Equal(0, Shown(c.reels[0]));
		Host.Run(0.3f);
		Assert.Equal(-1, Shown(c.reels[1]));
		Host.Run(0.15f);
		Assert.Equal(0, Shown(c.reels[1]));
		Assert.Equal(-1, Shown(c.reels[2]));
		Assert.Equal(10, PlayerPrefs.GetInt("antal_count"));
		Host.Run(0.45f);
		Assert.Equal(0, Shown(c.reels[2]));
		// Three 0 symbols pay 40, taking 10 to 50, and clear lose_count.
		Assert.Equal(50, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(0, PlayerPrefs.GetInt("lose_count"));

		// With no ticks left a spin changes nothing.
		Host.Tap(c.play.transform.position);
		Host.Run(1);
		Assert.Equal(0, PlayerPrefs.GetInt("tick_count"));
		Assert.Equal(50, PlayerPrefs.GetInt("antal_count"));
	}

	/// <summary>Spins n times and counts the wins, checking each spin's reels and loss count.</summary>
	private static int Spin(Casino c, int n) {
		int wins = 0;
		for (int i = 0; i < n; i++) {
			int coins = PlayerPrefs.GetInt("antal_count");
			int losses = PlayerPrefs.GetInt("lose_count");
			Host.Tap(c.play.transform.position);
			Host.Run(1);
			// A win shows as exactly 40 more coins; a loss keeps the coins, shows a non-zero
			// symbol on the last reel and adds one to lose_count.
			bool won = PlayerPrefs.GetInt("antal_count") == coins + 40;
			if (won) {
				wins++;
				Assert.All(c.reels, r => Assert.Equal(0, Shown(r)));
				Assert.Equal(0, PlayerPrefs.GetInt("lose_count"));
			} else {
				Assert.Equal(coins, PlayerPrefs.GetInt("antal_count"));
				Assert.NotEqual(0, Shown(c.reels[2]));
				Assert.Equal(losses + 1, PlayerPrefs.GetInt("lose_count"));
			}
		}
		return wins;
	}

	[Fact]
	public void TheChanceGrowsWithTheTotalBestScore() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("tick_count", 1000);
		Casino c = CasinoScene();
		int low = Spin(c, 150);
		// 25 levels at 4000 make a total best score of 100000.
		for (int i = 1; i <= 25; i++) PlayerPrefs.SetInt(string.Format("level_{0}_best_score", i), 4000);
		int high = Spin(c, 150);
		// 30% (some more from the eighth-loss wins), then 30% + 100000 / 2500 = 70%
		Assert.InRange(low, 35, 70);
		// 30% of 150 spins is 45 and 70% is 105; the ranges leave room for chance.
		Assert.InRange(high, 90, 125);
		// At 7000 each the total is 175000, so 30% + 175000 / 2500 reaches 100% and all 20 spins
		// must win.
		for (int i = 1; i <= 25; i++) PlayerPrefs.SetInt(string.Format("level_{0}_best_score", i), 7000);
		Assert.Equal(20, Spin(c, 20));
	}
}
