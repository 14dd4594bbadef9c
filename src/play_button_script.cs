/*
 * Release opens the map once level 2 is unlocked, and pre_level1 otherwise; it does nothing while
 * paused.
 */
using UnityEngine;

public class play_button_script : button_script {

	void OnMouseUp() {
		if (!pause.enable) {
			if (PlayerPrefs.GetInt("level_2_unlocked", 0) != 0) {
				ssObject.Open("map", -1);
			}
			else {
				ssObject.Open("pre_level1", -1);
			}
		}
	}
}
