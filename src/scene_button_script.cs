/*
 * Release opens sceneName when not paused; if sceneName is left empty, the screensaver quits the
 * application instead.
 */
using UnityEngine;

public class scene_button_script : button_script {
	public string sceneName = string.Empty;
	
	void OnMouseUp() {
		if (!pause.enable) {
			ssObject.Open(sceneName, -1);
		}
	}
}
