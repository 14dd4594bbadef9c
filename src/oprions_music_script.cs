/*
 * Starts or stops this object's AudioSource according to the saved sound_enable flag.
 */
using UnityEngine;

public class oprions_music_script : MonoBehaviour {
	// Use this for initialization
	void Start () {
		string key = "sound_enable";
		bool b = (PlayerPrefs.GetInt(key, 0) != 0);
		
		if (b) audio.Play ();
		else audio.Stop ();
	}
}
