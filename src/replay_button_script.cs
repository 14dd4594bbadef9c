/*
 * When not paused, release reopens the scene named by level.
 */
using UnityEngine;

public class replay_button_script : button_script {
	public string level;

	void OnMouseUp() {
		if (!pause.enable) {
			ssObject.Open(level, -1);
		}
	}
}
