/*
 * Checks first-launch handling: a start on empty PlayerPrefs writes zero to level and shop keys,
 * even ones never set, gives the starting coin count, turns sound on and plays music, while a
 * later start keeps saved values unless clearAll is set. Every test shares PlayerPrefs and Host
 * state, so parallel runs are switched off below.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Job 1: the first launch.</summary>
public class FirstLaunchTests {
	/// <summary>
	/// Builds the component on a freshly reset host with its own AudioSource and 500 starting
	/// coins, then steps one frame so its start logic has run before the caller reads PlayerPrefs.
	/// </summary>
	private static game_first_start Launch(bool clearAll = false) {
		Host.Reset();
		GameObject go = new GameObject("first_start");
		go.AddComponent<AudioSource>();
		game_first_start first = go.AddComponent<game_first_start>();
		first.music = go.GetComponent<AudioSource>();
		first.startAntal = 500;
		first.clearAll = clearAll;
		Host.Step();
		return first;
	}

	[Fact]
	public void FirstStartZeroesProgressAndALaterStartKeepsIt() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("level_3_best_score", 700);
		PlayerPrefs.SetInt("hero_item_2_buy", 1);
		game_first_start first = Launch();
		Assert.Equal(0, PlayerPrefs.GetInt("level_3_best_score", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("hero_item_2_buy", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("level_2_1_stars", -1));
		Assert.Equal(500, PlayerPrefs.GetInt("antal_count"));
		Assert.Equal(1, PlayerPrefs.GetInt("sound_enable"));
		Assert.True(first.music.isPlaying);

		PlayerPrefs.SetInt("level_3_best_score", 700);
		PlayerPrefs.SetInt("antal_count", 20);
		PlayerPrefs.SetInt("sound_enable", 0);
		first = Launch();
		Assert.Equal(700, PlayerPrefs.GetInt("level_3_best_score"));
		Assert.Equal(20, PlayerPrefs.GetInt("antal_count"));
		Assert.False(first.music.isPlaying);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void ClearAllResetsOnEveryStart() {
		PlayerPrefs.DeleteAll();
		Launch();
		PlayerPrefs.SetInt("challenge_level_4_1_death", 3);
		Launch(true);
		Assert.Equal(0, PlayerPrefs.GetInt("challenge_level_4_1_death", -1));
		Assert.Equal(500, PlayerPrefs.GetInt("antal_count"));
	}
}
