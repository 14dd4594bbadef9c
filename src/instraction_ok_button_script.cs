/*
 * On click, clears the pause flag and deactivates control, without checking pause first.
 */
using UnityEngine;

public class instraction_ok_button_script : button_script {
	
	public Transform control;
	
	void OnMouseUp()
	{
		pause.enable=false;
		control.active = false;
	}
}
