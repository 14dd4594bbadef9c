/*
 * Reads a button's state by index, returning -2 once the index is past the array's end; setting
 * state is an empty virtual hook.
 */
using UnityEngine;

public class base_sp_push_button_script : MonoBehaviour {
	public push_button_script[] pButtons;
	public border_script[] borders;

	public int GetButtonState(int id) {
		int state = -2;
		if (id < pButtons.Length) {
			state = pButtons[id].GetState();
		}
		return state;
	}

	public virtual void SetButtonState(int id, int st) {

	}
}
