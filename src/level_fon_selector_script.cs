/*
 * Only stores an array of sprites assigned in the inspector.
 */
using UnityEngine;

public class level_fon_selector_script : MonoBehaviour {
	
	public Sprite[] sprites;
}
