/*
 * Writes the debug flag to PlayerPrefs on every start. On the first run, or whenever clearAll is
 * ticked, it also resets stored progress: item buy and enable flags, counters, settings and every
 * per-level record, through ClearLevelInfo. It then plays or stops the music from the stored sound
 * setting. Because the reset writes sound_enable as 1, a fresh install starts with music playing.
 */
using UnityEngine;

public class game_first_start : MonoBehaviour {

	public bool clearAll = false;
	public bool isDebug = false;
	public AudioSource music;
	public int startAntal = 99999;
	// Use this for initialization
	void Start () {
		string key = "is_debug";
		if (isDebug) {
			PlayerPrefs.SetInt(key, 1);
		} else {
			PlayerPrefs.SetInt(key, 0);
		}

		key = "was_first_set";
		// A missing key reads as 0 through the default, so first is true only until the flag is
		// written just below. clearAll forces the same reset on later runs.
		bool first = PlayerPrefs.GetInt(key, 0) == 0;
		if (first) {
			PlayerPrefs.SetInt("was_first_set", 1);
		}
		if (clearAll || first) {

			// Items are numbered 1 to 7. hero_script reads the same hero_item_N_buy and
			// hero_item_N_enable keys over the same range.
			for (int i = 1;  i < 8; i ++) {
				key = string.Format("hero_item_{0}_buy", i);
				PlayerPrefs.SetInt(key, 0);
				
				key = string.Format("hero_item_{0}_enable", i);
				PlayerPrefs.SetInt(key, 0);
			}

			key = "is_end_shown";
			PlayerPrefs.SetInt(key, 0);

			key = "death_count";
			PlayerPrefs.SetInt(key, 0);

			key = "top_banner_disabled";
			PlayerPrefs.SetInt(key, 0);
			
			key = "middle_banner_disabled";
			PlayerPrefs.SetInt(key, 0);

			key = "sound_enable";
			PlayerPrefs.SetInt(key, 1);

			key = "joystick_enable";
			PlayerPrefs.SetInt(key, 0);

			key = "tick_count";
			PlayerPrefs.SetInt(key, 0);

			key = "antal_count";
			// The starting amount comes from the inspector field startAntal, which is 99999 unless
			// changed.
			PlayerPrefs.SetInt(key, startAntal);

			key = "main_monsters_kills";
			PlayerPrefs.SetInt(key, 0);
			
			key = "chal_monsters_kills";
			PlayerPrefs.SetInt(key, 0);
			
			key = "main_death_count";
			PlayerPrefs.SetInt(key, 0);
			
			key = "chal_death_count";
			PlayerPrefs.SetInt(key, 0);

			PlayerPrefs.SetInt("show_instraction)", 0);
			// Main levels 1 to 25 are cleared by this loop. The sublevels and challenge levels
			// below are listed by name, so a new one has to be added here to be reset.
			for (int i = 1; i < 26; i ++) {
				string uname = string.Format("level_{0}", i);
				ClearLevelInfo(uname);
			}

			ClearLevelInfo("level_2_1");
			ClearLevelInfo("level_2_2");
			
			ClearLevelInfo("level_3_1");
			ClearLevelInfo("level_3_2");
			
			ClearLevelInfo("level_5_1");
			
			ClearLevelInfo("level_6_1");
			ClearLevelInfo("level_6_2");
			
			ClearLevelInfo("level_7_1");
			ClearLevelInfo("level_7_2");
			
			ClearLevelInfo("level_8_1");
			ClearLevelInfo("level_8_2");
			ClearLevelInfo("level_8_3");
			
			ClearLevelInfo("level_9_1");
			
			ClearLevelInfo("level_10_1");
			
			ClearLevelInfo("level_11_1");
			
			ClearLevelInfo("level_12_1");
			
			ClearLevelInfo("level_13_1");
			ClearLevelInfo("level_13_2");
			ClearLevelInfo("level_13_3");
			
			ClearLevelInfo("level_14_1");
			
			ClearLevelInfo("level_16_1");
			
			ClearLevelInfo("level_17_1");
			
			ClearLevelInfo("level_18_1");
			ClearLevelInfo("level_18_2");
			ClearLevelInfo("level_18_3");
			
			ClearLevelInfo("level_19_1");
			
			ClearLevelInfo("level_20_1");
			
			ClearLevelInfo("level_21_1");
			ClearLevelInfo("level_21_2");
			
			ClearLevelInfo("level_22_1");
			ClearLevelInfo("level_22_2");
			
			ClearLevelInfo("level_23_1");
			ClearLevelInfo("level_23_2");
			ClearLevelInfo("level_23_3");
			
			ClearLevelInfo("level_24_1");

			ClearLevelInfo("challenge_level_1");
			ClearLevelInfo("challenge_level_1_1");
			ClearLevelInfo("challenge_level_1_2");

			ClearLevelInfo("challenge_level_2");
			ClearLevelInfo("challenge_level_2_1");

			ClearLevelInfo("challenge_level_3");
			ClearLevelInfo("challenge_level_3_1");

			ClearLevelInfo("challenge_level_4");
			ClearLevelInfo("challenge_level_4_1");
		}

		key = "sound_enable";
		// This is read after the reset, so a first run always sees 1 and plays the music.
		bool isMusic = PlayerPrefs.GetInt(key, 0) != 0;
		if (isMusic) {
			music.audio.Play();
		} else {
			music.audio.Stop();
		}

	}

	/// <summary>
	/// Builds five keys from the level name and sets each to 0. For example, "level_3_1" gives
	/// "level_3_1_unlocked", "level_3_1_best_score", "level_3_1_sell", "level_3_1_death" and
	/// "level_3_1_stars".
	/// </summary>
	private void ClearLevelInfo(string name) {
		string uname = string.Empty;

		//unlock
		uname = string.Format("{0}_unlocked", name);
		PlayerPrefs.SetInt(uname, 0);
		//best score
		uname = string.Format("{0}_best_score", name);
		PlayerPrefs.SetInt(uname, 0);
		//sell
		uname = string.Format("{0}_sell", name);
		PlayerPrefs.SetInt(uname, 0);
		//death count
		uname = string.Format("{0}_death", name);
		PlayerPrefs.SetInt(uname, 0);
		//stars
		uname = string.Format("{0}_stars", name);
		PlayerPrefs.SetInt(uname, 0);
	}

	/// <summary>
	/// Writes the same five keys as ClearLevelInfo, but marks the level unlocked with a best score
	/// of 1000, 0 sells, 0 deaths and 5 stars.
	/// </summary>
	private void SetLevelInfo(string name) {
		string uname = string.Empty;
		
		//unlock
		uname = string.Format("{0}_unlocked", name);
		PlayerPrefs.SetInt(uname, 1);
		//best score
		uname = string.Format("{0}_best_score", name);
		PlayerPrefs.SetInt(uname, 1000);
		//sell
		uname = string.Format("{0}_sell", name);
		PlayerPrefs.SetInt(uname, 0);
		//death count
		uname = string.Format("{0}_death", name);
		PlayerPrefs.SetInt(uname, 0);
		//stars
		uname = string.Format("{0}_stars", name);
		PlayerPrefs.SetInt(uname, 5);
	}
}
