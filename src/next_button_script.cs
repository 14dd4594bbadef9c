/*
 * When not paused, release deletes the music object's sound and opens the map scene through the
 * screensaver.
 */
using UnityEngine;

public class next_button_script : button_script {
	public string mapName = "map";

	void OnMouseUp() {
		if (!pause.enable) {
			sound_script sObject = GameObject.FindGameObjectWithTag("music").GetComponent<sound_script>();
			sObject.Delete();
			ssObject.Open(mapName, -1);
		}
	}
}
