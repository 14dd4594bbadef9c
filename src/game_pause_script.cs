/*
 * Holds the shared pause flag that other scripts find by the pause tag and check.
 */
using UnityEngine;

public class game_pause_script : MonoBehaviour {
	
	public bool enable;
}
