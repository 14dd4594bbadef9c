/*
 * When not paused, release opens the options scene through the screensaver.
 */
using UnityEngine;

public class options_button_script : button_script {

	void OnMouseUp() {
		if (!pause.enable) {
			ssObject.Open("options", -1);
		}
	}
}
