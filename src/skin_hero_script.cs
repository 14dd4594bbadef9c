/*
 * Switches items[id] on or off, where id is the 0-based index used by the skin items.
 */
using UnityEngine;

public class skin_hero_script : MonoBehaviour {

	public Transform[] items;

	public void SetItemEnable(int id, bool state)
    {
	items[id].active = state;
    }
}
